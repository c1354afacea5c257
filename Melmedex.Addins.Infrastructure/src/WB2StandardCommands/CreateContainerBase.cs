using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.DataTypes;


using Melmedex.ProjectSchematic.Commands;

using Melmedex.Addins.Infrastructure.CommandUtilities;

using Melmedex.ProjectSchematic;



namespace Melmedex.Addins.Infrastructure.WB2StandardCommands
{
	/// <summary>
    ///  Command that a Workflow Container can use to create itself.
    /// </summary>
    public abstract class CreateContainerBase : CommandHelper
    {
        /// <summary>Gets or sets user-visible name.</summary>
        public abstract string Name { get; set; }

        /// <summary>Gets or sets reference to the data defining the system the container is created for.</summary>
        public abstract DataReference System { get; set; }

        /// <summary>Gets or sets container created.</summary>
        public abstract Melmedex.Core.Commands.Output<DataContainerReference> CreatedContainer { get; set; }

        /// <summary>Gets or sets the system properties from the source containers if there are source container otherwise the system properties of this container</summary>
        public abstract SystemPropertyDictionary AllSystemProperties { get; set; }

        /// <summary>
        /// Builds a new data object container of the given type name.
        /// </summary>
        internal static Melmedex.Core.DataModel.DataObjects.DataObjectContainer CreateDataContainer(string type)
        {
            return new Melmedex.Core.DataModel.DataObjects.DataObjectContainer(type);
        }
    }
}
