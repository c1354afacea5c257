/*
 * Runs a TypedParameterizedThreadStart<T> delegate as a WorkbenchThreadBase thread body, casting
 * the Start argument to T; a mismatched argument throws InvalidCastException on the worker thread,
 * which JoinAndRethrow then rethrows.
 */
using Melmedex.Addins.Infrastructure.Threading.Base;
using System;

namespace Melmedex.Addins.Infrastructure.Threading
{
    public class TypedThreadWrapper<T> : WorkbenchThreadBase
    {
        private readonly TypedParameterizedThreadStart<T> threadStart;
     
        public TypedThreadWrapper(TypedParameterizedThreadStart<T> threadStart) 
        {
            if (threadStart == null)
            {
                throw new ArgumentNullException("threadStart");
            }

            this.threadStart = threadStart;
        }

        protected override void DoRun(object parameter)
        {
            threadStart((T)parameter);
        }
    }
}
