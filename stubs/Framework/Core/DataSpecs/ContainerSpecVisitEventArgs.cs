// Host stand-in: a member holding further members, met by a spec visitor.
namespace Melmedex.Core.DataSpecs
{
    public partial class ContainerSpecVisitEventArgs : System.EventArgs
    {
        public ContainerSpecVisitEventArgs(DataSpec dataSpec, string propertyPath) { DataSpec = dataSpec; PropertyPath = propertyPath; }
        public DataSpec DataSpec { get; private set; }
        public string PropertyPath { get; private set; }
    }
}
