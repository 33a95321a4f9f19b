using System;
using System.Threading;
using System.Windows.Forms;

namespace SharedLibrary
{
    /// <summary>
    /// Runs the running handlers on a worker thread, then the afterRunning handlers on the UI
    /// thread of the form given at construction.
    /// </summary>
    public class Async
    {
        private readonly Form _form;

        public event Action running;
        public event Action afterRunning;

        public Async(Form form)
        {
            _form = form;
        }

        public void run()
        {
            new Thread(() =>
            {
                running?.Invoke();
                if (afterRunning != null)
                    _form.BeginInvoke(afterRunning);
            }) { IsBackground = true }.Start();
        }
    }
}
