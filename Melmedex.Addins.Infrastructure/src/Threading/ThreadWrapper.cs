/*
 * Runs a ParameterizedThreadStart delegate as a WorkbenchThreadBase thread body, passing the Start
 * argument (null for parameterless Start), so its exceptions reach JoinAndRethrow. A null delegate
 * is rejected.
 */
using Melmedex.Addins.Infrastructure.Threading.Base;
using System;
using System.Threading;

namespace Melmedex.Addins.Infrastructure.Threading
{
    public class ThreadWrapper : WorkbenchThreadBase
    {
        private readonly ParameterizedThreadStart threadStart;

        public ThreadWrapper(ParameterizedThreadStart threadStart)
        {
            if (threadStart == null)
            {
                throw new ArgumentNullException("threadStart");
            }

            this.threadStart = threadStart;
        }

        protected override void DoRun(object parameter)
        {
            threadStart(parameter);
        }       
    }
}
