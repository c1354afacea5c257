// Host stand-in: members part 002 calls.
namespace Melmedex.Core.DataSpecs
{
    public partial class SpecAttribute
    {
        /// <summary>The text a value of this spec takes in a journal.</summary>
        public virtual string ConvertToJournalString(object value, Melmedex.Core.DataModel.IExecutionContext context) { return value == null ? "None" : "\"" + value + "\""; }

        /// <summary>Converts a value given for this spec (e.g. journal text) to the type the spec holds.</summary>
        public virtual object ConvertToImplementationType(object value, Melmedex.Core.DataModel.IExecutionContext context) { return value; }

        /// <summary>Checks (and may convert) a value given for this spec; returns the value to use.</summary>
        public virtual object Validate(object value, Melmedex.Core.DataModel.IExecutionContext context) { return value; }
    }
}
