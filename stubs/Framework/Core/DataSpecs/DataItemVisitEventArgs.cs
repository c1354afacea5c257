// Host stand-in: a member value met by a spec visitor.
namespace Melmedex.Core.DataSpecs
{
    public partial class DataItemVisitEventArgs : System.EventArgs
    {
        public DataItemVisitEventArgs(DataSpec dataSpec, string path, object exposedValue) { DataSpec = dataSpec; Path = path; ExposedValue = exposedValue; }
        public DataSpec DataSpec { get; private set; }
        public string Path { get; private set; }
        public object ExposedValue { get; private set; }
    }
}
