/*
 * Carries the write context and the set of deleted entities that ContainerEventSource passes to
 * its EntitiesDeleted handlers.
 */
namespace Melmedex.Rom.Events
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    internal class EntitiesEventArgs : CommandEventArgs
    {

        /// <summary>
        /// The entities linked to the event.
        /// </summary>
        public IDataReferenceSet Entities { get; private set; }
        
        public EntitiesEventArgs(IFullContext context, IDataReferenceSet entities)
            : base(context)
        {
            Entities = entities;
        }
    }
}
