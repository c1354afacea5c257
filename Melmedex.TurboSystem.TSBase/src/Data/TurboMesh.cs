using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Melviren.CCL;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Events;
using Melmedex.CFX.Foundation.DataTransfer;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Messaging;
using Melmedex.Core.Preference.Queries;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.TurboSystem.TSBase.App;
using Melmedex.TurboSystem.TSBase.DataTransfer;
using Melmedex.TurboSystem.TSBase.Utils;

namespace Melmedex.TurboSystem.TSBase.Data
{

	/// <summary>
	/// DataObject defining a TurboMesh.
	/// </summary>
	[DataEntity("TurboMeshProperties",
		MemberApplicabilityHandler = typeof(TurboMeshMemberApplicabilityHandler),
		Exposure = ExposureLevel.Public,
		JournalVariableName = "turboMeshProperties",
		ContainerTypes = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh")]
	public class TurboMesh : CUESourceDataObject, ISingleEntityModifiedEventHandler
	{
		/// <summary>
		/// How an inlet or outlet opening is placed. AdjacentBlade makes GetUpstreamGeometryData
		/// look up the neighbouring bladerow's data and write its profile file, and HandleEvent
		/// turns off the matching InletBlock or OutletBlock when this value is chosen.
		/// </summary>
		[Spec(OptionLabels = new string[] { "Manual", "Adjacent Blade" })]
		public enum OpeningPositionMethod
		{
			// The values are cast from the enum, so their integer order must match the two option
			// labels above.
			Manual = 0,
			AdjacentBlade = 1
		}

		/// <summary>
		/// Registered reference to the DEF mesh file that the proxy's Save writes. The GTM and CGNS
		/// outputs are converted from this file on demand.
		/// </summary>
		DataReference _defFile;
		/// <summary>
		/// Registered reference to the .gtm output, created by WriteGTMFileIfRequired when it is
		/// first needed.
		/// </summary>
		DataReference _gtmFile;
		/// <summary>
		/// Registered reference to the .cgns output, created by WriteCGNSFileIfRequired when it is
		/// first needed.
		/// </summary>
		DataReference _cgnsFile;
		/// <summary>
		/// Container outputs time recorded after the last successful CGNS export.
		/// WriteCGNSFileIfRequired exports again only when this is older than the current outputs
		/// time, and RemoveOutputs resets it to 0 so the next request exports.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Private, Usage = SpecUsage.Soft)]
		public long CGNSFileTimeStamp;
		/// <summary>
		/// Outputs time recorded after the last GTM conversion, whichever way it ran. Reset to 0 by
		/// RemoveOutputs so the next WriteGTMFileIfRequired converts again when a DEF file exists.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Private, Usage = SpecUsage.Soft)]
		public long GTMFileTimeStamp;

		// System states
		String _tgStateGeneral;
		/// <summary>
		/// CCL text for the topology, stored through TopologyState, whose setter may rewrite it
		/// before storing.
		/// </summary>
		String _tgStateTopology;
		/// <summary>
		/// The remaining state strings are replayed into the proxy only when it needs full state:
		/// when the editor has a GUI, or in Update when the proxy was started for that call.
		/// </summary>
		String _tgStateMesh;
		String _tgStateViews;
		String _tgStateExpressions;
		String _tgStateOutputParams;
		/// <summary>
		/// Holds a COMMAND FILE block. ExtractTGVersion derives it from GeneralState when it is
		/// empty, and it is prepended to the topology CCL each time that CCL is replayed.
		/// </summary>
		String _tgStateVersion;

		/// <summary>
		/// When true, LoadEditorData leaves the topology suspended after loading and skips mesh
		/// generation.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Private, Usage = SpecUsage.Soft, Default = false)]
		public bool IsTopologySuspended;

		/// <summary>
		/// After Update runs, false here makes Update throw. During editor loading, true (with
		/// topology not suspended) triggers GenerateMesh.
		/// </summary>
		bool _isMeshAvailable;

		/// <summary>
		/// Checked only by Update when a mesh is available: true makes the update fail with a
		/// user-readable error.
		/// </summary>
		bool _badVolumesExist;

		/// <summary>
		/// Checked only by Update: true produces a warning, not a failure.
		/// </summary>
		bool _badAnglesExist;

		/// <summary>
		/// Created in init and subscribed for modifications of this entity, so property changes
		/// reach HandleEvent. ShutdownSourceDataObject unsubscribes it.
		/// </summary>
		private SingleEntityModifiedObserver _selfModifiedObserver;
		/// <summary>
		/// Set when the mesh held by the proxy is not yet on disk: by SignalEditorChange, by
		/// RemoveOutputs, or by LoadEditorData when the DEF file is missing.
		/// WriteMeshFileIfRequired saves while it is set, it is passed to the proxy's Save, and
		/// MeshFileSaved clears it.
		/// </summary>
		bool _needMeshSave;

		/// <summary>
		/// Path of the .inf file last written from point data. RemoveLocalPointDataFiles falls back
		/// to a freshly generated name when this is empty.
		/// </summary>
		private String _localINFFilename = String.Empty;
		/// <summary>
		/// Paths of the adjacent-row profile files written by WriteBladerowToFile. They are empty
		/// when that adjacent row is not used, and are passed to the proxy's LoadGeometry.
		/// </summary>
		private String _upstreamBladeFilename = String.Empty;
		private String _downstreamBladeFilename = String.Empty;

		/// <summary>
		/// Populated only while the editor is open, by AddPropertyToCCLLinks. ForceProxyRelease
		/// detaches and clears them through RemovePropertyLinks.
		/// </summary>
		private List<PropertyToCCLParameterLink> _propertyToCCLLinks = new List<PropertyToCCLParameterLink>();

		#region TurboGrid Geometry Selection options
		/// <summary>
		/// Ignore upstream blade names
		/// </summary>
		[Spec(Label = "Ignore Upstream Blade Names", Default = false,
			Group = "Geometry Selection",
			Exposure = ExposureLevel.Public, Usage = default(SpecUsage))]
		public bool IgnoreBladeNamesInINF;

		/// <summary>
		/// For point data this is the flowpath's display name, mapped to its ID through the table
		/// ExtractBladeRows builds. For CAD data it is a key of FlowPathBladeRows. It is cleared
		/// whenever the upstream data switches between the two kinds.
		/// </summary>
		[Spec(IsOptional = true, Label = "Flowpath", Default = "",
			Group = "Geometry Selection",
			Exposure = ExposureLevel.Public)]
		public string SelectedFlowpathName;

		/// <summary>
		/// Bladerow number inside the selected point-data flowpath, compared with the integer keys
		/// ExtractBladeRows produces.
		/// </summary>
		[Spec(IsOptional = true, Label = "Bladerow Number", Default = 1,
			Group = "Geometry Selection",
			Exposure = ExposureLevel.Public)]
		public int SelectedBladerowNum;

		/// <summary>
		/// Flowpath list that ExtractBladeRows writes in the form "name:row, row; name:row", for
		/// example "A:1, 2; B:1". The FlowPathBladeRows getter parses it back when its cache is
		/// empty.
		/// </summary>
		[Spec(IsOptional = true, Label = "Flowpath Options", Access = SpecAccess.Protected,
			Group = "Geometry Selection",
			Exposure = ExposureLevel.Public)]
		public string AvailableFlowpaths = "";

		/// <summary>
		/// Row numbers of the selected point-data flowpath, refilled on each retrieval. A count of
		/// one forces both opening methods back to Manual.
		/// </summary>
		[Spec(Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Private, Usage = SpecUsage.Soft)]
		public List<int> BladerowNumberChoices = new List<int>();

		/// <summary>
		/// True when the last retrieval found no point data and used the CAD transfer file with
		/// init CCL. It decides whether LoadCADGeometry or LoadGeometry is called.
		/// </summary>
		bool _upstreamGeometryIsCAD;

		/// <summary>
		/// Maps a flowpath key to entries of the form "id:name". For point data both parts are the
		/// row number; for CAD data they are the blade-row object name and the main blade's user
		/// name.
		/// </summary>
		Dictionary<string, List<string>> _flowPathBladeRows = new Dictionary<string, List<string>>();
		/// <summary>
		/// Flowpath user names in the order ParseTGInit visits the FLOW PATH objects.
		/// </summary>
		List<string> _fpUserNameToName = new List<string>();

		/// <summary>
		/// Selections in effect when GetUpstreamGeometryData last completed;
		/// UnsentGeometryPropertyChanges compares against them. The upstream and downstream entries
		/// start at -1 while the properties default to 0, so they count as unsent until the first
		/// retrieval.
		/// </summary>
		String _lastFlowpathSent = String.Empty;
		String _lastCADBladerowSent = String.Empty;
		int _lastPointsBladerowSent = 1;
		int _lastUpstreamBladerowNumberSent = -1;
		int _lastDownstreamBladerowNumberSent = -1;

		/// <summary>
		/// For CAD data, the id part (before the colon) of one entry of the selected flowpath in
		/// FlowPathBladeRows.
		/// </summary>
		[Spec(IsOptional = true, Label = "Bladerow", Default = "",
			Group = "Geometry Selection",
			Exposure = ExposureLevel.Public)]
		public String CADSelectedBladeRow;

		OpeningPositionMethod _lastInletPositionOptionSent;
		OpeningPositionMethod _lastOutletPositionOptionSent;

		/// <summary>
		/// When AdjacentBlade, retrieval needs the row named by UpstreamBladerowNumber to exist and
		/// not be marked FAIL.
		/// </summary>
		[Spec(IsOptional = true, Label = "Inlet Position Method", Default = OpeningPositionMethod.Manual,
			Group = "Geometry Selection",
			Exposure = ExposureLevel.Public)]
		public OpeningPositionMethod InletPositionOption;

		/// <summary>
		/// Initialised from the opening-blocks preference. While the editor is open it is linked
		/// both ways to "Inlet Domain" under /MESH DATA.
		/// </summary>
		[Spec(IsOptional = true, Label = "Inlet Domain", Default = true,
			Group = "Meshing",
			Exposure = ExposureLevel.Public)]
		public bool InletBlock;

		/// <summary>
		/// Consulted only when InletPositionOption is AdjacentBlade and the flowpath has more than
		/// one row.
		/// </summary>
		[Spec(IsOptional = true, Label = "Upstream Bladerow Number", Default = 0,
			Group = "Geometry Selection",
			Exposure = ExposureLevel.Public)]
		public int UpstreamBladerowNumber;

		/// <summary>
		/// Read-only result filled from the mesh statistics through an app-to-addin link while the
		/// editor is open. Values typed here are not sent to the application.
		/// </summary>
		[Spec(IsOptional = true, Label = "Minimum Face Angle", Default = "0.0 [degree]",
			Group = "Meshing",
			Exposure = ExposureLevel.Public, Access = SpecAccess.ReadOnly, QuantityName = "Angle", Usage = SpecUsage.Soft)]
		public Quantity MinimumFaceAngle;

		[Spec(IsOptional = true, Label = "Maximum Face Angle", Default = "0.0 [degree]",
			Group = "Meshing",
			Exposure = ExposureLevel.Public, Access = SpecAccess.ReadOnly, QuantityName = "Angle", Usage = SpecUsage.Soft)]
		public Quantity MaximumFaceAngle;

		/// <summary>
		/// When AdjacentBlade, retrieval needs the row named by DownstreamBladerowNumber. Automatic
		/// flowpath selection presets that number to the second row.
		/// </summary>
		[Spec(IsOptional = true, Label = "Outlet Position Method", Default = OpeningPositionMethod.Manual,
			Group = "Geometry Selection",
			Exposure = ExposureLevel.Public)]
		public OpeningPositionMethod OutletPositionOption;

		/// <summary>
		/// Linked both ways to "Outlet Domain" under /MESH DATA while the editor is open.
		/// HandleEvent clears it when the outlet method becomes AdjacentBlade.
		/// </summary>
		[Spec(IsOptional = true, Label = "Outlet Domain", Default = true,
			Group = "Meshing",
			Exposure = ExposureLevel.Public)]
		public bool OutletBlock;

		[Spec(IsOptional = true, Label = "Downstream Bladerow Number", Default = 0,
			Group = "Geometry Selection",
			Exposure = ExposureLevel.Public)]
		public int DownstreamBladerowNumber;
		#endregion

		/// <summary>
		/// Passed to the proxy's Save with every DEF write.
		/// </summary>
		[Spec(IsOptional = true, Label = "Region Name Prefix", Default = "",
			Group = "Mesh Output Options",
			Exposure = ExposureLevel.Public)]
		public String MeshNamePrefix;

		/// <summary>
		/// Both constructors pass only the name and container to the base, then subscribe the
		/// self-modification observer.
		/// </summary>
		public TurboMesh(string p_name, DataObjectContainer p_container, IFullContext p_context,
			List<DataContainerReference> upstreamContainers)
			: base(p_name, p_container)
		{
			init();
		}

		public TurboMesh(string p_name, DataObjectContainer p_container)
			: base(p_name, p_container)
		{
			init();
		}

		/// <summary>
		/// Filters events to this object's own data reference, so HandleEvent sees only its own
		/// property changes.
		/// </summary>
		private void init()
		{
			_selfModifiedObserver = new SingleEntityModifiedObserver(this);
			EventManager.FrameworkInstance.Subscribe(_selfModifiedObserver,
				new SingleEntityModifiedFilter(GetDataReference()));
		}

		/// <summary>
		/// Returns the reference to the geometry data link, if any.
		/// </summary>
		public DataReference GetGeometryLink()
		{
			// Returns the first data link whose object is a GeometryDataLink, or null when there
			// is none.
			foreach (DataReference dr in DataLinks.Values)
			{
				if (Container.GetDataObject(dr) is GeometryDataLink)
				{
					return dr;
				}
			}
			return null;
		}

		/// <summary>
		/// Reads one boolean preference and applies it to both opening blocks under the write lock.
		/// The preference query runs before the lock is taken.
		/// </summary>
		public void InitPropertiesFromPreferences(IFullContext context)
		{
			bool openingBlocks = (bool)GetPreferenceValueQuery.InvokeAndWait(context, "TurboGridOpeningBlocks");
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				InletBlock = openingBlocks;
				OutletBlock = openingBlocks;
			}
		}

		/// <summary>
		/// The event manager may already be gone during shutdown, so it is checked before
		/// unsubscribing.
		/// </summary>
		public override void ShutdownSourceDataObject()
		{
			if (EventManager.FrameworkInstance != null)
			{
				EventManager.FrameworkInstance.Unsubscribe(_selfModifiedObserver);
			}
			base.ShutdownSourceDataObject();
		}

		/// <summary>
		/// Only the field is stored here; registering the file is done by WriteGTMFileIfRequired
		/// and unregistering by RemoveOutputs.
		/// </summary>
		[DesignPointFile(DesignPointMap = true)]
		[Spec(Label = "Mesh File", IsOptional = true, Usage = SpecUsage.Soft, Exposure = ExposureLevel.Private)]
		public DataReference MeshFile
		{
			get { return _gtmFile; }
			set { _gtmFile = value; }
		}

		[DesignPointFile(DesignPointMap = true)]
		[Spec(Label = "CGNS File", IsOptional = true, Usage = SpecUsage.Soft, Exposure = ExposureLevel.Private)]
		public DataReference CGNSFile
		{
			get { return _cgnsFile; }
			set { _cgnsFile = value; }
		}

		[DesignPointFile(DesignPointMap = true)]
		[Spec(Label = "DEF File", IsOptional = true, Usage = SpecUsage.Soft, Exposure = ExposureLevel.Private)]
		public DataReference DEFFile
		{
			get { return _defFile; }
			set { _defFile = value; }
		}

		[Spec(Usage = SpecUsage.Soft, Exposure = ExposureLevel.Private)]
		public String VersionState
		{
			get { return _tgStateVersion; }
			set { _tgStateVersion = value; }
		}

		/// <summary>
		/// Saved general CCL state, handed to LoadGeometry or LoadCADGeometry when full state is
		/// restored. ExtractTGVersion reads its /COMMAND FILE block.
		/// </summary>
		[Spec(Usage = SpecUsage.Soft, Exposure = ExposureLevel.Private)]
		public String GeneralState
		{
			get { return _tgStateGeneral; }
			set { _tgStateGeneral = value; }
		}

		[Spec(Usage = SpecUsage.Soft, Exposure = ExposureLevel.Private)]
		public String ExpressionState
		{
			get { return _tgStateExpressions; }
			set { _tgStateExpressions = value; }
		}

		[Spec(Usage = SpecUsage.Soft, Exposure = ExposureLevel.Private)]
		public String OutputParamsState
		{
			get { return _tgStateOutputParams; }
			set { _tgStateOutputParams = value; }
		}

		/// <summary>
		/// The setter migrates incoming CCL. Null is stored as it is. Otherwise two link parameters
		/// under /TOPOLOGY SET are deleted, and a false ATM Topology Optimizer is set to true,
		/// which also marks the object for refresh and shows a warning.
		/// </summary>
		[Spec(Usage = SpecUsage.Soft, Exposure = ExposureLevel.Private)]
		public String TopologyState
		{
			get { return _tgStateTopology; }
			set
			{
				if (value == null)
				{
					_tgStateTopology = value;
					return;
				}
				bool modified = false;
				// Parsing happens on every non-null assignment, so malformed text fails here
				// instead of later in the proxy.
				CCLAPI api = new CCLAPI();
				api.LoadCCLData(value);
				if (api.HavePath("/TOPOLOGY SET/Intermediate Layer Link"))
				{
					api.DeleteParam("/TOPOLOGY SET/Intermediate Layer Link");
					modified = true;
				}
				if (api.HavePath("/TOPOLOGY SET/Layers Generate Link"))
				{
					api.DeleteParam("/TOPOLOGY SET/Layers Generate Link");
					modified = true;
				}
				if (api.HavePath("/TOPOLOGY SET/ATM Topology Optimizer")
					&& !api.GetLogicalValue("/TOPOLOGY SET/ATM Topology Optimizer"))
				{
					api.SetStringValue("/TOPOLOGY SET/ATM Topology Optimizer", "true");
					State = State.RefreshRequired;
					modified = true;
					ErrorMessage.showMessage(MessageType.Warning, "TurboMesh", Message.Format(
						"Turbo Mesh: Traditional topologies are no longer supported.\nThe topology will automatically be switched to ATM the next time the cell is updated."), "");
				}
				// Re-expanding only when something was removed or switched keeps an untouched
				// string exactly as given.
				if (modified)
				{
					_tgStateTopology = api.GetExpandedCCL();
				}
				else
				{
					_tgStateTopology = value;
				}
			}
		}

		/// <summary>
		/// Sent through SendMeshObjects when state is replayed. A non-empty value also triggers
		/// ReapplyParameters when the editor has a GUI.
		/// </summary>
		[Spec(Usage = SpecUsage.Soft, Exposure = ExposureLevel.Private)]
		public String MeshState
		{
			get { return _tgStateMesh; }
			set { _tgStateMesh = value; }
		}

		/// <summary>
		/// Replayed twice during editor loading: first as camera-mode resets for each VIEW, then in
		/// full at the end.
		/// </summary>
		[Spec(Usage = SpecUsage.Soft, Exposure = ExposureLevel.Private)]
		public String ViewsState
		{
			get { return _tgStateViews; }
			set { _tgStateViews = value; }
		}

		/// <summary>
		/// Flags used by the mesh checks in Update and by generation during editor loading. Their
		/// values come from outside this class.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Private, Usage = SpecUsage.Soft, IsOptional = true)]
		public bool IsMeshAvailable
		{
			get { return _isMeshAvailable; }
			set { _isMeshAvailable = value; }
		}

		[Spec(Exposure = ExposureLevel.Private, Usage = SpecUsage.Soft, IsOptional = true)]
		public bool BadVolumesExist
		{
			get { return _badVolumesExist; }
			set { _badVolumesExist = value; }
		}

		[Spec(Exposure = ExposureLevel.Private, Usage = SpecUsage.Soft, IsOptional = true)]
		public bool BadAnglesExist
		{
			get { return _badAnglesExist; }
			set { _badAnglesExist = value; }
		}

		/// <summary>
		/// Whether the upstream geometry data is CAD
		/// </summary>
		[Spec(Exposure = ExposureLevel.Private, Usage = SpecUsage.Soft, Access = SpecAccess.ReadOnly,
			Default = false, IsOptional = true)]
		public bool IsUpstreamGeometryCAD
		{
			get
			{
				return _upstreamGeometryIsCAD;
			}
			set
			{
				_upstreamGeometryIsCAD = value;
			}
		}

		/// <summary>
		/// The getter rebuilds the cache from AvailableFlowpaths when the cache is empty, so a
		/// reloaded object can offer choices before new data arrives. Each "fp:r1,r2" item becomes
		/// entries "r1:r1", "r2:r2"; for example "A:1,2" gives A -&gt; ["1:1", "2:2"]. Items
		/// without exactly one colon are skipped.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Private, Usage = SpecUsage.Soft, Access = SpecAccess.ReadOnly)]
		public Dictionary<string, List<string>> FlowPathBladeRows
		{
			get
			{
				if (_flowPathBladeRows.Count == 0 && !String.IsNullOrEmpty(AvailableFlowpaths))
				{
					foreach (String item in AvailableFlowpaths.Split(';'))
					{
						var parts = item.Split(':');
						if (parts.GetLength(0) == 2)
						{
							String fp = parts[0];
							var rows = parts[1].Split(',');
							List<String> l = new List<string>();
							foreach (String row in rows)
							{
								l.Add(row + ":" + row);
							}
							_flowPathBladeRows[fp] = l;
						}
					}
				}
				return _flowPathBladeRows;
			}
			set
			{
				_flowPathBladeRows = value;
			}
		}

		/// <summary>
		/// When empty, the getter fills from the keys of the backing dictionary directly, not
		/// through the lazily rebuilding FlowPathBladeRows getter.
		/// </summary>
		[Spec(Exposure = ExposureLevel.Private, Usage = SpecUsage.Soft, Access = SpecAccess.ReadOnly)]
		public List<string> FPUserNameToName
		{
			get
			{
				if (_fpUserNameToName.Count == 0)
				{
					_fpUserNameToName.AddRange(_flowPathBladeRows.Keys);
				}
				return _fpUserNameToName;
			}
			set
			{
				_fpUserNameToName = value;
			}
		}

		/// <summary>
		/// True when any geometry selection differs from what GetUpstreamGeometryData last used.
		/// SignalEditorChange then skips marking outputs as generated, because the mesh was built
		/// from other geometry.
		/// </summary>
		private bool UnsentGeometryPropertyChanges()
		{
			return (
				(SelectedFlowpathName != _lastFlowpathSent) ||
				(SelectedBladerowNum != _lastPointsBladerowSent) ||
				(CADSelectedBladeRow != _lastCADBladerowSent) ||
				(UpstreamBladerowNumber != _lastUpstreamBladerowNumberSent) ||
				(DownstreamBladerowNumber != _lastDownstreamBladerowNumberSent) ||
				(InletPositionOption != _lastInletPositionOptionSent) ||
				(OutletPositionOption != _lastOutletPositionOptionSent));
		}

		/// <summary>
		/// After the base records the new sources, the geometry link is reconciled and ForceRefresh
		/// is set so the next edit or update treats the geometry as changed.
		/// </summary>
		public override void SetDataSources(IFullContext context, Dictionary<string, List<DataContainerReference>> sources)
		{
			base.SetDataSources(context, sources);

			findUpstreamGeometry(context);
			ForceRefresh = true;
		}

		/// <summary>
		/// Keeps exactly one GeometryDataLink that points at the current upstream source. A stale
		/// link is released and deleted, and a missing one is created and connected; a connection
		/// failure rolls the creation back and is reported to the user.
		/// </summary>
		public void findUpstreamGeometry(IFullContext context)
		{
			Dictionary<DataReference, string> upstreamContainerMap = new Dictionary<DataReference, string>();
			foreach (string type in new string[] { "Geometry", "TurboGeometry" })
			{
				foreach (DataReference dr in GetSourceReferences(type, context))
				{
					// Add throws when the same reference is returned for both source types, and
					// more than one source of any mix is rejected just below.
					upstreamContainerMap.Add(dr, type);
				}
			}

			if (upstreamContainerMap.Count > 1)
			{
				throw new ApplicationException("A Turbo Mesh cell can have only one upstream data source.");
			}
			DataReference upstreamGeometry = null;
			if (upstreamContainerMap.Count > 0)
			{
				upstreamGeometry = upstreamContainerMap.Keys.First();
			}
			DataReference dataLink = GetGeometryLink();
			if (dataLink != null)
			{
				GeometryDataLink link;
				using (context.ContainerReadLock(Container.ContainerReference))
				{
					link = Container.GetDataObject(dataLink) as GeometryDataLink;
				}
				if (link == null)
					throw new ApplicationException("DataLink is of unexpected type.");
				// This also covers an upstream source that was removed (upstreamGeometry is null):
				// the old link is released and deleted, and none is created.
				if (link.Entity != upstreamGeometry)
				{
					// Release old connection to Blade Generator/TurboGeometry cell
					DataReference deleteEntity = link.Entity;
					// The connection is released before the link object is deleted under the write
					// lock, and dataLink is nulled so the block below can create a replacement.
					link.ReleaseDataConnection(context);
					using (context.ContainerWriteLock(Container.ContainerReference))
					{
						DataLinks.Remove(deleteEntity);
						Container.DeleteDataObject(link);
					}
					dataLink = null;
				}
			}
			// The link is created and registered under the write lock, but the connection is
			// acquired outside it, which is why failure needs a second lock to undo both entries.
			if (upstreamGeometry != null && dataLink == null)
			{
				GeometryDataLink link;
				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					link = new GeometryDataLink(upstreamGeometry.Name, Container, upstreamGeometry,
						upstreamContainerMap[upstreamGeometry]);
					DataLinks.Add(upstreamGeometry, link.GetDataReference());
				}
				try
				{
					link.AcquireDataConnection(context);
				}
				catch (ApplicationException)
				{
					// Remove it from DataLinks.
					using (context.ContainerWriteLock(Container.ContainerReference))
					{
						DataLinks.Remove(upstreamGeometry);
						Container.DeleteDataObject(link);
					}
					throw new UserReadableFailureException(Message.Format(
					"The upstream cell does not provide the correct blade geometry data."));
				}
			}
		}

		/// <summary>
		/// Builds a file name for this system inside the addin's "TS" directory with the given
		/// extension. The .inf callers pass unique false, and the compare-before-write logic in
		/// WriteBladerowToFile looks for earlier files at that path.
		/// </summary>
		private String generateLocalFilename(IProtectedContext context, string extension, bool unique)
		{
			String systemID = GetSystemID(context);
			return FileNameUtils.UserFileNameFromItem(
				context.Project.FileManager.GetActiveAddinDirectoryPath(systemID, GetAddinDirectory()), systemID, extension, unique);
		}

		/// <summary>
		/// Makes sure one mesh, CFX-mesh and CGNS-mesh provider exist in the container, reusing the
		/// first existing one of each type and creating missing ones under the write lock.
		/// </summary>
		public override void PopulateProviders(IProtectedContext context)
		{
			TurboMeshProvider tmProvider = null;
			foreach (TurboMeshProvider p in Container.GetDataObjectsByType<TurboMeshProvider>())
			{
				tmProvider = p;
				break;
			}
			IFullContext fullContext = null;
			// A read-only context throws before anything is created. A writable context that is
			// not an IFullContext leaves fullContext null, so nothing is created.
			if (context.AllowDataWrite)
			{
				fullContext = context as IFullContext;
			}
			else
			{
				throw new Exception("PopulateProviders passed a context without write permissions.");
			}
			if (tmProvider == null && fullContext != null)
			{
				using (fullContext.ContainerWriteLock(Container.ContainerReference))
				{
					tmProvider = new TurboMeshProvider(this.GetDataReference(), Container);
				}
			}

			CFXMeshProvider cmProvider = null;
			foreach (CFXMeshProvider p in Container.GetDataObjectsByType<CFXMeshProvider>())
			{
				cmProvider = p;
				break;
			}
			if (cmProvider == null && fullContext != null)
				using (fullContext.ContainerWriteLock(Container.ContainerReference))
				{
					cmProvider = new CFXMeshProvider(this.GetDataReference(), Container);
				}

			CGNSMeshProvider cgProvider = null;
			foreach (var p in Container.GetDataObjectsByType<CGNSMeshProvider>())
			{
				cgProvider = p;
				break;
			}
			if (cgProvider == null && fullContext != null)
				using (fullContext.ContainerWriteLock(Container.ContainerReference))
				{
					cgProvider = new CGNSMeshProvider(this.GetDataReference(), Container);
				}
		}

		/// <summary>
		/// Has the proxy save the DEF file and state first, so the data the base persists describes
		/// what is on disk.
		/// </summary>
		public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
		{
			SaveData(context, true);
			base.AugmentPersistedData(dataPairs, context);
		}

		/// <summary>
		/// Acts only with a live proxy and a pending save. An object that is not up to date throws
		/// instead of writing a mesh that may not match its inputs.
		/// </summary>
		public void WriteMeshFileIfRequired()
		{
			if (Proxy != null)
			{
				if (_needMeshSave)
				{
					if (State != State.UpToDate)
					{
						UserReadableFailureException x =
							new UserReadableFailureException(Message.Format(
							"TurboGrid does not have a valid mesh."));
						x.SetDataContainerReference(Container.ContainerReference);
						throw x;
					}
					SaveData(Proxy.JournalContext, true);
				}
			}
		}

		/// <summary>
		/// Ensures that the GTM output file exists.
		/// </summary>
		public void WriteGTMFileIfRequired(IFullContext context)
		{
			// Flushes any pending editor mesh first. Then, given an existing DEF or GTM file,
			// registers a .gtm file if none is set, and converts DEF to GTM when the GTM timestamp
			// is older than the outputs time. A second step then has the proxy run a CCL action on
			// the same pair of files.
			WriteMeshFileIfRequired();

			// Ensure that GTM output exists.
			String fileLocation = null;
			String defLocation = "";
			DataReference fileRef = null;
			DataReference defRef = null;
			bool defExists = false;
			bool gtmExists = false;
			using (context.ContainerReadLock(Container.ContainerReference))
			{
				// The references are copied under this container's lock, and the file properties
				// are then read under each file's own container lock.
				fileRef = _gtmFile;
				defRef = _defFile;
			}
			if (fileRef != null)
			{
				using (context.ContainerReadLock(fileRef.Container))
				{
					fileLocation = (String)context.Project.GetProperty(fileRef, "Location");
					gtmExists = (bool)context.Project.GetProperty(fileRef, "Exists");
				}
			}
			if (defRef != null)
			{
				using (context.ContainerReadLock(defRef.Container))
				{
					defLocation = (String)context.Project.GetProperty(defRef, "Location");
					defExists = (bool)context.Project.GetProperty(defRef, "Exists");
				}
			}
			if (!defExists && !gtmExists)
			{
				UserReadableFailureException x =
					new UserReadableFailureException(Message.Format(
					"TurboGrid does not have a valid mesh."));
				x.SetDataContainerReference(Container.ContainerReference);
				throw x;
			}
			// A new .gtm file is registered synchronously so its reference can be stored at once;
			// associating it with the container runs asynchronously.
			if (fileRef == null)
			{
				fileLocation = generateLocalFilename(context, ".gtm", true);
				fileRef = RegisterFileCommand.InvokeAndWait(context, fileLocation);
				AssociateFileWithContainerCommand.InvokeAsync(
					context, fileRef, Container.ContainerReference);
				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					MeshFile = fileRef;
				}
			}
			long dataChanged = context.Project.GetOutputsLastGeneratedTime(Container.ContainerReference);
			// Conversion needs the DEF file. With only a GTM present, the existing file is kept
			// even when stale. After RemoveOutputs the timestamp is 0, so any DEF triggers
			// conversion.
			if (GTMFileTimeStamp < dataChanged && defExists)
			{
				TGAppInfoBase rInfo = new TGAppInfoBase(
					Path.GetDirectoryName(defLocation), "cfx5gtmconv");
				CUEAppRunner runner = new CUEAppRunner();
				CUEAppArgList args = new CUEAppArgList();
				FileInfo gtmEntity = new FileInfo(fileLocation);
				FileInfo defEntity = new FileInfo(defLocation);
				// The tool runs in the DEF file's directory and gets bare quoted file names, so
				// both files are addressed by name relative to that directory.
				args.addArg("-def");
				args.addArg("\"" + defEntity.Name + "\"");
				args.addArg("-gtm");
				args.addArg("\"" + gtmEntity.Name + "\"");
				args.addArg("-overwrite");
				runner.Start(args, rInfo);
				// A non-zero exit code aborts before the timestamp is updated, so the next call
				// tries again.
				if (runner.Join() != 0)
				{
					throw new InvalidOperationException(Message.Format(
					"Error occurred while writing GTM file."));
				}

				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					GTMFileTimeStamp = context.Project.GetOutputsLastGeneratedTime(Container.ContainerReference);
				}

				// Without a proxy, one is started without a GUI and commands wait with timeout -1;
				// otherwise the usual response timeout applies.
				bool startedNow = Proxy == null;
				int timeout = CUEApplicationProxy.ApplicationResponseTimeout;
				State prevState = State;
				if (startedNow)
				{
					Proxy = (TGProxy)Melmedex.CFX.Foundation.FoundationAddin.AppManager.GetProxy(ProxyName, "nogui", this, context);
					timeout = -1;
				}
				((TGProxy)Proxy).LoadApplication();
				string cclCode = "> ctd from=" + defEntity.FullName + ", to=" + gtmEntity.FullName;
				try
				{
					using (new AllSignalsFilter(this))
					{
						using (Proxy.CommandBlock(timeout))
						{
							Proxy.SendCCLNoACLE(cclCode);
						}
					}
				}
				finally
				{
					// A proxy started here is released and the previous State restored, since
					// starting the proxy may change State.
					if (startedNow)
					{
						ForceProxyRelease();
						State = prevState;
					}
				}
			}
		}

		/// <summary>
		/// Flushes any pending editor mesh, makes sure a DEF file exists (converting from GTM if
		/// needed), registers a .cgns file if none is set, and exports from DEF when the CGNS
		/// timestamp is older than the outputs time.
		/// </summary>
		public void WriteCGNSFileIfRequired(IFullContext context)
		{
			WriteMeshFileIfRequired();

			// Ensure that output exists.
			ConvertGTMToDEFIfRequired(context);

			String fileLocation = null;
			String defLocation = "";
			DataReference fileRef = null;
			DataReference defRef = null;
			bool defExists = false;
			using (context.ContainerReadLock(Container.ContainerReference))
			{
				fileRef = _cgnsFile;
				defRef = _defFile;
			}
			if (fileRef != null)
			{
				using (context.ContainerReadLock(fileRef.Container))
				{
					fileLocation = (String)context.Project.GetProperty(fileRef, "Location");
				}
			}
			if (defRef != null)
			{
				using (context.ContainerReadLock(defRef.Container))
				{
					defLocation = (String)context.Project.GetProperty(defRef, "Location");
					defExists = (bool)context.Project.GetProperty(defRef, "Exists");
				}
			}
			// Only the DEF file is checked; unlike the GTM path, a GTM file alone is not enough
			// here.
			if (!defExists)
			{
				UserReadableFailureException x =
					new UserReadableFailureException(Message.Format(
					"TurboGrid does not have a valid mesh."));
				x.SetDataContainerReference(Container.ContainerReference);
				throw x;
			}

			if (fileRef == null)
			{
				fileLocation = generateLocalFilename(context, ".cgns", true);
				fileRef = RegisterFileCommand.InvokeAndWait(context, fileLocation);
				AssociateFileWithContainerCommand.InvokeAsync(
					context, fileRef, Container.ContainerReference);
				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					CGNSFile = fileRef;
				}
			}
			long dataChanged = context.Project.GetOutputsLastGeneratedTime(Container.ContainerReference);
			// The timestamp stored afterwards is the value read before the export, not a fresh
			// read after it.
			if (CGNSFileTimeStamp < dataChanged)
			{
				string applicationDir = Path.GetDirectoryName(defLocation);
				FileInfo defEntity = new FileInfo(defLocation);
				FileInfo cgnsEntity = new FileInfo(fileLocation);
				TGAppInfoBase rInfo = new TGAppInfoBase(applicationDir, "cfx5export");
				CUEAppRunner runner = new CUEAppRunner();
				CUEAppArgList args = new CUEAppArgList();
				// Only the DEF name is passed to the export tool, which runs in the DEF directory.
				// The registered .cgns location is used only by the beta CCL step below.
				args.addArg("-cgns");
				args.addArg("\"" + defEntity.Name + "\"");
				runner.Start(args, rInfo);
				if (runner.Join() != 0)
				{
					throw new InvalidOperationException(Message.Format(
					"Error occurred while writing CGNS file."));
				}

				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					CGNSFileTimeStamp = dataChanged;
				}

				// When the beta-options preference is on, the proxy also runs a CCL action from
				// DEF to the CGNS path, with the same proxy start and release rules as the GTM
				// path.
				if ((bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions"))
				{
					bool startedNow = Proxy == null;
					int timeout = CUEApplicationProxy.ApplicationResponseTimeout;
					State prevState = State;
					if (startedNow)
					{
						Proxy = (TGProxy)Melmedex.CFX.Foundation.FoundationAddin.AppManager.GetProxy(ProxyName, "nogui", this, context);
						timeout = -1;
					}
					((TGProxy)Proxy).LoadApplication();
					string cclCode = "> api def=" + defEntity.FullName + ", cgns=" + cgnsEntity.FullName;
					try
					{
						using (new AllSignalsFilter(this))
						{
							using (Proxy.CommandBlock(timeout))
							{
								Proxy.SendCCL(cclCode);
							}
						}
					}
					finally
					{
						if (startedNow)
						{
							ForceProxyRelease();
							State = prevState;
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs GTMeConv to convert GTM to DEF.
		/// </summary>
		private void ConvertGTMToDEFIfRequired(IFullContext context)
		{
			// Nothing to do when a DEF file is already registered or when no GTM file exists to
			// convert from.
			if (DEFFile != null)
				return;
			if (MeshFile == null)
				return;

			String fileLocation = "";
			DataReference fileRef = null;
			bool exists = false;
			using (context.ContainerReadLock(Container.ContainerReference))
			{
				fileRef = _gtmFile;
			}
			if (fileRef != null)
			{
				using (context.ContainerReadLock(fileRef.Container))
				{
					fileLocation = (String)context.Project.GetProperty(fileRef, "Location");
					exists = (bool)context.Project.GetProperty(fileRef, "Exists");
				}
			}

			// A GTM file that is registered but missing on disk is skipped quietly, and the caller
			// then reports that no valid mesh exists.
			if (exists)
			{
				// The new DEF name is generated in the addin directory, but the converter runs in
				// the GTM file's directory with bare names.
				string applicationDir = Path.GetDirectoryName(fileLocation);
				string defFilename = generateLocalFilename(context, ".def", true);
				TGAppInfoBase rInfo = new TGAppInfoBase(applicationDir, "cfx5gtmconv");
				CUEAppRunner runner = new CUEAppRunner();
				CUEAppArgList args = new CUEAppArgList();
				FileInfo gtmEntity = new FileInfo(fileLocation);
				FileInfo defEntity = new FileInfo(defFilename);
				args.addArg("-gtm");
				args.addArg("\"" + gtmEntity.Name + "\"");
				args.addArg("-def");
				args.addArg("\"" + defEntity.Name + "\"");
				args.addArg("-overwrite");
				runner.Start(args, rInfo);
				if (runner.Join() != 0)
				{
					throw new InvalidOperationException(Message.Format(
					"Error occurred while writing CGNS file.  The intermediate DEF file could not be written."));
				}

				// The converted file is registered as the DEF output, and the GTM timestamp is
				// brought up to date because the GTM file is the source of this DEF.
				MeshFileSaved(context, defEntity);
				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					GTMFileTimeStamp = context.Project.GetOutputsLastGeneratedTime(Container.ContainerReference);
				}
			}
		}

		/// <summary>
		/// Writes out to file, if data has changed and if a gtm file was specified.
		/// </summary>
		private void SaveData(IProtectedContext context, bool saveState)
		{
			// Does nothing without a proxy. The target is the registered DEF location, or a new
			// generated name when none is registered; MeshFileSaved, called elsewhere, registers a
			// new path.
			if (Proxy != null)
			{
				String defFile;
				if (DEFFile != null)
				{
					using (context.ContainerReadLock(DEFFile.Container))
					{
						defFile = (String)context.Project.GetProperty(DEFFile, "Location");
					}
				}
				else
				{
					defFile = generateLocalFilename(context, ".def", true);
				}

				// Signals from this object are filtered while the proxy writes. The state flag
				// passed to Save is true only when state saving was requested and DataChanged is
				// set.
				using (new AllSignalsFilter(this))
				{
					using (Proxy.CommandBlock(CUEApplicationProxy.ApplicationResponseTimeout))
					{
						((TGProxy)Proxy).Save(defFile, saveState && DataChanged, _needMeshSave, MeshNamePrefix);
					}
				}

				// DataSaved runs only when saving state was requested, so Update can write the
				// mesh without marking state as saved.
				if (saveState)
				{
					DataSaved();
				}
			}
		}

		/// <summary>
		/// Runs only with the editor open. The two opening-block properties are linked both ways,
		/// and the two face-angle statistics only from application to addin. The current property
		/// values are then sent as CCL before each link is registered with the proxy.
		/// </summary>
		private void AddPropertyToCCLLinks()
		{
			if (EditorOpen())
			{
				_propertyToCCLLinks.Add(new PropertyToCCLParameterLink("InletBlock", "/MESH DATA", "Inlet Domain", this,
					Proxy.Context, new CCLBoolValueConverter()));
				_propertyToCCLLinks.Add(new PropertyToCCLParameterLink("OutletBlock", "/MESH DATA", "Outlet Domain", this,
					Proxy.Context, new CCLBoolValueConverter()));
				_propertyToCCLLinks.Add(new PropertyToCCLParameterLink("MinimumFaceAngle", "/MESH ANALYSIS/MESH STATISTICS/MESH ANALYSIS MEASURE:Minimum Face Angle", "Min Result",
					this, Proxy.Context, new CCLQuantityValueConverter("Angle")).SetAppToAddinOnly(true));
				_propertyToCCLLinks.Add(new PropertyToCCLParameterLink("MaximumFaceAngle", "/MESH ANALYSIS/MESH STATISTICS/MESH ANALYSIS MEASURE:Maximum Face Angle", "Max Result",
					this, Proxy.Context, new CCLQuantityValueConverter("Angle")).SetAppToAddinOnly(true));
				UpdateCCLFromLinks();
				CreatePropertyLinks();
			}
		}

		private void CreatePropertyLinks()
		{
			if (EditorOpen())
			{
				foreach (PropertyToCCLParameterLink o in _propertyToCCLLinks)
				{
					((TGProxy)Proxy).CreateCCLParamLink(o.CCLPath, o.ParameterName);
				}
			}
		}

		/// <summary>
		/// Concatenates the CCL from every link and sends it in one call; nothing is sent when the
		/// result is empty.
		/// </summary>
		private void UpdateCCLFromLinks()
		{
			if (EditorOpen())
			{
				string allCCL = "";
				foreach (PropertyToCCLParameterLink link in _propertyToCCLLinks)
				{
					allCCL = allCCL + link.GenerateCCL();
				}
				if (!String.IsNullOrEmpty(allCCL))
				{
					SendCCL(allCCL);
				}
			}
		}

		/// <summary>
		/// Detaching before clearing stops the observers from firing after the proxy is released.
		/// Because AddPropertyToCCLLinks only appends, clearing here on each release keeps the list
		/// from accumulating duplicates.
		/// </summary>
		private void RemovePropertyLinks()
		{
			foreach (PropertyToCCLParameterLink link in _propertyToCCLLinks)
			{
				link.DetachObserver();
			}
			_propertyToCCLLinks.Clear();
		}

		/// <summary>
		/// Only the first matching link is considered. An invalid message still consumes the match
		/// without changing the property.
		/// </summary>
		internal void UpdatePropertyFromLink(IFullContext context, PropertyLinkMessageParser data)
		{
			foreach (PropertyToCCLParameterLink link in _propertyToCCLLinks)
			{
				if (link.Matches(data))
				{
					if (data.IsValid)
					{
						link.UpdateProperty(data.Value);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Derives VersionState from GeneralState's /COMMAND FILE block only when no version is
		/// stored yet. A parse failure leaves it empty, so the topology replay then has no prefix.
		/// </summary>
		private void ExtractTGVersion()
		{
			if (String.IsNullOrEmpty(VersionState) && !String.IsNullOrEmpty(GeneralState))
			{
				CCLAPI api = new CCLAPI();
				try
				{
					api.LoadCCLData(GeneralState);
					VersionState = "COMMAND FILE:\n" + api.GetFormattedCCL("/COMMAND FILE", 0) + "END\n";
				}
				catch (CCLAPIException)
				{
				}
			}
		}

		/// <summary>
		/// Removes the DV geometry link params from secondary flowpaths. If a job
		/// is started with BGeom data and this data is removed in the meantime the
		/// job failed because tgapi/addin tries to connect to TG to restore it. In case
		/// of an bgselection this fails because there is no TG running.
		/// </summary>
		private string removeSeondaryFlowpathGeometryLink(String topologyState)
		{
			// For each SECONDARY PASSAGE 2D MESH child of /MESH DATA, an existing Secondary
			// Passage Geometry Link is set to an empty string, and the expanded CCL is returned.
			// Empty input returns an empty string.
			if (string.IsNullOrEmpty(topologyState))
			{
				return "";
			}

			CCLAPI topologyAPI = new CCLAPI();
			topologyAPI.LoadCCLData(topologyState);
			var meshes = topologyAPI.GetChildObjectsByType("/MESH DATA", "SECONDARY PASSAGE 2D MESH");
			foreach(var mesh in meshes)
			{
				var path = "/MESH DATA/" + mesh + "/Secondary Passage Geometry Link";
				if(topologyAPI.HavePath(path))
				    topologyAPI.SetStringValue(path,"");
			}

			return topologyAPI.GetExpandedCCL();
		}

		/// <summary>
		/// Called upon the opening of the TurboGrid editor.  Sends the local states.
		/// </summary>
		protected override void LoadEditorData(IFullContext context, bool interactive, bool dedicated)
		{
			// A non-dedicated load is treated as nogui: saved topology, views, mesh objects and
			// output parameters are not replayed, and geometry is loaded only when upstream data
			// changed.
			bool nogui = !dedicated;
			bool updateGeometry = ForceRefresh;
			// Geometry counts as changed when ForceRefresh is set or any upstream container was
			// modified. The names are also written to the console.
			var modifiedContainers = GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container.ContainerReference);
			if (modifiedContainers.Count > 0)
			{
				updateGeometry = true;
				System.Console.WriteLine("{0}: Edit - Detected changes to following containers", this.Name);
				foreach (DataContainerReference dcr in modifiedContainers)
				{
					System.Console.WriteLine("    {0}", dcr.Name);
				}
			}
			bool getUpstreamData = false;
			String infFilename = "";
			String tgInitCode = "";
			UserReadableFailureException errorEncountered = null;
			// A user-readable failure in retrieval is held back so the editor can still receive
			// its state; it is rethrown at the very end.
			try
			{
				getUpstreamData = GetUpstreamGeometryData(context,
					out infFilename, out tgInitCode);
			}
			catch (UserReadableFailureException e)
			{
				errorEncountered = e;
			}
			// The outputs must be regenerated when changed geometry was actually retrieved or the
			// object is not up to date.
			bool currentState = (updateGeometry && getUpstreamData) || State != State.UpToDate;
			// Relinking runs after retrieval here, so this retrieval used whichever link existed
			// before.
			findUpstreamGeometry(context);
			if (updateGeometry && errorEncountered == null)
			{
				IssueSignalRefreshed(context, false);
			}

			// update parameters first, then create the links and update CCL to fix up any overrides
			using (new AllSignalsFilter(this))
			{
				using (Proxy.CommandBlock())
				{
					ExtractTGVersion();
					SendExternalFileMap();
					// Expressions go first so later parameter and topology CCL can refer to them.
					if (!nogui && !String.IsNullOrEmpty(ExpressionState))
					{
						((TGProxy)Proxy).ProcessCCL(context, ExpressionState);
					}

					// Parameter updates that change values also mark the outputs as needing
					// regeneration.
					currentState |= UpdateParamValues(context);
					if (!nogui)
					{
						// Topology is suspended while its CCL and the geometry are sent, so the
						// application does not rebuild it at each step. The version block is
						// prepended and secondary geometry links are blanked.
						if (!String.IsNullOrEmpty(TopologyState))
						{
							((TGProxy)Proxy).SuspendTopology(context);
							((TGProxy)Proxy).ProcessCCL(context, VersionState + removeSeondaryFlowpathGeometryLink(TopologyState));
						}
						// Each saved VIEW is first reset to the Standard camera mode. If
						// ViewsState cannot be parsed it is sent as is instead, and the full text
						// is sent again at the end.
						if (!String.IsNullOrEmpty(ViewsState))
						{
							CCLAPI api = new CCLAPI();
							try
							{
								api.LoadCCLData(ViewsState);
								String[] VIEWs = api.GetChildObjectsByType("/", "VIEW");
								StringBuilder cmd = new StringBuilder();
								foreach (String view in VIEWs)
								{
									cmd.AppendFormat("{0}\n Camera Mode = Standard\nEND\n", view);
								}
								((TGProxy)Proxy).ProcessCCL(context, cmd.ToString());
							}
							catch (CCLAPIException)
							{
								((TGProxy)Proxy).ProcessCCL(context, ViewsState);
							}
						}
					}
					// With a GUI the geometry is always loaded, including the saved GeneralState
					// when present. Without a GUI it is loaded, with empty state, only when
					// retrieval reported changes.
					if (getUpstreamData || !nogui)
					{
						if (!String.IsNullOrEmpty(GeneralState) && !nogui)
						{
							if (_upstreamGeometryIsCAD)
							{
								((TGProxy)Proxy).LoadCADGeometry(context, GeneralState, tgInitCode, infFilename,
									SelectedFlowpathName, CADSelectedBladeRow);
							}
							else
							{
								((TGProxy)Proxy).LoadGeometry(context, GeneralState, infFilename,
									_upstreamBladeFilename, _downstreamBladeFilename);
							}
						}
						else if (_upstreamGeometryIsCAD)
						{
							((TGProxy)Proxy).LoadCADGeometry(context, "", tgInitCode, infFilename,
								SelectedFlowpathName, CADSelectedBladeRow);
						}
						else
						{
							((TGProxy)Proxy).LoadGeometry(context, "", infFilename,
								_upstreamBladeFilename, _downstreamBladeFilename);
						}
					}

					((TGProxy)Proxy).SendUserDirectory(context);
					// Links are created after parameters and geometry are in place, so their first
					// CCL push overrides values the replay may have set.
					AddPropertyToCCLLinks();

					if (!nogui)
					{
						// Topology stays suspended when the user suspended it; otherwise
						// unsuspending here lets the topology build with the geometry already
						// loaded.
						if (!String.IsNullOrEmpty(TopologyState) && !IsTopologySuspended)
						{
							((TGProxy)Proxy).UnsuspendTopology(context);
						}
						if (!String.IsNullOrEmpty(MeshState))
						{
							((TGProxy)Proxy).SendMeshObjects(context, MeshState);
						}
					}
					// The mesh is regenerated only when one existed before and topology is active,
					// which applies even to a nogui load.
					if (!IsTopologySuspended && IsMeshAvailable)
					{
						((TGProxy)Proxy).GenerateMesh();
					}
					if (!nogui)
					{
						if (!String.IsNullOrEmpty(MeshState))
						{
							((TGProxy)Proxy).ReapplyParameters();
						}
						if (!String.IsNullOrEmpty(OutputParamsState))
						{
							((TGProxy)Proxy).ProcessCCL(context, OutputParamsState);
						}
						if (!String.IsNullOrEmpty(ViewsState))
						{
							((TGProxy)Proxy).ProcessCCL(context, ViewsState);
						}
					}
					UpdateEditorTitle(true);
				}
			}
			this.RefreshFileDialogParameters();
			// Marks loading done; SaveAllData checks this so a half-loaded editor is not saved.
			Proxy.DataLoadingComplete = true;

			bool dataChanged = updateGeometry && errorEncountered == null;
			// Outputs are also stale when the container was modified after its last update.
			currentState = currentState ||
				context.Project.GetLastUpdateTime(Container.ContainerReference) <
				context.Project.GetLastModificationTime(Container.ContainerReference);
			// Outputs are announced as generated only when the object was up to date, something is
			// stale, and retrieval did not fail.
			if (State == State.UpToDate && currentState &&
				errorEncountered == null)
			{
				IssueSignalOutputsGenerated(context, false);
				dataChanged = true;
			}

			// only set DataChanged false if the mesh is on disk
			if (!dataChanged)
			{
				// A mesh the application holds whose registered DEF file is missing on disk must
				// be written later, so _needMeshSave is set before DataChanged is cleared.
				if (DEFFile != null && IsMeshAvailable)
				{
					using (context.ContainerReadLock(DEFFile.Container))
					{
						_needMeshSave = !(bool)context.Project.GetProperty(DEFFile, "Exists");
					}
				}
				DataChanged = false;
			}
			if (errorEncountered != null)
			{
				// must throw the exception after other calls are finished to
				// avoid missing state data
				throw errorEncountered;
			}
		}

		/// <summary>
		/// Loads the specified geometry file.
		/// </summary>
		/// <param name="context">Context to run command in.</param>
		/// <param name="filename">File to load.</param>
		internal void LoadGeometry(IFullContext context, String filename)
		{
			// Loads an explicit file as non-CAD geometry. A proxy is started without a GUI when
			// none exists; an open editor is brought to the front instead of loading the
			// application. The result is saved, and the proxy is released only if the editor was
			// not already open.
			bool wasOpen = EditorOpen();
			if (Proxy == null)
			{
				Proxy = (TGProxy)Melmedex.CFX.Foundation.FoundationAddin.AppManager.GetProxy(ProxyName, "nogui", this, context);
			}
			if (wasOpen)
			{
				Proxy.BringEditorToFront();
			}
			else
			{
				Proxy.LoadApplication();
			}
			try
			{
				_upstreamGeometryIsCAD = false;
				using (new AllSignalsFilter(this))
				{
					using (Proxy.CommandBlock())
					{
						((TGProxy)Proxy).LoadGeometry(context, GeneralState, filename,
							_upstreamBladeFilename, _downstreamBladeFilename);
						((TGProxy)Proxy).SendUserDirectory(context);
					}
				}
				SaveData(context, true);
			}
			finally
			{
				if (!wasOpen)
				{
					ForceProxyRelease();
				}
			}
		}

		public override string ProxyName
		{
			get { return "ANSYStg"; }
		}

		/// <summary>
		/// Does nothing unless an upstream container was modified. It then relinks, retrieves the
		/// data and issues a refresh signal. An open editor reloads the geometry with empty state,
		/// while a closed one marks the object NeedsUpdate.
		/// </summary>
		internal void Refresh(IFullContext context)
		{
			if (GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container.ContainerReference).Count > 0)
			{
				bool editorOpen = EditorOpen();
				findUpstreamGeometry(context);
				String infFilename, tgInit;
				bool upstreamDataModified = GetUpstreamGeometryData(context, out infFilename, out tgInit);
				IssueSignalRefreshed(context, false);
				if (editorOpen & upstreamDataModified)
				{
					using (Proxy.CommandBlock(CUEApplicationProxy.ApplicationResponseTimeout))
					{
						if (_upstreamGeometryIsCAD)
						{
							((TGProxy)Proxy).LoadCADGeometry(context, "", tgInit, infFilename,
								SelectedFlowpathName, CADSelectedBladeRow);
						}
						else
						{
							((TGProxy)Proxy).LoadGeometry(context, "", infFilename,
								_upstreamBladeFilename, _downstreamBladeFilename);
						}
					}
				}
				if (!editorOpen && upstreamDataModified) // ensure that tgcore file is updated
				{
					State = State.NeedsUpdate;
					IssueSignalModified(context, false);
				}
			}
		}

		/// <summary>
		/// Pulls the current data through the geometry link and prepares what the proxy needs. For
		/// TurboGeometry this is the upstream .inf path; for Geometry with point data, local .inf
		/// and .crv files for the chosen rows; for Geometry without point data, the CAD transfer
		/// file plus init CCL. Returns whether the geometry should be reloaded, and every path that
		/// does not throw records the selections used.
		/// </summary>
		private bool GetUpstreamGeometryData(IFullContext context, out String filename, out string tgInitCode)
		{
			DataReference dataLink = GetGeometryLink();
			bool dataModified = false;
			filename = String.Empty;
			tgInitCode = String.Empty;
			if (dataLink != null)
			{
				GeometryDataLink link = Container.GetDataObject(dataLink) as GeometryDataLink;
				if (link == null)
					throw new ApplicationException("Unexpected DataObject type for DataLink.");

				// Retrieval may return null. The two known types then throw with a user-readable
				// message.
				DataReference data = link.RetrieveData(context);

				// Retrieve all data, if this fails there is no TurboGeometry data.
				if (data != null)
				{
					// Check to see if the TransferFile points to a .inf file or the ExportPoints *.tmp file
					if (link.DataEntityType == "TurboGeometry")
					{
						using (context.ContainerReadLock(data.Container))
						{
							filename = (String)context.Project.GetProperty(data, "Location");
						}
						// An upstream .inf file is used directly, so adjacent-row files and the
						// local point files from an earlier point-data source are dropped. Data is
						// always reported as changed.
						_upstreamBladeFilename = String.Empty;
						_downstreamBladeFilename = String.Empty;
						_upstreamGeometryIsCAD = false;
						RemoveLocalPointDataFiles(context);
						dataModified = true;
					}
					else if (link.DataEntityType == "Geometry")
					{
						List<Dictionary<string, string>> transferData;
						using (context.ContainerWriteLock(data.Container))
						{
							transferData = (List<Dictionary<string, string>>)context.Project.GetProperty(data, "TransferData");
						}
						Dictionary<string, Dictionary<int, List<Dictionary<string, string>>>> flowPathsBladeRows;
						Dictionary<String, String> flowpathNameToID = new Dictionary<string, string>();
						List<Dictionary<string, string>> selectedFpBrDictList = null;
						List<Dictionary<string, string>> upstreamFpBrDictList = null;
						List<Dictionary<string, string>> downstreamFpBrDictList = null;
						// Groups the transfer entries by flowpath ID and row number, fills the
						// name-to-ID table, and rebuilds AvailableFlowpaths and the flowpath
						// choices.
						flowPathsBladeRows = ExtractBladeRows(transferData, flowpathNameToID);
						if (flowPathsBladeRows.Count > 0)
						{
							// Switching from CAD data clears the selection, because CAD flowpath
							// keys and point-data names are different sets.
							if (_upstreamGeometryIsCAD == true)
							{
								SelectedFlowpathName = "";
							}
							_upstreamGeometryIsCAD = false;
							// Automatic choice: flowpaths are visited in dictionary order. The
							// first row becomes SelectedBladerowNum and the second becomes
							// DownstreamBladerowNumber. The loop stops at the first flowpath whose
							// selected row's first entry is not FAIL. Example: rows 1, 2, 3 give
							// selection 1, downstream 2 and choices [1, 2, 3].
							if (String.IsNullOrEmpty(SelectedFlowpathName))
							{
								using (context.ContainerWriteLock(Container.ContainerReference))
								{
									foreach (KeyValuePair<string, Dictionary<int, List<Dictionary<string, string>>>> kvp in flowPathsBladeRows)
									{
										// Find the flowpath-ID name
										foreach (var kvp2 in flowpathNameToID)
										{
											if (kvp2.Value == kvp.Key)
											{
												SetProperty("SelectedFlowpathName", kvp2.Key);
												break;
											}
										}
										// Look for bladerows
										BladerowNumberChoices.Clear();
										foreach (var kvp2 in kvp.Value)
										{
											if (BladerowNumberChoices.Count == 0)
											{
												// First Bladerow
												selectedFpBrDictList = kvp2.Value;
												SetProperty("SelectedBladerowNum", kvp2.Key);
											}
											else if (BladerowNumberChoices.Count == 1)
											{
												// Second Bladerow save it, so it can be 
												// used if a greater bladerow number is selected
												SetProperty("DownstreamBladerowNumber", kvp2.Key);
											}
											BladerowNumberChoices.Add(kvp2.Key);
										}
										if (selectedFpBrDictList != null && selectedFpBrDictList.First()["Status"] != "FAIL")
										{
											break;
										}
									}
								}
							}
							else
							{
								// With a named selection, each row of that flowpath is added to
								// the choices. Because of the else-if order, a row equal to the
								// selected one is never taken as an upstream or downstream row.
								using (context.ContainerReadLock(Container.ContainerReference))
								{
									// Find the flowpath-ID name
									string flowpathID;
									if (flowpathNameToID.TryGetValue(SelectedFlowpathName, out flowpathID))
									{
										Dictionary<int, List<Dictionary<string, string>>> bladerowLists = null;
										if (flowPathsBladeRows.TryGetValue(flowpathID, out bladerowLists))
										{
											BladerowNumberChoices.Clear();
											foreach (var kvp in bladerowLists)
											{
												if (kvp.Key == SelectedBladerowNum)
												{
													selectedFpBrDictList = kvp.Value;
												}
												else if (InletPositionOption == OpeningPositionMethod.AdjacentBlade
													&& kvp.Key == UpstreamBladerowNumber)
												{
													upstreamFpBrDictList = kvp.Value;
												}
												else if (OutletPositionOption == OpeningPositionMethod.AdjacentBlade
													&& kvp.Key == DownstreamBladerowNumber)
												{
													downstreamFpBrDictList = kvp.Value;
												}
												BladerowNumberChoices.Add(kvp.Key);
											}
										}
									}
								}
							}
							// This is null when the named flowpath or row no longer exists in the
							// data.
							if (selectedFpBrDictList == null)
							{
								// disregard the mod time since we are throwing an exception.
								UserReadableFailureException x =
								new UserReadableFailureException(Message.Format(
								"The specified flow path/bladerow number is no longer available in the geometry."));
								x.SetDataContainerReference(Container.ContainerReference);
								throw x;
							}
							if (selectedFpBrDictList.First()["Status"] == "FAIL")
							{
								// disregard the mod time since we are throwing an exception.
								UserReadableFailureException x =
								new UserReadableFailureException(Message.Format(
										"The '{0}' feature in the upstream geometry is not in a valid state (it may be suppressed). To transfer CAD geometry directly delete all ExportPoints (TurboGrid) features.",
										selectedFpBrDictList.First()["Name"]));
								x.SetDataContainerReference(Container.ContainerReference);
								throw x;
							}
							// With only one row there is no neighbour, so both methods are forced
							// to Manual and the adjacent lists dropped; the checks below then
							// cannot fail.
							if (BladerowNumberChoices.Count == 1)
							{
								// for some reason the context changes after PermitControlSignals()
								// in blade generator update, so treat updating as a very special case.
								using (context.ContainerWriteLock(Container.ContainerReference))
								{
									SetProperty("InletPositionOption", OpeningPositionMethod.Manual);
									SetProperty("OutletPositionOption", OpeningPositionMethod.Manual);
								}
								upstreamFpBrDictList = null;
								downstreamFpBrDictList = null;
							}
							using (context.ContainerReadLock(Container.ContainerReference))
							{
								// AdjacentBlade needs the named neighbour row to have been found
								// in the selected flowpath.
								if (InletPositionOption == OpeningPositionMethod.AdjacentBlade
									&& upstreamFpBrDictList == null)
								{
									// disregard the mod time since we are throwing an exception.
									UserReadableFailureException x =
									new UserReadableFailureException(Message.Format(
									"The specified upstream bladerow number is not available in the geometry."));
									x.SetDataContainerReference(Container.ContainerReference);
									throw x;
								}
								else if (OutletPositionOption == OpeningPositionMethod.AdjacentBlade
									&& downstreamFpBrDictList == null)
								{
									// disregard the mod time since we are throwing an exception.
									UserReadableFailureException x =
									new UserReadableFailureException(Message.Format(
									"The specified downstream bladerow number is not available in the geometry."));
									x.SetDataContainerReference(Container.ContainerReference);
									throw x;
								}
							}
							if (upstreamFpBrDictList != null
								&& upstreamFpBrDictList.First()["Status"] == "FAIL")
							{
								// disregard the mod time since we are throwing an exception.
								UserReadableFailureException x =
								new UserReadableFailureException(Message.Format(
								"The '{0}' feature in the upstream geometry is not in a valid state.",
								upstreamFpBrDictList.First()["Name"]));
								x.SetDataContainerReference(Container.ContainerReference);
								throw x;
							}
							if (downstreamFpBrDictList != null
								&& downstreamFpBrDictList.First()["Status"] == "FAIL")
							{
								// disregard the mod time since we are throwing an exception.
								UserReadableFailureException x =
								new UserReadableFailureException(Message.Format(
								"The '{0}' feature in the upstream geometry is not in a valid state.",
								downstreamFpBrDictList.First()["Name"]));
								x.SetDataContainerReference(Container.ContainerReference);
								throw x;
							}

							// The .inf file uses a fixed (non-unique) name, so the comparisons in
							// WriteBladerowToFile can decide whether anything changed.
							filename = generateLocalFilename(context, ".inf", false);
							WriteBladerowToFile(filename, selectedFpBrDictList, upstreamFpBrDictList,
								downstreamFpBrDictList, out dataModified);
							_localINFFilename = filename;
						}
						else
						{
							// look for geometry written by ExportPoints tool
							filename = GetGeometryFilename(context, data);
							tgInitCode = ExtractAndParseTGInit(transferData);
							// Switching from point data clears the selection for the same reason
							// as in the point-data branch. CAD data is always reported as changed.
							if (_upstreamGeometryIsCAD == false)
							{
								SelectedFlowpathName = "";
							}
							_upstreamGeometryIsCAD = true;
							dataModified = true;
							// With no selection, the first flowpath in FlowPathBladeRows and the
							// id part of its first entry are taken. An empty dictionary leaves
							// both unset.
							if (String.IsNullOrEmpty(SelectedFlowpathName))
							{
								// Just take the first name if nothing is selected
								foreach (var fp_bl in FlowPathBladeRows)
								{
									using (context.ContainerWriteLock(Container.ContainerReference))
									{
										SetProperty("SelectedFlowpathName", fp_bl.Key);
										foreach (String bldstr in fp_bl.Value)
										{
											var bl = bldstr.Split(':');
											SetProperty("CADSelectedBladeRow", bl[0]);
											break;
										}
									}

									break;
								}
							}
							List<String> bladeRows;
							// A flowpath with no entry whose id matches CADSelectedBladeRow, or a
							// non-empty flowpath name that is not known, aborts with a
							// user-readable error. An empty name passes.
							if (FlowPathBladeRows.TryGetValue(SelectedFlowpathName, out bladeRows))
							{
								if (bladeRows.Where(x => x.Split(':')[0] == CADSelectedBladeRow).Count() == 0)
								{
									// disregard the mod time since we are throwing an exception.
									UserReadableFailureException x =
										new UserReadableFailureException(Message.Format(
											"Bladerow {0} is no longer available in the geometry.", CADSelectedBladeRow));
									x.SetDataContainerReference(Container.ContainerReference);
									throw x;
								}
							}
							else if (!String.IsNullOrEmpty(SelectedFlowpathName))
							{
								// disregard the mod time since we are throwing an exception.
								UserReadableFailureException x =
									new UserReadableFailureException(Message.Format(
											"Flowpath {0} is no longer available in the geometry.", SelectedFlowpathName));
								x.SetDataContainerReference(Container.ContainerReference);
								throw x;

							}
							// Local point files are not used for CAD geometry, so any left from a
							// point-data source are deleted.
							RemoveLocalPointDataFiles(context);
						}
					}
					else
						throw new ApplicationException("Cannot handle unknown Geometry entity type " + link.DataEntityType);
				}
				else
				{
					if (link.DataEntityType == "TurboGeometry")
					{
						// disregard the mod time since we are throwing an exception.
						var x = new UserReadableFailureException(Message.Format(
										"The upstream blade geometry could not be retrieved.  Please verify that it has been specified."));
						x.SetDataContainerReference(Container.ContainerReference);
						throw x;
					}
					else if (link.DataEntityType == "Geometry")
					{
						// disregard the mod time since we are throwing an exception.
						var x = new UserReadableFailureException(Message.Format(
								"The upstream blade geometry could not be retrieved.  Please verify that the Export Points feature is specified correctly. Only upstream geometry from BladeEditor is supported in Workbench."));
						x.SetDataContainerReference(Container.ContainerReference);
						throw x;
					}
				}
			}
			else
			{
				// Without a link, retrieval reports no change and the geometry is treated as
				// non-CAD.
				_upstreamGeometryIsCAD = false;
			}
			// Recording the selections here is what UnsentGeometryPropertyChanges compares
			// against. These lines are skipped when any branch above throws.
			_lastCADBladerowSent = CADSelectedBladeRow;
			_lastDownstreamBladerowNumberSent = DownstreamBladerowNumber;
			_lastFlowpathSent = SelectedFlowpathName;
			_lastPointsBladerowSent = SelectedBladerowNum;
			_lastUpstreamBladerowNumberSent = UpstreamBladerowNumber;
			_lastInletPositionOptionSent = InletPositionOption;
			_lastOutletPositionOptionSent = OutletPositionOption;
			return dataModified;
		}

		/// <summary>
		/// Two steps: the source's TransferFile property gives a file reference, and that
		/// reference's Location gives the path.
		/// </summary>
		private string GetGeometryFilename(IFullContext context, DataReference source)
		{
			DataReference fileRef;
			using (context.ContainerWriteLock(source.Container))
			{
				fileRef = (DataReference)context.Project.GetProperty(source, "TransferFile");
			}
			string filename;
			using (context.ContainerReadLock(fileRef.Container))
			{
				filename = (String)context.Project.GetProperty(fileRef, "Location");
			}
			return filename;
		}

		/// <summary>
		/// Takes the first transfer entry of type TGCADinit. When there is none the result is an
		/// empty string, ParseTGInit then does nothing, and the earlier caches stay as they were.
		/// </summary>
		private string ExtractAndParseTGInit(List<Dictionary<string, string>> transferData)
		{
			string tgInit = "";
			foreach (Dictionary<string, string> dict in transferData)
			{
				string dataType;
				if (dict.TryGetValue("Type", out dataType) && dataType == "TGCADinit")
				{
					tgInit = dict["TGCADinit"];
					break;
				}
			}
			ParseTGInit(tgInit);
			return tgInit;
		}

		/// <summary>
		/// Rebuilds both flowpath caches from the FLOW PATH objects in the init CCL. Each blade row
		/// becomes "rowName:userName", where the user name comes from the first MAIN BLADE's Blade
		/// User Name, or is the row name itself when there is no main blade.
		/// </summary>
		private void ParseTGInit(string tgInit)
		{
			if (!string.IsNullOrEmpty(tgInit))
			{
				var topologyAPI = new CCLAPI();
				topologyAPI.LoadCCLData(tgInit);
				string[] flowpathObjs = topologyAPI.GetObjectsByType("FLOW PATH");
				_flowPathBladeRows.Clear();
				_fpUserNameToName.Clear();
				foreach (string fp in flowpathObjs)
				{
					List<string> bladeIds = new List<string>();
					var bladerows = topologyAPI.GetChildObjectsByType(fp, "BLADE ROW");
					var flowpathParams = topologyAPI.GetChildParams(fp);
					foreach (string bldRow in bladerows)
					{
						var bladeId = topologyAPI.GetObjectName(bldRow);
						var bladeName = bladeId;
						// Search for the blade name in the mainblade
						var mainBlade = topologyAPI.GetChildObjectsByType(fp + "/" + bldRow, "MAIN BLADE");
						if (mainBlade.GetLength(0) > 0)
						{
							bladeName = topologyAPI.GetStringValue(fp + "/" + bldRow + "/" + mainBlade[0] + "/Blade User Name");
						}
						bladeIds.Add(bladeId + ":" + bladeName);
					}
					_flowPathBladeRows[topologyAPI.GetObjectName(fp)] = bladeIds;

					// Extract a user name
					List<string> flowpathParamList = new List<string>(flowpathParams);
					// The flowpath's user name is used when the parameter exists; otherwise its
					// object name.
					int index = flowpathParamList.FindIndex(x => x == "Flow Path User Name");
					if (index >= 0)
					{
						_fpUserNameToName.Add(topologyAPI.GetStringValue(fp + "/Flow Path User Name"));
					}
					else
					{
						_fpUserNameToName.Add(topologyAPI.GetObjectName(fp));
					}
				}
			}
		}

		/// <summary>
		/// Returns the upstream .inf path for TurboGeometry, or the generated local .inf name for
		/// Geometry (not written here). The result is empty when there is no link or no data. Data
		/// is retrieved through the link on every call.
		/// </summary>
		public string GetINFFile(IFullContext context)
		{
			string infFilename = string.Empty;
			DataReference source = GetGeometryLink();
			if (source != null)
			{
				GeometryDataLink link = Container.GetDataObject(source) as GeometryDataLink;
				if (link != null)
				{
					DataReference data = link.RetrieveData(context);

					// Retrieve all data, if this fails there is no TurboGeometry data.
					if (data != null)
					{
						// Check to see if the TransferFile points to a .inf file or the ExportPoints *.tmp file
						if (link.DataEntityType == "TurboGeometry")
						{
							using (context.ContainerReadLock(data.Container))
							{
								infFilename = (String)context.Project.GetProperty(data, "Location");
							}
						}
						else if (link.DataEntityType == "Geometry")
						{
							infFilename = generateLocalFilename(context, ".inf", false);
						}
					}
				}
			}
			return infFilename;
		}

		/// <summary>
		/// Updates the TurboGrid CCL and creates the mesh, then saves the updated gtm file so
		/// that TurboPost can use it.
		/// </summary>
		internal void Update(IFullContext context)
		{
			// Handle previous data file.
			BackupFiles(context);

			// Update starts from the same geometry-changed test as editor loading, but it relinks
			// before retrieving and lets retrieval errors propagate at once.
			bool updateGeometry = ForceRefresh;
			var modifiedContainers = GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container.ContainerReference);
			if (modifiedContainers.Count > 0)
			{
				updateGeometry = true;
				System.Console.WriteLine("{0}: Update - Detected changes to following containers", this.Name);
				foreach (DataContainerReference dcr in modifiedContainers)
				{
					System.Console.WriteLine("    {0}", dcr.Name);
				}
			}
			findUpstreamGeometry(context);
			String infFilename, tgInitCode;
			bool getUpstreamData = GetUpstreamGeometryData(context,
				out infFilename, out tgInitCode);
			// Work is needed when changed geometry was retrieved, the object is not up to date, or
			// the container was modified after its last update.
			bool currentState = (updateGeometry && getUpstreamData) || State != State.UpToDate ||
				context.Project.GetLastUpdateTime(Container.ContainerReference) <
				context.Project.GetLastModificationTime(Container.ContainerReference);
			if (updateGeometry)
			{
				IssueSignalRefreshed(context, false);
			}

			bool startedNow = false;
			int timeout = CUEApplicationProxy.ApplicationResponseTimeout;
			if ((GeneralState == null || GeneralState.Length == 0) && GetGeometryLink() == null && startedNow)
			{
				UserReadableFailureException x =
					new UserReadableFailureException(Message.Format(
					"User input is required before the mesh can be updated."));
				x.SetDataContainerReference(Container.ContainerReference);
				throw x;
			}
			// With nothing stale, no proxy is used, and only the mesh checks below run.
			if (currentState)
			{
				// A proxy started here has no GUI, uses timeout -1, and receives the full saved
				// state below; an existing proxy already holds it.
				if (Proxy == null)
				{
					Proxy = (TGProxy)Melmedex.CFX.Foundation.FoundationAddin.AppManager.GetProxy(ProxyName, "nogui", this, context);
					startedNow = true;
					timeout = -1;
				}
				// Used as the saveState flag of SaveData. Example: a fresh proxy with saved,
				// unsuspended topology and an available mesh gives !(true) || false = false, so
				// state is not saved; any other case saves state.
				bool suspendTopology = !(startedNow && !String.IsNullOrEmpty(TopologyState)
					&& !IsTopologySuspended) || !IsMeshAvailable;
				((TGProxy)Proxy).LoadApplication();
				try
				{
					using (new AllSignalsFilter(this))
					{
						using (Proxy.CommandBlock(timeout))
						{
							// Order matters: topology is suspended, expressions and parameters
							// sent, topology replayed (fresh proxy only), geometry loaded, links
							// added, topology unsuspended, mesh objects sent, the mesh generated,
							// and then saved.
							ExtractTGVersion();
							SendExternalFileMap();
							((TGProxy)Proxy).SuspendTopology(context);
							if (startedNow && !String.IsNullOrEmpty(ExpressionState))
							{
								((TGProxy)Proxy).ProcessCCL(context, ExpressionState);
							}
							currentState |= UpdateParamValues(context);
							if (startedNow)
							{
								((TGProxy)Proxy).ProcessCCL(context, VersionState + removeSeondaryFlowpathGeometryLink(TopologyState));
							}
							// A fresh proxy loads geometry with GeneralState. An existing one
							// reloads with empty state only when retrieval reported changes.
							if (startedNow)
							{
								if (_upstreamGeometryIsCAD)
								{
									((TGProxy)Proxy).LoadCADGeometry(context, GeneralState, tgInitCode, infFilename,
										SelectedFlowpathName, CADSelectedBladeRow);
								}
								else
								{
									((TGProxy)Proxy).LoadGeometry(context, GeneralState, infFilename,
										_upstreamBladeFilename, _downstreamBladeFilename);
								}
							}
							else if (getUpstreamData)
							{
								if (_upstreamGeometryIsCAD)
								{
									((TGProxy)Proxy).LoadCADGeometry(context, "", tgInitCode, infFilename,
										SelectedFlowpathName, CADSelectedBladeRow);
								}
								else
								{
									((TGProxy)Proxy).LoadGeometry(context, "", infFilename,
										_upstreamBladeFilename, _downstreamBladeFilename);
								}
							}
							((TGProxy)Proxy).SendUserDirectory(context);
							if (startedNow)
							{
								AddPropertyToCCLLinks();
							}
							((TGProxy)Proxy).UnsuspendTopology(context);
							if (startedNow)
							{
								((TGProxy)Proxy).SendMeshObjects(context, MeshState);
							}
							((TGProxy)Proxy).GenerateMesh();
							if (startedNow && !String.IsNullOrEmpty(OutputParamsState))
							{
								((TGProxy)Proxy).ProcessCCL(context, OutputParamsState);
							}
							SaveData(context, suspendTopology);
						}
					}
				}
				finally
				{
					if (startedNow)
					{
						ForceProxyRelease();
					}
				}
			}

			// After any regeneration the mesh flags decide the result: a missing mesh or negative
			// volumes fail the update, and bad angles only warn.
			if (IsMeshAvailable)
			{
				// generate warnings or notifications about the output data
				if (BadVolumesExist)
				{
					UserReadableFailureException x =
						new UserReadableFailureException(Message.Format(
						"The mesh contains negative volumes."));
					x.SetDataContainerReference(Container.ContainerReference);
					throw x;
				}
				if (BadAnglesExist)
				{
					ErrorMessage.showMessage(context, MessageType.Warning, "Update", Message.Format(
						"The mesh contains angles which are outside of the specified bounds."), "");
				}
			}
			else
			{
				UserReadableFailureException x =
					new UserReadableFailureException(Message.Format(
					"The cell update did not result in a valid mesh."));
				x.SetDataContainerReference(Container.ContainerReference);
				throw x;
			}

			// only issue signal if outputs weren't written because they were up to date
			if (State == State.UpToDate && currentState)
			{
				IssueSignalOutputsGenerated(context, false);
			}
		}

		/// <summary>
		/// Records a written DEF file. An existing registration gets its path changed
		/// asynchronously, and only when the path differs; otherwise the file is registered,
		/// associated, and stored in DEFFile. Either way no save is pending afterwards.
		/// </summary>
		internal void MeshFileSaved(IFullContext context, FileInfo newFI)
		{
			if (DEFFile != null)
			{
				// Change the file's path in the file registry
				bool pathChanged = false;
				using (context.ContainerReadLock(DEFFile.Container))
				{
					// Check if the path really changed
					pathChanged = ((string)context.Project.GetProperty(DEFFile, "Location") != newFI.FullName);
				}

				if (pathChanged)
				{
					SetFilePathCommand.InvokeAsync(context, DEFFile, newFI.FullName);
				}
			}
			else
			{
				DataReference defFile = RegisterFileCommand.InvokeAndWait(context, newFI.FullName);
				AssociateFileWithContainerCommand.InvokeAsync(context, defFile, Container.ContainerReference);
				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					DEFFile = defFile;
				}
			}
			using (context.ContainerReadLock(DEFFile.Container))
			{
			}
			_needMeshSave = false;
		}

		/// <summary>
		/// Every editor change marks the object modified. When it is still up to date and the
		/// geometry selections match what was last retrieved, outputs are announced as generated
		/// and a DEF registration is ensured. _needMeshSave is set so the file is written later by
		/// WriteMeshFileIfRequired.
		/// </summary>
		internal override void SignalEditorChange(IFullContext context)
		{
			IssueSignalModified(context, false);

			if (State == State.UpToDate && !UnsentGeometryPropertyChanges())
			{
				// Data files will be written from the editor under normal operation.
				if (DEFFile == null)
				{
					String fileLocation = generateLocalFilename(context, ".def", true);
					MeshFileSaved(context, new FileInfo(fileLocation));
				}
				IssueSignalOutputsGenerated(context, false);
				_needMeshSave = true;
			}
		}

		/// <summary>
		/// Saves the results from TurboGrid as a DEF file, so that the value is
		/// up to date before the job is started.
		/// </summary>
		public override void SaveAllData(IFullContext context)
		{
			// Saves only when an open editor has finished loading, so a partial state is not
			// written over the saved one.
			if (EditorOpen() && Proxy.DataLoadingComplete)
			{
				SaveData(context, true);
			}
			base.SaveAllData(context);
		}

		/// <summary>
		/// Copy all properties from the given DataObject.
		/// </summary>
		/// <param name="source">Source object.</param>
		/// <param name="context">The context to modify the operation in.</param>
		/// <param name="upstreamContainerMap">Map of upstream containers.</param>
		public override void CopyInternals(IFullContext context, ICustomDuplicate source,
			Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID)
		{
			// The copy keeps no mesh files, since they belong to the source. When the source had a
			// geometry link, blade, hub and shroud input entries are also dropped from the
			// external file map, because the copy gets that geometry through its own link.
			base.CopyInternals(context, source, upstreamContainerMap, systemID);
			// The mesh files must be recomputed for this instance, so clear all references
			// No copying of mesh should be allowed until the resulting issues can be resolved
			MeshFile = null;
			CGNSFile = null;
			DEFFile = null;
			// if an upstream geometry was reference we need to remove all the BladeEdit
			// params from the external file map.
			if ((source as TurboMesh).GetGeometryLink() != null)
			{
				var oldEFM = ExternalFileMap;
				ExternalFileMap = new Dictionary<string, DataReference>();
				foreach (var entry in oldEFM)
				{
					if ( ! (entry.Key.StartsWith("/GEOMETRY/BLADE SET/BLADE")
					  || entry.Key == "/GEOMETRY/HUB Input Filename"
					  || entry.Key == "/GEOMETRY/SHROUD Input Filename"))
					{
						ExternalFileMap[entry.Key] = entry.Value;
					}
				}
			}
		}

		/// <summary>
		/// The subdirectory in which generateLocalFilename places this object's files.
		/// </summary>
		public override String GetAddinDirectory()
		{
			return "TS";
		}

		/// <summary>
		/// Called when the user wants to remove output data from the DataObject.
		/// </summary>
		/// <param name="context">Context to run command in.</param>
		public override void RemoveOutputs(IFullContext context)
		{
			// Fails early when the editor is busy, then unregisters the three output files
			// asynchronously.
			CheckIfEditorBusy();

			// Handle previous data file.
			BackupFiles(context);

			DataReference defFile = null;
			DataReference gtmFile = null;
			DataReference cgnsFile = null;
			using (context.ContainerReadLock(Container.ContainerReference))
			{
				defFile = DEFFile;
				gtmFile = MeshFile;
				cgnsFile = CGNSFile;
			}
			if (defFile != null)
			{
				UnregisterFileCommand.InvokeAsync(context, defFile, DeleteIfNotUsed.Always, true);
			}
			if (gtmFile != null)
			{
				UnregisterFileCommand.InvokeAsync(context, gtmFile, DeleteIfNotUsed.Always, true);
			}
			if (cgnsFile != null)
			{
				UnregisterFileCommand.InvokeAsync(context, cgnsFile, DeleteIfNotUsed.Always, true);
			}

			// Clears all output references and timestamps, so the next GTM or CGNS request
			// converts from scratch. A save is marked as pending, and only an up-to-date state is
			// downgraded to NeedsUpdate.
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				DEFFile = null;
				_needMeshSave = true;
				if (State == State.UpToDate)
				{
					State = State.NeedsUpdate;
				}
				MeshFile = null;
				GTMFileTimeStamp = 0;
				CGNSFile = null;
				CGNSFileTimeStamp = 0;
			}

			// An open editor also drops its in-memory mesh so it matches the removed outputs.
			if (EditorOpen())
			{
				((TGProxy)Proxy).DeleteMeshData();
			}

			base.RemoveOutputs(context);
		}

		/// <summary>
		/// Deletes the .inf file and the five .crv files that WriteBladerowToFile names after it.
		/// For example, "x.inf" also removes "x_hub.crv", "x_shroud.crv", "x_profile.crv",
		/// "x_profileUS.crv" and "x_profileDS.crv". Missing files are skipped.
		/// </summary>
		private void RemoveLocalPointDataFiles(IFullContext context)
		{
			string infFilename = _localINFFilename;
			if (String.IsNullOrEmpty(infFilename))
			{
				infFilename = generateLocalFilename(context, ".inf", false);
			}
			string dirName = Path.GetDirectoryName(infFilename);
			string justFilename = Path.GetFileNameWithoutExtension(infFilename);
			FileInfo infFI = new FileInfo(infFilename);
			FileInfo hubFI = new FileInfo(Path.Combine(dirName, justFilename + "_hub.crv"));
			FileInfo shroudFI = new FileInfo(Path.Combine(dirName, justFilename + "_shroud.crv"));
			FileInfo profileFI = new FileInfo(Path.Combine(dirName, justFilename + "_profile.crv"));
			FileInfo profileUSFI = new FileInfo(Path.Combine(dirName, justFilename + "_profileUS.crv"));
			FileInfo profileDSFI = new FileInfo(Path.Combine(dirName, justFilename + "_profileDS.crv"));

			if (infFI.Exists)
			{
				infFI.Delete();
			}
			if (hubFI.Exists)
			{
				hubFI.Delete();
			}
			if (shroudFI.Exists)
			{
				shroudFI.Delete();
			}
			if (profileFI.Exists)
			{
				profileFI.Delete();
			}
			if (profileUSFI.Exists)
			{
				profileUSFI.Delete();
			}
			if (profileDSFI.Exists)
			{
				profileDSFI.Delete();
			}
		}

		/// <summary>
		/// Called when the user wants to reset the DataObject.  (Remove outputs,
		/// remove inputs, and reset the values to default.)
		/// </summary>
		/// <param name="context">Context to run command in.</param>
		public override void ResetData(IFullContext context)
		{
			// Handle previous data file.
			BackupFiles(context);

			// The local point files are deleted and their remembered name cleared, so the next
			// retrieval writes them from scratch.
			RemoveLocalPointDataFiles(context);
			_localINFFilename = String.Empty;

			base.ResetData(context);
		}

		/// <summary>
		/// Reapplies the opening-block preference after a reset restores defaults.
		/// </summary>
		public override void ResetFinished(IFullContext context)
		{
			// usually done when the container is set up
			InitPropertiesFromPreferences(context);
			base.ResetFinished(context);
		}

		/// <summary>
		/// Groups point-data transfer entries by flowpath ID, then by row number, dropping the
		/// three grouping keys from each copy. Null data throws, and TGCADinit entries are skipped.
		/// It then rebuilds AvailableFlowpaths and the name-keyed choices. Example: two entries for
		/// flowpath "A" with rows 1 and 2 give "A:1, 2" and A -&gt; ["1:1", "2:2"].
		/// </summary>
		private Dictionary<string, Dictionary<int, List<Dictionary<string, string>>>> ExtractBladeRows(
			List<Dictionary<string, string>> transferData,
			Dictionary<String, String> flowpathNameToID)
		{
			Dictionary<string, Dictionary<int, List<Dictionary<string, string>>>> flowPathsBladeRows =
				new Dictionary<string, Dictionary<int, List<Dictionary<string, string>>>>();
			if (transferData == null)
			{
				// disregard the mod time since we are throwing an exception.
				UserReadableFailureException x =
					new UserReadableFailureException(Message.Format(
					"The upstream blade geometry could not be retrieved.  Please verify that the Export Points feature is specified correctly."));
				x.SetDataContainerReference(Container.ContainerReference);
				throw x;
			}
			flowpathNameToID.Clear();
			foreach (Dictionary<string, string> item in transferData)
			{
				String dataType;
				if (item.TryGetValue("Type", out dataType) && dataType =="TGCADinit")
				{
					continue;
				}
				// Each non-init entry must carry FlowPathID, FlowPathName and an integer
				// BladeRowNum; a missing key or a non-numeric row throws.
				String flowpathID = item["FlowPathID"];
				int bladerowNumber = Convert.ToInt32(item["BladeRowNum"]);
				// When several names share one ID, each name maps to that ID, and when one name
				// appears with several IDs, the last one wins.
				flowpathNameToID[item["FlowPathName"]] = flowpathID;
				Dictionary<int, List<Dictionary<string, string>>> bladeRows;
				if (!flowPathsBladeRows.ContainsKey(flowpathID))
				{
					flowPathsBladeRows[flowpathID] = new Dictionary<int, List<Dictionary<string, string>>>();
				}
				bladeRows = flowPathsBladeRows[flowpathID];
				List<Dictionary<string, string>> bladeRowList;
				if (!bladeRows.ContainsKey(bladerowNumber))
				{
					bladeRows[bladerowNumber] = new List<Dictionary<string, string>>();
				}
				bladeRowList = bladeRows[bladerowNumber];
				Dictionary<string, string> moddedItem = new Dictionary<string, string>();
				foreach (KeyValuePair<string, string> kvp in item)
				{
					if (kvp.Key != "FlowPathID" && kvp.Key != "FlowPathName" && kvp.Key != "BladeRowNum")
					{
						moddedItem[kvp.Key] = kvp.Value;
					}
				}
				bladeRowList.Add(moddedItem);
			}
			StringBuilder strFlowPathBladeRows = new StringBuilder();
			_flowPathBladeRows.Clear();
			// The choices are keyed by flowpath name, while the returned structure is keyed by ID,
			// so the lookup goes through flowpathNameToID.
			foreach (KeyValuePair<string, string> kvp in flowpathNameToID)
			{
				// Build the set of values for the ChoiceSpec
				List<string> bladeRowsInFlow = new List<string>();
				if (strFlowPathBladeRows.Length > 0)
				{
					strFlowPathBladeRows.AppendFormat("; ");
				}
				strFlowPathBladeRows.AppendFormat("{0}:", kvp.Key);
				bool first = true;
				foreach (var item in flowPathsBladeRows[kvp.Value])
				{
					if (!first)
					{
						strFlowPathBladeRows.Append(", ");
					}
					strFlowPathBladeRows.AppendFormat("{0}", item.Key);
					first = false;
					bladeRowsInFlow.Add(item.Key.ToString() + ":" + item.Key.ToString());
					// remove all failed bladerows but not for the last one. Otherwise for 
					// a 1 stage model would break the upstream prediction
					while (item.Value.Count > 1 && item.Value.First()["Status"] == "FAIL")
					{
						item.Value.RemoveAt(0);
					}
				}
				_flowPathBladeRows[kvp.Key] = bladeRowsInFlow;
			}
			AvailableFlowpaths = strFlowPathBladeRows.ToString();
			return flowPathsBladeRows;
		}

		/// <summary>
		/// Splits text into lines and keeps only lines with exactly one colon, trimmed on both
		/// sides; for example "Blade 0 LE: 0.5" becomes "Blade 0 LE" -&gt; "0.5". A later duplicate
		/// key overwrites an earlier one.
		/// </summary>
		private static Dictionary<string, string> SplitInfodata(string data)
		{
			var entries = data.Split('\n');
			Dictionary<string, string> kvp = new Dictionary<string, string>();
			foreach (string line in entries)
			{
				var parts = line.Split(':');
				if (parts.Length == 2)
				{
					kvp[parts[0].Trim()] = parts[1].Trim();
				}
			}
			return kvp;
		}

		/// <summary>
		/// Writes out the information about the blade rows to the specified file.
		/// </summary>
		private void WriteBladerowToFile(String infFilename,
			List<Dictionary<string, string>> bladeRowData,
			List<Dictionary<string, string>> upstreamBladeRowData,
			List<Dictionary<string, string>> downstreamBladeRowData,
			out bool geometryDataChanged)
		{
			// The five .crv names derive from the .inf name and must match those
			// RemoveLocalPointDataFiles deletes and those written into the .inf below.
			string dirName = Path.GetDirectoryName(infFilename);
			string justFilename = Path.GetFileNameWithoutExtension(infFilename);
			string hubIntermediateFilename = Path.Combine(dirName, justFilename + "_hub.crv");
			string shroudIntermediateFilename = Path.Combine(dirName, justFilename + "_shroud.crv");
			string profileIntermediateFilename = Path.Combine(dirName, justFilename + "_profile.crv");
			string profileUSIntermediateFilename = Path.Combine(dirName, justFilename + "_profileUS.crv");
			string profileDSIntermediateFilename = Path.Combine(dirName, justFilename + "_profileDS.crv");

			StringWriter profileData = new StringWriter();
			string hubData = string.Empty;
			string shroudData = string.Empty;
			Dictionary<string, string> infInfo = null;
			int numGoodBladeRows = 0;
			geometryDataChanged = false;
			// for the main bladerow
			foreach (var item in bladeRowData)
			{
				if (item["Status"] != "FAIL")
				{
					// The first good entry supplies the base .inf info. Each later good entry adds
					// only its leading and trailing edge values, renumbered by the count so far;
					// for example the third good entry's "Blade 0 LE" is stored as "Blade 2 LE".
					if (infInfo == null)
					{
						infInfo = SplitInfodata(item["InfoData"]);
					}
					else
					{
						var otherBlade = SplitInfodata(item["InfoData"]);
						if (otherBlade.ContainsKey("Blade 0 LE"))
						{
							StringBuilder leKey = new StringBuilder();
							StringBuilder teKey = new StringBuilder();
							leKey.AppendFormat("Blade {0} LE", numGoodBladeRows);
							teKey.AppendFormat("Blade {0} TE", numGoodBladeRows);
							infInfo[leKey.ToString()] = otherBlade["Blade 0 LE"];
							infInfo[teKey.ToString()] = otherBlade["Blade 0 TE"];
						}
					}
					// Hub and shroud curves come from the first good entry that provides a
					// non-empty value.
					if (string.IsNullOrEmpty(hubData))
					{
						hubData = item["HubData"];
					}
					if (string.IsNullOrEmpty(shroudData))
					{
						shroudData = item["ShroudData"];
					}
					// Each good entry adds a "## name" header followed by its profile data, all
					// into one profile file.
					profileData.WriteLine("## {0}", item["Name"]);
					profileData.Write(item["ProfileData"]);
					numGoodBladeRows++;
				}
			}
			profileData.Flush();
			// Each file is rewritten only when its content differs, and any difference marks the
			// geometry as changed.
			if (CompareAndWriteFile(profileData.ToString(), profileIntermediateFilename))
			{
				geometryDataChanged = true;
			}

			// Write out data for the upstream/downstream rows, but only if they exist.
			if (upstreamBladeRowData != null)
			{
				StringWriter writer = new StringWriter();
				foreach (var item in upstreamBladeRowData)
				{
					if (item["Status"] != "FAIL")
					{
						writer.WriteLine("## {0}", item["Name"]);
						writer.Write(item["ProfileData"]);
					}
				}
				writer.Flush();
				if (CompareAndWriteFile(writer.ToString(), profileUSIntermediateFilename))
				{
					geometryDataChanged = true;
				}
				// The adjacent file path is recorded even when the content was unchanged, so the
				// proxy always receives it.
				_upstreamBladeFilename = profileUSIntermediateFilename;
			}
			else
			{
				_upstreamBladeFilename = String.Empty;
			}

			if (downstreamBladeRowData != null)
			{
				StringWriter writer = new StringWriter();
				foreach (var item in downstreamBladeRowData)
				{
					if (item["Status"] != "FAIL")
					{
						writer.WriteLine("## {0}", item["Name"]);
						writer.Write(item["ProfileData"]);
					}
				}
				writer.Flush();
				if (CompareAndWriteFile(writer.ToString(), profileDSIntermediateFilename))
				{
					geometryDataChanged = true;
				}
				_downstreamBladeFilename = profileDSIntermediateFilename;
			}
			else
			{
				_downstreamBladeFilename = String.Empty;
			}

			if (CompareAndWriteFile(hubData, hubIntermediateFilename))
			{
				geometryDataChanged = true;
			}
			if (CompareAndWriteFile(shroudData, shroudIntermediateFilename))
			{
				geometryDataChanged = true;
			}

			// The blade count is the number of good entries in the main row, so FAIL entries do
			// not count.
			infInfo["Number of Blades Per Set"] = numGoodBladeRows.ToString();
			// Only keys in infInfo are compared. The fixed file-name lines written below are not
			// part of that comparison.
			if (CompareToFile(infInfo, infFilename))
			{
				geometryDataChanged = true;
			}
			// INF file always written after the other files to make sure they're there before the proxy requests them
			FileStream infData = new FileStream(infFilename, FileMode.Create);
			StreamWriter infFile = new StreamWriter(infData);
			// Unlike the .crv files, the .inf file is rewritten every time, even when nothing
			// changed.
			infFile.WriteLine("!======  MELMEDEX BladeEditor Export  ========");
			foreach (var entry in infInfo)
			{
				infFile.WriteLine("{0}: {1}", entry.Key, entry.Value);
			}
			infFile.WriteLine("Hub Data File: {0}", justFilename + "_hub.crv");
			infFile.WriteLine("Shroud Data File: {0}", justFilename + "_shroud.crv");
			infFile.WriteLine("Profile Data File: {0}", justFilename + "_profile.crv");
			infFile.WriteLine("Blade Loft Direction: Spanwise");
			infFile.Flush();
			infData.Close();
		}

		/// <summary>
		/// Returns true and writes the data when the file is missing or its content differs. An
		/// identical file is left untouched, so it keeps its timestamp.
		/// </summary>
		private bool CompareAndWriteFile(string data, string filepath)
		{
			bool changed = true;
			var fileInfo = new FileInfo(filepath);
			if (fileInfo.Exists)
			{
				FileStream theBlade = new FileStream(filepath, FileMode.Open);
				changed = (new StreamReader(theBlade).ReadToEnd() != data);
				theBlade.Close();
			}
			if (changed)
			{
				FileStream bfile = new FileStream(filepath, FileMode.Create);
				StreamWriter writer = new StreamWriter(bfile);
				writer.Write(data);
				writer.Flush();
				bfile.Close();
			}
			return changed;
		}

		/// <summary>
		/// Parses existing "key: value" lines, splitting at the first colon and trimming. It
		/// reports a change when the file is missing or any given key is absent or different; extra
		/// keys in the file are ignored. Nothing is written here.
		/// </summary>
		private bool CompareToFile(Dictionary<string, string> data, string filepath)
		{
			bool changed = true;
			var fileInfo = new FileInfo(filepath);
			if (fileInfo.Exists)
			{
				FileStream theInfo = new FileStream(filepath, FileMode.Open);
				StreamReader reader = new StreamReader(theInfo);
				Dictionary<string, string> got = new Dictionary<string, string>();
				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine();
					int sepLoc = line.IndexOf(':');
					if (sepLoc >= 0)
					{
						string key = line.Substring(0, sepLoc).Trim();
						string value = line.Substring(sepLoc + 1).Trim();
						got[key] = value;
					}
				}
				theInfo.Close();
				changed = false;
				foreach (var item in data)
				{
					string inFileValue;
					if (!got.TryGetValue(item.Key, out inFileValue) || inFileValue != item.Value)
					{
						changed = true;
						break;
					}
				}
			}
			return changed;
		}

		/// <summary>
		/// Links are removed before the base releases the proxy, since they refer to the proxy's
		/// context.
		/// </summary>
		public override void ForceProxyRelease()
		{
			RemovePropertyLinks();
			base.ForceProxyRelease();
		}

		public override string HelpIDPrefix
		{
			get
			{
				return "TurboSystem_TurboMesh";
			}
		}

		/// <summary>
		/// After a project save, the proxy is sent the user directory and the current .inf path;
		/// GetINFFile retrieves data through the link to find that path.
		/// </summary>
		protected override void processProjectSaved(IFullContext context)
		{
			// send a reference to the project directory so that CCL script can be run later
			using (new AllSignalsFilter(this))
			{
				((TGProxy)Proxy).SendUserDirectory(context);
				((TGProxy)Proxy).SendINFFilename(context, GetINFFile(context));
			}
		}

		/// <summary>
		/// Each data link's connection is released before all links are cleared under the write
		/// lock, so no upstream connection is left behind.
		/// </summary>
		internal override void PrepareForDeletion(IFullContext context)
		{
			// Break the connection with the source since its entity must be changed.
			foreach (DataReference dr in DataLinks.Values)
			{
				DataLink link;
				using (context.ContainerReadLock(dr.Container))
				{
					link = context.Project.Bind<DataLink>(dr);
				}
				link.ReleaseDataConnection(context);
			}
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				DataLinks.Clear();
			}
			base.PrepareForDeletion(context);
		}

		/// <summary>
		/// Perform additional duplicate steps after subject is copied in user context
		/// and after all help data is copied properly. This method is called once per
		/// subject being copied. Subject's internal objects duplication include implementation
		/// is optional.
		/// NOTE: Method must be implemented by all data objects.
		/// </summary>
		/// <param name="context">The user context that the subject is being duplicated in.</param>
		/// <param name="sourceContainer">The source subject data object that was copied.</param>
		/// <param name="upstreamContainerMap">Map of source to copied upstream data containers.</param>
		public override void PostDuplicate(IFullContext context,
			DataObjectContainer sourceContainer, Dictionary<DataContainerReference,
			DataContainerReference> upstreamContainerMap, string systemID)
		{
			// A duplicate has no mesh files of its own, so an up-to-date state copied from the
			// source is lowered to NeedsUpdate.
			base.PostDuplicate(context, sourceContainer, upstreamContainerMap, systemID);

			// if TurboMesh's state was Up to Date in the source,
			// we need to set it to Needs Update after duplicate in the new container.
			if (State == State.UpToDate)
			{
				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					State = State.NeedsUpdate;
				}
			}
		}

		/// <summary>
		/// Reacts to changes of this object's own properties. When an opening method becomes
		/// AdjacentBlade while its block is on, the block is switched off through the project; for
		/// example, setting InletPositionOption to AdjacentBlade with InletBlock true sets
		/// InletBlock to false.
		/// </summary>
		void ISingleEntityModifiedEventHandler.HandleEvent(IEvent eventInfo)
		{
			IEnumerable<string> propertiesChanged = eventInfo.GetData("Properties") as IEnumerable<string>;
			foreach (String property in propertiesChanged)
			{
				if (property == "InletPositionOption")
				{
					IFullContext context = eventInfo.GetData("CommandContext") as IFullContext;
					using (context.ContainerWriteLock(Container.ContainerReference))
					{
						if (InletPositionOption == OpeningPositionMethod.AdjacentBlade && InletBlock)
						{
							context.Project.SetProperty(GetDataReference(), "InletBlock", false);
						}
					}
				}
				else if (property == "OutletPositionOption")
				{
					IFullContext context = eventInfo.GetData("CommandContext") as IFullContext;
					using (context.ContainerWriteLock(Container.ContainerReference))
					{
						if (OutletPositionOption == OpeningPositionMethod.AdjacentBlade && OutletBlock)
						{
							context.Project.SetProperty(GetDataReference(), "OutletBlock", false);
						}
					}
				}
			}
		}
	}
}
