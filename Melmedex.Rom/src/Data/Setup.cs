/*
 * Holds a mesh description (regions, unit, and node, edge, face and element counts with
 * connectivity table sizes) together with the list of results. It copies this data to and from the
 * interop configuration objects. Each Write method creates a fresh configuration object, fills it
 * from the fields and saves it to the given path. LoadSetupConfiguration resumes a RomSetupCfg
 * from a file and replaces the results and regions with its contents. Mesh filling runs from
 * FillMeshConfiguration into the node, element, edge and face helpers; element sub-configurations
 * are created only for nonzero counts.
 */
using System.Collections.Generic;

using Melmedex.Core.DataSpecs;

using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;

using Newtonsoft.Json;
using System.Linq;
using System;

namespace Melmedex.Rom.Data
{
    /// <summary>
    /// This class defines the parameters of the DOC Mor UI
    /// </summary>
    [TypeSpec(Exposure = ExposureLevel.Expert)]
    public class Setup
    {
        /// <summary>
        /// List of outputs to be sampled
        /// </summary>
        [Spec(Label = "Results", Group = "ROM")]
        public readonly List<Result> Results;

        /// <summary>
        /// Regions
        /// </summary>
        [Spec(Label = "Regions", Group = "ROM")]
        public readonly List<Region> Regions;

        /// <summary>
        /// Mesh Unit
        /// </summary>
        [Spec(Label = "Mesh Unit", Group = "ROM")]
        public string MeshUnit;

        /// <summary>
        /// Number of mesh nodes, written to the node configuration together with NodeDimension.
        /// </summary>
        [Spec(Label = "Nodes Count", Group = "ROM")]
        public uint NodeCount;

        /// <summary>
        /// Dimension of mesh nodes
        /// </summary>
        [Spec(Label = "Nodes Dimension", Group = "ROM")]
        public int NodeDimension;

        /// <summary>
        /// Number of edges
        /// </summary>
        [Spec(Label = "Edge Count", Group = "ROM")]
        public uint EdgeCount;

        /// <summary>
        /// Connectivity table size of edge
        /// </summary>
        [Spec(Label = "Edge Connectivity Table Size", Group = "ROM")]
        public uint EdgeConnectivityTableSize;

        /// <summary>
        /// Number of faces, written with FaceConnectivityTableSize into the face configuration.
        /// </summary>
        [Spec(Label = "Face Count", Group = "ROM")]
        public uint FaceCount;

        [Spec(Label = "Face Connectivity Table Size", Group = "ROM")]
        public uint FaceConnectivityTableSize;

        /// <summary>
        /// Number of standard elements
        /// </summary>
        [Spec(Label = "Standard Elements Count")]
        public uint StdElementCount;

        /// <summary>
        /// Connectivity table size of standard elements
        /// </summary>
        [Spec(Label = "Standard Elements Connectivity Table Size")]
        public uint StdElementConnectivityTableSize;

        /// <summary>
        /// Number of polyhedrons
        /// </summary>
        [Spec(Label = "Polyhedrons Count")]
        public uint PolyhedronsCount;

        /// <summary>
        /// Connectivity table size of polyhedrons
        /// </summary>
        [Spec(Label = "Polyhedrons Connectivity Table Size")]
        public uint PolyhedronsConnectivityTableSize;

        /// <summary>
        /// Number of polygons
        /// </summary>
        [Spec(Label = "Polygons Count")]
        public uint PolygonsCount;

        /// <summary>
        /// Connectivity table size of polygons
        /// </summary>
        [Spec(Label = "Polygons Connectivity Table Size")]
        public uint PolygonsConnectivityTableSize;

        /// <summary>
        /// Constructor
        /// </summary>
        public Setup()
        {
            // Both lists are created once; the fields are readonly, so loading clears and refills
            // them rather than replacing them.
            Results = new List<Result>();
            Regions = new List<Region>();
        }

        /// <summary>
        /// Write the node, mesh as well as solution data configuration to a file to used by a solution plugin
        /// </summary>
        /// <param name="snapshotCfgPath">File path where to write the file</param>
        public void WriteSnapshotConfiguration(string snapshotCfgPath)
        {
            // The path is checked before any configuration object is created, so an empty path
            // leaves nothing to dispose.
            if (string.IsNullOrEmpty(snapshotCfgPath))
            {
                throw new System.ArgumentException("Value cannot be null or empty.", nameof(snapshotCfgPath));
            }

            // The using block disposes the snapshot configuration after saving, and also when
            // filling throws on an unknown support.
            using (var feRomSnapshots = new SnapshotCfg())
            {
                // Only results and regions are used; mesh counts are not part of the snapshot
                // file.
                FillSnapshotConfiguration(feRomSnapshots);
                feRomSnapshots.Save(snapshotCfgPath);
            }
        }

        /// <summary>
        /// Write the node, mesh and cad configuration to a file to used by a meshing plugin
        /// </summary>
        /// <param name="meshCfgPath">File path where to write the file</param>
        public void WriteMeshConfiguration(string meshCfgPath)
        {
            if (string.IsNullOrEmpty(meshCfgPath))
            {
                throw new System.ArgumentException("Value cannot be null or empty.", nameof(meshCfgPath));
            }

            using (var feRomFields = new MeshDataCfg())
            {
                // The mesh file gets regions, unit, and node, element, edge and face data, but no
                // results.
                FillMeshConfiguration(feRomFields);
                feRomFields.Save(meshCfgPath);
            }
        }


        /// <summary>
        /// Load setup configuration from a file
        /// </summary>
        /// <param name="setupCfgPath">File path of rom setup configuration file</param>
        public void LoadSetupConfiguration(string setupCfgPath)
        {
            if (string.IsNullOrEmpty(setupCfgPath))
            {
                throw new System.ArgumentException("Value cannot be null or empty.", nameof(setupCfgPath));
            }

            using (var pluginCfg = new RomSetupCfg())
            {
                // The file is read first. LoadSetupCfg then builds the Result and Region objects
                // while pluginCfg is still undisposed.
                pluginCfg.Resume(setupCfgPath);
                LoadSetupCfg(pluginCfg);
            }
        }

        /// <summary>
        /// Fill the setup configuration
        /// </summary>
        /// <param name="setupCfg">Setup configuration</param>
        public void FillSetupConfiguration(RomSetupCfg setupCfg)
        {
            // Mesh data is written first, then one field per Field-type result. Results of other
            // types are not written, so a write followed by a load keeps only field results.
            FillMeshConfiguration(setupCfg.MeshDataCfg);

            FillFieldsConfiguration(setupCfg);
        }

        internal void FillNodeConfiguration(NodeDataCfg nodeCfg)
        {
            nodeCfg.Count = NodeCount;
            nodeCfg.Dimension = NodeDimension;
        }

        internal void FillStdElementConfiguration(StdElementDataCfg elementCfg)
        {
            elementCfg.Count = StdElementCount;
            elementCfg.ConnectivityTableSize = StdElementConnectivityTableSize;
        }

        internal void FillPolygonConfiguration(PolygonDataCfg polygonCfg)
        {
            polygonCfg.Count = PolygonsCount;
            polygonCfg.ConnectivityTableSize = PolygonsConnectivityTableSize;
        }

        internal void FillPolyhedronConfiguration(PolyhedronDataCfg polyhedronCfg)
        {
            polyhedronCfg.Count = PolyhedronsCount;
            polyhedronCfg.ConnectivityTableSize = PolyhedronsConnectivityTableSize;
        }

        void FillFaceConfiguration(FaceDataCfg faceCfg)
        {
            faceCfg.ConnectivityTableSize = FaceConnectivityTableSize;
            faceCfg.Count = FaceCount;
        }

        void FillEdgeConfiguration(EdgeDataCfg edgeCfg)
        {
            edgeCfg.ConnectivityTableSize = EdgeConnectivityTableSize;
            edgeCfg.Count = EdgeCount;
        }

        /// <summary>
        /// Each user element kind gets a sub-configuration only when its count is above zero; a
        /// zero count leaves that kind unconfigured rather than configured as empty.
        /// </summary>
        internal void FillUserElementConfiguration(UserElementDataCfg userElementCfg)
        {
            if (PolygonsCount > 0)
            {
                var polygonCfg = userElementCfg.ConfigurePolygonData();
                FillPolygonConfiguration(polygonCfg);
            }

            if (PolyhedronsCount > 0)
            {
                var polyhedronCfg = userElementCfg.ConfigurePolyhedronData();
                FillPolyhedronConfiguration(polyhedronCfg);
            }
        }

        internal void FillElementConfiguration(ElementDataCfg elementCfg)
        {
            if (StdElementCount > 0)
            {
                var stdElementCfg = elementCfg.ConfigureStdElementData();
                FillStdElementConfiguration(stdElementCfg);
            }
            // Matches the checks inside FillUserElementConfiguration, so the user element section
            // is created only when at least one of its two parts will be filled.
            if (PolygonsCount > 0 || PolyhedronsCount > 0)
            {
                var userElementCfg = elementCfg.ConfigureUserElementData();
                FillUserElementConfiguration(userElementCfg);
            }
        }

        internal void FillMeshConfiguration(MeshDataCfg meshCfg)
        {
            // Regions are added in list order, each filling its own newly added region entry.
            foreach (var region in Regions)
            {
                var regionCfg = meshCfg.AddRegion();
                region.FillRegionConfiguration(regionCfg);
            }

            meshCfg.Unit = MeshUnit;

            // Node, edge and face data are written even when their counts are zero, unlike element
            // data, which depends on nonzero counts.
            FillNodeConfiguration(meshCfg.NodeDataCfg);

            FillElementConfiguration(meshCfg.ElementDataCfg);

            FillEdgeConfiguration(meshCfg.EdgeDataCfg);

            FillFaceConfiguration(meshCfg.FaceDataCfg);
        }

        /// <summary>
        /// Results are processed in list order, so a support or component entry added for an
        /// earlier result is reused by later ones.
        /// </summary>
        internal void FillSnapshotConfiguration(SnapshotCfg snapshotCfg)
        {
            foreach (var result in Results)
            {
                result.FillRomSnapshotConfiguration(snapshotCfg, Regions);
            }
        }

        internal void FillFieldsConfiguration(RomSetupCfg romPluginCfg)
        {
            // Only Field results produce a field entry; other result types are skipped.
            foreach (var result in Results.Where(result => result.ResultType == ResultType.Field))
            {
                var fieldCfg = romPluginCfg.AddField();
                result.FillFieldConfiguration(fieldCfg);
            }
        }

        internal void LoadSetupCfg(RomSetupCfg setupCfg)
        {
            // Clearing first makes loading a replacement. Regions are refilled in LoadMeshCfg,
            // which only appends, so calling it alone adds to any existing regions.
            Results.Clear();
            Regions.Clear();

            Results.AddRange(setupCfg.Fields.Select(cfg => new Result(cfg)));

            LoadMeshCfg(setupCfg.MeshDataCfg);
        }

        internal void LoadMeshCfg(MeshDataCfg meshDataCfg)
        {
            Regions.AddRange(meshDataCfg.RegionCfgs.Select(cfg => new Region(cfg)));
            MeshUnit = meshDataCfg.Unit;
            NodeCount = meshDataCfg.NodeDataCfg.Count;
            NodeDimension = meshDataCfg.NodeDataCfg.Dimension;

            EdgeCount = meshDataCfg.EdgeDataCfg.Count;
            EdgeConnectivityTableSize = meshDataCfg.EdgeDataCfg.ConnectivityTableSize;

            FaceCount = meshDataCfg.FaceDataCfg.Count;
            FaceConnectivityTableSize = meshDataCfg.FaceDataCfg.ConnectivityTableSize;

            // Resetting before the try-get gives zero when the mesh has no standard element data.
            // A later write then skips that section through the nonzero check in
            // FillElementConfiguration.
            StdElementCount = 0;
            StdElementConnectivityTableSize = 0;

            if (meshDataCfg.ElementDataCfg.TryGetStdElementDataCfg(out var stdElementData))
            {
                StdElementCount = stdElementData.Count;
                StdElementConnectivityTableSize = stdElementData.ConnectivityTableSize;
            }

            // All four polygon and polyhedron values are reset, so missing user element data
            // leaves them at zero and they are not written back.
            PolygonsCount = 0;
            PolygonsConnectivityTableSize = 0;
            PolyhedronsCount = 0;
            PolyhedronsConnectivityTableSize = 0;

            if (meshDataCfg.ElementDataCfg.TryGetUserElementDataCfg(out var userElementData))
            {
                // Polygon and polyhedron data are read independently; a user element configuration
                // may hold either, both or neither.
                if (userElementData.TryGetPolygonDataCfg(out var polygonData))
                {
                    PolygonsCount = polygonData.Count;
                    PolygonsConnectivityTableSize = polygonData.ConnectivityTableSize;
                }

                if (userElementData.TryGetPolyhedronDataCfg(out var polyhedronData))
                {
                    PolyhedronsCount = polyhedronData.Count;
                    PolyhedronsConnectivityTableSize = polyhedronData.ConnectivityTableSize;
                }
            }
        }
    }
}
