/*
 * Extends ThreadWrapper so the delegate runs with a given protected context made current on the
 * worker thread, and so a failure can also go to the framework's unexpected-exception handler.
 * That handler is called by default; passing false leaves the exception only for JoinAndRethrow.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Messaging;
using System;
using System.Threading;

namespace Melmedex.Addins.Infrastructure.Threading
{
    public class ThreadWrapperWithContext : ThreadWrapper
    {
        private readonly IProtectedContext context;
        private readonly bool triggerFrameworkExceptionHandlerOnException;

        public ThreadWrapperWithContext(ParameterizedThreadStart threadStart, IProtectedContext context)
            : this(threadStart, context, true)
        {
        }

        public ThreadWrapperWithContext(ParameterizedThreadStart threadStart, IProtectedContext context, bool triggerFrameworkExceptionHandlerOnException)
            : base(threadStart)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            this.context = context;
            this.triggerFrameworkExceptionHandlerOnException = triggerFrameworkExceptionHandlerOnException;
        }

        protected override void DoRun(object parameter)
        {
            // The context is made current on the worker thread itself and released when the
            // delegate returns or throws, before Run stores the exception.
            using (CurrentContext.Use(context))
            {
                base.DoRun(parameter);
            }
        }

        protected override void DoAdditionalHandlingUponException(Exception threadException)
        {
            if (triggerFrameworkExceptionHandlerOnException)
            {
                UnexpectedExceptionHandler.Handle(threadException);
            }
        }
    }
}
