/*
 * Tells the project that a model container has been refreshed, while holding a write lock on that
 * container.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    [Command("SignalRefreshedOnModel", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]

    public partial class SignalRefreshedOnModel : ICommand
    {
        [Parameter]
        public DataContainerReference ModelRef;

        public void Execute(IFullContext context)
        {
            // A null ModelRef makes the command do nothing, without taking the lock.
            if(ModelRef != null){
                using (LockingHelper.ContainerWriteLockAndGC(context, ModelRef))
                {
                    context.Project.SignalRefreshed(ModelRef);
                }
            }
        }
    }
}
