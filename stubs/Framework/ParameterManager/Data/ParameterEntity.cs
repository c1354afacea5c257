// Host stand-in: a parameter of the project, kept in the static "Parameters" container.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    [DataEntity("Parameter")]
    public partial class ParameterEntity : DataObject
    {
        public const string ContainerName = "Parameters";

        protected ParameterEntity() { }
        public ParameterEntity(string name, DataObjectContainer container) : base(name, container) { NameInScope = Name; DisplayText = Name; }

        [Spec] public string DisplayText;
        [Spec] public string NameInScope;
        [Spec] public ParameterUsage Usage;
        [Spec] public ExpressionType ExpressionType = ExpressionType.Constant;
        [Spec] public string Expression;
        [Spec] public DataContainerReference OwnerContainer;
        [Spec(IsPersistent = false)] public object ValueSpec;

        /// <summary>The container of the parameters (made when first asked for).</summary>
        public static DataObjectContainer Parameters(Project project)
        {
            return (DataObjectContainer)project.GetContainerObject(project.GetStaticContainer(ContainerName), ContainerName);
        }
    }
}
