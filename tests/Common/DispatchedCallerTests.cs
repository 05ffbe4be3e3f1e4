/*
 * Checks DispatchedCaller's thread hand-off: the action runs off the calling thread, and its
 * result or exception comes back through callbacks. The first test builds the caller on an STA
 * thread that runs a WinForms message loop, and proves the completion runs on that same thread.
 * The second test has no message loop at all. It only checks that a throwing action reaches the
 * exception callback and never the completion.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using solsarix.Addin.Common.Utils;
using Xunit;

namespace solsarix.Tests.Common
{
    public class DispatchedCallerTests
    {
        // As in Local's Options dialog: the caller is made on the UI thread before its first
        // control, the work runs elsewhere and completion comes back through the message loop.
        [Fact]
        public void CompletionRunsOnTheCreatingThreadsMessageLoop()
        {
            int uiThread = 0, workThread = 0, resultSeen = 0, completedOn = 0;
            Exception error = null;
            var ui = new Thread(() =>
            {
                uiThread = Thread.CurrentThread.ManagedThreadId;
                var caller = new DispatchedCaller();
                var form = new Form();
                // Execute starts from Load, so the message loop is already pumping when the work
                // finishes; closing the form in the completion ends Application.Run and lets the
                // thread exit before Join.
                form.Load += (s, e) => caller.Execute(
                    () => { workThread = Thread.CurrentThread.ManagedThreadId; return 42; },
                    r => { resultSeen = r; completedOn = Thread.CurrentThread.ManagedThreadId; form.Close(); },
                    ex => { error = ex; });
                Application.Run(form);
            });
            // A background thread, so a hung loop cannot keep the test process alive after Join
            // times out.
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(30)), "the completion never reached the message loop");
            Assert.Null(error);
            Assert.Equal(42, resultSeen);
            Assert.Equal(uiThread, completedOn);
            Assert.NotEqual(uiThread, workThread);
        }

        [Fact]
        public void AFailingActionGoesToOnExceptionAndNotToOnComplete()
        {
            var caller = new DispatchedCaller();
            bool completed = false;
            var failed = new ManualResetEvent(false);
            Exception error = null;
            caller.Execute(() => { throw new InvalidOperationException("boom"); }, () => completed = true, ex => { error = ex; failed.Set(); });
            Assert.True(failed.WaitOne(TimeSpan.FromSeconds(10)));
            Assert.False(completed);
            Assert.Equal("boom", error.Message);
        }
    }
}
