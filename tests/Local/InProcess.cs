using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using solsarix.Addin.Common.DataModels;
using solsarix.Local;
using solsarix.Local.Forms;
using solsarix.Local.Properties;

namespace solsarix.Tests.Local
{
    /// <summary>solsarix Local's Program in this test process: its tray icon, Options and handlers, set up by its own methods.</summary>
    internal static class InProcess
    {
        /// <summary>Runs Program's SetupNotificationIcon and InitialFormSetup (as Main does) with this login saved.</summary>
        public static Options Setup(LoginCredentials login)
        {
            if (Program.NotificationIcon != null) Program.NotificationIcon.Dispose();
            Settings.Default.LoginCredentials = login;
            Call("SetupNotificationIcon");
            Call("InitialFormSetup");
            return Program.options;
        }

        public static object Call(string method, params object[] args)
        {
            return typeof(Program).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Processes this thread's messages until the condition holds.</summary>
        public static bool Until(Func<bool> condition, int seconds = 15)
        {
            for (var until = DateTime.Now.AddSeconds(seconds); DateTime.Now < until; Thread.Sleep(20))
            {
                Application.DoEvents();
                if (condition()) return true;
            }
            return false;
        }

        public static bool WaitForWindow(string title)
        {
            return Until(() => LocalFixture.FindWindow(null, title) != IntPtr.Zero);
        }

        /// <summary>Runs the action (which opens a modal dialog) and hands the dialog titled so to the answer, which closes it.</summary>
        public static void Answer(string title, Action<Form> answer, Action action)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible);
                if (dialog == null) return;
                timer.Stop();
                answer(dialog);
            };
            timer.Start();
            action();
            timer.Dispose();
        }

        /// <summary>The text of a message box (Mono's MessageBoxForm keeps it in msgbox_text).</summary>
        public static string MessageText(Form box)
        {
            return Field<string>(box, "msgbox_text");
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }
    }
}
