using System;
using System.Runtime.InteropServices;
using _3S.ElreVia.PInvoke;

namespace _3S.ElreVia.Utilities
{
    /// <summary>
    /// This class invokes the methods <see cref="_3S.ElreVia.PInvoke.Kernel32.QueryPerformanceCounter"/> 
    /// and <see cref="_3S.ElreVia.PInvoke.Kernel32.QueryPerformanceFrequency"/> in order to get a high 
    /// resolution timer.
    /// </summary>
    public class HighResClock
    {
        private long _nFrequency;
        private long _nStartCount;

        /// <summary>
        /// The constructor determines the frequency of your hardware using 
        /// <see cref="_3S.ElreVia.PInvoke.Kernel32.QueryPerformanceFrequency"/>. If your hardware 
        /// has no frequency method, an exception is thrown.
        /// </summary>
        public HighResClock()
        {
            if (Kernel32.QueryPerformanceFrequency(ref _nFrequency) == 0)
            {
                throw new ApplicationException(string.Format("The performance counter frequency could not be determined (error: {0}). Probably your motherboard does not have a performance counter.", Marshal.GetLastWin32Error()));
            }
        }

        /// <summary>
        /// This method is used to return the sample frequency (time resolution) of the Windows
        /// high resolution timer (see <see cref="_3S.ElreVia.PInvoke.Kernel32.QueryPerformanceFrequency"/>).
        /// </summary>
        /// <returns>
        /// Sample frequency
        /// </returns>
        public long Frequency
        {
            get { return _nFrequency; }
        }

        /// <summary>
        /// This method is used to return the time resolution of the Windows high resolution timer
        /// (see <see cref="_3S.ElreVia.PInvoke.Kernel32.QueryPerformanceFrequency"/>).
        /// </summary>
        /// <returns>
        /// Time resolution
        /// </returns>
        public double Resolution
        {
            get { return 1.0 / (double)_nFrequency; }
        }

        /// <summary>
        /// This method starts the Windows high resolution timer (see <see cref="_3S.ElreVia.PInvoke.Kernel32.QueryPerformanceCounter"/>).
        /// </summary>
        public void Start()
        {
            if (Kernel32.QueryPerformanceCounter(ref _nStartCount) == 0)
            {
                throw new ApplicationException(string.Format("The current performance counter value could not be determined (error: {0}).", Marshal.GetLastWin32Error()));
            }
        }

        /// <summary>
        /// <para>This method stops the Windows high resolution timer and returns the time difference in seconds.</para>
        /// <para>The method calls <see cref="_3S.ElreVia.PInvoke.Kernel32.QueryPerformanceCounter"/> itself to store
        /// the current value to complete the timing event.</para>
        /// </summary>
        /// <returns>
        /// Time interval of current value in seconds
        /// </returns>
        public double Stop()
        {
            long nStopCount = 0;

            if (Kernel32.QueryPerformanceCounter(ref nStopCount) == 0)
            {
                throw new ApplicationException(string.Format("The current performance counter value could not be determined (error: {0}).", Marshal.GetLastWin32Error()));
            }
            return ((double)nStopCount - (double)_nStartCount) / _nFrequency;
        }
    }
}
