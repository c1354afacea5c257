// Host stand-in: members part 001 calls.
namespace Melmedex.Core.DataModel
{
    public partial class DataEntityAttribute
    {
        public bool IsDesignPointInvariant { get; set; }
        public bool ReuseJournalVariables { get; set; }

        public static void RegisterDataEntitiesIfGlobal(System.Collections.Generic.IEnumerable<System.Type> types) { }
    }
}
