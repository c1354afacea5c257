// Stand-in program: "Rom.MeshProcessing.exe <input mesh> <output mesh>" writes the exterior mesh of the input;
// on failure it prints the reason on standard output and exits with 1.
using System;
using Melmedex.Rom.Interop.Mesh;

static class Program
{
    static int Main(string[] args)
    {
        try
        {
            if (args.Length != 2)
                throw new ArgumentException("Usage: Rom.MeshProcessing <input mesh> <output mesh>");
            using (var mesh = MeshFactory.LoadMesh(args[0]))
            {
                mesh.BuildExteriorMesh();
                mesh.Save(args[1]);
            }
            return 0;
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            return 1;
        }
    }
}
