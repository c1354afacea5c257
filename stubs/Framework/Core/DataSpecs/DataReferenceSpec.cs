// Host stand-in: the specification of a member that holds a data reference.
namespace Melmedex.Core.DataSpecs
{
    public partial class DataReferenceSpec : DataSpec
    {
        public DataReferenceSpec(string name) : base(name, typeof(Melmedex.Core.DataModel.DataReference)) { }
    }
}
