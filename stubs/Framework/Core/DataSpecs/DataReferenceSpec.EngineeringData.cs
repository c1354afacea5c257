// Host stand-in: members part 002 calls.
namespace Melmedex.Core.DataSpecs
{
    public partial class DataReferenceSpec
    {
        public DataReferenceSpec() : this(null) { }

        /// <summary>A reference, or its journal text ("/container/type:name"), as a reference.</summary>
        public object ConvertToImplementationType(object value, Melmedex.Core.DataModel.IExecutionContext context)
        {
            var text = value as string;
            return text != null && text.StartsWith("/") && text.Contains(":") ? Melmedex.Core.DataModel.DataReference.Parse(text) : value;
        }
    }
}
