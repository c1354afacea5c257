/*
 * Turns the blade design held in this object into a JScript file that rebuilds the same geometry
 * when run inside a blade editor add-in. WriteJScriptInteractive reads the meridional control
 * points, the leading-edge points and the camberline and thickness values. It converts the lengths
 * to BMunits and prints them as number literals into the script text. The text is built in one
 * string from fixed pieces in a set order. Splitter pieces are added only when NSplit equals
 * NMain, and tip-clearance lines only when an open impeller gives a positive gap. The finished
 * string is written to the file in one call at the end.
 */
namespace Melmedex.TurboSystem.TSBase.Data
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Core.Units;
	using Melmedex.TurboSystem.CCDInterface;
	using Melmedex.TurboSystem.VistaCommonTools;
	using Melmedex.Utilities;
	using System;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;

	public partial class VistaCCDBladeDesign : VistaToolsDataObject, IVistaCCDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
	{
		/*
		 * Call this method to write the VistaCCD model out to a BGD Jscript file.
		 */
		public void WriteJScriptInteractive(IFullContext context, string filename)
		{
			// Hub and Shr hold five points each, read from _hubCtrlX/_hubCtrlY and
			// _shrCtrlX/_shrCtrlY. They are used only to compute HubMid and ShrMid; the Hub and
			// Shr arrays written into the script come from HubCtrlBsplineX/Y and ShrCtrlBsplineX/Y
			// instead.
			PointF[] Hub = new PointF[5];
			PointF[] Shr = new PointF[5];

			// The loop count is fixed at five, so each of the four source arrays must hold at
			// least five entries.
			for (int i = 0; i < 5; i++)
			{
				// Each value is converted to BMunits, like every other length in the script, then
				// narrowed to float because PointF stores single precision. The midpoints
				// therefore carry about seven significant digits, even though they are later
				// printed with up to eight decimals.
				Hub[i] = new PointF((float)_hubCtrlX[i].GetConvertedValue(this.BMunits), (float)_hubCtrlY[i].GetConvertedValue(this.BMunits));
				Shr[i] = new PointF((float)_shrCtrlX[i].GetConvertedValue(this.BMunits), (float)_shrCtrlY[i].GetConvertedValue(this.BMunits));
			}

			// HubMid is the point BezierUtils.BezierPt returns for parameter 0.5 on the five hub
			// points. The script feeds it to SplineXY between Hub[0] and Hub[4] as the middle fit
			// point of the hub spline.
			PointF HubMid = BezierUtils.BezierPt(Hub, 0.5);
			// ShrMid plays the same role for the shroud spline, between Shr[0] and Shr[4].
			PointF ShrMid = BezierUtils.BezierPt(Shr, 0.5);

			// FileMode.Create replaces any existing file of that name or creates a new one; this
			// happens before any script text is built.
			FileStream fs = new FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
			// The writer buffers text on top of fs; the Flush at the end pushes that buffer into
			// fs before fs is closed.
			StreamWriter m_streamWriter = new StreamWriter(fs);
			// A fixed en-US culture makes every formatted number use a period as the decimal
			// separator, whatever the machine's regional settings. In a comma-decimal locale the
			// text coord(1,5, 2,25) would be read by the script as X = 1 and Y = 5.
			IFormatProvider culture = new System.Globalization.CultureInfo("en-US", true);

			m_streamWriter.BaseStream.Seek(0, SeekOrigin.Begin);
			// Stays 0 unless the impeller is open. The tip-gap lines are written further down only
			// when this value is above 0, so closed impellers and a zero ratio both give a script
			// without tip clearance.
			double ClearanceVal = 0;
			if (this.Impeller == VistaCommonTypes.ImpellerType.Open)
			{
				// The gap is ClearRatio times B5 in BMunits. For example, a ratio of 0.05 and a B5
				// of 4 give 0.2.
				ClearanceVal = this.ClearRatio * this.B5.GetConvertedValue(this.BMunits);
			}

			// bgdstr collects the whole script in order. Each piece appended below begins with a
			// line break, so statements from neighbouring pieces never run together, even after
			// the piece that ends with nMain; and no newline.
			string bgdstr;

			// The fixed header defines the coord constructor and the meridional point arrays.
			// Coordinates use "0.########": at most eight decimals, trailing zeros dropped, no
			// digit grouping. So 12.5 prints as 12.5, 0.123456789 as 0.12345679 and 1234 as 1234.
			// HubIn and ShrIn hold four points, Hub and Shr five, HubOut and ShrOut two, and LE
			// holds the hub point then the shroud point. planeSketchesOnly relies on exactly these
			// indices.
			bgdstr = @"
//Coordinates constructor function
function coord(X, Y)
{
	this.X = X;
	this.Y = Y;
}

//Hub Inlet Control Points
var HubIn = new Array();
HubIn[0] = new coord(" + String.Format(culture,"{0:0.########}", this.HubInCtrlX[0].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.HubInCtrlY[0].GetConvertedValue(this.BMunits)) + @");
HubIn[1] = new coord(" + String.Format(culture,"{0:0.########}", this.HubInCtrlX[1].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.HubInCtrlY[1].GetConvertedValue(this.BMunits)) + @");
HubIn[2] = new coord(" + String.Format(culture,"{0:0.########}", this.HubInCtrlX[2].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.HubInCtrlY[2].GetConvertedValue(this.BMunits)) + @");
HubIn[3] = new coord(" + String.Format(culture,"{0:0.########}", this.HubInCtrlX[3].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.HubInCtrlY[3].GetConvertedValue(this.BMunits)) + @");

//Hub Control Points
var Hub = new Array();
Hub[0] = new coord(" + String.Format(culture,"{0:0.########}", this.HubCtrlBsplineX[0].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.HubCtrlBsplineY[0].GetConvertedValue(this.BMunits)) + @");
Hub[1] = new coord(" + String.Format(culture,"{0:0.########}", this.HubCtrlBsplineX[1].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.HubCtrlBsplineY[1].GetConvertedValue(this.BMunits)) + @");
Hub[2] = new coord(" + String.Format(culture,"{0:0.########}", this.HubCtrlBsplineX[2].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.HubCtrlBsplineY[2].GetConvertedValue(this.BMunits)) + @");
Hub[3] = new coord(" + String.Format(culture,"{0:0.########}", this.HubCtrlBsplineX[3].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.HubCtrlBsplineY[3].GetConvertedValue(this.BMunits)) + @");
Hub[4] = new coord(" + String.Format(culture,"{0:0.########}", this.HubCtrlBsplineX[4].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.HubCtrlBsplineY[4].GetConvertedValue(this.BMunits)) + @");

//Hub curve knot location
HubMid = new coord(" + String.Format(culture,"{0:0.########}", HubMid.X) + ", " + string.Format(culture,"{0:0.########}", HubMid.Y) + @");

//Hub Outlet Points
var HubOut = new Array();
HubOut[0] = new coord(" + String.Format(culture,"{0:0.########}", this.HubOutCtrlX[0].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.HubOutCtrlY[0].GetConvertedValue(this.BMunits)) + @");
HubOut[1] = new coord(" + String.Format(culture,"{0:0.########}", this.HubOutCtrlX[1].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.HubOutCtrlY[1].GetConvertedValue(this.BMunits)) + @");

//Shroud Inlet Control Points
var ShrIn = new Array();
ShrIn[0] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrInCtrlX[0].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.ShrInCtrlY[0].GetConvertedValue(this.BMunits)) + @");
ShrIn[1] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrInCtrlX[1].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.ShrInCtrlY[1].GetConvertedValue(this.BMunits)) + @");
ShrIn[2] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrInCtrlX[2].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.ShrInCtrlY[2].GetConvertedValue(this.BMunits)) + @");
ShrIn[3] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrInCtrlX[3].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.ShrInCtrlY[3].GetConvertedValue(this.BMunits)) + @");

//Shroud Control Points
var Shr = new Array();
Shr[0] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrCtrlBsplineX[0].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.ShrCtrlBsplineY[0].GetConvertedValue(this.BMunits)) + @");
Shr[1] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrCtrlBsplineX[1].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.ShrCtrlBsplineY[1].GetConvertedValue(this.BMunits)) + @");
Shr[2] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrCtrlBsplineX[2].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.ShrCtrlBsplineY[2].GetConvertedValue(this.BMunits)) + @");
Shr[3] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrCtrlBsplineX[3].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.ShrCtrlBsplineY[3].GetConvertedValue(this.BMunits)) + @");
Shr[4] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrCtrlBsplineX[4].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.ShrCtrlBsplineY[4].GetConvertedValue(this.BMunits)) + @");

//Shroud curve knot location
ShrMid = new coord(" + String.Format(culture,"{0:0.########}", ShrMid.X) + ", " + string.Format(culture,"{0:0.########}", ShrMid.Y) + @");

//Shroud Outlet Points
var ShrOut = new Array();
ShrOut[0] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrOutCtrlX[0].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.ShrOutCtrlY[0].GetConvertedValue(this.BMunits)) + @");
ShrOut[1] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrOutCtrlX[1].GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.ShrOutCtrlY[1].GetConvertedValue(this.BMunits)) + @");

//Main Blade Leading Edge Points
var LE = new Array();
LE[0] = new coord(" + String.Format(culture,"{0:0.########}", this.HubLE_X.GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.HubLE_Y.GetConvertedValue(this.BMunits)) + @");
LE[1] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrLE_X.GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.ShrLE_Y.GetConvertedValue(this.BMunits)) + @");
";

			// Splitter parts are written only when NSplit equals NMain. The same test guards five
			// more pieces below: the SLE sketch, the SLE angle dimension, the SLE constraints, the
			// splitter feature and the export selection. These pieces use one another's script
			// names (SLE, p.LnSLE, ps1.SkSLE, ImpSplit), so all six tests must stay identical.
			if (this.NSplit == this.NMain)
			{
				// SLE[0] must be the hub point and SLE[1] the shroud point. The SLE line runs from
				// index 0 to 1, and its base is later put on the hub spline and its end on the
				// shroud spline.
				bgdstr += @"
//Splitter Leading Edge Points
var SLE = new Array();
SLE[0] = new coord(" + String.Format(culture,"{0:0.########}", this.SplitterHubLE_X.GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.SplitterHubLE_Y.GetConvertedValue(this.BMunits)) + @");
SLE[1] = new coord(" + String.Format(culture,"{0:0.########}", this.SplitterShrLE_X.GetConvertedValue(this.BMunits)) + ", " + String.Format(culture,"{0:0.########}", this.SplitterShrLE_Y.GetConvertedValue(this.BMunits)) + @");
";
			}

			// Angle and thickness data come first, then the sketch function. HubThetaCtrl,
			// ShrBetaCtrl and NMain are printed as stored, without GetConvertedValue. Hub
			// thickness starts at 0.7 of ThkHub and reaches the full value at 30, holding it to
			// 100. A converted ThkHub of 2 gives (0, 1.4), (30, 2), (100, 2). Shroud thickness is
			// constant from 0 to 100. planeSketchesOnly fits each inlet spline through points 0
			// and 3, with 1 and 2 as control points. It fits each main spline through 0, the
			// midpoint and 4, with 1 to 3 as control points, and draws the TE line from Hub[4] to
			// Shr[4].
			bgdstr += @"
//Hub Camberline Definition
var HubThetaCtrl = new Array();
HubThetaCtrl[0] = new coord(" + String.Format(culture,"{0:0.########}", this.HubThetaCtrlX[0]) + ", " + String.Format(culture,"{0:0.########}", this.HubThetaCtrlY[0]) + @");
HubThetaCtrl[1] = new coord(" + String.Format(culture,"{0:0.########}", this.HubThetaCtrlX[1]) + ", " + String.Format(culture,"{0:0.########}", this.HubThetaCtrlY[1]) + @");
HubThetaCtrl[2] = new coord(" + String.Format(culture,"{0:0.########}", this.HubThetaCtrlX[2]) + ", " + String.Format(culture,"{0:0.########}", this.HubThetaCtrlY[2]) + @");
HubThetaCtrl[3] = new coord(" + String.Format(culture,"{0:0.########}", this.HubThetaCtrlX[3]) + ", " + String.Format(culture,"{0:0.########}", this.HubThetaCtrlY[3]) + @");
HubThetaCtrl[4] = new coord(" + String.Format(culture,"{0:0.########}", this.HubThetaCtrlX[4]) + ", " + String.Format(culture,"{0:0.########}", this.HubThetaCtrlY[4]) + @");

var ThkHub = new Array();
ThkHub[0] = new coord(0.0, " + String.Format(culture,"{0:0.########}", (0.7f * ThkHub.GetConvertedValue(BMunits))) + @");
ThkHub[1] = new coord(30.0, " + String.Format(culture,"{0:0.########}", ThkHub.GetConvertedValue(BMunits)) + @");
ThkHub[2] = new coord(100.0, " + String.Format(culture,"{0:0.########}", ThkHub.GetConvertedValue(BMunits)) + @");

//Shroud Camberline Definition
var ShrBetaCtrl = new Array();
ShrBetaCtrl[0] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrBetaCtrlX[0]) + ", " + String.Format(culture,"{0:0.########}", this.ShrBetaCtrlY[0]) + @");
ShrBetaCtrl[1] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrBetaCtrlX[1]) + ", " + String.Format(culture,"{0:0.########}", this.ShrBetaCtrlY[1]) + @");
ShrBetaCtrl[2] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrBetaCtrlX[2]) + ", " + String.Format(culture,"{0:0.########}", this.ShrBetaCtrlY[2]) + @");
ShrBetaCtrl[3] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrBetaCtrlX[3]) + ", " + String.Format(culture,"{0:0.########}", this.ShrBetaCtrlY[3]) + @");
ShrBetaCtrl[4] = new coord(" + String.Format(culture,"{0:0.########}", this.ShrBetaCtrlX[4]) + ", " + String.Format(culture,"{0:0.########}", this.ShrBetaCtrlY[4]) + @");

var ThkShr = new Array();
ThkShr[0] = new coord(0.0, " + String.Format(culture,"{0:0.########}", this.ThkShr.GetConvertedValue(BMunits)) + @");
ThkShr[1] = new coord(100.0, " + String.Format(culture,"{0:0.########}", this.ThkShr.GetConvertedValue(BMunits)) + @");

var nMain = " + this.NMain.ToString() + @";
var MachineType = 1; //0 Pump; 1 Compressor; 2 Axial Compressor; 3 Fan; 4 Radial Turbine; 5 Axial Turbine; 6 Hydraulic Turbine; 7 Other; 8 Undefined

function planeSketchesOnly (p)
{
//Plane
p.Plane  = agb.GetActivePlane();
p.Origin = p.Plane.GetOrigin();
p.XAxis  = p.Plane.GetXAxis();
p.YAxis  = p.Plane.GetYAxis();

//Sketch
p.SkHubDim = p.Plane.NewSketch();
p.SkHubDim.Name = ""HubContour_Dim"";
p.SkHubDim.Visibility = -1;

//Edges
with (p.SkHubDim)
{
  p.HubInPt0 = ConstructionPoint(HubIn[0].X, HubIn[0].Y);
  p.HubInPt1 = ConstructionPoint(HubIn[1].X, HubIn[1].Y);
  p.HubInPt2 = ConstructionPoint(HubIn[2].X, HubIn[2].Y);
  p.HubInPt3 = ConstructionPoint(HubIn[3].X, HubIn[3].Y);

  p.HubPt0 = ConstructionPoint(Hub[0].X, Hub[0].Y);	
  p.HubPt1 = ConstructionPoint(Hub[1].X, Hub[1].Y);
  p.HubPt2 = ConstructionPoint(Hub[2].X, Hub[2].Y);
  p.HubPt3 = ConstructionPoint(Hub[3].X, Hub[3].Y);
  p.HubPt4 = ConstructionPoint(Hub[4].X, Hub[4].Y);
}

//Sketch
p.SkShrDim = p.Plane.NewSketch();
p.SkShrDim.Name = ""ShroudContour_Dim"";
p.SkShrDim.Visibility = -1;

//Edges
with (p.SkShrDim)
{
  p.ShrInPt0 = ConstructionPoint(ShrIn[0].X, ShrIn[0].Y);
  p.ShrInPt1 = ConstructionPoint(ShrIn[1].X, ShrIn[1].Y);
  p.ShrInPt2 = ConstructionPoint(ShrIn[2].X, ShrIn[2].Y);
  p.ShrInPt3 = ConstructionPoint(ShrIn[3].X, ShrIn[3].Y);

  p.ShrPt0 = ConstructionPoint(Shr[0].X, Shr[0].Y);
  p.ShrPt1 = ConstructionPoint(Shr[1].X, Shr[1].Y);
  p.ShrPt2 = ConstructionPoint(Shr[2].X, Shr[2].Y);
  p.ShrPt3 = ConstructionPoint(Shr[3].X, Shr[3].Y);
  p.ShrPt4 = ConstructionPoint(Shr[4].X, Shr[4].Y);
}

//Sketch
p.SkHub = p.Plane.NewSketch();
p.SkHub.Name = ""HubContour"";

//Edges
with (p.SkHub)
{
  p.SpHubIn = SplineBegin();
  with(p.SpHubIn)
  {
    SplineFlexibility = agc.Yes;
    SplineXY(HubIn[0].X, HubIn[0].Y);
    SplineXY(HubIn[3].X, HubIn[3].Y);
    SplineFitPtEnd();
  }
  with(p.SpHubIn)
  {
    p.SpHubIn_Control1 = CreateSplineCtrlPoint(0, HubIn[1].X, HubIn[1].Y);
    p.SpHubIn_Control2 = CreateSplineCtrlPoint(1, HubIn[2].X, HubIn[2].Y);
  }

  p.SpHub = SplineBegin();
  with(p.SpHub)
  {
    SplineFlexibility = agc.Yes;
    SplineXY(Hub[0].X, Hub[0].Y);
    SplineXY(HubMid.X, HubMid.Y);
    SplineXY(Hub[4].X, Hub[4].Y);
    SplineFitPtEnd();
  }
  with(p.SpHub)
  {
    p.SpHub_Control1 = CreateSplineCtrlPoint(0, Hub[1].X, Hub[1].Y);
    p.SpHub_Control2 = CreateSplineCtrlPoint(1, Hub[2].X, Hub[2].Y);
    p.SpHub_Control3 = CreateSplineCtrlPoint(2, Hub[3].X, Hub[3].Y);
  }

  p.LnHubOut = Line(HubOut[0].X, HubOut[0].Y, HubOut[1].X, HubOut[1].Y);
}

//Sketch
p.SkShr = p.Plane.NewSketch();
p.SkShr.Name = ""ShroudContour"";

//Edges
with (p.SkShr)
{
  p.SpShrIn = SplineBegin();
  with(p.SpShrIn)
  {
    SplineFlexibility = agc.Yes;
    SplineXY(ShrIn[0].X, ShrIn[0].Y);
    SplineXY(ShrIn[3].X, ShrIn[3].Y);
    SplineFitPtEnd();
  }
  with(p.SpShrIn)
  {
    p.SpShrIn_Control1 = CreateSplineCtrlPoint(0, ShrIn[1].X, ShrIn[1].Y);
    p.SpShrIn_Control2 = CreateSplineCtrlPoint(1, ShrIn[2].X, ShrIn[2].Y);
  }

  p.SpShr = SplineBegin();
  with(p.SpShr)
  {
    SplineFlexibility = agc.Yes;
    SplineXY(Shr[0].X, Shr[0].Y);
    SplineXY(ShrMid.X, ShrMid.Y);
    SplineXY(Shr[4].X, Shr[4].Y);
    SplineFitPtEnd();
  }
  with(p.SpShr)
  {
    p.SpShr_Control1 = CreateSplineCtrlPoint(0, Shr[1].X, Shr[1].Y);
    p.SpShr_Control2 = CreateSplineCtrlPoint(1, Shr[2].X, Shr[2].Y);
    p.SpShr_Control3 = CreateSplineCtrlPoint(2, Shr[3].X, Shr[3].Y);
  }

  p.LnShrOut = Line(ShrOut[0].X, ShrOut[0].Y, ShrOut[1].X, ShrOut[1].Y);
}

//Sketch
p.SkInlet = p.Plane.NewSketch();
p.SkInlet.Name = ""InletContour"";

//Edges
with (p.SkInlet)
{
  p.LnInlet = Line(HubIn[0].X, HubIn[0].Y, ShrIn[0].X, ShrIn[0].Y);
}

//Sketch
p.SkOutlet = p.Plane.NewSketch();
p.SkOutlet.Name = ""OutletContour"";

//Edges
with (p.SkOutlet)
{
  p.LnOutlet = Line(HubOut[1].X, HubOut[1].Y, ShrOut[1].X, ShrOut[1].Y);
}

//Sketch
p.SkLE = p.Plane.NewSketch();
p.SkLE.Name = ""LEContour"";

//Edges
with (p.SkLE)
{
  p.LnLE = Line(LE[0].X, LE[0].Y, LE[1].X, LE[1].Y);
}

//Sketch
p.SkTE = p.Plane.NewSketch();
p.SkTE.Name = ""TEContour"";

//Edges
with (p.SkTE)
{
  p.LnTE = Line(Hub[4].X, Hub[4].Y, Shr[4].X, Shr[4].Y);
}
";
			// Adds the SLEContour sketch inside planeSketchesOnly, after the TE sketch and before
			// the dimension block opens. The dimension and constraint pieces under the same test
			// use the p.LnSLE created here.
			if (this.NSplit == this.NMain)
			{
				// Like the LE sketch, SLEContour holds one line, here from SLE[0] to SLE[1]. The
				// splitter feature later takes it as its leading-edge contour and shares the main
				// blade's TE sketch.
				bgdstr += @"
//Sketch
p.SkSLE = p.Plane.NewSketch();
p.SkSLE.Name = ""SLEContour"";

//Edges
with (p.SkSLE)
{
  p.LnSLE = Line(SLE[0].X, SLE[0].Y, SLE[1].X, SLE[1].Y);
}
";
			}
			
			// Each interior control point gets a horizontal dimension from point 0 of the same
			// curve and a vertical one from the plane origin. The text is placed halfway along the
			// measured span: Hub[0].X = 10 and Hub[2].X = 30 put the HubP2X text at X = 20. A name
			// is set only if the call returned an object. The last six dimensions cover overall
			// sizes: the axial length from Hub[0] to the origin, the TE width and radius, the hub
			// radius, the inlet height between the spline starts, and the LE angle to the X axis.
			bgdstr += @"
//Dimensions and/or constraints
with (p.Plane)
{
  //Dimensions
  var dim;

  p.dimHubInP1X = HorizontalDim(p.HubInPt0, HubIn[0].X, HubIn[0].Y, 
    p.HubInPt1, HubIn[1].X, HubIn[1].Y, 
    (0.5 * (HubIn[1].X + HubIn[0].X)), HubIn[1].Y);
  if(p.dimHubInP1X) p.dimHubInP1X.Name = ""HubInletP1X"";

  p.dimHubInP2X = HorizontalDim(p.HubInPt0, HubIn[0].X, HubIn[0].Y, 
    p.HubInPt2, HubIn[2].X, HubIn[2].Y, 
    (0.5 * (HubIn[2].X + HubIn[0].X)), HubIn[2].Y);
  if(p.dimHubInP2X) p.dimHubInP2X.Name = ""HubInletP2X"";
  
  p.dimHubInP1Y = VerticalDim(p.Origin, 0.0, 0.0, 
    p.HubInPt1, HubIn[1].X, HubIn[1].Y, 
    HubIn[1].X, (0.5 * HubIn[1].Y));
  if(p.dimHubInP1Y) p.dimHubInP1Y.Name = ""HubInletP1Y"";
  
  p.dimHubInP2Y = VerticalDim(p.Origin, 0.0, 0.0, 
    p.HubInPt2, HubIn[2].X, HubIn[2].Y, 
    HubIn[2].X, (0.5 * HubIn[2].Y));
  if(p.dimHubInP2Y) p.dimHubInP2Y.Name = ""HubInletP2Y"";


  p.dimHubP1X = HorizontalDim(p.HubPt0, Hub[0].X, Hub[0].Y, 
    p.HubPt1, Hub[1].X, Hub[1].Y, 
    (0.5 * (Hub[1].X + Hub[0].X)), Hub[1].Y);
  if(p.dimHubP1X) p.dimHubP1X.Name = ""HubP1X"";

  p.dimHubP2X = HorizontalDim(p.HubPt0, Hub[0].X, Hub[0].Y, 
    p.HubPt2, Hub[2].X, Hub[2].Y, 
    (0.5 * (Hub[2].X + Hub[0].X)), Hub[2].Y);
  if(p.dimHubP2X) p.dimHubP2X.Name = ""HubP2X"";

  p.dimHubP3X = HorizontalDim(p.HubPt0, Hub[0].X, Hub[0].Y, 
    p.HubPt3, Hub[3].X, Hub[3].Y, 
    (0.5 * (Hub[3].X + Hub[0].X)), Hub[3].Y);
  if(p.dimHubP3X) p.dimHubP3X.Name = ""HubP3X"";
  
  p.dimHubP1Y = VerticalDim(p.Origin, 0.0, 0.0, 
    p.HubPt1, Hub[1].X, Hub[1].Y, 
    Hub[1].X, (0.5 * Hub[1].Y));
  if(p.dimHubP1Y) p.dimHubP1Y.Name = ""HubP1Y"";
  
  p.dimHubP2Y = VerticalDim(p.Origin, 0.0, 0.0, 
    p.HubPt2, Hub[2].X, Hub[2].Y, 
    Hub[2].X, (0.5 * Hub[2].Y));
  if(p.dimHubP2Y) p.dimHubP2Y.Name = ""HubP2Y"";
  
  p.dimHubP3Y = VerticalDim(p.Origin, 0.0, 0.0, 
    p.HubPt3, Hub[3].X, Hub[3].Y, 
    Hub[3].X, (0.5 * Hub[3].Y));
  if(p.dimHubP3Y) p.dimHubP3Y.Name = ""HubP3Y"";


  p.dimShrInP1X = HorizontalDim(p.ShrInPt0, ShrIn[0].X, ShrIn[0].Y, 
    p.ShrInPt1, ShrIn[1].X, ShrIn[1].Y, 
    (0.5 * (ShrIn[1].X + ShrIn[0].X)), ShrIn[1].Y);
  if(p.dimShrInP1X) p.dimShrInP1X.Name = ""ShroudInletP1X"";

  p.dimShrInP2X = HorizontalDim(p.ShrInPt0, ShrIn[0].X, ShrIn[0].Y, 
    p.ShrInPt2, ShrIn[2].X, ShrIn[2].Y, 
    (0.5 * (ShrIn[2].X + ShrIn[0].X)), ShrIn[2].Y);
  if(p.dimShrInP2X) p.dimShrInP2X.Name = ""ShroudInletP2X"";
  
  p.dimShrInP1Y = VerticalDim(p.Origin, 0.0, 0.0, 
    p.ShrInPt1, ShrIn[1].X, ShrIn[1].Y, 
    ShrIn[1].X, (0.5 * ShrIn[1].Y));
  if(p.dimShrInP1Y) p.dimShrInP1Y.Name = ""ShroudInletP1Y"";
  
  p.dimShrInP2Y = VerticalDim(p.Origin, 0.0, 0.0, 
    p.ShrInPt2, ShrIn[2].X, ShrIn[2].Y, 
    ShrIn[2].X, (0.5 * ShrIn[2].Y));
  if(p.dimShrInP2Y) p.dimShrInP2Y.Name = ""ShroudInletP2Y"";


  p.dimShrP1X = HorizontalDim(p.ShrPt0, Shr[0].X, Shr[0].Y, 
    p.ShrPt1, Shr[1].X, Shr[1].Y, 
    (0.5 * (Shr[1].X + Shr[0].X)), Shr[1].Y);
  if(p.dimShrP1X) p.dimShrP1X.Name = ""ShroudP1X"";

  p.dimShrP2X = HorizontalDim(p.ShrPt0, Shr[0].X, Shr[0].Y, 
    p.ShrPt2, Shr[2].X, Shr[2].Y, 
    (0.5 * (Shr[2].X + Shr[0].X)), Shr[2].Y);
  if(p.dimShrP2X) p.dimShrP2X.Name = ""ShroudP2X"";

  p.dimShrP3X = HorizontalDim(p.ShrPt0, Shr[0].X, Shr[0].Y, 
    p.ShrPt3, Shr[3].X, Shr[3].Y, 
    (0.5 * (Shr[3].X + Shr[0].X)), Shr[3].Y);
  if(p.dimShrP3X) p.dimShrP3X.Name = ""ShroudP3X"";
  
  p.dimShrP1Y = VerticalDim(p.Origin, 0.0, 0.0, 
    p.ShrPt1, Shr[1].X, Shr[1].Y, 
    Shr[1].X, (0.5 * Shr[1].Y));
  if(p.dimShrP1Y) p.dimShrP1Y.Name = ""ShroudP1Y"";
  
  p.dimShrP2Y = VerticalDim(p.Origin, 0.0, 0.0, 
    p.ShrPt2, Shr[2].X, Shr[2].Y, 
    Shr[2].X, (0.5 * Shr[2].Y));
  if(p.dimShrP2Y) p.dimShrP2Y.Name = ""ShroudP2Y"";
  
  p.dimShrP3Y = VerticalDim(p.Origin, 0.0, 0.0, 
    p.ShrPt3, Shr[3].X, Shr[3].Y, 
    Shr[3].X, (0.5 * Shr[3].Y));
  if(p.dimShrP3Y) p.dimShrP3Y.Name = ""ShroudP3Y"";


  p.AxialLength = HorizontalDim(p.SpHub.Base, Hub[0].X, Hub[0].Y,
				p.Origin, 0.0, 0.0,
				0.5 * Hub[0].X, -0.2 * Hub[0].Y);
  if(p.AxialLength) p.AxialLength.Name = ""AxialLength"";

  p.TipWidth = HorizontalDim(p.LnTE.Base, Hub[4].X, Hub[4].Y,
			     p.LnTE.End, Shr[4].X, Shr[4].Y,
			     -1 * Shr[4].X, 1.1 * Shr[4].Y);
  if(p.TipWidth) p.TipWidth.Name = ""TipWidth"";

  p.TipRadius = VerticalDim(p.Origin, 0.0, 0.0,
			    p.LnTE.Base, Hub[4].X, Hub[4].Y,
			    -1 * Shr[4].X, 0.5 * Shr[4].Y);
  if(p.TipRadius) p.TipRadius.Name = ""TipRadius"";
  
  p.HubRadius = VerticalDim(p.Origin, 0.0, 0.0,
			    p.SpHub.Base, Hub[0].X, Hub[0].Y,
			    1.2 * HubIn[0].X, 0.5 * Hub[0].Y);
  if(p.HubRadius) p.HubRadius.Name = ""HubRadius"";

  p.InletHeight = VerticalDim(p.SpShr.Base, Shr[0].X, Shr[0].Y,
			      p.SpHub.Base, Hub[0].X, Hub[0].Y,
			      1.1 * HubIn[0].X, 0.5 * (Hub[0].Y + Shr[0].Y));
  if(p.InletHeight) p.InletHeight.Name = ""InletHeight"";

  p.LEinclination = AngleDim(p.XAxis, -50.0, 0.0,
                 p.LnLE, LE[0].X, LE[0].Y,
			     0.5 * LE[0].X, 0.5 * LE[0].Y);
  if(p.LEinclination) p.LEinclination.Name = ""LEinclination"";
";
			// Adds the splitter LE angle to the X axis inside the same with (p.Plane) block,
			// mirroring LEinclination. It needs p.LnSLE from the guarded sketch piece.
			if (this.NSplit == this.NMain)
			{
				bgdstr += @"
  p.SLEinclination = AngleDim(p.XAxis, -50.0, 0.0,
                  p.LnSLE, SLE[0].X, SLE[0].Y,
			      0.5 * SLE[0].X, 0.5 * SLE[0].Y);
  if(p.SLEinclination) p.SLEinclination.Name = ""SLEinclination""; 
";
			}
			
			// Each CoincidentCon puts a spline end or spline control point on the construction
			// point that carries the same coordinates, tying the splines to the dimensioned
			// points. Inlet spline ends join the main spline starts, and main spline ends join the
			// outlet lines, so each wall forms one chain. Both ends of the hub outlet line are
			// placed on the Y axis. The LE line ends are placed on the splines themselves, not on
			// points. The inlet line is held vertical, and the outlet and TE lines horizontal.
			bgdstr += @"


  //Constraints
  EqualDistanceCon(p.SpHub.Base, p.YAxis, p.SpShr.Base, p.YAxis);

  //Hub
  CoincidentCon(p.SpHubIn.Base, HubIn[0].X, HubIn[0].Y,
		p.HubInPt0, HubIn[0].X, HubIn[0].Y);

  CoincidentCon(p.SpHubIn_Control1, HubIn[1].X, HubIn[1].Y, 
        p.HubInPt1, HubIn[1].X, HubIn[1].Y);

  CoincidentCon(p.SpHubIn_Control2, HubIn[2].X, HubIn[2].Y, 
        p.HubInPt2, HubIn[2].X, HubIn[2].Y);

  CoincidentCon(p.SpHubIn.End, HubIn[3].X, HubIn[3].Y,
		p.HubInPt3, HubIn[3].X, HubIn[3].Y);

  CoincidentCon(p.SpHubIn.End, HubIn[3].X, HubIn[3].Y,
		p.SpHub.Base, Hub[0].X, Hub[0].Y);

  CoincidentCon(p.SpHub.Base, Hub[0].X, Hub[0].Y,
		p.HubPt0, Hub[0].X, Hub[0].Y);

  CoincidentCon(p.SpHub_Control1, Hub[1].X, Hub[1].Y, 
        p.HubPt1, Hub[1].X, Hub[1].Y);

  CoincidentCon(p.SpHub_Control2, Hub[2].X, Hub[2].Y, 
        p.HubPt2, Hub[2].X, Hub[2].Y);

  CoincidentCon(p.SpHub_Control3, Hub[3].X, Hub[3].Y, 
        p.HubPt3, Hub[3].X, Hub[3].Y);

  CoincidentCon(p.SpHub.End, Hub[4].X, Hub[4].Y,
		p.HubPt4, Hub[4].X, Hub[4].Y);

  CoincidentCon(p.SpHub.End, Hub[4].X, Hub[4].Y,
		p.LnHubOut.Base, HubOut[0].X, HubOut[0].Y);

  CoincidentCon(p.LnHubOut.Base, 0.0, HubOut[0].Y,
		p.YAxis, 0.0, HubOut[0].Y);

  CoincidentCon(p.LnHubOut.End, 0.0, HubOut[1].Y,
		p.YAxis, 0.0, HubOut[1].Y);

  //Shroud
  CoincidentCon(p.SpShrIn.Base, ShrIn[0].X, ShrIn[0].Y,
		p.ShrInPt0, ShrIn[0].X, ShrIn[0].Y);

  CoincidentCon(p.SpShrIn_Control1, ShrIn[1].X, ShrIn[1].Y, 
        p.ShrInPt1, ShrIn[1].X, ShrIn[1].Y);

  CoincidentCon(p.SpShrIn_Control2, ShrIn[2].X, ShrIn[2].Y, 
        p.ShrInPt2, ShrIn[2].X, ShrIn[2].Y);

  CoincidentCon(p.SpShrIn.End, ShrIn[3].X, ShrIn[3].Y,
		p.ShrInPt3, ShrIn[3].X, ShrIn[3].Y);

  CoincidentCon(p.SpShrIn.End, ShrIn[3].X, ShrIn[3].Y,
		p.SpShr.Base, Shr[0].X, Shr[0].Y);

  CoincidentCon(p.SpShr.Base, Shr[0].X, Shr[0].Y,
		p.ShrPt0, Shr[0].X, Shr[0].Y);

  CoincidentCon(p.SpShr_Control1, Shr[1].X, Shr[1].Y, 
        p.ShrPt1, Shr[1].X, Shr[1].Y);

  CoincidentCon(p.SpShr_Control2, Shr[2].X, Shr[2].Y, 
        p.ShrPt2, Shr[2].X, Shr[2].Y);

  CoincidentCon(p.SpShr_Control3, Shr[3].X, Shr[3].Y, 
        p.ShrPt3, Shr[3].X, Shr[3].Y);

  CoincidentCon(p.SpShr.End, Shr[4].X, Shr[4].Y,
		p.ShrPt4, Shr[4].X, Shr[4].Y);

  CoincidentCon(p.SpShr.End, Shr[4].X, Shr[4].Y,
		p.LnShrOut.Base, ShrOut[0].X, ShrOut[0].Y);  

  //Inlet
  CoincidentCon(p.LnInlet.Base, HubIn[0].X, HubIn[0].Y,
		p.SpHubIn.Base, HubIn[0].X, HubIn[0].Y);

  CoincidentCon(p.LnInlet.End, ShrIn[0].X, ShrIn[0].Y,
		p.SpShrIn.Base, ShrIn[0].X, ShrIn[0].Y);

  VerticalCon(p.LnInlet);

  //Outlet
  CoincidentCon(p.LnOutlet.Base, HubOut[1].X, HubOut[1].Y,
		p.LnHubOut.End, HubOut[1].X, HubOut[1].Y);

  CoincidentCon(p.LnOutlet.End, ShrOut[1].X, ShrOut[1].Y,
		p.LnShrOut.End, ShrOut[1].X, ShrOut[1].Y);

  HorizontalCon(p.LnOutlet);

  //Leading Edge
  CoincidentCon(p.LnLE.Base, LE[0].X, LE[0].Y,
		p.SpHub, LE[0].X, LE[0].Y);

  CoincidentCon(p.LnLE.End, LE[1].X, LE[1].Y,
		p.SpShr, LE[1].X, LE[1].Y);

  //Trailing Edge
  CoincidentCon(p.LnTE.Base, Hub[4].X, Hub[4].Y,
		p.SpHub.End, Hub[4].X, Hub[4].Y);

  CoincidentCon(p.LnTE.End, Shr[4].X, Shr[4].Y,
		p.SpShr.End, Shr[4].X, Shr[4].Y);

  HorizontalCon(p.LnTE);
";

			// Puts the ends of the splitter LE line on the hub and shroud splines at SLE[0] and
			// SLE[1]. This sits inside the same with (p.Plane) block, so the evaluation that
			// follows covers these constraints.
			if (this.NSplit == this.NMain)
			{
				bgdstr += @"
  //Splitter Leading Edge
  CoincidentCon(p.LnSLE.Base, SLE[0].X, SLE[0].Y,
		p.SpHub, SLE[0].X, SLE[0].Y);

  CoincidentCon(p.LnSLE.End, SLE[1].X, SLE[1].Y,
		p.SpShr, SLE[1].X, SLE[1].Y);
";
			}

			// Closes the plane block, evaluates all dimensions and constraints, and returns p, so
			// the mainline reaches the sketches as ps1 fields. The mainline shows an error box
			// when the BladeEditor add-in or its PagePath is missing. Otherwise it sets units from
			// BMunitsOption cast to int, turns off automatic constraints, and builds and activates
			// MerPlane1. Only then does it call planeSketchesOnly, which draws on the active
			// plane. The twenty interior-point dimensions are marked as reference, and the flow
			// path takes the four contours plus span layers at 0.25, 0.5 and 0.75.
			bgdstr += @"
}
p.Plane.EvalDimCons(); //Final evaluate of all dimensions and constraints in plane

return p;
} //End Plane JScript function: planeSketchesOnly

// Start of the script mainline

var bg = ag.wb.AddinManager.Addin(""BladeEditor"");
if( !bg || !bg.PagePath )
{
  var messagestring = ag.stringTable.String(""ID_BM_NOT_AVAILABLE"");
  var captionstring = ag.stringTable.String(""MelmedexWorkBench"");
  ag.guiScript.wbErrorMsgBox(messagestring, captionstring);
}
else
{
  var BMScript = bg.BMScript;

  //Set units
  ag.m.setUnits(" + ((int)this.BMunitsOption).ToString() + @", 0, 0);

  // Turn off autoconstraints
  BMScript.bm.bg.SetDMAutoCon(0, 0);

  // Create the Meridional Plane
  var MerPlane = agb.PlaneFromPlane(agb.GetXYPlane());
  with (MerPlane)
  {
    Name = ""MerPlane1"";
    AddTransform(agc.XformGlobalYRotate, -90);
    AddTransform(agc.XformGlobalZRotate, -90);
  }
  agb.Regen();
  agb.SetActivePlane(MerPlane);

  //Create the meridional contours
  var ps1 = planeSketchesOnly (new Object());

  //Set the Dimensions as Reference Only
  ps1.dimHubInP1X.DimRefFlag = agc.Yes;
  ps1.dimHubInP2X.DimRefFlag = agc.Yes;
  ps1.dimHubInP1Y.DimRefFlag = agc.Yes;
  ps1.dimHubInP2Y.DimRefFlag = agc.Yes;
  
  ps1.dimHubP1X.DimRefFlag = agc.Yes;
  ps1.dimHubP2X.DimRefFlag = agc.Yes;
  ps1.dimHubP3X.DimRefFlag = agc.Yes;
  ps1.dimHubP1Y.DimRefFlag = agc.Yes;
  ps1.dimHubP2Y.DimRefFlag = agc.Yes;
  ps1.dimHubP3Y.DimRefFlag = agc.Yes;

  ps1.dimShrInP1X.DimRefFlag = agc.Yes;
  ps1.dimShrInP2X.DimRefFlag = agc.Yes;
  ps1.dimShrInP1Y.DimRefFlag = agc.Yes;
  ps1.dimShrInP2Y.DimRefFlag = agc.Yes;

  ps1.dimShrP1X.DimRefFlag = agc.Yes;
  ps1.dimShrP2X.DimRefFlag = agc.Yes;
  ps1.dimShrP3X.DimRefFlag = agc.Yes;
  ps1.dimShrP1Y.DimRefFlag = agc.Yes;
  ps1.dimShrP2Y.DimRefFlag = agc.Yes;
  ps1.dimShrP3Y.DimRefFlag = agc.Yes;
  
  // Create the flow path feature
  var host = BMScript.CreateFlowPath();
  var flowpath = host.GetListviewObject();
  with (flowpath)
  {
    RotationDirection = 1;
    DeviceType = MachineType;
    PutHubContour(ps1.SkHub);
    PutShroudContour(ps1.SkShr);
    PutInletContour(ps1.SkInlet);
    PutOutletContour(ps1.SkOutlet);
    InsertSpanLayer(0.25);
    InsertSpanLayer(0.5);
    InsertSpanLayer(0.75);
  }
  agb.Regen(); // update the model

  // Create the blade feature for the Impeller
  host = BMScript.CreateBlade();
  var ImpBlade = host.GetListviewObject();
  ImpBlade.Name = ""Blade1"";
  ImpBlade.PutFlowPath(flowpath);
  ImpBlade.BladeType = 0; // Rotor
  ImpBlade.NumBladeSet = nMain;";

			// The tip-gap lines go right after NumBladeSet. The gap uses "0.#####", at most five
			// decimals: 0.2 prints as 0.2 and 0.1234567 as 0.12346.
			if (ClearanceVal > 0)
			{
				// The same ClearanceVal is written for both the LE and the TE shroud gaps.
				bgdstr += @"
  ImpBlade.ShroudTipClearanceType = 2;
  ImpBlade.ShroudLETipGap = " + string.Format(culture, "{0:0.#####}", ClearanceVal) + @";
  ImpBlade.ShroudTETipGap = " + string.Format(culture, "{0:0.#####}", ClearanceVal) + @";";
			}

			// Attaches the LE and TE sketches, then marks entries 0 to 4 of CmbThkDefDetails as
			// Defined before editing any of them. Entry 0 gets the hub theta Bezier from
			// HubThetaCtrl and the ThkHub spline. Entry 4 gets the shroud beta Bezier from
			// ShrBetaCtrl and the ThkShr spline. Its ThetaAtRef is ShrThetaLE, printed with eight
			// decimals and without unit conversion. Entries 1 to 3 are set to interpolated.
			bgdstr += @"
  ImpBlade.PutLEContour(ps1.SkLE);
  ImpBlade.PutTEContour(ps1.SkTE);

  agb.Regen(); // update the model

  // Extract the default Camberlines from the Impeller
  var ImpCmbThkDetails = ImpBlade.CmbThkDefDetails;
  var ImpCam1 = ImpCmbThkDetails.GetCmbThkDef(0);
  var ImpCam2 = ImpCmbThkDetails.GetCmbThkDef(1);
  var ImpCam3 = ImpCmbThkDetails.GetCmbThkDef(2);
  var ImpCam4 = ImpCmbThkDetails.GetCmbThkDef(3);
  var ImpCam5 = ImpCmbThkDetails.GetCmbThkDef(4);
  ImpCam1.Defined = 1;
  ImpCam2.Defined = 1;
  ImpCam3.Defined = 1;
  ImpCam4.Defined = 1;
  ImpCam5.Defined = 1;

  // Create the Camberlines for the Impeller
  var ImpAngleDef1 = ImpCam1.GetCamberline();
  with(ImpAngleDef1)
  {
   AngleDef = 1; // user defined
   AngleDefType = 0; // switch to theta
   SetupSegmentStart(0, 0, BMScript.bm.c.SegBezier);
   AddControlPoint(HubThetaCtrl[0].X, HubThetaCtrl[0].Y);
   AddControlPoint(HubThetaCtrl[1].X, HubThetaCtrl[1].Y);
   AddControlPoint(HubThetaCtrl[2].X, HubThetaCtrl[2].Y);
   AddControlPoint(HubThetaCtrl[3].X, HubThetaCtrl[3].Y);
   AddControlPoint(HubThetaCtrl[4].X, HubThetaCtrl[4].Y);
   SetupSegmentEnd();
  }
  var ImpThickDef1 = ImpCam1.GetThickness();
  with(ImpThickDef1)
  {
   ThicknessDef = 1; // user defined
   ThicknessDefType = 1; //Normal to Camberline on Layer Surface
   SetupSegmentStart(0, 0, BMScript.bm.c.SegSpline);
   AddControlPoint(ThkHub[0].X, ThkHub[0].Y);
   AddControlPoint(ThkHub[1].X, ThkHub[1].Y);   
   AddControlPoint(ThkHub[2].X, ThkHub[2].Y);
   SetupSegmentEnd();
  }

  var ImpAngleDef2 = ImpCam2.GetCamberline();
  ImpAngleDef2.AngleDef = 0; // interpolated
  var ImpThickDef2 = ImpCam2.GetThickness();
  ImpThickDef2.ThicknessDef = 0; // interpolated

  var ImpAngleDef3 = ImpCam3.GetCamberline();
  ImpAngleDef3.AngleDef = 0; // interpolated
  var ImpThickDef3 = ImpCam3.GetThickness();
  ImpThickDef3.ThicknessDef = 0; // interpolated

  var ImpAngleDef4 = ImpCam4.GetCamberline();
  ImpAngleDef4.AngleDef = 0; // interpolated
  var ImpThickDef4 = ImpCam4.GetThickness();
  ImpThickDef4.ThicknessDef = 0; // interpolated

  var ImpAngleDef5 = ImpCam5.GetCamberline();
  with(ImpAngleDef5)
  {
   AngleDef = 1; // user defined
   AngleDefType = 1; // switch to beta
   ThetaReference = 0;
   ThetaAtRef = " + string.Format(culture, "{0:0.########}", ShrThetaLE) + @";
   SetupSegmentStart(0, 0, BMScript.bm.c.SegBezier);
   AddControlPoint(ShrBetaCtrl[0].X, ShrBetaCtrl[0].Y);
   AddControlPoint(ShrBetaCtrl[1].X, ShrBetaCtrl[1].Y);
   AddControlPoint(ShrBetaCtrl[2].X, ShrBetaCtrl[2].Y);
   AddControlPoint(ShrBetaCtrl[3].X, ShrBetaCtrl[3].Y);
   AddControlPoint(ShrBetaCtrl[4].X, ShrBetaCtrl[4].Y);
   SetupSegmentEnd();
  }

  var ImpThickDef5 = ImpCam5.GetThickness();
  with(ImpThickDef5)
  {
   ThicknessDef = 1; // user defined
   ThicknessDefType = 1; //Normal to Camberline on Layer Surface
   SetupSegmentStart(0, 0, BMScript.bm.c.SegSpline);
   AddControlPoint(ThkShr[0].X, ThkShr[0].Y);
   AddControlPoint(ThkShr[1].X, ThkShr[1].Y);
   SetupSegmentEnd();
  }
  agb.Regen(); // update the model
";
			// The splitter takes SLEContour as its leading edge and the main blade's TEContour as
			// its trailing edge. Its entries 1 to 3 are set to interpolated, while entries 0 and 4
			// are only marked Defined.
			if (this.NSplit == this.NMain)
			{
				// host is reused from the blade creation. ImpSplit is the name the export
				// selection adds when splitters are written.
				bgdstr += @"
  // Create the splitter feature for the impeller
  host = BMScript.CreateSplitter();
  var ImpSplit = host.GetListviewObject();
  ImpSplit.Name = ""Splitter1"";
  ImpSplit.PutBladeSelection(ImpBlade);
  ImpSplit.SplitterDesignType = 3; // Independent
  ImpSplit.PutLEContour(ps1.SkSLE);
  ImpSplit.PutTEContour(ps1.SkTE);

  // Extract the default Camberlines from the Impeller
  var ImpSplitCmbThkDetails = ImpSplit.CmbThkDefDetails;
  var ImpSplitCam1 = ImpSplitCmbThkDetails.GetCmbThkDef(0);
  var ImpSplitCam2 = ImpSplitCmbThkDetails.GetCmbThkDef(1);
  var ImpSplitCam3 = ImpSplitCmbThkDetails.GetCmbThkDef(2);
  var ImpSplitCam4 = ImpSplitCmbThkDetails.GetCmbThkDef(3);
  var ImpSplitCam5 = ImpSplitCmbThkDetails.GetCmbThkDef(4);
  ImpSplitCam1.Defined = 1;
  ImpSplitCam2.Defined = 1;
  ImpSplitCam3.Defined = 1;
  ImpSplitCam4.Defined = 1;
  ImpSplitCam5.Defined = 1;

  var ImpSplitAngleDef2 = ImpSplitCam2.GetCamberline();
  ImpSplitAngleDef2.SplitterDefinedType = 1; // interpolated
  var ImpSplitThickDef2 = ImpSplitCam2.GetThickness();
  ImpSplitThickDef2.SplitterDefinedType = 1; // interpolated 

  var ImpSplitAngleDef3 = ImpSplitCam3.GetCamberline();
  ImpSplitAngleDef3.SplitterDefinedType = 1; // interpolated
  var ImpSplitThickDef3 = ImpSplitCam3.GetThickness();
  ImpSplitThickDef3.SplitterDefinedType = 1; // interpolated 

  var ImpSplitAngleDef4 = ImpSplitCam4.GetCamberline();
  ImpSplitAngleDef4.SplitterDefinedType = 1; // interpolated
  var ImpSplitThickDef4 = ImpSplitCam4.GetThickness();
  ImpSplitThickDef4.SplitterDefinedType = 1; // interpolated 

  agb.Regen(); // update the model
";
			}

			// Adds a throat-area feature on the main blade and opens the export feature Vista1.
			// The next piece fills its selection, and the regeneration comes only after that.
			bgdstr += @"
  //Create Throat Area Feature
  host = BMScript.CreateThroatArea();
  var Area1 = host.GetListviewObject();
  Area1.PutBladeSelection(ImpBlade);
  Area1.CalMethod = 2; //Minimum Area
  Area1.SurfConstMethod = 1; //No Constraint
  Area1.SearchRegion = 1; //Leading edge to Mid-Passage
  agb.Regen(); // update the model

  //Create VistaTFExport Feature
  host = BMScript.CreateVistGeo();
  var Vista1 = host.GetListviewObject();
";
			// Exactly one blade goes into the export: the splitter feature when splitters are
			// written, otherwise the main blade.
			if (this.NSplit == this.NMain)
			{
				bgdstr += @"
  Vista1.AddBladeToSelection(ImpSplit);
";
			}
			else
			{
				bgdstr += @"
  Vista1.AddBladeToSelection(ImpBlade);
";
			}

			bgdstr += @"
  agb.Regen(); // update the model
";

			// Closes the else block opened after the BladeEditor check, so every mainline
			// statement runs only when the add-in is present. Any new piece must be appended
			// before this one.
			bgdstr += @"
}
//End DM JScript
";

			// The script is written in one call only after it is fully built, so an exception
			// while building the text leaves the newly created file empty rather than
			// half-written.
			m_streamWriter.Write(bgdstr);
			// Flush moves the writer's buffered characters into fs. Closing fs alone would not,
			// and the tail of the script would be lost.
			m_streamWriter.Flush();
			// Closing fs releases the file handle after the flush above.
			fs.Close();
		}
	}
}
