/*
 * Base data object for the Polyflow add-in that keeps a cached, persisted State and asks the
 * project schematic which containers feed its own container. Both lookups use
 * GetSourcesForContainerQuery, which groups references by source type: GetSourceReferences
 * flattens every group into one list, while existSourceReferences only checks whether the group
 * for one type holds any container.
 */
namespace Melmedex.Polyflow
{
    using System;
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Commands;
    using Melmedex.ProjectSchematic;
    using Melmedex.Core.FileManagement;

    /// <summary>
    /// Base DataObject of the Polyflow add-in.
    /// </summary>
    public class PFLDataObject : DataObject
    {
        private State _state;

        #region Public Properties

       
        [Spec(Exposure = ExposureLevel.Intermediate, IsPersistent = true, Usage = SpecUsage.Cache)]
        public Melmedex.ProjectSchematic.State State { get { return _state; } set { _state = value; } }

        #endregion

        #region Constructors
        public PFLDataObject(DataObjectContainer container)
            : base(container)
        {
        }
        #endregion

        #region Public Methods

        public List<DataContainerReference> GetSourceReferences(IQueryContext context)
        {
            System.Collections.Generic.List<DataContainerReference> FoundContainers = new System.Collections.Generic.List<DataContainerReference>();
            // Without an enclosing system the result is an empty list, not null, and the source
            // query is never run.
            DataReference rootSystem = Addin.findSystemIncludingObject(context, this.Container.ContainerReference);
            if (rootSystem == null)
            {
                return FoundContainers;
            }

            SourceContainerDictionary sources = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context,this.Container.ContainerReference);
                      
            // Groups are appended in the order the dictionary enumerates its keys, with no
            // duplicate check: container A listed under two types gives [A, A].
            foreach (string sourceType in sources.Keys)
            {
                foreach (DataContainerReference sourceContainer in sources[sourceType])
                {
                    FoundContainers.Add(sourceContainer);
                }
            }
            return FoundContainers;
        }

        /// <summary>
        /// Returns true only when the dictionary exists, has entityType as a key and that key's
        /// list holds at least one container; a null dictionary, a missing key or an empty list all
        /// give false.
        /// </summary>
        public bool existSourceReferences(string entityType, IProtectedContext context)
        {
            Console.WriteLine("Looking for an upstream object of type " + entityType);
 
            SourceContainerDictionary sources = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, this.Container.ContainerReference);

            // The keys are listed only when the query returned a dictionary.
            if (sources != null)
            foreach (string sourceType in sources.Keys)
            {
                Console.WriteLine(" => Found key :" + sourceType);
            }

            if (sources != null && sources.ContainsKey(entityType))
            {
                foreach (DataContainerReference sourceContainer in sources[entityType])
                {
                    // The read lock is taken on the first container only and is released as the
                    // return leaves the using block.
                    using (context.ContainerReadLock(sourceContainer))
                    {
                    Console.WriteLine(" => Found object of type :" + entityType);
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
