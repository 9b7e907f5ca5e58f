using System;
using System.Diagnostics;

namespace Autodesk.Civil.Mx
{
    public class HighResTimer
    {
        readonly Stopwatch stopwatch = new Stopwatch();

        /// <summary>
        /// Starts timing from zero.
        /// </summary>
        public void Start()
        {
            stopwatch.Restart();
        }

        public void Stop()
        {
            stopwatch.Stop();
        }

        public TimeSpan ElapsedTime
        {
            get { return stopwatch.Elapsed; }
        }
    }
}
