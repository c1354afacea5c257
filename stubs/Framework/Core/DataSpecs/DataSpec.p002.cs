// Host stand-in: members part 002 calls.
namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        /// <summary>The entity property an argument names, when it names one.</summary>
        public string PropertyOfEntity { get; set; }

        /// <summary>The text a value of this spec takes in a journal.</summary>
        public virtual string ConvertToJournalString(object value, Melmedex.Core.Commands.IExecutionContext context) { return value == null ? "None" : "\"" + value + "\""; }

        /// <summary>Converts a value given for this spec (e.g. journal text) to the type the spec holds.</summary>
        public virtual object ConvertToImplementationType(object value, Melmedex.Core.Commands.IExecutionContext context) { return value; }

        /// <summary>Checks (and may convert) a value given for this spec; returns the value to use.</summary>
        public virtual object Validate(object value, Melmedex.Core.Commands.IExecutionContext context) { return value; }
    }
}
