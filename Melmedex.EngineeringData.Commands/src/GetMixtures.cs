/*
 * Collects a reference to each mixture data object held in one engineering data container and
 * returns them as a DataReferenceSet through the Mixtures output. Execute takes a read lock on the
 * container, resolves it, walks its mixture objects, and sets the output once, all while the lock
 * is held.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using static Melmedex.EngineeringData.Commands.Addin;
using Melmedex.EngineeringData.UtilsHelper;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <para>Returns the list of materials in a container.  If no materials are in the container, the list is empty.</para>
    /// </summary>
    [Query(Names.GetMixturesName, Exposure = ExposureLevel.API)]
    [DataContainerMethodForJournaling(Melmedex.EngineeringData.Commands.Addin.Names.AddinToolboxId, Names.GetMixturesName)]
    [DataContainerMethodForJournaling(Melmedex.EngineeringData.Commands.Addin.Names.ToolBox.LibraryToolboxId, Names.GetMixturesName)]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Items Container", Names.GetMixturesName)]
    public class GetMixtures : Melmedex.Core.Commands.IQuery
    {
        public const String QUERY_NAME = Names.GetMixturesName;

        /// <para>The container from which to get materials.</para>
        [Parameter(DeprecatedAlias = "EngDataContainer")]
        public DataContainerReference Container;

        /// <para>A DataReferenceSet of the mixtures in the container.</para>
        [Parameter(IsReturnValue = true,ReturnValueVariableName="mixList")]
        public Output<DataReferenceSet> Mixtures;

        public void Execute(IQueryContext context)
        {
            // The caller must supply the output slot, because the result is written into it rather
            // than returned.
            if (Mixtures == null)
                throw new ArgumentNullException();
            // The lock is disposed only after Set, so the container is looked up and enumerated
            // while the lock is held.
            using (LockHelper.ContainerReadLock(context, Container))
            {
                EDContainer container = Util.GetEDContainer(context, Container, false);

                // If the container holds no mixtures, this list stays empty and the output becomes
                // an empty set, not null.
                List<DataReference> refs = new List<DataReference>();
                IEnumerable<MixtureDataObject> DataObjects = container.GetDataObjectsByType<MixtureDataObject>();

                foreach (MixtureDataObject dataObject in DataObjects)
                {
                    refs.Add(dataObject.GetDataReference());
                }

                Mixtures.Set(new DataReferenceSet(refs));
            }
        }
    }
}
