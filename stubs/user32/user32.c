/*
 * Stand-in for the two functions of Windows' user32.dll that solsarix Local and the Word/Outlook add-ins import:
 * FindWindow and GetWindowThreadProcessId. Built as libuser32.so (Mono finds it for "user32.dll").
 * FindWindow walks the X11 window tree of $DISPLAY for a window whose WM_NAME equals the title (the class is ignored:
 * every caller passes null); GetWindowThreadProcessId asks the X server, through the X-Resource extension, which
 * process owns the window's client connection (Mono's windows carry no _NET_WM_PID).
 */
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/extensions/XRes.h>

static int ignore_errors(Display *d, XErrorEvent *e) { (void)d; (void)e; return 0; }

static Window find_named(Display *d, Window w, const char *title)
{
	char *name = NULL;
	Window root, parent, *children = NULL, found = 0;
	unsigned int n = 0, i;

	if (XFetchName(d, w, &name) && name) {
		int same = strcmp(name, title) == 0;
		XFree(name);
		if (same) return w;
	}
	if (!XQueryTree(d, w, &root, &parent, &children, &n)) return 0;
	for (i = 0; i < n && !found; i++) found = find_named(d, children[i], title);
	if (children) XFree(children);
	return found;
}

intptr_t FindWindow(const char *className, const char *windowName)
{
	Display *d;
	Window found;
	int (*old)(Display *, XErrorEvent *);

	(void)className;
	if (!windowName || !(d = XOpenDisplay(NULL))) return 0;
	old = XSetErrorHandler(ignore_errors);	/* windows may vanish during the walk */
	found = find_named(d, DefaultRootWindow(d), windowName);
	XSync(d, False);
	XSetErrorHandler(old);
	XCloseDisplay(d);
	return (intptr_t)found;
}

uint32_t GetWindowThreadProcessId(intptr_t hWnd, uint32_t *processId)
{
	Display *d;
	XResClientIdSpec spec;
	XResClientIdValue *ids = NULL;
	long count = 0, i;
	pid_t pid = -1;

	if (processId) *processId = 0;
	if (!hWnd || !(d = XOpenDisplay(NULL))) return 0;
	spec.client = (XID)hWnd;
	spec.mask = XRES_CLIENT_ID_PID_MASK;
	if (XResQueryClientIds(d, 1, &spec, &count, &ids) == Success) {
		for (i = 0; i < count && pid == -1; i++) pid = XResGetClientPid(&ids[i]);
		XResClientIdsDestroy(count, ids);
	}
	XCloseDisplay(d);
	if (pid == -1) return 0;
	if (processId) *processId = (uint32_t)pid;
	return (uint32_t)pid;	/* no thread ids under X11: the owning process stands for its thread */
}
