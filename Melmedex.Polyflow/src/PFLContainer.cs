/*
 * Holds a Polyflow container's list of upstream container references and answers queries about it.
 * The list is set at construction or later through SetDataSources, GetSourceReferences hands out a
 * copy, and GetSystemID asks the project schematic for the container's unique system directory
 * name.
 */
namespace Melmedex.Polyflow
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Addins.Infrastructure.Solving.Data; //={SolverTask}
    using Melmedex.Core.Commands;



    /// <summary>
    /// A DataObjectContainer to associate with the Polyflow container nature.
    /// </summary>
    public class PFLContainer : DataObjectContainer 
    {
        /// <summary>
        /// Persisted under the label UpstreamContainers; it stays null until a list is supplied.
        /// </summary>
        [Spec(Label = "UpstreamContainers")]
        public List<DataContainerReference> _dataSources;


        public PFLContainer(string typeString,
            List<DataContainerReference> UpstreamContainers)
            : this(typeString)
        {
            // The caller's list itself is stored, not copied, so later changes the caller makes to
            // it show here too.
            _dataSources = UpstreamContainers;
        }

        public PFLContainer(string typeString)
            : base(typeString)
        {

            // Registers the entity types of the assembly that defines SolverTask with this
            // container.
            this.AddEntityTypesFromAssembly(Assembly.GetAssembly(typeof(SolverTask)));
        }

        public void SetDataSources(List<DataContainerReference> sources)
        {
            _dataSources = sources;
        }

        public List<DataContainerReference> GetSourceReferences()
        {
            // An unset list yields null, while a list that is set but empty yields an empty list.
            if (_dataSources == null)
            {
                return null;
            }
            // A new list holding the same references, so adding to or removing from the result
            // leaves _dataSources unchanged.
            List<DataContainerReference> foundContainers = new List<DataContainerReference>();
            foreach (DataContainerReference container in _dataSources)
            {
                foundContainers.Add(container);
            }
            return foundContainers;
        }

        public string GetSystemID(IQueryContext context)
        {
            string systemID=Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context,this.ContainerReference);
            Console.WriteLine(" in PolyflowContainer::GetSystemId, systemId = "+systemID);
            return systemID;
        }
  
    }
}
