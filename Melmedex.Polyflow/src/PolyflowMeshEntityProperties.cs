using System.CodeDom.Compiler;

namespace Melmedex.Polyflow
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class PolyflowMeshEntityProperties
    {
        public const string File = "File";
        public const string DataConnections = "DataConnections";
        public const string OldMshHashCode = "OldMshHashCode";
        public const string OldPolyHashCode = "OldPolyHashCode";
        public const string Entity = "Entity";
        public const string ConnectionKey = "ConnectionKey";
        public const string MeshFiles = "MeshFiles";
        public const string upstream_mesh_available = "upstream_mesh_available";
        public const string OldMeshFileKey = "OldMeshFileKey";
    }
}
