/*
 * Abstract base for Polyflow data objects that can be running: subclasses report isRunning and
 * react to a busy-state check, and the protected helpers turn a running state into an
 * ApplicationBusyException.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;

using Melmedex.Core.Locale;

namespace Melmedex.Polyflow
{
    public abstract class RunablePFLDataObject : PFLDataObject
    {
        public abstract bool isRunning();

        public abstract void CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums operationName);


        protected RunablePFLDataObject(DataObjectContainer container) : base(container)
        {
        }

         /// <summary>
         /// Builds a message of the form "&lt;translated operation&gt; is not possible while
         /// &lt;polyName&gt; is running." and passes it to the string overload.
         /// </summary>
         protected void CheckIfRunableDataObjectIsInApplicationBusyState(PFLApplicationBusyOperationEnums operationName, string polyName)
        {CheckIfRunableDataObjectIsInApplicationBusyState(Message.Format("{0} is not possible while {1} is running.", PFLApplicationBusyOperations.EnumToTranslatedString(operationName), polyName)); }


        protected void CheckIfRunableDataObjectIsInApplicationBusyState(string customBusyMessage)
        {
            // An empty message is rejected before isRunning is asked.
            if (string.IsNullOrEmpty(customBusyMessage))
            {
                throw new ArgumentNullException("customBusyMessage");
            }

            if (isRunning())
            {
                throw new ApplicationBusyException(customBusyMessage);
            }

        }

    }
}
