// Host stand-in: members part 001 calls.
namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        /// <summary>The name the user sees.</summary>
        public string DisplayText { get; set; }

        protected DataObject(string name) : this(name, null) { }
    }
}
