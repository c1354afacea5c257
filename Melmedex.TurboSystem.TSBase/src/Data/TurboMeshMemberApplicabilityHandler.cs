/*
 * Works out which TurboMesh member names apply for a data reference, using the upstream sources of
 * its container, the first TurboMesh in that container, and the blade row and inlet/outlet choices
 * passed in through the data dictionary. Flowpath, blade row and position members depend on a
 * "Geometry" source. Whether that geometry is CAD and how many blade rows there are then choose
 * among them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities.Collections;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public class TurboMeshMemberApplicabilityHandler
    {
        public static string[] GetApplicableMembers(Core.DataSpecs.TypeSpec typeSpec, object obj, System.Collections.Generic.Dictionary<string, object> data, IQueryContext context)
        {
            var applicableProps = new List<string>();

            // The cast throws if obj is not a DataReference.
            Core.DataModel.DataReference dataRef = (Core.DataModel.DataReference)obj;
            SourceContainerDictionary sourcesForContainer = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, dataRef.Container);
            
            // All three keys must be in data with these exact types, or the lookup or cast throws.
            List<int> availableBladeNumbers = (List<int>)data["BladerowNumberChoices"];
            TurboMesh.OpeningPositionMethod inletOption = (TurboMesh.OpeningPositionMethod)data["InletPositionOption"];
            TurboMesh.OpeningPositionMethod outletOption = (TurboMesh.OpeningPositionMethod)data["OutletPositionOption"];


            var container = (context.Project.GetContainerObject(dataRef.Container, TSBaseAddin.ContainerKey)) as Core.DataModel.DataObjects.DataObjectContainer;
            TurboMesh turboMesh = null;
            // Only the first TurboMesh returned is used; any others are ignored.
            foreach (var mesh in container.GetDataObjectsByType<TurboMesh>())
            {
                turboMesh = mesh;
                break;
            }

            // Flowpath, blade row and inlet/outlet position members are offered only when a source
            // keyed "Geometry" feeds the container.
            if (sourcesForContainer.ContainsKey("Geometry"))
            {
                if (!turboMesh.IsUpstreamGeometryCAD)
                {
                    applicableProps.Add("AvailableFlowpaths");
                }
                applicableProps.Add("SelectedFlowpathName");

                if (turboMesh.IsUpstreamGeometryCAD)
                {
                    applicableProps.Add("CADSelectedBladeRow");
                }
                else
                {
                    applicableProps.Add("SelectedBladerowNum");
                }
                // Position options need a non-CAD geometry and at least two blade rows. For
                // example, choices {1, 2} give Count 2, so both options are added, each with its
                // adjacent-row number when set to AdjacentBlade.
                if (!turboMesh.IsUpstreamGeometryCAD && availableBladeNumbers.Count > 1)
                {
                    applicableProps.Add("InletPositionOption");
                    if (inletOption == TurboMesh.OpeningPositionMethod.AdjacentBlade)
                    {
                        applicableProps.Add("UpstreamBladerowNumber");
                    }
                    applicableProps.Add("OutletPositionOption");
                    if (outletOption == TurboMesh.OpeningPositionMethod.AdjacentBlade)
                    {
                        applicableProps.Add("DownstreamBladerowNumber");
                    }
                }
            }

            // InletBlock shows whenever the position option is unavailable (CAD geometry or at
            // most one blade row) or the inlet option holds the enum's default value.
            if (turboMesh.IsUpstreamGeometryCAD || availableBladeNumbers.Count <= 1 || inletOption == default(TurboMesh.OpeningPositionMethod))
            {
                applicableProps.Add("InletBlock");
            }

            if (turboMesh.IsUpstreamGeometryCAD || availableBladeNumbers.Count <= 1 ||  outletOption == default(TurboMesh.OpeningPositionMethod))
            {
                applicableProps.Add("OutletBlock");
            }

            // Any upstream source at all enables this member, not only "Geometry".
            if (sourcesForContainer.Count > 0)
            {
                applicableProps.Add("IgnoreBladeNamesInINF");
            }
            // These three members apply in every case.
            applicableProps.Add("MinimumFaceAngle");
            applicableProps.Add("MaximumFaceAngle");
            applicableProps.Add("MeshNamePrefix");
            return applicableProps.ToArray();
        }
    }
}
