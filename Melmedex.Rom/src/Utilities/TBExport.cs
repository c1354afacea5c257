/*
 * Exports each solver system's cached snapshots to a folder per system and result, holding a
 * binary point file, a CSV table of varying input parameters, one binary value file per snapshot
 * and a JSON settings file. Export selects the systems, sizes one progress task and builds one
 * TBExport per system. ExportSystemData loads the mesh into _mesh, and ExportResult resumes the
 * first cached snapshot into _referenceSnapshot, which GetEntities reads for entity ids. Both
 * fields are disposed when their using blocks end, so the helpers that read them must run inside
 * those blocks.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core;
using Melmedex.Core.Messaging;

using Melmedex.Utilities.FormatWriter;

using Melmedex.ParameterManager;

using Melmedex.Rom.Interop.Snapshot;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Mesh;
using Melmedex.Rom.Interop.Interfaces.Mesh;

using Melmedex.Rom.Data;
using Melmedex.Rom.DataObjects;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Melmedex.Rom.Interop.Configuration;
using SupportEntityType = Melmedex.Rom.Interop.Configuration.SupportEntityType;

namespace Melmedex.Rom.Utilities
{
  internal class TBExport
  {
    public TBExport(IFullContext context, SolverSystemHandlerDataObject system, string destinationFolder)
    {
      _context = context;
      _destinationFolder = destinationFolder;

      // Keeps only input parameters whose value differs between cache entries; a parameter equal
      // to 5 in every snapshot has one distinct value, is dropped, and gets no CSV column.
      _parameterPlatformIds = ParameterManager.Queries.GetAllParametersQuery.InvokeAndWait(context)
        .Where(parameter => ParameterHelper.GetParameterUsage(context, parameter) == RomParameterUsage.Input)
        .Select(parameter => ParameterHelper.GetParameterPlatformID(context, parameter))
        .Where(parameterId => system.SnapshotCache.Entries.Select(entry => entry.InputPoint.GetValue(parameterId)).Distinct().Count() > 1)
        .ToList();
      // Captions follow _parameterPlatformIds index for index, and GetCsvHeader and GetCsvEntry
      // rely on that shared order to line up columns.
      _parameterCaptions = _parameterPlatformIds.Select(parameterId => ParameterHelper.GetParameter(context, parameterId))
        .Select(parameter => Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, parameter, "DisplayText"))
        .Cast<string>().ToList();

      _system = system;
      var setupData = _context.Project.Bind<SetupDataObject>(_system.Setup);
      // ToDictionary throws if two regions list a support with the same id.
      _allSupports = setupData.Setup.Regions.SelectMany(region => region.Supports)
        .ToDictionary(support => support.Id, support => support);
      _resultsToExport = setupData.Setup.Results.ToList();
    }

    public static void Export(IFullContext context, string destinationFolder)
    {
      // Takes only production-mode systems that have at least one cached snapshot.
      var systems = SolverSystemHandlerDataObject.GetAllSolverSystemHandlers(context)
        .Where(sshdo => sshdo.ActionMode == ActionMode.Production && sshdo.SnapshotCache.Entries.Any()).ToList();
      Directory.CreateDirectory(destinationFolder);

      // Work units: one per system for the mesh read, one per result and snapshot
      // (ExportSnapshot), one per result and support (ExportMeshCoordinates). With 2 results, 10
      // snapshots and 3 plus 4 supports that is 1 + 20 + 7 = 28.
      var totalWork = systems.Sum(system =>
      {
        var setupData = context.Project.Bind<SetupDataObject>(system.Setup);
        var results = setupData.Setup.Results.ToList();
        return 1 + results.Count * system.SnapshotCache.Entries.Count() + results.Sum(result => result.SupportIds.Count);
      });
      var title = Message.Format("Exporting learning data to TwinBuilder...");
      context.ProgressMonitor.BeginTask(title, totalWork);

      foreach (var system in systems)
      {
        // Checked only between systems; a system already running stops at its own Cancelled
        // checks.
        if (context.CancellationStatus == CommandCancellationStatus.Cancelling || context.CancellationStatus == CommandCancellationStatus.Cancelled)
          break;

        TBExport exporter = new TBExport(context, system, destinationFolder);
        exporter.ExportSystemData();
      }

      context.ProgressMonitor.EndTask();
    }

    private bool Cancelled
    {
      get { return _context.CancellationStatus == CommandCancellationStatus.Cancelling || _context.CancellationStatus == CommandCancellationStatus.Cancelled; }
    }

    private void ExportSystemData()
    {
      // Without a mesh file the path is null, and so is _mesh.
      var meshFilePath = _system.MeshFile == null ? null : Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(_context, _system.MeshFile, "Location") as string;

      _context.ProgressMonitor.TaskDetails = Message.Format("Reading the mesh for {0}.", _system.Name);
      _context.ProgressMonitor.UpdateTask();

      // The mesh is also stored in _mesh so the coordinate helpers can reach it; it is disposed
      // when this block ends.
      using (var mesh = _mesh = meshFilePath != null ? MeshFactory.LoadMesh(meshFilePath) : null)
      {
        foreach (var result in _resultsToExport)
        {
          if (Cancelled)
            return;
          ExportResult(result);
        }
      }
    }

    private void ExportResult(Result result)
    {
      // Invalid file name characters are replaced, so a result caption containing '/' still yields
      // one folder.
      string resultCaption = sanitizeStringForFileSystem(_system.Name + "-" + result.Identifier.Caption);
      string systemDestinationFolder = Path.Combine(_destinationFolder, resultCaption);
      string meshDestinationPath = Path.Combine(systemDestinationFolder, "points.bin");
      string csvDestinationPath = Path.Combine(systemDestinationFolder, "doe.csv");
      string settingsDestinationPath = Path.Combine(systemDestinationFolder, "settings.json");
      string snapshotDestinationDir = Path.Combine(systemDestinationFolder, "Snapshots");

      // The dictionary indexer throws KeyNotFoundException if a result names a support no region
      // declares.
      var supports = result.SupportIds.Select(id => _allSupports[id]).ToList();

      // The first cache entry acts as the reference snapshot that maps supports to entity ids for
      // the point file and the settings.
      using (var referenceSnapshot = _referenceSnapshot = new Snapshot())
      {
        referenceSnapshot.Resume(Files.GetFullPath(_context, _system.Name, _system.SnapshotCache.Entries.First().SnapshotFile));

        // A failed point export is reported, and the snapshots and settings are still written.
        try
        {
          _context.ProgressMonitor.TaskDetails = Message.Format("Mesh for {0} of {1}.", result.Identifier.Caption, _system.Name);
          ExportMeshCoordinates(supports, meshDestinationPath);
        }
        catch (Exception ex)
        {
          Session.PublishMessage(_context, MessageType.Error, "ExportTBMeshFailed", "TBExport",
            Message.Format("Failed to export the node coordinates for TwinBuilder."), ex.Message);
        }

        ExportSnapshots(supports, result, csvDestinationPath, snapshotDestinationDir);
        ExportSettings(result, supports, settingsDestinationPath);
      }
    }

    private void ExportMeshCoordinates(List<Support> supports, string destMesh)
    {
      Directory.CreateDirectory(Path.GetDirectoryName(destMesh));

      // Lazy, and in the same order as supports, which is the order used by the snapshot and
      // settings files too.
      var sortedSupports = supports.Select(support => _mesh.GetSupportById(support.Id));

      using (var meshFile = File.Create(destMesh))
      {
        // The 8-byte header is the total entity count times 3, one double per axis; supports of
        // 100 and 50 entities give 450.
        byte[] writableNodesIdsCount = BitConverter.GetBytes(supports.Sum(support => (long) support.EntityCount) * 3);
        meshFile.Write(writableNodesIdsCount, 0, writableNodesIdsCount.Length);

        foreach (ISupport support in sortedSupports)
        {
          // Returning here leaves a file whose header counts more values than were written.
          if (Cancelled)
            return;

          _context.ProgressMonitor.UpdateTask();

          IEnumerable<IList<double>> entityCoordinates = null;

          // Ids come from the reference snapshot; a support it lacks writes no coordinates.
          IEnumerable<int> entityIds = GetEntities(support.SolverId) ?? Enumerable.Empty<int>();
          switch (support.Type)
          {
            case SupportEntityType.Node: entityCoordinates = GetCoordinatesOfNodeSupport(entityIds); break;
            case SupportEntityType.Element: entityCoordinates = GetCoordinatesOfElementSupport(entityIds); break;
            case SupportEntityType.Face: entityCoordinates = GetCoordinatesOfFaceSupports(entityIds); break;
            case SupportEntityType.Edge: entityCoordinates = GetCoordinatesOfEdgeSupport(entityIds); break;
          }
          // Two-dimensional meshes get a zero z appended, so each entity takes three doubles.
          bool writeZ = _mesh.NodeDimension == 2;

          foreach (var entity in entityCoordinates ?? Enumerable.Empty<IList<double>>())
          {
            if (Cancelled)
              return;

            foreach (var entityCoordinate in entity)
            {
              byte[] destByte = BitConverter.GetBytes(entityCoordinate);
              meshFile.Write(destByte, 0, destByte.Length);
            }

            if (writeZ)
            {
              byte[] zZero = BitConverter.GetBytes(0.0d);
              meshFile.Write(zZero, 0, zZero.Length);
            }
          }
        }
      }
    }

    /// <summary>
    /// Finds the support configuration with this solver id, takes its first component, and yields
    /// entity ids in stored index order. Evaluation is lazy and reads _referenceSnapshot when
    /// enumerated, so it must be consumed inside ExportResult's using block. Returns null when no
    /// configuration matches.
    /// </summary>
    private IEnumerable<int> GetEntities(string supportId)
    {
      foreach (var supportCfg in _referenceSnapshot.Configuration.SupportCfgs)
      {
        if (supportCfg.SolverId != supportId)
          continue;

        string componentId = _referenceSnapshot.Configuration.GetComponentsOfSupport(supportCfg).First().SolverId;
        var scd = _referenceSnapshot.GetComponentData(componentId, supportCfg.SolverId);
        return Enumerable.Range(0, (int) scd.AssignedEntityValueCount).Select(index =>
        {
          uint entityId;
          double val;
          scd.GetValue((uint) index, out entityId, out val);
          return (int) entityId;
        });
      }
      return null;
    }

    private void ExportSettings(Result result, List<Support> supports, string destination)
    {
      var jsonObject = new JObject();
      jsonObject["name"] = result.Identifier.Caption;
      if (!string.IsNullOrEmpty(result.Unit))
        jsonObject["unit"] = result.Unit;

      // One component is scalar, two or three are written as three values, six as a symmetric 3x3;
      // other counts make GetComponentOrdering throw in ExportSnapshots, before this runs.
      switch (result.Components.Count)
      {
        case 1: jsonObject["dimensionality"] = new JArray(1); break;
        case 2:
        case 3:
          jsonObject["dimensionality"] = new JArray(3);
          // A length quantity is flagged as a deformation.
          if (result.QuantityName == "Length")
            jsonObject["deformation"] = true;
          break;
        case 6:
          jsonObject["dimensionality"] = new JArray(3, 3);
          jsonObject["symmetricalDim"] = true;
          break;
      }

      long currentId = 0;

      var ids = new List<int>();
      jsonObject["namedSelections"] = new JObject();
      foreach (var support in supports)
      {
        // Each support gets the range [first, -1, last] in the concatenated entity order; supports
        // of 100 and 50 entities give [0,-1,99] and [100,-1,149].
        long lastId = currentId + support.EntityCount - 1;
        jsonObject["namedSelections"][support.Id] = new JArray(currentId, -1, lastId);
        // Ids are appended support by support in the same order as the ranges above.
        ids.AddRange((GetEntities(support.Id) ?? Enumerable.Empty<int>()).CompressConsecutive());
        currentId = lastId + 1;
      }
      jsonObject["ids"] = new JArray(ids);

      using (var sw = File.CreateText(destination))
      using (var jw = new JsonTextWriter(sw))
      {
        jw.Formatting = Formatting.Indented;
        jsonObject.WriteTo(jw);
      }
    }

    private IEnumerable<IList<double>> GetCoordinatesOfEdgeSupport(IEnumerable<int> entityIds)
    {
      foreach (var entityId in entityIds)
      {
        IEdge edge = _mesh.GetEdgeById(entityId);
        // An edge is written as the mean of its node coordinates.
        yield return GetCenterOfNodes(edge.Nodes.ToList(), _mesh.NodeDimension);
      }
    }

    private IEnumerable<IList<double>> GetCoordinatesOfFaceSupports(IEnumerable<int> entityIds)
    {
      foreach (var entityId in entityIds)
      {
        IFace face = _mesh.GetFaceById(entityId);
        yield return GetCenterOfNodes(face.Nodes.ToList(), _mesh.NodeDimension);
      }
    }

    private IEnumerable<IList<double>> GetCoordinatesOfNodeSupport(IEnumerable<int> entityIds)
    {
      foreach (var entityId in entityIds)
      {
        INode node = _mesh.GetNodeById(entityId);
        // Node coordinates are yielded as stored, without padding to the mesh dimension.
        yield return node.Coordinates;
      }
    }

    private IEnumerable<IList<double>> GetCoordinatesOfElementSupport(IEnumerable<int> entityIds)
    {
      foreach (var entityId in entityIds)
      {
        IElement element = _mesh.GetElementById(entityId);
        yield return GetCenterOfNodes(element.Nodes.ToList(), _mesh.NodeDimension);
      }
    }

    /// <summary>
    /// Averages each axis over the nodes, so (0,0) and (2,4) give (1,2). An empty node list makes
    /// Average throw.
    /// </summary>
    private IList<double> GetCenterOfNodes(List<INode> nodes, int dimension)
    {
      var result = new List<double>();

      for (int i = 0; i < dimension; ++i)
      {
        // Average runs at once, so the lambda reads the current i.
        result.Add(nodes.Average(node => node.Coordinates[i]));
      }

      return result;
    }

    private void ExportSnapshots(List<Support> supports, Result result, string destCsvFile, string destSnapshotDir)
    {
      // Snapshot file names in the cache are resolved against this system folder.
      string inputSnapshotDir = Files.GetSystemFullPath(_context, _system.Name);
      Directory.CreateDirectory(destSnapshotDir);
      // Throws for unsupported component counts; this is outside the per-snapshot try, so the
      // exception leaves ExportResult before the settings are written.
      var orderedComponents = GetComponentOrdering(result);

      using (var csv = new CsvWriter(destCsvFile, false))
      {
        csv.WriteLineFields(GetCsvHeader(result));

        // The 1-based counter also advances after a failure, so file numbers follow cache order
        // and a failed snapshot leaves a gap in the numbering and no CSV row.
        int current = 1;
        int count = _system.SnapshotCache.Entries.Count();
        foreach (var snapshotCacheEntry in _system.SnapshotCache.Entries)
        {
          if (Cancelled)
            return;

          _context.ProgressMonitor.TaskDetails = Message.Format("Snapshot {0}/{1} for {2} of {3}.", current, count, result.Identifier.Caption, _system.Name);

          var srcSnapshot = Path.Combine(inputSnapshotDir, snapshotCacheEntry.SnapshotFile);
          var destSnapshotName = String.Format("snapshot_{0}.bin", current);
          var destSnapshot = Path.Combine(destSnapshotDir, destSnapshotName);

          // A failing snapshot is reported and the loop moves on to the next one.
          try
          {
            ExportSnapshot(srcSnapshot, destSnapshot, supports, orderedComponents);
            csv.WriteLineFields(GetCsvEntry(snapshotCacheEntry.InputPoint, destSnapshotName));
          }
          catch (Exception ex)
          {
            Session.PublishMessage(_context, MessageType.Error, "ExportTBSnapshotFailed", "TBExport",
              Message.Format("Failed to export the snapshot {0} for TwinBuilder.", snapshotCacheEntry.SnapshotFile), ex.Message);
          }
          ++current;
        }
      }
    }

    private List<Component> GetComponentOrdering(Result result)
    {
      switch (result.Components.Count)
      {
        case 1: return result.Components;
        // Two components are padded with a null slot, which GetEntityValuesByIndex writes as 0.0
        // so each entity has three values.
        case 2: return new List<Component>() { result.Components[0], result.Components[1], null };
        case 3: return result.Components;
        // Six components are written in the order 0, 1, 2, 4, 5, 3.
        case 6: return new List<Component>() { result.Components[0], result.Components[1], result.Components[2], result.Components[4], result.Components[5], result.Components[3] };
      }

      throw new InvalidOperationException(Message.Format("Only scalar, 2D, 3D and tensor results are supported."));
    }

    private LineFields GetCsvHeader(Result result)
    {
      // The first column, headed by the result caption, holds the snapshot file name.
      var header = new string[] { result.Identifier.Caption };
      return new LineFields(header.Concat(_parameterCaptions));
    }

    private LineFields GetCsvEntry(PointBase point, string snapshotName)
    {
      var entry = new object[] { snapshotName };
      // Values are taken in _parameterPlatformIds order so they match the header captions.
      return new LineFields(entry.Concat(_parameterPlatformIds.Select(point.GetValue).Cast<object>()));
    }

    private void ExportSnapshot(string srcSnapshot, string destSnapshot, List<Support> supports, List<Component> components)
    {
      _context.ProgressMonitor.UpdateTask();

      using (var inSnapshot = new Snapshot())
      using (var outSnapshot = File.Create(destSnapshot))
      {
        inSnapshot.Resume(srcSnapshot);
        // The header counts doubles: entities times component slots, so 150 entities with 3 slots
        // give 450.
        byte[] writableNodesDataCount = BitConverter.GetBytes((supports.Sum(support => (long) support.EntityCount)) * components.Count);
        outSnapshot.Write(writableNodesDataCount, 0, writableNodesDataCount.Length);
        foreach(var support in supports)
        {
          // Each slot holds this support's data for one component, or null for a padding slot.
          var componentEntities = components.Select(component => component == null ? null : inSnapshot.GetComponentData(component.Identifier.Id, support.Id)).ToList();
          uint entityCount = support.EntityCount;
          // Values are read by storage index 0 to EntityCount-1, which must match the id order
          // GetEntities reads from the reference snapshot for the points and settings to line up.
          for (uint index = 0; index < entityCount; ++index)
          {
            byte[] entityValues = GetEntityValuesByIndex(index, componentEntities);
            outSnapshot.Write(entityValues, 0, entityValues.Length);
          }
          // Component data is cleared after each support to free its memory before the next one.
          componentEntities.ForEach(componentEntity => componentEntity?.ClearMemory());
        }
      }
    }

    private static byte[] GetEntityValuesById(uint entityId, List<SnapshotComponentData> componentEntities)
    {
      return componentEntities
        .Select(componentData => componentData?.GetValueByEntityId(entityId) ?? 0.0d)
        .SelectMany(BitConverter.GetBytes).ToArray();
    }

    private static byte[] GetEntityValuesByIndex(uint entityIndex, List<SnapshotComponentData> componentEntities)
    {
      // A null slot leaves value at its initial 0.0, so padding writes a zero double.
      return componentEntities
        .Select(componentData => { uint tmp; double value = 0.0d; componentData?.GetValue(entityIndex, out tmp, out value); return value; })
        .SelectMany(BitConverter.GetBytes).ToArray();
    }

    /// <summary>
    /// Each character that Path.GetInvalidFileNameChars reports becomes '_'.
    /// </summary>
    private static string sanitizeStringForFileSystem(string str)
    {
      foreach (var c in Path.GetInvalidFileNameChars())
      {
        str = str.Replace(c, '_');
      }

      return str;
    }

    private IFullContext _context;
    private string _destinationFolder;
    private List<string> _parameterPlatformIds;
    private List<string> _parameterCaptions;
    /// <summary>
    /// Valid only inside ExportSystemData's using block; null when the system has no mesh file.
    /// </summary>
    private IRomMesh _mesh;
    /// <summary>
    /// Valid only inside ExportResult's using block, and replaced for each result.
    /// </summary>
    private Snapshot _referenceSnapshot;
    private SolverSystemHandlerDataObject _system;
    private Dictionary<string, Support> _allSupports;
    private List<Result> _resultsToExport;
  }
}
