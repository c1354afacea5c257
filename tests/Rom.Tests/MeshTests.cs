/*
 * Tests mesh processing for a producing ROM system. Processing in place writes full_mesh.rommsh
 * into the production directory and registers it as the system's mesh file. The custom command
 * processes any input path to any output path, and fails with a message when the input is missing.
 * Clearing removes both the registration and the file.
 */
using System;
using System.IO;
using Melmedex.Core.DataModel;
using Melmedex.Rom.Interop.Mesh;
using Xunit;

namespace Rom.Tests
{
    public class MeshTests
    {
        [Fact]
        public void SolverMeshIsProcessedInPlaceAndByTheProgram()
        {
            var host = new RomHost();
            var id = host.ProduceBaseDesignPoint();
            var directory = (string)host.Invoke("GetSystemProductionDirectoryQuery", "SolverSystemId", id);
            // No processed mesh is registered until ProcessSolverMeshCommand runs.
            Assert.Null(host.Invoke("GetMeshFileQuery", "SolverSystemId", id));
            host.Invoke("ProcessSolverMeshCommand", "SolverSystemId", id);
            var processed = (DataReference)host.Invoke("GetMeshFileQuery", "SolverSystemId", id);
            Assert.Equal(Path.Combine(directory, "full_mesh.rommsh"), host.App.Project.GetProperty(processed, "Location"));
            // The processed mesh has 10 faces, the skin of the two hexahedra.
            Assert.Equal(10, ((RomMesh)MeshFactory.LoadMesh(Path.Combine(directory, "full_mesh.rommsh"))).Faces.Count);

            var output = Path.Combine(host.Directory, "custom.rommsh");
            host.Invoke("ProcessCustomSolverMeshCommand", "InputMesh", Path.Combine(directory, "mesh.rommsh"), "OutputMesh", output);
            Assert.Equal(10, ((RomMesh)MeshFactory.LoadMesh(output)).Faces.Count);
            // none.rommsh does not exist, so the custom processing throws.
            var e = Assert.ThrowsAny<Exception>(() => host.Invoke("ProcessCustomSolverMeshCommand", "InputMesh", Path.Combine(host.Directory, "none.rommsh"), "OutputMesh", output));
            Assert.Contains("Failed to process a mesh file", e.Message);

            host.Invoke("ClearSolverMeshFile", "SolverSystemId", id);
            Assert.Null(host.Invoke("GetMeshFileQuery", "SolverSystemId", id));
            // Clearing deletes the processed file from the production directory as well as its
            // registration.
            Assert.False(File.Exists(Path.Combine(directory, "full_mesh.rommsh")));
        }
    }
}
