// ROM interop stand-in: mesh files (nodes, edges, faces, elements by id, and supports as lists of entity ids).
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Newtonsoft.Json;

namespace Melmedex.Rom.Interop.Interfaces.Mesh
{
    public interface INode { IList<double> Coordinates { get; } }
    public interface IEdge { IEnumerable<INode> Nodes { get; } }
    public interface IFace { IEnumerable<INode> Nodes { get; } }
    public interface IElement { IEnumerable<INode> Nodes { get; } }
    public interface ISupport { string SolverId { get; } SupportEntityType Type { get; } }

    public interface IRomMesh : IDisposable
    {
        int NodeDimension { get; }
        void BuildExteriorMesh();
        void Save(string path);
        ISupport GetSupportById(string solverId);
        INode GetNodeById(int id);
        IEdge GetEdgeById(int id);
        IFace GetFaceById(int id);
        IElement GetElementById(int id);
    }
}

namespace Melmedex.Rom.Interop.Mesh
{
    public static class MeshFactory
    {
        public static IRomMesh LoadMesh(string path)
        {
            var mesh = new RomMesh();
            RomObject.Read(path, mesh);
            return mesh;
        }
    }

    public class MeshSupport : ISupport
    {
        [JsonProperty("solverId")] public string SolverId { get; set; }
        [JsonProperty("entityType")] public SupportEntityType Type { get; set; }
        [JsonProperty("ids")] public List<int> EntityIds = new List<int>();
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class RomMesh : IRomMesh
    {
        [JsonProperty("version")] public int Version = 1;
        [JsonProperty("unit")] public string Unit;
        [JsonProperty("dim")] public int NodeDimension { get; set; } = 3;
        [JsonProperty("nodes")] public Dictionary<int, double[]> Nodes = new Dictionary<int, double[]>();
        [JsonProperty("edges")] public Dictionary<int, int[]> Edges = new Dictionary<int, int[]>();
        [JsonProperty("faces")] public Dictionary<int, int[]> Faces = new Dictionary<int, int[]>();
        [JsonProperty("elements")] public Dictionary<int, int[]> Elements = new Dictionary<int, int[]>();
        [JsonProperty("supports")] public List<MeshSupport> Supports = new List<MeshSupport>();

        class Node : INode { public IList<double> Coordinates { get; set; } }
        class Cell : IEdge, IFace, IElement { public IEnumerable<INode> Nodes { get; set; } }

        public INode GetNodeById(int id) => new Node { Coordinates = Nodes[id] };
        Cell MakeCell(int[] nodes) => new Cell { Nodes = nodes.Select(GetNodeById).ToList() };
        public IEdge GetEdgeById(int id) => MakeCell(Edges[id]);
        public IFace GetFaceById(int id) => MakeCell(Faces[id]);
        public IElement GetElementById(int id) => MakeCell(Elements[id]);
        public ISupport GetSupportById(string solverId) => Supports.FirstOrDefault(s => s.SolverId == solverId);

        // Local node numbers of the faces of a tetrahedron (4 nodes) and of a hexahedron (8 nodes).
        static readonly int[][] TetFaces = { new[] { 0, 2, 1 }, new[] { 0, 1, 3 }, new[] { 1, 2, 3 }, new[] { 0, 3, 2 } };
        static readonly int[][] HexFaces = { new[] { 0, 3, 2, 1 }, new[] { 4, 5, 6, 7 }, new[] { 0, 1, 5, 4 }, new[] { 1, 2, 6, 5 }, new[] { 2, 3, 7, 6 }, new[] { 3, 0, 4, 7 } };

        /// <summary>
        /// Replaces the volume elements by their faces that no other element shares (the skin),
        /// keeps the nodes those faces use, and drops the supports on elements.
        /// </summary>
        public void BuildExteriorMesh()
        {
            var faces = new List<int[]>();
            foreach (var element in Elements.Values)
            {
                var local = element.Length == 4 ? TetFaces : element.Length == 8 ? HexFaces : throw new NotSupportedException("Elements of " + element.Length + " nodes are not supported.");
                faces.AddRange(local.Select(f => f.Select(i => element[i]).ToArray()));
            }
            var exterior = faces.GroupBy(f => string.Join(",", f.OrderBy(n => n))).Where(g => g.Count() == 1).Select(g => g.First());
            int nextId = Faces.Count == 0 ? 1 : Faces.Keys.Max() + 1;
            foreach (var face in exterior)
                Faces[nextId++] = face;
            Elements.Clear();
            Supports.RemoveAll(s => s.Type == SupportEntityType.Element);
            var used = new HashSet<int>(Faces.Values.Concat(Edges.Values).SelectMany(n => n));
            foreach (var id in Nodes.Keys.Where(id => !used.Contains(id)).ToList())
                Nodes.Remove(id);
            foreach (var s in Supports.Where(s => s.Type == SupportEntityType.Node))
                s.EntityIds.RemoveAll(id => !used.Contains(id));
        }

        public void Save(string path) => RomObject.Write(path, this);
        public void Dispose() { }
    }
}
