namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    using System;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.ProjectSchematic.Data;

    /// <summary>
    /// Entity type extension for the <c>RSM Design Point Update</c> component's
    /// settings specification.
    ///
    /// This entity extends the type with an additional setting, <see cref="SharedMemoryParallel" />.
    /// </summary>
    [DataEntity("ExtendedComponentSettingsForRsmDpUpdate", Exposure = ExposureLevel.Core, Usage = SpecUsage.Input, IsPersistent = true)]
    public class ExtendedComponentSettingsForRsmDpUpdateEntity : ComponentSettingsForRsmDpUpdateEntity
    {
        /// <summary>
        /// Create a new instance of the DP-Update settings specification entity with an additional
        /// <see cref="SharedMemoryParallel" /> entry.
        /// </summary>
        /// <param name="name">
        /// The name of the specification entry to be created in the given container.
        /// </param>
        /// <param name="container">
        /// The container which should contain the newly created specification
        /// object.
        /// </param>
        public ExtendedComponentSettingsForRsmDpUpdateEntity(string name, DataObjectContainer container) :
            base(name, container)
        {
        }

        /// <summary>
        /// Setting for using shared memory parallelism on remote design point updates.
        /// </summary>
        [Spec(Label = "Shared Memory Parallel", Group = "Restriction for Remote Design Point Update", IsDesignPointInvariant = true, Context = "SerialOnly == False", Access = SpecAccess.None, Usage = SpecUsage.Input)]
        public bool SharedMemoryParallel { get; set; }
    }
}
