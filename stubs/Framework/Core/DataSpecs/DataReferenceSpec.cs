// Host stand-in: the spec of a member holding a data reference; converts journal text to a reference.
using System;

namespace Melmedex.Core.DataSpecs
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DataReferenceSpec : SpecAttribute
    {
        /// <summary>A reference, or its text ("/container/type:name"), as a reference.</summary>
        public object ConvertToImplementationType(object value, Melmedex.Core.IExecutionContext context)
        {
            var text = value as string;
            return text != null && text.StartsWith("/") && text.Contains(":") ? Melmedex.Core.DataModel.DataReference.Parse(text) : value;
        }
    }
}
