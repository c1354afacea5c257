namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;

    /// <summary>
    /// Defines a DataEntity that overrides certain solve settings with fixed values.
    /// DataEntity is designed for the solving communication but is never exposed to the
    /// programmer or user.  It exists as a super setting class when compared to
    /// the <see cref="ComponentSolveSettingsEntityProvider"/>.  It does not have
    /// a provider, but instead it exists as a vehicle to cary compute communication.
    /// </summary>
    /// <remarks>
    /// Since the DataEntity is created directly and not through a provider, it is important
    /// that the created DataEntity has its SpecUsage set correctly.
    /// </remarks>
    [DataEntity(HiddenPollingComponentSolveSettingsEntity.Type, Usage = SpecUsage.Internal,
        IsDesignPointInvariant = true, Exposure = ExposureLevel.Published)]
    public sealed class HiddenPollingComponentSolveSettingsEntity : ComponentSolveSettingsForAddinEntity
    {
        /// <summary>
        /// The name used to identify this entity's datamodel type in the database.
        /// Do not modify -- entity types are part of the datamodel and their names
        /// should not change after the release of a product version.
        /// </summary>
        public const string Type = "HiddenPollingComponentSolveSettings";

        /// <summary>
        /// Initializes a new instance of the HiddenPollingComponentSolveSettingsEntity entity (DataObject).
        /// </summary>
        /// <remarks>
        /// This method is for both CreateFromDataModel and CreateDataModel instantiation.
        /// Depending on the situation, many members will not be initialized to the default values.
        /// </remarks>
        /// <param name="name">The name of the entity (DataObject), unique amongst its siblings within a container.</param>
        /// <param name="container">The entity's parent container.</param>
        public HiddenPollingComponentSolveSettingsEntity(string name, DataObjectContainer container)
            : this(name, container, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the HiddenPollingComponentSolveSettingsEntity entity (DataObject).
        /// </summary>
        /// <remarks>
        /// This method is for both CreateFromDataModel and CreateDataModel instantiation.
        /// Depending on the situation, many members will not be initialized to the default values.
        /// </remarks>
        /// <param name="name">The name of the entity (DataObject), unique amongst its siblings within a container.</param>
        /// <param name="container">The entity's parent container.</param>
        /// <param name="exposeExecutionMode">
        /// True if <see cref="ComponentSolveSettingsForAddinEntity.ExecutionMode"/> is exposed 
        /// at the extensions level; otherwise, False.
        /// </param> 
        public HiddenPollingComponentSolveSettingsEntity(string name, DataObjectContainer container, bool exposeExecutionMode)
            : base(name, container)
        {
            // TypeSpec can be null here, in which case the constructor leaves every member at the
            // exposure the base type gave it.
            TypeSpec type = TypeSpec;
            // Without this check the GetMember calls below would throw on a null spec.
            if (type == null)
            {
                return;
            }

            // hide these properties
            type.GetMember("EnablePolling").Exposure =
                ExposureLevel.Hidden;
            // Polling is hidden on both constructors because this entity carries fixed polling
            // values, so users should not see or edit them.
            type.GetMember("PollingInterval").Exposure =
                ExposureLevel.Hidden;

            // The two-argument constructor passes true, so ExecutionMode stays visible unless a
            // caller asks otherwise.
            if (!exposeExecutionMode)
            {
                // Only ExecutionMode depends on the flag; the polling members are hidden on every
                // path that reaches here.
                type.GetMember("ExecutionMode").Exposure = ExposureLevel.Hidden;
            }
        }
    }
}
