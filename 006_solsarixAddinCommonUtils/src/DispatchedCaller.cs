using System;
using System.Threading;
using System.Windows.Forms;

namespace solsarix.Addin.Common.Utils
{
    /// <summary>
    /// Runs work on a new thread and reports the result to the message loop of the thread that
    /// created this instance, so create it on the UI thread.
    /// </summary>
    public class DispatchedCaller
    {
        private readonly Control _control;

        public DispatchedCaller()
        {
            // A hidden control whose handle is made on this thread: Invoke on it runs on this
            // thread's message loop.
            _control = new Control();
            IntPtr handle = _control.Handle;
        }

        public void Execute(Action action, Action onComplete, Action<Exception> onException)
        {
            Execute(() =>
            {
                action();
                return null as object;
            }, _ =>
            {
                if (onComplete != null)
                    onComplete();
            }, onException);
        }

        public void Execute<T>(Func<T> action, Action<T> onComplete, Action<Exception> onException)
        {
            Thread thread = new Thread(() =>
            {
                try
                {
                    T retVal = action();
                    // onComplete runs synchronously on the creating thread. onException runs
                    // on the worker thread, and with no handler the exception is dropped.
                    if (onComplete != null)
                        _control.Invoke(onComplete, retVal);
                }
                catch (Exception ex)
                {
                    if (onException != null)
                        onException(ex);
                }
            });
            // A background thread does not keep the process alive at exit.
            thread.IsBackground = true;
            thread.Start();
        }
    } 
}
