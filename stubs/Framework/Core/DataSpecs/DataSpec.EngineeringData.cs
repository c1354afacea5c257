// Host stand-in: members part 002 calls.
namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        /// <summary>The entity property an argument names, when it names one.</summary>
        public string PropertyOfEntity { get; set; }
    }
}
