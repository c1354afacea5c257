// Host stand-in: members part 001 calls.
namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        /// <summary>The name the user sees.</summary>
        public string DisplayText { get; set; }

        protected DataObject(string name) : this(name, null) { }

        /// <summary>The spec of the object's type, as the project gives it; null while the object is in no project.</summary>
        public Melmedex.Core.DataSpecs.TypeSpec TypeSpec
        {
            get { var project = ProjectSystem.ProjectHolder.Current; return project == null || Container == null ? null : project.GetTypeSpec(GetDataReference()); }
        }
    }
}
