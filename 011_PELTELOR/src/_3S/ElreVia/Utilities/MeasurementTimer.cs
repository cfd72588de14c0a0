/*
 * Measures elapsed time in steps: each Step call stops the clock, adds the step time to a running
 * total, reports both and starts the clock again. Reports go to the OutputDone and RestartDone
 * subscribers when there are any, and to debug output otherwise. Start and Stop add time to the
 * total without a report.
 */
using System;
using System.Diagnostics;

namespace _3S.ElreVia.Utilities
{
	public class MeasurementTimer
	{
		#region Attribute
		HighResClock _clock = new HighResClock();
		double _dTotalTime = 0;
		#region Event
		/// <summary>
		/// Informs about occured time
		/// </summary>
		public event OutputDelegate OutputDone;
		/// <summary>
		/// Informs that timer started
		/// </summary>
		public event EventHandler RestartDone;
		#endregion Event
		#endregion Attribute
		#region Publik
		public void Step(int iStep)
		{
			Step(iStep.ToString());
		}
		public void Stop()
		{
			_dTotalTime += _clock.Stop();
		}
		public void Start()
		{
			_clock.Start();
		}
		public void Restart()
		{
			RaiseRestart();
			_dTotalTime = 0;
			_clock.Start();
		}
		public double TotalTime
		{
			get
			{
				return _dTotalTime;
			}
		}
		public void Step(string stStep)
		{
            // Check argument
            if (stStep == null)
                throw new ArgumentNullException("stStep");

			// The clock restarts only after Output returns, so time spent in report handlers is
			// counted in neither the step nor the total.
			double dLastStepTime = _clock.Stop();
			_dTotalTime += dLastStepTime;
			Output(dLastStepTime, stStep);
			_clock.Start();
		}

        #endregion Publik
        #region Private
        private void RaiseRestart()
        {
            if (RestartDone != null)
            {
                RestartDone(this, EventArgs.Empty);
            }
            else
            {
                Debug.WriteLine("Timer started");
            }
        }
        private void Output(double dLastStepTime, string stStep)
        {
            if (OutputDone != null)
            {
                OutputDone(stStep, dLastStepTime, _dTotalTime);
            }
            else
            {
                // Treats clock readings as seconds and multiplies by 1000 to print milliseconds.
                Debug.WriteLine(string.Format("Time for {0,30}: {1,15:g5} ms; Total time: {2,15:g5} ms", stStep, dLastStepTime * 1000.0, _dTotalTime * 1000.0));
            }
        }
        #endregion
		#region nested Types
		public delegate void OutputDelegate(string stStepInfo, double dTimeLastStep, double dTotalTime);
		#endregion nested Types
	}
}
