/*
 * Adapts a ParameterizedPollingWork delegate to PollingThreadBase: each DoPollingWork call passes
 * the parameter to the delegate and returns its bool result unchanged. A null delegate is rejected
 * at construction.
 */
using Melmedex.Addins.Infrastructure.Threading.Base;
using System;

namespace Melmedex.Addins.Infrastructure.Threading
{
    public class PollingThread : PollingThreadBase
    {
        private readonly ParameterizedPollingWork pollingWork;

        public PollingThread(int pollingInterval, ParameterizedPollingWork pollingWork)
            : base(pollingInterval)
        {
            if (pollingWork == null)
            {
                throw new ArgumentNullException("pollingWork");
            }

            this.pollingWork = pollingWork;
        }

        protected override bool DoPollingWork(object parameter)
        {
            return pollingWork(parameter);
        }
    }
}
