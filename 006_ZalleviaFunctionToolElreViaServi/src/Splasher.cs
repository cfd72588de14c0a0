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


        public static void Show()
        {
            if (_task == null)
            {
                _task = Task.Run(() =>
                {
                    _form = new SplashForm();
                    Application.Run(_form);
                });
            }
        }

        public static async void Close()
        {
            if (_form != null)
            {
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
