/*
 * Runs a splash form with its own message loop on a pool thread, so it keeps drawing while startup
 * continues. Show starts it once. Close posts Close to that thread, waits for the loop to end and
 * resets the state so Show works again. SetStatusInfo forwards progress to the form if one exists.
 */
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Zallevia.FunctionTool.ElreViaService
{
    static class Splasher
    {
        static SplashForm _form;
        static Task _task;
        static TaskCompletionSource<SplashForm> _ready;


        public static void Show()
        {
            if (_task == null)
            {
                var ready = new TaskCompletionSource<SplashForm>();
                _ready = ready;
                _task = Task.Run(() =>
                {
                    var form = new SplashForm();
                    var handle = form.Handle;
                    _form = form;
                    ready.TrySetResult(form);
                    Application.Run(_form);
                });
            }
        }

        public static async void Close()
        {
            if (_task != null)
            {
                await Task.WhenAny(_ready.Task, _task);
                if (_form == null)
                {
                    return;
                }
                try
                {
                    _form.BeginInvoke(new System.Action(() => _form.Close()));
                }
                catch { }
                await _task;
                _form = null;
                _task = null;
            }
        }

        public static void SetStatusInfo(string profile, string jobTitle, int nCompletedJobs, int nTotalJobs)
        {
            _form?.SetStatusInfo(profile, jobTitle, nCompletedJobs, nTotalJobs);
        }
    }
}
