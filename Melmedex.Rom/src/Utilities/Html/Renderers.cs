/*
 * Holds the one shared table that RendererBase.GetChildrenRenderer consults for every JSON
 * property name. A key found here is rendered by the listed renderer, whose Label becomes the
 * heading or list caption, and any other key falls back to a default renderer labelled with the
 * quoted key. The table is built once, when the class is first used, so every render shares these
 * same renderer instances, and each label text passes through Message.Format at that moment rather
 * than on each render.
 */
using Melmedex.Core.Locale;
using Melmedex.Rom.Interop.Configuration;
using System;
using System.Collections.Generic;

namespace Melmedex.Rom.Utilities.Html
{
    internal static class Renderers
    {
        /// <summary>
        /// Lookups use the default string comparer, so keys must match JSON property names exactly
        /// and by case; "Caption" would not find "caption". The two EnumJRenderer entries turn the
        /// stored integers of entityType and selectedState into the listed texts, while an unlisted
        /// number prints as a plain number. A duplicate key here would make Add throw during type
        /// initialization and break every use of the class. When an array element is named through
        /// GetNameForArrayMember, its caption, solverId or workbenchId key is removed first, so
        /// that entry applies only to keys left in place.
        /// </summary>
        internal static readonly Dictionary<string, RendererBase> List = new Dictionary<string, RendererBase>()
        {
            {"AllSnapshots", new TableRenderer(Message.Format("All Snapshots"))},
            {"caption", new GenericRenderer(Message.Format("Caption"))},
            {"components", new OneLineRenderer(Message.Format("List of components"), Message.Format("Component"))},
            {"componentSupports", new ComponentSupportsRenderer(Message.Format("Components of each support"))},
            {"connectivityTableSize", new GenericRenderer(Message.Format("Connectivity table size"))},
            {"count", new GenericRenderer(Message.Format("Count"))},
            {"defaultValue", new GenericRenderer(Message.Format("Default value"))},
            {"data", new GenericRenderer(Message.Format("Binary ROM object"))},
            {"dim", new GenericRenderer(Message.Format("Dimension"))},
            {"edgeData", new GenericRenderer(Message.Format("Edge data"))},
            {"elementData", new GenericRenderer(Message.Format("Element data"))},
            {
                "entityType", new EnumJRenderer<SupportEntityType>(Message.Format("Entity type"), new Dictionary<SupportEntityType, string>
                {
                    {SupportEntityType.Unknown, Message.Format("Unknown Support Entity Type")},
                    {SupportEntityType.Node, Message.Format("Node")},
                    {SupportEntityType.Element, Message.Format("Element")},
                    {SupportEntityType.Face, Message.Format("Face")},
                    {SupportEntityType.Edge, Message.Format("Edge")}
                })
            },
            {"faceData", new GenericRenderer(Message.Format("Face data"))},
            {"fields", new TableRenderer(Message.Format("List of fields"))},
            {"globalMetrics", new TableRenderer(Message.Format("Global Metrics on snapshots"))},
            {"maxValue", new GenericRenderer(Message.Format("Maximum value"))},
            {"meshData", new GenericRenderer(Message.Format("Mesh data"))},
            {"meshFileName", new GenericRenderer(Message.Format("Mesh file name"))},
            {"minValue", new GenericRenderer(Message.Format("Minimum value"))},
            {"nodeData", new GenericRenderer(Message.Format("Node data"))},
            {"parameters", new TableRenderer(Message.Format("List of parameters"))},
            {"parametricSpace", new TableRenderer(Message.Format("Parametric space"))},
            {"polygonData", new GenericRenderer(Message.Format("Polygon data"))},
            {"polyhedronData", new GenericRenderer(Message.Format("Polyhedron data"))},
            {"project", new GenericRenderer(Message.Format("Project"))},
            {"quantity", new GenericRenderer(Message.Format("Quantity"))},
            {"regions", new TableRenderer(Message.Format("List of regions"))},
            {"romBuilder", new RomBuilderRenderer(Message.Format("ROM Builder"))},
            {
                "selectedState", new EnumJRenderer<Melmedex.Rom.Interop.Common.SelectableState>(Message.Format("State"), new Dictionary<Melmedex.Rom.Interop.Common.SelectableState, string>
                {
                    {Melmedex.Rom.Interop.Common.SelectableState.SS_Enabled, Message.Format("Enabled")},
                    {Melmedex.Rom.Interop.Common.SelectableState.SS_Disabled, Message.Format("Disabled")}
                })
            },
            {"setup", new GenericRenderer(Message.Format("Setup"))},
            {"size", new GenericRenderer(Message.Format("Size"))},
            {"snapshot", new GenericRenderer(Message.Format("Snapshot"))},
            {"snapshotMetrics", new TableRenderer(Message.Format("Metrics on snapshots"))},
            {"solverId", new GenericRenderer(Message.Format("Solver ID"))},
            {"stdElementData", new GenericRenderer(Message.Format("Standard element data"))},
            {"stopFile", new GenericRenderer(Message.Format("Stop file"))},
            {"supports", new OneLineRenderer(Message.Format("List of supports"), Message.Format("Support"))},
            {"tasks", new TaskRenderer(Message.Format("List of tasks"), Message.Format("Task"))},
            {"type", new GenericRenderer(Message.Format("Type"))},
            {"unit", new GenericRenderer(Message.Format("Unit"))},
            {"userElementData", new GenericRenderer(Message.Format("User element data"))},
            {"version", new GenericRenderer(Message.Format("File version"))},
            {"workbenchId", new GenericRenderer(Message.Format("Workbench ID"))},
            {"workbenchVersion", new WBVersionRenderer(Message.Format("Workbench version"))},
            {"workflow", new GenericRenderer(Message.Format("Workflow"))},
        };
    }
}
