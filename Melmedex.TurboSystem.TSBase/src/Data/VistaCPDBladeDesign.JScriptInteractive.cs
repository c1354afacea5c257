/*
 * Writes a JScript file that rebuilds a blade design's meridional contours, camberlines, thickness
 * and follow-on features inside an external modelling host, using the values this design object
 * holds. Unit-bearing fields are converted with GetConvertedValue: lengths to BMunits, angles to
 * degree or radian. They are formatted with an en-US culture and spliced into JavaScript array
 * literals such as HubIn, Hub, ShrOut and HubBeta. The fixed script template that follows refers
 * to those arrays only by name, so a renamed array on one side breaks the other without any
 * compile error. The text is written in two chunks, data first, then flushed and the file is
 * closed.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;

using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.Core.Commands;
using Melmedex.Utilities;

using Melmedex.TurboSystem.TSBase.Data;

using Melmedex.TurboSystem.CCDCore;
using Melmedex.TurboSystem.CCDGUI;

#endregion Using Directives

namespace Melmedex.TurboSystem.TSBase.Data
{
#region Data Classes

    /// <summary>
    /// Data object for a VistaCPD Blade Design
    /// </summary>
    public partial class VistaCPDBladeDesign : VistaToolsDataObject, IVistaToolsExport, IVistaToolsBGDImport
    {
        #region IVistaToolsExport Members

        /// <summary>
        /// Builds the whole script text from the design's fields and writes it to filename,
        /// replacing any existing file there. The fields _hubCtrlX/Y, _shrCtrlX/Y, _hubBetaCtrlX/Y
        /// and _shrBetaCtrlX/Y are each read at indexes 0 through 3, so each must hold at least
        /// four entries or an index exception is thrown. Errors from opening the file, such as a
        /// bad path or a locked file, surface from the FileStream constructor. Nothing is returned;
        /// the result exists only as the written file.
        /// </summary>
        public void WriteJScriptInteractive(IFullContext context, string filename)
        {
            // Construct the hub control point array
            List<PointF> hubPts = new List<PointF>();
            // The List<T> indexer cannot grow the list, so four default PointF entries are added
            // first. Without them the indexed assignments below would throw
            // ArgumentOutOfRangeException. Every placeholder is overwritten before the list is
            // read.
            for (int i = 0; i < 4; i++)
                hubPts.Add(new PointF());

            // Start of the hub inlet lead-in. Y is the height of the hub's first control point,
            // and X sits left of the shroud's first X by the hub-to-shroud height difference.
            // Example with _shrCtrlX[0]=10, _shrCtrlY[0]=30 and _hubCtrlY[0]=12: X = 10 - (30 -
            // 12) = -8, giving (-8, 12). Indexes 0 and 3 must be set before 1 and 2, because those
            // are blended from them.
            hubPts[0] = new PointF((float)(_shrCtrlX[0].GetConvertedValue(BMunits) - (_shrCtrlY[0].GetConvertedValue(BMunits) - _hubCtrlY[0].GetConvertedValue(BMunits))), (float)_hubCtrlY[0].GetConvertedValue(BMunits));
            // The lead-in ends exactly at the first hub control point, so HubIn[3] equals Hub[0].
            // The script relies on this when it makes SpHubIn.End coincident with SpHub.Base.
            // Continuing the example with _hubCtrlX[0]=4, this point is (4, 12).
            hubPts[3] = new PointF((float)_hubCtrlX[0].GetConvertedValue(BMunits), (float)_hubCtrlY[0].GetConvertedValue(BMunits));
            // First interior control point: X is weighted two-thirds toward the start and
            // one-third toward the end, and Y is the start's height, so the curve leaves
            // horizontally. Example: 0.667*(-8) + 0.333*4 = -4.004, giving (-4.004, 12). The
            // weights sum to 1, so X always falls between the two ends.
            hubPts[1] = new PointF(0.667f * hubPts[0].X + 0.333f * hubPts[3].X, hubPts[0].Y);
            // Second interior point, with the weights reversed and the end's height, so the curve
            // arrives horizontally. Example: 0.333*(-8) + 0.667*4 = 0.004, giving (0.004, 12).
            // Both hub ends take their Y from _hubCtrlY[0], so all four points lie on one
            // horizontal line and the hub lead-in is straight.
            hubPts[2] = new PointF(0.333f * hubPts[0].X + 0.667f * hubPts[3].X, hubPts[3].Y);

            // Construct the shroud control array
            List<PointF> shrPts = new List<PointF>();
            // Same pre-fill as the hub list, for the same reason: indexed assignment on an empty
            // List<T> throws instead of appending.
            for (int i = 0; i < 4; i++)
                shrPts.Add(new PointF());

            // Uses the same X expression as hubPts[0], so ShrIn[0] and HubIn[0] share an X and the
            // inlet line joining them is vertical. The script's VerticalCon(p.LnInlet) also
            // demands that. Y is raised 5% above the shroud's first height: with _shrCtrlY[0]=30
            // it becomes 31.5, giving (-8, 31.5). The multiplication is done in float arithmetic.
            shrPts[0] = new PointF((float)(_shrCtrlX[0].GetConvertedValue(BMunits) - (_shrCtrlY[0].GetConvertedValue(BMunits) - _hubCtrlY[0].GetConvertedValue(BMunits))), 1.05f * (float)_shrCtrlY[0].GetConvertedValue(BMunits));
            // The shroud lead-in ends at the first shroud control point, so ShrIn[3] equals
            // Shr[0]. This matches the script's coincidence of SpShrIn.End with SpShr.Base. In the
            // example this point is (10, 30).
            shrPts[3] = new PointF((float)_shrCtrlX[0].GetConvertedValue(BMunits), (float)_shrCtrlY[0].GetConvertedValue(BMunits));
            // Same one-third blending as the hub, keeping the start height. Example: 0.667*(-8) +
            // 0.333*10 = -2.006, giving (-2.006, 31.5).
            shrPts[1] = new PointF(0.667f * shrPts[0].X + 0.333f * shrPts[3].X, shrPts[0].Y);
            // Reverse weighting with the end height. Example: 0.333*(-8) + 0.667*10 = 4.006,
            // giving (4.006, 30). Unlike the hub, the two ends differ in Y, so the shroud lead-in
            // falls from 31.5 to 30, with flat tangents at both ends.
            shrPts[2] = new PointF(0.333f * shrPts[0].X + 0.667f * shrPts[3].X, shrPts[3].Y);

            // open the file for writing
            FileStream fsout = new FileStream(filename, FileMode.Create, FileAccess.Write);
            // FileMode.Create truncates an existing file or creates a new one, so earlier content
            // at filename is lost as soon as this runs. The StreamWriter buffers text, and its
            // contents reach fsout only through the Flush near the end of the method.
            StreamWriter swout = new StreamWriter(fsout);
            // Every number passes through this culture, so the decimal separator is always '.'
            // whatever the machine's regional settings. In a culture that writes 1,5, a coordinate
            // would split into extra arguments of coord(X, Y) in the script. The "0.########"
            // pattern gives up to eight decimals and drops trailing zeros: 12.5 → "12.5", 3 → "3",
            // -8 → "-8", 0.123456789 → "0.12345679".
            IFormatProvider fdouble = new System.Globalization.CultureInfo("en-US");
            swout.BaseStream.Seek(0, SeekOrigin.Begin);

            // write out the default spanwise info to Hub
            string outstr = "";
            // Emits the coord constructor ahead of every array that calls it, then HubIn from
            // hubPts. These four values come from float PointF fields, so they carry single
            // precision (about seven significant digits). Hub and the later arrays are formatted
            // from the converted values directly. Line breaks are CRLF throughout the generated
            // text.
            outstr += "\r\n//Coordinates constructor function\r\nfunction coord(X, Y)\r\n{\r\n\tthis.X = X;\r\n\tthis.Y = Y;\r\n}\r\n\r\n//Hub Inlet Control Points\r\nvar HubIn = new Array();\r\nHubIn[0] = new coord(" + String.Format(fdouble, "{0:0.########}", hubPts[0].X) + ", " + string.Format(fdouble, "{0:0.########}", hubPts[0].Y) + ");\r\nHubIn[1] = new coord(" + String.Format(fdouble, "{0:0.########}", hubPts[1].X) + ", " + string.Format(fdouble, "{0:0.########}", hubPts[1].Y) + ");\r\nHubIn[2] = new coord(" + String.Format(fdouble, "{0:0.########}", hubPts[2].X) + ", " + string.Format(fdouble, "{0:0.########}", hubPts[2].Y) + ");\r\nHubIn[3] = new coord(" + String.Format(fdouble, "{0:0.########}", hubPts[3].X) + ", " + string.Format(fdouble, "{0:0.########}", hubPts[3].Y) + ");\r\n";
            // Hub holds the four stored hub contour control points, indexes 0 to 3, with no
            // adjustment. The script fits a spline through Hub[0] and Hub[3], attaches Hub[1] and
            // Hub[2] as its control points, and dimensions those two from Hub[0] and the origin.
            // Hub[3] is also the hub end of the trailing-edge line LnTE and the start of HubOut.
            outstr += "\r\n//Hub Control Points\r\nvar Hub = new Array();\r\nHub[0] = new coord(" + String.Format(fdouble, "{0:0.########}", _hubCtrlX[0].GetConvertedValue(BMunits)) + ", " + String.Format(fdouble, "{0:0.########}", _hubCtrlY[0].GetConvertedValue(BMunits)) + ");\r\nHub[1] = new coord(" + String.Format(fdouble, "{0:0.########}", _hubCtrlX[1].GetConvertedValue(BMunits)) + ", " + String.Format(fdouble, "{0:0.########}", _hubCtrlY[1].GetConvertedValue(BMunits)) + ");\r\nHub[2] = new coord(" + String.Format(fdouble, "{0:0.########}", _hubCtrlX[2].GetConvertedValue(BMunits)) + ", " + String.Format(fdouble, "{0:0.########}", _hubCtrlY[2].GetConvertedValue(BMunits)) + ");\r\nHub[3] = new coord(" + String.Format(fdouble, "{0:0.########}", _hubCtrlX[3].GetConvertedValue(BMunits)) + ", " + String.Format(fdouble, "{0:0.########}", _hubCtrlY[3].GetConvertedValue(BMunits)) + ");\r\n";

            // HubOut is a straight exit segment that starts at Hub[3] and runs ExitLength() along
            // _theta2, with X growing by its sine and Y by its cosine. Math.Sin and Math.Cos take
            // radians, hence the "radian" conversion. Example: theta2 = 90° gives a purely +X step
            // of ExitLength(), and theta2 = 0° a purely +Y step. ExitLength() is evaluated again
            // for each coordinate.
            outstr += "\r\n//Hub Outlet Points\r\nvar HubOut = new Array();\r\nHubOut[0] = new coord(" + String.Format(fdouble, "{0:0.########}", _hubCtrlX[3].GetConvertedValue(BMunits)) + ", " + String.Format(fdouble, "{0:0.########}", _hubCtrlY[3].GetConvertedValue(BMunits)) + ");\r\nHubOut[1] = new coord(" + String.Format(fdouble, "{0:0.########}", _hubCtrlX[3].GetConvertedValue(BMunits) + ExitLength() * System.Math.Sin(_theta2.GetConvertedValue("radian"))) + ", " + String.Format(fdouble, "{0:0.########}", _hubCtrlY[3].GetConvertedValue(BMunits) + ExitLength() * System.Math.Cos(_theta2.GetConvertedValue("radian"))) + ");\r\n";

            // write out the default spanwise info to Shroud
            outstr += "\r\n//Shroud Inlet Control Points\r\nvar ShrIn = new Array();\r\nShrIn[0] = new coord(" + String.Format(fdouble, "{0:0.########}", shrPts[0].X) + ", " + string.Format(fdouble, "{0:0.########}", shrPts[0].Y) + ");\r\nShrIn[1] = new coord(" + String.Format(fdouble, "{0:0.########}", shrPts[1].X) + ", " + string.Format(fdouble, "{0:0.########}", shrPts[1].Y) + ");\r\nShrIn[2] = new coord(" + String.Format(fdouble, "{0:0.########}", shrPts[2].X) + ", " + string.Format(fdouble, "{0:0.########}", shrPts[2].Y) + ");\r\nShrIn[3] = new coord(" + String.Format(fdouble, "{0:0.########}", shrPts[3].X) + ", " + string.Format(fdouble, "{0:0.########}", shrPts[3].Y) + ");\r\n";
            // Shr holds the four stored shroud control points. Shr[3] and Hub[3] form the
            // trailing-edge line LnTE in the script. Shr[0], as the base of SpShr, anchors the
            // AxialLength and EyeRadius dimensions. As with Hub, the arrays must hold at least
            // four entries.
            outstr += "\r\n//Shroud Control Points\r\nvar Shr = new Array();\r\nShr[0] = new coord(" + String.Format(fdouble, "{0:0.########}", _shrCtrlX[0].GetConvertedValue(BMunits)) + ", " + String.Format(fdouble, "{0:0.########}", _shrCtrlY[0].GetConvertedValue(BMunits)) + ");\r\nShr[1] = new coord(" + String.Format(fdouble, "{0:0.########}", _shrCtrlX[1].GetConvertedValue(BMunits)) + ", " + String.Format(fdouble, "{0:0.########}", _shrCtrlY[1].GetConvertedValue(BMunits)) + ");\r\nShr[2] = new coord(" + String.Format(fdouble, "{0:0.########}", _shrCtrlX[2].GetConvertedValue(BMunits)) + ", " + String.Format(fdouble, "{0:0.########}", _shrCtrlY[2].GetConvertedValue(BMunits)) + ");\r\nShr[3] = new coord(" + String.Format(fdouble, "{0:0.########}", _shrCtrlX[3].GetConvertedValue(BMunits)) + ", " + String.Format(fdouble, "{0:0.########}", _shrCtrlY[3].GetConvertedValue(BMunits)) + ");\r\n";

            // ShrOut is offset from Shr[3] by the same ExitLength() and _theta2 vector that
            // offsets HubOut from Hub[3]. The outlet line between HubOut[1] and ShrOut[1] is
            // therefore a translated copy of the trailing edge, so the script's
            // ParallelCon(p.LnOutlet, p.LnTE) is already satisfied by the written points. Changing
            // one offset without the other breaks that.
            outstr += "\r\n//Shroud Outlet Points\r\nvar ShrOut = new Array();\r\nShrOut[0] = new coord(" + String.Format(fdouble, "{0:0.########}", _shrCtrlX[3].GetConvertedValue(BMunits)) + ", " + String.Format(fdouble, "{0:0.########}", _shrCtrlY[3].GetConvertedValue(BMunits)) + ");\r\nShrOut[1] = new coord(" + String.Format(fdouble, "{0:0.########}", _shrCtrlX[3].GetConvertedValue(BMunits) + ExitLength() * System.Math.Sin(_theta2.GetConvertedValue("radian"))) + ", " + String.Format(fdouble, "{0:0.########}", _shrCtrlY[3].GetConvertedValue(BMunits) + ExitLength() * System.Math.Cos(_theta2.GetConvertedValue("radian"))) + ");\r\n";

            // write out the bulk control points for the blade
            outstr += "\r\n//Impeller Leading Edge Points\r\nvar LE = new Array();\r\nLE[0] = new coord(" + String.Format(fdouble, "{0:0.########}", _hubLE_X.GetConvertedValue(BMunits)) + ", " + String.Format(fdouble, "{0:0.########}", _hubLE_Y.GetConvertedValue(BMunits)) + ");\r\nLE[1] = new coord(" + String.Format(fdouble, "{0:0.########}", _shrLE_X.GetConvertedValue(BMunits)) + ", " + String.Format(fdouble, "{0:0.########}", _shrLE_Y.GetConvertedValue(BMunits)) + ");\r\n";
            // The coordinate arrays, ending with LE from the hub and shroud leading-edge points,
            // are written first. This places them ahead of the script mainline, so they are
            // assigned when it calls planeSketchesOnly, which reads them as globals. outstr is
            // then reset for the second chunk.
            swout.Write(outstr);

            // write out the default camberline info
            outstr = "";
            // HubBeta pairs a plain numeric position from _hubBetaCtrlX with a beta angle in
            // degrees from _hubBetaCtrlY. The position uses "0.##", so it is rounded to two
            // decimals (33.3333 → "33.33"), while the angle keeps up to eight. The script loads
            // these as the four Bezier control points of camberline definition 0.
            outstr += "\r\n//Hub Camberline Definition\r\nvar HubBeta = new Array();" +
              "\r\nHubBeta[0] = new coord(" + String.Format(fdouble, "{0:0.##}", _hubBetaCtrlX[0]) + ", " + String.Format(fdouble, "{0:0.########}", _hubBetaCtrlY[0].GetConvertedValue("degree")) + ");" +
              "\r\nHubBeta[1] = new coord(" + String.Format(fdouble, "{0:0.##}", _hubBetaCtrlX[1]) + ", " + String.Format(fdouble, "{0:0.########}", _hubBetaCtrlY[1].GetConvertedValue("degree")) + ");" +
              "\r\nHubBeta[2] = new coord(" + String.Format(fdouble, "{0:0.##}", _hubBetaCtrlX[2]) + ", " + String.Format(fdouble, "{0:0.########}", _hubBetaCtrlY[2].GetConvertedValue("degree")) + ");" +
              "\r\nHubBeta[3] = new coord(" + String.Format(fdouble, "{0:0.##}", _hubBetaCtrlX[3]) + ", " + String.Format(fdouble, "{0:0.########}", _hubBetaCtrlY[3].GetConvertedValue("degree")) + ");\r\n";

            // ThkHub places the single thickness _thk at fixed X stations 0, 33.333, 66.667 and
            // 100, evenly spaced in thirds. Every Y is the same, so the hub thickness curve is
            // flat: with _thk = 2, all four points have Y = 2. The stations are literals, not
            // derived from any field.
            outstr += "\r\nvar ThkHub = new Array();\r\nThkHub[0] = new coord(0.0, " + String.Format(fdouble, "{0:0.########}", _thk.GetConvertedValue(BMunits)) + ");\r\nThkHub[1] = new coord(33.333, " + String.Format(fdouble, "{0:0.########}", _thk.GetConvertedValue(BMunits)) + ");\r\nThkHub[2] = new coord(66.667, " + String.Format(fdouble, "{0:0.########}", _thk.GetConvertedValue(BMunits)) + ");\r\nThkHub[3] = new coord(100.0, " + String.Format(fdouble, "{0:0.########}", _thk.GetConvertedValue(BMunits)) + ");\r\n";

            // ShrBeta is built exactly like HubBeta from the shroud fields. The script assigns it
            // to the last camberline definition, index 4, with _shrThetaLE as the theta at the
            // reference.
            outstr += "\r\n//Shroud Camberline Definition\r\nvar ShrBeta = new Array();" +
              "\r\nShrBeta[0] = new coord(" + String.Format(fdouble, "{0:0.##}", _shrBetaCtrlX[0]) + ", " + String.Format(fdouble, "{0:0.########}", _shrBetaCtrlY[0].GetConvertedValue("degree")) + ");" +
              "\r\nShrBeta[1] = new coord(" + String.Format(fdouble, "{0:0.##}", _shrBetaCtrlX[1]) + ", " + String.Format(fdouble, "{0:0.########}", _shrBetaCtrlY[1].GetConvertedValue("degree")) + ");" +
              "\r\nShrBeta[2] = new coord(" + String.Format(fdouble, "{0:0.##}", _shrBetaCtrlX[2]) + ", " + String.Format(fdouble, "{0:0.########}", _shrBetaCtrlY[2].GetConvertedValue("degree")) + ");" +
              "\r\nShrBeta[3] = new coord(" + String.Format(fdouble, "{0:0.##}", _shrBetaCtrlX[3]) + ", " + String.Format(fdouble, "{0:0.########}", _shrBetaCtrlY[3].GetConvertedValue("degree")) + ");\r\n";

            // ThkShr repeats the same constant _thk at the same four stations, so the two
            // user-defined layers, hub and shroud, receive identical uniform thickness.
            outstr += "\r\nvar ThkShr = new Array();\r\nThkShr[0] = new coord(0.0, " + String.Format(fdouble, "{0:0.########}", _thk.GetConvertedValue(BMunits)) + ");\r\nThkShr[1] = new coord(33.333, " + String.Format(fdouble, "{0:0.########}", _thk.GetConvertedValue(BMunits)) + ");\r\nThkShr[2] = new coord(66.667, " + String.Format(fdouble, "{0:0.########}", _thk.GetConvertedValue(BMunits)) + ");\r\nThkShr[3] = new coord(100.0, " + String.Format(fdouble, "{0:0.########}", _thk.GetConvertedValue(BMunits)) + ");\r\n";

            // create the sketch tools

            outstr += "\r\n//Blade\r\nvar BladeType = 0; //0 Rotor; 1 Stator\r\nvar NumMainBlades = " + _numVanes.ToString() + ";" + "\r\nvar MachineType = 0; //0 Pump; 1 Compressor; 2 Axial Compressor; 3 Fan; 4 Radial Turbine; 5 Axial Turbine; 6 Hydraulic Turbine; 7 Other; 8 Undefined\r\nvar RotationType = -1; //1 RightHanded; -1 LeftHanded\r\n";

            // Fixed template with three insertions: the int value of BMunitsOption for setUnits,
            // and _hubThetaLE and _shrThetaLE in degrees. planeSketchesOnly builds construction
            // points, hub and shroud splines and the inlet, outlet, LE and TE lines, then adds
            // dimensions and constraints and evaluates them once. The mainline shows an error if
            // the "BladeEditor" add-in lookup fails. Otherwise it builds a rotated plane, a flow
            // path with span layers at 0.25, 0.5 and 0.75, the blade, five camberline layers (0
            // and 4 user-defined, 1–3 interpolated) and throat-area and export features.
            outstr += "\r\n" +
              "function planeSketchesOnly (p)\r\n" +
              "{\r\n" +
              "//Plane\r\n" +
              "p.Plane  = agb.GetActivePlane();\r\n" +
              "p.Origin = p.Plane.GetOrigin();\r\n" +
              "p.XAxis  = p.Plane.GetXAxis();\r\n" +
              "p.YAxis  = p.Plane.GetYAxis();\r\n" +
              "\r\n" +
              "//Sketch\r\n" +
              "p.SkHubDim = p.Plane.NewSketch();\r\n" +
              "p.SkHubDim.Name = \"HubContour_Dim\";\r\n" +
              "p.SkHubDim.Visibility = -1;\r\n" +
              "\r\n" +
              "//Edges\r\n" +
              "with (p.SkHubDim)\r\n" +
              "{\r\n" +
              "  p.HubInPt0 = ConstructionPoint(HubIn[0].X, HubIn[0].Y);\r\n" +
              "  p.HubInPt1 = ConstructionPoint(HubIn[1].X, HubIn[1].Y);\r\n" +
              "  p.HubInPt2 = ConstructionPoint(HubIn[2].X, HubIn[2].Y);\r\n" +
              "  p.HubInPt3 = ConstructionPoint(HubIn[3].X, HubIn[3].Y);\r\n" +
              "\r\n" +
              "  p.HubPt0 = ConstructionPoint(Hub[0].X, Hub[0].Y);\t\r\n" +
              "  p.HubPt1 = ConstructionPoint(Hub[1].X, Hub[1].Y);\r\n" +
              "  p.HubPt2 = ConstructionPoint(Hub[2].X, Hub[2].Y);\r\n" +
              "  p.HubPt3 = ConstructionPoint(Hub[3].X, Hub[3].Y);\r\n" +
              "}\r\n" +
              "\r\n" +
              "//Sketch\r\n" +
              "p.SkShrDim = p.Plane.NewSketch();\r\n" +
              "p.SkShrDim.Name = \"ShroudContour_Dim\";\r\n" +
              "p.SkShrDim.Visibility = -1;\r\n" +
              "\r\n" +
              "//Edges\r\n" +
              "with (p.SkShrDim)\r\n" +
              "{\r\n" +
              "  p.ShrInPt0 = ConstructionPoint(ShrIn[0].X, ShrIn[0].Y);\r\n" +
              "  p.ShrInPt1 = ConstructionPoint(ShrIn[1].X, ShrIn[1].Y);\r\n" +
              "  p.ShrInPt2 = ConstructionPoint(ShrIn[2].X, ShrIn[2].Y);\r\n" +
              "  p.ShrInPt3 = ConstructionPoint(ShrIn[3].X, ShrIn[3].Y);\r\n" +
              "\r\n" +
              "  p.ShrPt0 = ConstructionPoint(Shr[0].X, Shr[0].Y);\r\n" +
              "  p.ShrPt1 = ConstructionPoint(Shr[1].X, Shr[1].Y);\r\n" +
              "  p.ShrPt2 = ConstructionPoint(Shr[2].X, Shr[2].Y);\r\n" +
              "  p.ShrPt3 = ConstructionPoint(Shr[3].X, Shr[3].Y);\r\n" +
              "}\r\n" +
              "\r\n" +
              "//Sketch\r\n" +
              "p.SkHub = p.Plane.NewSketch();\r\n" +
              "p.SkHub.Name = \"HubContour\";\r\n" +
              "\r\n" +
              "//Edges\r\n" +
              "with (p.SkHub)\r\n" +
              "{\r\n" +
              "  p.SpHubIn = SplineBegin();\r\n" +
              "  with(p.SpHubIn)\r\n" +
              "  {\r\n" +
              "    SplineFlexibility = agc.Yes;\r\n" +
              "    SplineXY(HubIn[0].X, HubIn[0].Y);\r\n" +
              "    SplineXY(HubIn[3].X, HubIn[3].Y);\r\n" +
              "    SplineFitPtEnd();\r\n" +
              "  }\r\n" +
              "  with(p.SpHubIn)\r\n" +
              "  {\r\n" +
              "    p.SpHubIn_Control1 = CreateSplineCtrlPoint(0, HubIn[1].X, HubIn[1].Y);\r\n" +
              "    p.SpHubIn_Control2 = CreateSplineCtrlPoint(1, HubIn[2].X, HubIn[2].Y);\r\n" +
              "  }\r\n" +
              "\r\n" +
              "  p.SpHub = SplineBegin();\r\n" +
              "  with(p.SpHub)\r\n" +
              "  {\r\n" +
              "    SplineFlexibility = agc.Yes;\r\n" +
              "    SplineXY(Hub[0].X, Hub[0].Y);\r\n" +
              "    SplineXY(Hub[3].X, Hub[3].Y);\r\n" +
              "    SplineFitPtEnd();\r\n" +
              "  }\r\n" +
              "  with(p.SpHub)\r\n" +
              "  {\r\n" +
              "    p.SpHub_Control1 = CreateSplineCtrlPoint(0, Hub[1].X, Hub[1].Y);\r\n" +
              "    p.SpHub_Control2 = CreateSplineCtrlPoint(1, Hub[2].X, Hub[2].Y);\r\n" +
              "  }\r\n" +
              "\r\n" +
              "  p.LnHubOut = Line(HubOut[0].X, HubOut[0].Y, HubOut[1].X, HubOut[1].Y);\r\n" +
              "}\r\n" +
              "\r\n" +
              "//Sketch\r\n" +
              "p.SkShr = p.Plane.NewSketch();\r\n" +
              "p.SkShr.Name = \"ShroudContour\";\r\n" +
              "\r\n" +
              "//Edges\r\n" +
              "with (p.SkShr)\r\n" +
              "{\r\n" +
              "  p.SpShrIn = SplineBegin();\r\n" +
              "  with(p.SpShrIn)\r\n" +
              "  {\r\n" +
              "    SplineFlexibility = agc.Yes;\r\n" +
              "    SplineXY(ShrIn[0].X, ShrIn[0].Y);\r\n" +
              "    SplineXY(ShrIn[3].X, ShrIn[3].Y);\r\n" +
              "    SplineFitPtEnd();\r\n" +
              "  }\r\n" +
              "  with(p.SpShrIn)\r\n" +
              "  {\r\n" +
              "    p.SpShrIn_Control1 = CreateSplineCtrlPoint(0, ShrIn[1].X, ShrIn[1].Y);\r\n" +
              "    p.SpShrIn_Control2 = CreateSplineCtrlPoint(1, ShrIn[2].X, ShrIn[2].Y);\r\n" +
              "  }\r\n" +
              "\r\n" +
              "  p.SpShr = SplineBegin();\r\n" +
              "  with(p.SpShr)\r\n" +
              "  {\r\n" +
              "    SplineFlexibility = agc.Yes;\r\n" +
              "    SplineXY(Shr[0].X, Shr[0].Y);\r\n" +
              "    SplineXY(Shr[3].X, Shr[3].Y);\r\n" +
              "    SplineFitPtEnd();\r\n" +
              "  }\r\n" +
              "  with(p.SpShr)\r\n" +
              "  {\r\n" +
              "    p.SpShr_Control1 = CreateSplineCtrlPoint(0, Shr[1].X, Shr[1].Y);\r\n" +
              "    p.SpShr_Control2 = CreateSplineCtrlPoint(1, Shr[2].X, Shr[2].Y);\r\n" +
              "  }\r\n" +
              "\r\n" +
              "  p.LnShrOut = Line(ShrOut[0].X, ShrOut[0].Y, ShrOut[1].X, ShrOut[1].Y);\r\n" +
              "}\r\n" +
              "\r\n" +
              "//Sketch\r\n" +
              "p.SkInlet = p.Plane.NewSketch();\r\n" +
              "p.SkInlet.Name = \"InletContour\";\r\n" +
              "\r\n" +
              "//Edges\r\n" +
              "with (p.SkInlet)\r\n" +
              "{\r\n" +
              "  p.LnInlet = Line(HubIn[0].X, HubIn[0].Y, ShrIn[0].X, ShrIn[0].Y);\r\n" +
              "}\r\n" +
              "\r\n" +
              "//Sketch\r\n" +
              "p.SkOutlet = p.Plane.NewSketch();\r\n" +
              "p.SkOutlet.Name = \"OutletContour\";\r\n" +
              "\r\n" +
              "//Edges\r\n" +
              "with (p.SkOutlet)\r\n" +
              "{\r\n" +
              "  p.LnOutlet = Line(HubOut[1].X, HubOut[1].Y, ShrOut[1].X, ShrOut[1].Y);\r\n" +
              "}\r\n" +
              "\r\n" +
              "//Sketch\r\n" +
              "p.SkLE = p.Plane.NewSketch();\r\n" +
              "p.SkLE.Name = \"LEContour\";\r\n" +
              "\r\n" +
              "//Edges\r\n" +
              "with (p.SkLE)\r\n" +
              "{\r\n" +
              "  p.LnLE = Line(LE[0].X, LE[0].Y, LE[1].X, LE[1].Y);\r\n" +
              "}\r\n" +
              "\r\n" +
              "//Sketch\r\n" +
              "p.SkTE = p.Plane.NewSketch();\r\n" +
              "p.SkTE.Name = \"TEContour\";\r\n" +
              "\r\n" +
              "//Edges\r\n" +
              "with (p.SkTE)\r\n" +
              "{\r\n" +
              "  p.LnTE = Line(Hub[3].X, Hub[3].Y, Shr[3].X, Shr[3].Y);\r\n" +
              "}\r\n" +
              "\r\n" +
              "//Dimensions and/or constraints\r\n" +
              "with (p.Plane)\r\n" +
              "{\r\n" +
              "  //Dimensions\r\n" +
              "  var dim;\r\n" +
              "\r\n" +
              "  p.dimHubInP1X = HorizontalDim(p.HubInPt0, HubIn[0].X, HubIn[0].Y, \r\n" +
              "    p.HubInPt1, HubIn[1].X, HubIn[1].Y, \r\n" +
              "    (0.5 * (HubIn[1].X + HubIn[0].X)), HubIn[1].Y);\r\n" +
              "  if(p.dimHubInP1X) p.dimHubInP1X.Name = \"HubInletP1X\";\r\n" +
              "\r\n" +
              "  p.dimHubInP2X = HorizontalDim(p.HubInPt0, HubIn[0].X, HubIn[0].Y, \r\n" +
              "    p.HubInPt2, HubIn[2].X, HubIn[2].Y, \r\n" +
              "    (0.5 * (HubIn[2].X + HubIn[0].X)), HubIn[2].Y);\r\n" +
              "  if(p.dimHubInP2X) p.dimHubInP2X.Name = \"HubInletP2X\";\r\n" +
              "  \r\n" +
              "  p.dimHubInP1Y = VerticalDim(p.Origin, 0.0, 0.0, \r\n" +
              "    p.HubInPt1, HubIn[1].X, HubIn[1].Y, \r\n" +
              "    HubIn[1].X, (0.5 * HubIn[1].Y));\r\n" +
              "  if(p.dimHubInP1Y) p.dimHubInP1Y.Name = \"HubInletP1Y\";\r\n" +
              "  \r\n" +
              "  p.dimHubInP2Y = VerticalDim(p.Origin, 0.0, 0.0, \r\n" +
              "    p.HubInPt2, HubIn[2].X, HubIn[2].Y, \r\n" +
              "    HubIn[2].X, (0.5 * HubIn[2].Y));\r\n" +
              "  if(p.dimHubInP2Y) p.dimHubInP2Y.Name = \"HubInletP2Y\";\r\n" +
              "\r\n" +
              "\r\n" +
              "  p.dimHubP1X = HorizontalDim(p.HubPt0, Hub[0].X, Hub[0].Y, \r\n" +
              "    p.HubPt1, Hub[1].X, Hub[1].Y, \r\n" +
              "    (0.5 * (Hub[1].X + Hub[0].X)), Hub[1].Y);\r\n" +
              "  if(p.dimHubP1X) p.dimHubP1X.Name = \"HubP1X\";\r\n" +
              "\r\n" +
              "  p.dimHubP2X = HorizontalDim(p.HubPt0, Hub[0].X, Hub[0].Y, \r\n" +
              "    p.HubPt2, Hub[2].X, Hub[2].Y, \r\n" +
              "    (0.5 * (Hub[2].X + Hub[0].X)), Hub[2].Y);\r\n" +
              "  if(p.dimHubP2X) p.dimHubP2X.Name = \"HubP2X\";\r\n" +
              "  \r\n" +
              "  p.dimHubP1Y = VerticalDim(p.Origin, 0.0, 0.0, \r\n" +
              "    p.HubPt1, Hub[1].X, Hub[1].Y, \r\n" +
              "    Hub[1].X, (0.5 * Hub[1].Y));\r\n" +
              "  if(p.dimHubP1Y) p.dimHubP1Y.Name = \"HubP1Y\";\r\n" +
              "  \r\n" +
              "  p.dimHubP2Y = VerticalDim(p.Origin, 0.0, 0.0, \r\n" +
              "    p.HubPt2, Hub[2].X, Hub[2].Y, \r\n" +
              "    Hub[2].X, (0.5 * Hub[2].Y));\r\n" +
              "  if(p.dimHubP2Y) p.dimHubP2Y.Name = \"HubP2Y\";\r\n" +
              "\r\n" +
              "\r\n" +
              "  p.dimShrInP1X = HorizontalDim(p.ShrInPt0, ShrIn[0].X, ShrIn[0].Y, \r\n" +
              "    p.ShrInPt1, ShrIn[1].X, ShrIn[1].Y, \r\n" +
              "    (0.5 * (ShrIn[1].X + ShrIn[0].X)), ShrIn[1].Y);\r\n" +
              "  if(p.dimShrInP1X) p.dimShrInP1X.Name = \"ShroudInletP1X\";\r\n" +
              "\r\n" +
              "  p.dimShrInP2X = HorizontalDim(p.ShrInPt0, ShrIn[0].X, ShrIn[0].Y, \r\n" +
              "    p.ShrInPt2, ShrIn[2].X, ShrIn[2].Y, \r\n" +
              "    (0.5 * (ShrIn[2].X + ShrIn[0].X)), ShrIn[2].Y);\r\n" +
              "  if(p.dimShrInP2X) p.dimShrInP2X.Name = \"ShroudInletP2X\";\r\n" +
              "  \r\n" +
              "  p.dimShrInP1Y = VerticalDim(p.Origin, 0.0, 0.0, \r\n" +
              "    p.ShrInPt1, ShrIn[1].X, ShrIn[1].Y, \r\n" +
              "    ShrIn[1].X, (0.5 * ShrIn[1].Y));\r\n" +
              "  if(p.dimShrInP1Y) p.dimShrInP1Y.Name = \"ShroudInletP1Y\";\r\n" +
              "  \r\n" +
              "  p.dimShrInP2Y = VerticalDim(p.Origin, 0.0, 0.0, \r\n" +
              "    p.ShrInPt2, ShrIn[2].X, ShrIn[2].Y, \r\n" +
              "    ShrIn[2].X, (0.5 * ShrIn[2].Y));\r\n" +
              "  if(p.dimShrInP2Y) p.dimShrInP2Y.Name = \"ShroudInletP2Y\";\r\n" +
              "\r\n" +
              "\r\n" +
              "  p.dimShrP1X = HorizontalDim(p.ShrPt0, Shr[0].X, Shr[0].Y, \r\n" +
              "    p.ShrPt1, Shr[1].X, Shr[1].Y, \r\n" +
              "    (0.5 * (Shr[1].X + Shr[0].X)), Shr[1].Y);\r\n" +
              "  if(p.dimShrP1X) p.dimShrP1X.Name = \"ShroudP1X\";\r\n" +
              "\r\n" +
              "  p.dimShrP2X = HorizontalDim(p.ShrPt0, Shr[0].X, Shr[0].Y, \r\n" +
              "    p.ShrPt2, Shr[2].X, Shr[2].Y, \r\n" +
              "    (0.5 * (Shr[2].X + Shr[0].X)), Shr[2].Y);\r\n" +
              "  if(p.dimShrP2X) p.dimShrP2X.Name = \"ShroudP2X\";\r\n" +
              "  \r\n" +
              "  p.dimShrP1Y = VerticalDim(p.Origin, 0.0, 0.0, \r\n" +
              "    p.ShrPt1, Shr[1].X, Shr[1].Y, \r\n" +
              "    Shr[1].X, (0.5 * Shr[1].Y));\r\n" +
              "  if(p.dimShrP1Y) p.dimShrP1Y.Name = \"ShroudP1Y\";\r\n" +
              "  \r\n" +
              "  p.dimShrP2Y = VerticalDim(p.Origin, 0.0, 0.0, \r\n" +
              "    p.ShrPt2, Shr[2].X, Shr[2].Y, \r\n" +
              "    Shr[2].X, (0.5 * Shr[2].Y));\r\n" +
              "  if(p.dimShrP2Y) p.dimShrP2Y.Name = \"ShroudP2Y\";\r\n" +
              "\r\n" +
              "\r\n" +
              "  p.AxialLength = HorizontalDim(p.Origin, 0.0, 0.0,\r\n" +
              "\t\t\t\tp.SpShr.Base, Shr[0].X, Shr[0].Y,\r\n" +
              "\t\t\t\t0.5 * Shr[0].X, 2.0 * Shr[0].Y);\r\n" +
              "  if(p.AxialLength) p.AxialLength.Name = \"AxialLength\";\r\n" +
              "\r\n" +
              "  p.HubAxialLength = HorizontalDim(p.Origin, 0.0, 0.0,\r\n" +
              "\t\t\t\t   p.SpHub.Base, Hub[0].X, Hub[0].Y,\r\n" +
              "\t\t\t\t   2.0 * Hub[0].X, -1.0 * Hub[0].Y);\r\n" +
              "  if(p.HubAxialLength) p.HubAxialLength.Name = \"HubAxialLength\";\r\n" +
              "\r\n" +
              "  p.TipWidth = DistanceDim(p.LnTE.Base, Hub[3].X, Hub[3].Y,\r\n" +
              "\t\t\t   p.LnTE.End, Shr[3].X, Shr[3].Y,\r\n" +
              "\t\t\t   0.5 * Shr[3].X, 1.2 * Shr[3].Y);\r\n" +
              "  if(p.TipWidth) p.TipWidth.Name = \"TipWidth\";\r\n" +
              "\r\n" +
              "  p.TipRadiusAtHub = VerticalDim(p.Origin, 0.0, 0.0,\r\n" +
              "\t\t\t\t p.SpHub.End, Hub[3].X, Hub[3].Y,\r\n" +
              "\t\t\t\t -1.0 * Shr[3].X, 0.5 * Hub[3].Y);\r\n" +
              "  if(p.TipRadiusAtHub) p.TipRadiusAtHub.Name = \"TipRadiusAtHub\";\r\n" +
              "\r\n" +
              "  p.EyeRadius = VerticalDim(p.Origin, 0.0, 0.0,\r\n" +
              "\t\t\t    p.SpShr.Base, Shr[0].X, Shr[0].Y,\r\n" +
              "\t\t\t    1.4 * ShrIn[0].X, 0.5 * Shr[0].Y);\r\n" +
              "  if(p.EyeRadius) p.EyeRadius.Name = \"EyeRadius\";\r\n" +
              "\r\n" +
              "  p.HubRadius = VerticalDim(p.Origin, 0.0, 0.0,\r\n" +
              "\t\t\t    p.SpHub.Base, Hub[0].X, Hub[0].Y,\r\n" +
              "\t\t\t    1.2 * ShrIn[0].X, -1.0 * Hub[0].Y);\r\n" +
              "  if(p.HubRadius) p.HubRadius.Name = \"HubRadius\";\r\n" +
              "\r\n" +
              "  p.TEinclination = AngleDim(p.YAxis, 0.0, 50.0,\r\n" +
              "\t\t\t     p.LnTE, Shr[3].X, Shr[3].Y,\r\n" +
              "\t\t\t     Shr[3].X, 1.4 * Shr[3].Y);\r\n" +
              "  if(p.TEinclination) p.TEinclination.Name = \"TEinclination\";\r\n" +
              "\r\n" +
              "  p.LEinclination = AngleDim(p.LnLE, LE[0].X, LE[0].Y,\r\n" +
              "\t\t\t     p.XAxis, 50.0, 0.0,\r\n" +
              "\t\t\t     1.2 * LE[1].X, 0.5 * (LE[0].Y + LE[1].Y));\r\n" +
              "  if(p.LEinclination) p.LEinclination.Name = \"LEinclination\";\r\n" +
              "\r\n" +
              "  //Constraints\r\n" +
              "  //Hub\r\n" +
              "  CoincidentCon(p.SpHubIn.Base, HubIn[0].X, HubIn[0].Y,\r\n" +
              "\t\tp.HubInPt0, HubIn[0].X, HubIn[0].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpHubIn_Control1, HubIn[1].X, HubIn[1].Y, \r\n" +
              "        p.HubInPt1, HubIn[1].X, HubIn[1].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpHubIn_Control2, HubIn[2].X, HubIn[2].Y, \r\n" +
              "        p.HubInPt2, HubIn[2].X, HubIn[2].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpHubIn.End, HubIn[3].X, HubIn[3].Y,\r\n" +
              "\t\tp.HubInPt3, HubIn[3].X, HubIn[3].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpHubIn.End, HubIn[3].X, HubIn[3].Y,\r\n" +
              "\t\tp.SpHub.Base, Hub[0].X, Hub[0].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpHub.Base, Hub[0].X, Hub[0].Y,\r\n" +
              "\t\tp.HubPt0, Hub[0].X, Hub[0].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpHub_Control1, Hub[1].X, Hub[1].Y, \r\n" +
              "        p.HubPt1, Hub[1].X, Hub[1].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpHub_Control2, Hub[2].X, Hub[2].Y, \r\n" +
              "        p.HubPt2, Hub[2].X, Hub[2].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpHub.End, Hub[3].X, Hub[3].Y,\r\n" +
              "\t\tp.HubPt3, Hub[3].X, Hub[3].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpHub.End, Hub[3].X, Hub[3].Y,\r\n" +
              "\t\tp.LnHubOut.Base, HubOut[0].X, HubOut[0].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpHub.End, 0.0, Hub[3].Y,\r\n" +
              "\t\tp.YAxis, 0.0, Hub[3].Y);\r\n" +
              "\r\n" +
              "  PerpendicularCon(p.LnTE, Hub[3].X, Hub[3].Y,\r\n" +
              "\t\t   p.LnHubOut, HubOut[1].X, HubOut[1].Y);\r\n" +
              "\r\n" +
              "  //Shroud\r\n" +
              "  CoincidentCon(p.SpShrIn.Base, ShrIn[0].X, ShrIn[0].Y,\r\n" +
              "\t\tp.ShrInPt0, ShrIn[0].X, ShrIn[0].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpShrIn_Control1, ShrIn[1].X, ShrIn[1].Y, \r\n" +
              "        p.ShrInPt1, ShrIn[1].X, ShrIn[1].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpShrIn_Control2, ShrIn[2].X, ShrIn[2].Y, \r\n" +
              "        p.ShrInPt2, ShrIn[2].X, ShrIn[2].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpShrIn.End, ShrIn[3].X, ShrIn[3].Y,\r\n" +
              "\t\tp.ShrInPt3, ShrIn[3].X, ShrIn[3].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpShrIn.End, ShrIn[3].X, ShrIn[3].Y,\r\n" +
              "\t\tp.SpShr.Base, Shr[0].X, Shr[0].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpShr.Base, Shr[0].X, Shr[0].Y,\r\n" +
              "\t\tp.ShrPt0, Shr[0].X, Shr[0].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpShr_Control1, Shr[1].X, Shr[1].Y, \r\n" +
              "        p.ShrPt1, Shr[1].X, Shr[1].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpShr_Control2, Shr[2].X, Shr[2].Y, \r\n" +
              "        p.ShrPt2, Shr[2].X, Shr[2].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpShr.End, Shr[3].X, Shr[3].Y,\r\n" +
              "\t\tp.ShrPt3, Shr[3].X, Shr[3].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.SpShr.End, Shr[3].X, Shr[3].Y,\r\n" +
              "\t\tp.LnShrOut.Base, ShrOut[0].X, ShrOut[0].Y);  \r\n" +
              "\r\n" +
              "  //Inlet\r\n" +
              "  CoincidentCon(p.LnInlet.Base, HubIn[0].X, HubIn[0].Y,\r\n" +
              "\t\tp.SpHubIn.Base, HubIn[0].X, HubIn[0].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.LnInlet.End, ShrIn[0].X, ShrIn[0].Y,\r\n" +
              "\t\tp.SpShrIn.Base, ShrIn[0].X, ShrIn[0].Y);\r\n" +
              "\r\n" +
              "  VerticalCon(p.LnInlet);\r\n" +
              "\r\n" +
              "  //Outlet\r\n" +
              "  CoincidentCon(p.LnOutlet.Base, HubOut[1].X, HubOut[1].Y,\r\n" +
              "\t\tp.LnHubOut.End, HubOut[1].X, HubOut[1].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.LnOutlet.End, ShrOut[1].X, ShrOut[1].Y,\r\n" +
              "\t\tp.LnShrOut.End, ShrOut[1].X, ShrOut[1].Y);\r\n" +
              "\r\n" +
              "  ParallelCon(p.LnOutlet, p.LnTE);\r\n" +
              "\r\n" +
              "  //Leading Edge\r\n" +
              "  CoincidentCon(p.LnLE.Base, LE[0].X, LE[0].Y,\r\n" +
              "\t\tp.SpHub, LE[0].X, LE[0].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.LnLE.End, LE[1].X, LE[1].Y,\r\n" +
              "\t\tp.SpShr, LE[1].X, LE[1].Y);\r\n" +
              "\r\n" +
              "  //Trailing Edge\r\n" +
              "  CoincidentCon(p.LnTE.Base, Hub[3].X, Hub[3].Y,\r\n" +
              "\t\tp.SpHub.End, Hub[3].X, Hub[3].Y);\r\n" +
              "\r\n" +
              "  CoincidentCon(p.LnTE.End, Shr[3].X, Shr[3].Y,\r\n" +
              "\t\tp.SpShr.End, Shr[3].X, Shr[3].Y);\r\n" +
              "\r\n" +
              "}\r\n" +
              "p.Plane.EvalDimCons(); //Final evaluate of all dimensions and constraints in plane\r\n" +
              "\r\n" +
              "return p;\r\n" +
              "} //End Plane JScript function: planeSketchesOnly\r\n" +
              "\r\n" +
              "// Start of the script mainline\r\n" +
              "\r\n" +
              "var bg = ag.wb.AddinManager.Addin(\"BladeEditor\");\r\n" +
              "if( !bg || !bg.PagePath )\r\n" +
              "{\r\n" +
              "  var messagestring = ag.stringTable.String(\"ID_BM_NOT_AVAILABLE\");\r\n" +
              "  var captionstring = ag.stringTable.String(\"MelmedexWorkBench\");\r\n" +
              "  ag.guiScript.wbErrorMsgBox(messagestring, captionstring);\r\n" +
              "}\r\n" +
              "else\r\n" +
              "{\r\n" +
              "  var BMScript = bg.BMScript;\r\n" +
              "\r\n" +
              "  //Set units\r\n" +
              "  ag.m.setUnits(" + ((int)BMunitsOption).ToString() + ", 0, 0);\r\n" +
              "\r\n" +
              "  // Turn off autoconstraints\r\n" +
              "  BMScript.bm.bg.SetDMAutoCon(0, 0);\r\n" +
              "\r\n" +
              "  // Create the Meridional Plane\r\n" +
              "  var MerPlane = agb.PlaneFromPlane(agb.GetXYPlane());\r\n" +
              "  with (MerPlane)\r\n" +
              "  {\r\n" +
              "    Name = \"MerPlane1\";\r\n" +
              "    AddTransform(agc.XformGlobalYRotate, -90);\r\n" +
              "    AddTransform(agc.XformGlobalZRotate, -90);\r\n" +
              "  }\r\n" +
              "  agb.Regen();\r\n" +
              "  agb.SetActivePlane(MerPlane);\r\n" +
              "\r\n" +
              "  //Create the meridional contours\r\n" +
              "  var ps1 = planeSketchesOnly (new Object());\r\n" +
              "\r\n" +
              "  //Set the Dimensions as Reference Only\r\n" +
              "  ps1.dimHubInP1X.DimRefFlag = agc.Yes;\r\n" +
              "  ps1.dimHubInP2X.DimRefFlag = agc.Yes;\r\n" +
              "  ps1.dimHubInP1Y.DimRefFlag = agc.Yes;\r\n" +
              "  ps1.dimHubInP2Y.DimRefFlag = agc.Yes;\r\n" +
              "  \r\n" +
              "  ps1.dimHubP1X.DimRefFlag = agc.Yes;\r\n" +
              "  ps1.dimHubP2X.DimRefFlag = agc.Yes;\r\n" +
              "  ps1.dimHubP1Y.DimRefFlag = agc.Yes;\r\n" +
              "  ps1.dimHubP2Y.DimRefFlag = agc.Yes;\r\n" +
              "\r\n" +
              "  ps1.dimShrInP1X.DimRefFlag = agc.Yes;\r\n" +
              "  ps1.dimShrInP2X.DimRefFlag = agc.Yes;\r\n" +
              "  ps1.dimShrInP1Y.DimRefFlag = agc.Yes;\r\n" +
              "  ps1.dimShrInP2Y.DimRefFlag = agc.Yes;\r\n" +
              "\r\n" +
              "  ps1.dimShrP1X.DimRefFlag = agc.Yes;\r\n" +
              "  ps1.dimShrP2X.DimRefFlag = agc.Yes;\r\n" +
              "  ps1.dimShrP1Y.DimRefFlag = agc.Yes;\r\n" +
              "  ps1.dimShrP2Y.DimRefFlag = agc.Yes;\r\n" +
              "  \r\n" +
              "  // Create the flow path feature\r\n" +
              "  var host = BMScript.CreateFlowPath();\r\n" +
              "  var flowpath = host.GetListviewObject();\r\n" +
              "  with (flowpath)\r\n" +
              "  {\r\n" +
              "    RotationDirection = RotationType;\r\n" +
              "    DeviceType = MachineType;\r\n" +
              "    PutHubContour(ps1.SkHub);\r\n" +
              "    PutShroudContour(ps1.SkShr);\r\n" +
              "    PutInletContour(ps1.SkInlet);\r\n" +
              "    PutOutletContour(ps1.SkOutlet);\r\n" +
              "    InsertSpanLayer(0.25);\r\n" +
              "    InsertSpanLayer(0.5);\r\n" +
              "    InsertSpanLayer(0.75);\r\n" +
              "  }\r\n" +
              "  agb.Regen(); // update the model\r\n" +
              "\r\n" +
              "  // Create the blade feature for the Impeller\r\n" +
              "  host = BMScript.CreateBlade();\r\n" +
              "  var ImpBlade = host.GetListviewObject();\r\n" +
              "  ImpBlade.Name = \"Blade1\";\r\n" +
              "  ImpBlade.PutFlowPath(flowpath);\r\n" +
              "  ImpBlade.BladeType = BladeType;\r\n" +
              "  ImpBlade.NumBladeSet = NumMainBlades;\r\n" +
              "  ImpBlade.BladeExtension = 5.0;\r\n" +
              "  ImpBlade.PutLEContour(ps1.SkLE);\r\n" +
              "  ImpBlade.PutTEContour(ps1.SkTE);\r\n" +
              "\r\n" +
              "  agb.Regen(); // update the model\r\n" +
              "\r\n" +
              "  // Extract the default Camberlines from the Impeller\r\n" +
              "  var ImpCmbThkDetails = ImpBlade.CmbThkDefDetails;\r\n" +
              "  var ImpCam1 = ImpCmbThkDetails.GetCmbThkDef(0);\r\n" +
              "  var ImpCam2 = ImpCmbThkDetails.GetCmbThkDef(1);\r\n" +
              "  var ImpCam3 = ImpCmbThkDetails.GetCmbThkDef(2);\r\n" +
              "  var ImpCam4 = ImpCmbThkDetails.GetCmbThkDef(3);\r\n" +
              "  var ImpCam5 = ImpCmbThkDetails.GetCmbThkDef(4);\r\n" +
              "  ImpCam1.Defined = 1;\r\n" +
              "  ImpCam2.Defined = 1;\r\n" +
              "  ImpCam3.Defined = 1;\r\n" +
              "  ImpCam4.Defined = 1;\r\n" +
              "  ImpCam5.Defined = 1;\r\n" +
              "\r\n" +
              "  // Create the Camberlines for the Impeller\r\n" +
              "  var ImpAngleDef1 = ImpCam1.GetCamberline();\r\n" +
              "  with(ImpAngleDef1)\r\n" +
              "  {\r\n" +
              "   AngleDef = 1; // user defined\r\n" +
              "   AngleDefType = 1; // switch to beta\r\n" +
              "   ThetaReference = 0;\r\n" +
              "   ThetaAtRef = " + String.Format(fdouble, "{0:0.########}", _hubThetaLE.GetConvertedValue("degree")) + ";\r\n" +
              "   ConvertSegAs(0, 0, BMScript.bm.c.SegBezier, 4);\r\n" +
              "   SetControlPoint(0, 0, 0, HubBeta[0].X, HubBeta[0].Y);\r\n" +
              "   SetControlPoint(0, 0, 1, HubBeta[1].X, HubBeta[1].Y);\r\n" +
              "   SetControlPoint(0, 0, 2, HubBeta[2].X, HubBeta[2].Y);\r\n" +
              "   SetControlPoint(0, 0, 3, HubBeta[3].X, HubBeta[3].Y);\r\n" +
              "  }\r\n" +
              "  var ImpThickDef1 = ImpCam1.GetThickness();\r\n" +
              "  with(ImpThickDef1)\r\n" +
              "  {\r\n" +
              "   ThicknessDef = 1; // user defined\r\n" +
              "   ThicknessDefType = 1; //Normal to Camberline on Layer Surface\r\n" +
              "   ConvertSegAs(0, 0, BMScript.bm.c.SegBezier, 4);\r\n" +
              "   SetControlPoint(0, 0, 0, ThkHub[0].X, ThkHub[0].Y);\r\n" +
              "   SetControlPoint(0, 0, 1, ThkHub[1].X, ThkHub[1].Y);\r\n" +
              "   SetControlPoint(0, 0, 2, ThkHub[2].X, ThkHub[2].Y);\r\n" +
              "   SetControlPoint(0, 0, 3, ThkHub[3].X, ThkHub[3].Y);\r\n" +
              "  }\r\n" +
              "\r\n" +
              "  var ImpAngleDef2 = ImpCam2.GetCamberline();\r\n" +
              "  ImpAngleDef2.AngleDef = 0; // interpolated\r\n" +
              "  var ImpThickDef2 = ImpCam2.GetThickness();\r\n" +
              "  ImpThickDef2.ThicknessDef = 0; // interpolated\r\n" +
              "\r\n" +
              "  var ImpAngleDef3 = ImpCam3.GetCamberline();\r\n" +
              "  ImpAngleDef3.AngleDef = 0; // interpolated\r\n" +
              "  var ImpThickDef3 = ImpCam3.GetThickness();\r\n" +
              "  ImpThickDef3.ThicknessDef = 0; // interpolated\r\n" +
              "\r\n" +
              "  var ImpAngleDef4 = ImpCam4.GetCamberline();\r\n" +
              "  ImpAngleDef4.AngleDef = 0; // interpolated\r\n" +
              "  var ImpThickDef4 = ImpCam4.GetThickness();\r\n" +
              "  ImpThickDef4.ThicknessDef = 0; // interpolated\r\n" +
              "\r\n" +
              "  var ImpAngleDef5 = ImpCam5.GetCamberline();\r\n" +
              "  with(ImpAngleDef5)\r\n" +
              "  {\r\n" +
              "   AngleDef = 1; // user defined\r\n" +
              "   AngleDefType = 1; // switch to beta\r\n" +
              "   ThetaReference = 0;\r\n" +
              "   ThetaAtRef = " + String.Format(fdouble, "{0:0.########}", _shrThetaLE.GetConvertedValue("degree")) + ";\r\n" +
              "   ConvertSegAs(0, 0, BMScript.bm.c.SegBezier, 4);\r\n" +
              "   SetControlPoint(0, 0, 0, ShrBeta[0].X, ShrBeta[0].Y);\r\n" +
              "   SetControlPoint(0, 0, 1, ShrBeta[1].X, ShrBeta[1].Y);\r\n" +
              "   SetControlPoint(0, 0, 2, ShrBeta[2].X, ShrBeta[2].Y);\r\n" +
              "   SetControlPoint(0, 0, 3, ShrBeta[3].X, ShrBeta[3].Y);\r\n" +
              "  }\r\n" +
              "  var ImpThickDef5 = ImpCam5.GetThickness();\r\n" +
              "  with(ImpThickDef5)\r\n" +
              "  {\r\n" +
              "   ThicknessDef = 1; // user defined\r\n" +
              "   ThicknessDefType = 1; //Normal to Camberline on Layer Surface\r\n" +
              "   ConvertSegAs(0, 0, BMScript.bm.c.SegBezier, 4);\r\n" +
              "   SetControlPoint(0, 0, 0, ThkShr[0].X, ThkShr[0].Y);\r\n" +
              "   SetControlPoint(0, 0, 1, ThkShr[1].X, ThkShr[1].Y);\r\n" +
              "   SetControlPoint(0, 0, 2, ThkShr[2].X, ThkShr[2].Y);\r\n" +
              "   SetControlPoint(0, 0, 3, ThkShr[3].X, ThkShr[3].Y);\r\n" +
              "  }\r\n" +
              "  agb.Regen(); // update the model\r\n" +
              "\r\n" +
              "  //Create Throat Area Feature\r\n" +
              "  host = BMScript.CreateThroatArea();\r\n" +
              "  var Area1 = host.GetListviewObject();\r\n" +
              "  Area1.PutBladeSelection(ImpBlade);\r\n" +
              "  Area1.CalMethod = 2; //Minimum Area\r\n" +
              "  Area1.SurfConstMethod = 1; //No Constraint\r\n" +
              "  Area1.SearchRegion = 1; //Leading edge to Mid-Passage\r\n" +
              "  agb.Regen(); // update the model\r\n" +
              "\r\n" +
              "  //Create VistaTFExport Feature\r\n" +
              "  host = BMScript.CreateVistGeo();\r\n" +
              "  var Vista1 = host.GetListviewObject();\r\n" +
              "  Vista1.AddBladeToSelection(ImpBlade);\r\n" +
              "  agb.Regen(); // update the model\r\n" +
              "\r\n" +
              "}\r\n" +
              "//End DM JScript\r\n";


            // Writes the second chunk: the camberline and thickness arrays, the blade settings and
            // the template. The blade count is inserted from _numVanes via ToString. BladeType,
            // MachineType and RotationType are fixed at 0, 0 and -1, which the template's own
            // comments read as rotor, pump and left-handed.
            swout.Write(outstr);

            // Moves the StreamWriter's buffered text into fsout. Closing fsout alone does not
            // drain the writer's buffer, so without this call part or all of the script would be
            // missing from the file.
            swout.Flush();
            // Closes the file handle so another process, such as the modelling host, can open the
            // finished script. fsout is the stream that swout wraps, so nothing more can be
            // written through swout after this.
            fsout.Close();

        }

        #endregion

    }


#endregion Data Classes

}
