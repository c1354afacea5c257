/*
 * Writes a JScript file that rebuilds this blade design in the add-in the script calls
 * "BladeEditor". The file holds a fixed meridional sketch template with named dimensions and
 * constraints, then a mainline that overwrites selected dimensions, blade-angle control points and
 * thickness control points with values from this object. WriteJScriptParametric builds the script
 * from verbatim-string fragments, writing and flushing each one through a StreamWriter over a
 * FileStream, so the file is simply the fragments in write order. Several tests of whether NSplit
 * equals NMain add, when true, a second leading-edge sketch, two extra dimensions with their
 * constraints and values, and a splitter feature, and they switch the export selection to the
 * splitter. The fragments form valid JScript only together, because braces opened in one fragment
 * are closed in a later one.
 */
using System;
using System.IO;
using System.Globalization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

using Melmedex.TurboSystem.CCDInterface;

namespace Melmedex.TurboSystem.TSBase.Data
{
	public partial class VistaCCDBladeDesign : VistaToolsDataObject, IVistaCCDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
	{
		#region The export to BladeEditor Function
		/// <summary>
		/// Creates or overwrites filename with the complete script, writing the fragments strictly
		/// in the order below. Several fragments leave a JScript block open for a later one to
		/// close: planeSketchesOnly spans the sketch, dimension and constraint fragments, and the
		/// mainline's else block spans everything after the add-in check. Inserting or reordering a
		/// fragment therefore has to keep those braces balanced. If an exception is thrown partway
		/// through, the file keeps only the fragments flushed before it.
		/// </summary>
		private void WriteJScriptParametric(IFullContext context, string filename)
		{
			// FileMode.Create creates the file or truncates an existing one to zero length, so
			// each export replaces the previous script rather than appending to it.
			// FileAccess.Write opens the file write-only.
			FileStream jsEditor = new FileStream(filename, FileMode.Create, FileAccess.Write);
			// The writer uses StreamWriter's default UTF-8 encoding without a byte-order mark.
			// Text reaches the file through the Flush call after each write. The writer itself is
			// never disposed, so the Flush before the stream is closed is what gets the last
			// fragment out.
			StreamWriter jsWriter = new StreamWriter(jsEditor);
			// Every number goes through this en-US provider, so the decimal separator is always a
			// period, as JScript number literals require. Under a culture such as de-DE, 57.5
			// would be formatted as "57,5". Inside an argument list like SetControlPoint(0, 0, 0,
			// 57,5, ...) that would be read as two separate arguments.
			IFormatProvider format = new CultureInfo("en-US");

			// Writing starts at offset zero. Because FileMode.Create has already emptied the file,
			// the script is written into an empty file from its start.
			jsWriter.BaseStream.Seek(0, SeekOrigin.Begin);

			//  Generate a bladeGenerator sketches

			string outline = @"
var MachineType = 1; //0 Pump; 1 Compressor; 2 Axial Compressor; 3 Fan; 4 Radial Turbine; 5 Axial Turbine; 6 Hydraulic Turbine; 7 Other; 8 Undefined

function planeSketchesOnly (p)
{
//Plane
p.Plane  = agb.GetActivePlane();
p.Origin = p.Plane.GetOrigin();
p.XAxis  = p.Plane.GetXAxis();
p.YAxis  = p.Plane.GetYAxis();


//Sketch
p.SkHub = p.Plane.NewSketch();
p.SkHub.Name = ""HubContour"";

//Edges
with (p.SkHub)
{
  p.Pt21 = ConstructionPoint(-10.54684215, 17.97278673);
  p.Pt22 = ConstructionPoint(-3.65761380, 30.40128683);
  p.Pt23 = ConstructionPoint(-0.17320952, 49.98123693);
  p.Sp9 = SplineBegin();
  with(p.Sp9)
  {
    SplineFlexibility = agc.Yes;
    SplineXY(-15.00000000, 15.00000000);
    SplineXY(-3.89286301, 34.15452477);
    SplineXY(0.00000000, 60.00000000);
    SplineFitPtEnd();
  }
  with(p.Sp9)
  {
    p.Sp9_Control26 = CreateSplineCtrlPoint(0, -10.54684215, 17.97278673);
    p.Sp9_Control27 = CreateSplineCtrlPoint(1, -3.65761380, 30.40128683);
    p.Sp9_Control28 = CreateSplineCtrlPoint(2, -0.17320952, 49.98123693);
  }
  p.Sp10 = SplineBegin();
  with(p.Sp10)
  {
    SplineFlexibility = agc.Yes;
    SplineXY(-57.00000000, 5.02500000);
    SplineXY(-36.78894775, 7.30493538);
    SplineXY(-15.00000000, 15.00000000);
    SplineFitPtEnd();
  }
  with(p.Sp10)
  {
    p.Sp10_Control31 = CreateSplineCtrlPoint(0, -47.81832586, 5.41927308);
    p.Sp10_Control32 = CreateSplineCtrlPoint(1, -36.00000000, 7.69779319);
    p.Sp10_Control33 = CreateSplineCtrlPoint(2, -24.18167415, 8.87060598);
  }
  p.Ln11 = Line(0.00000000, 60.00000000, 0.00000000, 70.00000000);
}


//Sketch
p.SkShroud = p.Plane.NewSketch();
p.SkShroud.Name = ""ShroudContour"";

//Edges
with (p.SkShroud)
{
  p.Sp12 = SplineBegin();
  with(p.Sp12)
  {
    SplineFlexibility = agc.Yes;
    SplineXY(-25.00000000, 28.27019611);
    SplineXY(-10.70040726, 38.90939616);
    SplineXY(-5.06816003, 60.00000000);
    SplineFitPtEnd();
  }
  with(p.Sp12)
  {
    p.Sp12_Control38 = CreateSplineCtrlPoint(0, -19.38193363, 28.51677564);
    p.Sp12_Control39 = CreateSplineCtrlPoint(1, -10.44401650, 35.57598358);
    p.Sp12_Control40 = CreateSplineCtrlPoint(2, -5.74210792, 50.56642044);
  }
  p.Sp13 = SplineBegin();
  with(p.Sp13)
  {
    SplineFlexibility = agc.Yes;
    SplineXY(-57.00000000, 30.65250000);
    SplineXY(-41.47509670, 29.46071893);
    SplineXY(-25.00000000, 28.27019611);
    SplineFitPtEnd();
  }
  with(p.Sp13)
  {
    p.Sp13_Control43 = CreateSplineCtrlPoint(0, -50.00443875, 30.42340403);
    p.Sp13_Control44 = CreateSplineCtrlPoint(1, -41.00000000, 29.46134805);
    p.Sp13_Control45 = CreateSplineCtrlPoint(2, -31.99556125, 28.27019611);
  }
  p.Sp14 = SplineBegin();
  with(p.Sp14)
  {
    SplineFlexibility = agc.Yes;
    SplineXY(-5.06816003, 60.00000000);
    SplineXY(-4.34983250, 63.76881286);
    SplineXY(-3.59818342, 70.00000000);
    SplineFitPtEnd();
  }
  with(p.Sp14)
  {
    p.Sp14_Control48 = CreateSplineCtrlPoint(0, -4.74680655, 61.84792531);
    p.Sp14_Control49 = CreateSplineCtrlPoint(1, -4.33317172, 63.47296355);
    p.Sp14_Control50 = CreateSplineCtrlPoint(2, -3.65628589, 68.15207469);
  }
}


//Sketch
p.SkInlet = p.Plane.NewSketch();
p.SkInlet.Name = ""InletContour"";

//Edges
with (p.SkInlet)
{
  p.Ln15 = Line(-57.00000000, 5.02500000, -57.00000000, 30.65250000);
}


//Sketch
p.SkOutlet = p.Plane.NewSketch();
p.SkOutlet.Name = ""OutletContour"";

//Edges
with (p.SkOutlet)
{
  p.Ln16 = Line(-3.59818342, 70.00000000, 0.00000000, 70.00000000);
}


//Sketch
p.SkLE = p.Plane.NewSketch();
p.SkLE.Name = ""LEContour"";

//Edges
with (p.SkLE)
{
  p.Ln17 = Line(-15.00000000, 15.00000000, -25.00000000, 28.27019611);
}


//Sketch
p.SkTE = p.Plane.NewSketch();
p.SkTE.Name = ""TEContour"";

//Edges
with (p.SkTE)
{
  p.Ln18 = Line(0.00000000, 60.00000000, -5.06816003, 60.00000000);
}";
			// The first fragment declares the global MachineType, which is later assigned to the
			// flow path's DeviceType. It then opens the function planeSketchesOnly, which takes
			// the active plane, its origin and its axes and builds six named sketches on that
			// plane. The hub contour has two three-point splines, a straight line and three
			// construction points at Sp9's control positions. The shroud contour has three
			// splines, and the inlet, outlet, LE and TE contours are one line each. The function
			// body stays open for later fragments.
			jsWriter.WriteLine(outline);
			// Flushing after each fragment pushes the StreamWriter buffer into the FileStream. If
			// building a later fragment's string throws, the earlier fragments are still in the
			// file.
			jsWriter.Flush();

			// Generate JScript for dimensions and constraints
			outline = @"
//Sketch
p.SkHubC1 = p.Plane.NewSketch();
p.SkHubC1.Name = ""HubControl1"";
p.SkHubC1.Visibility = -1

//Edges
with (p.SkHubC1)
{
  p.Ln19 = Line(-57.00000000, 5.02500000, -15.00000000, 5.02500000);
  p.Ln20 = Line(-15.00000000, 5.02500000, -15.00000000, 15.00000000);
  p.Ln21 = Line(-47.81832586, 5.41927308, -47.81832586, 5.02500000);
  p.Ln22 = Line(-36.00000000, 7.69779319, -36.00000000, 5.02500000);
  p.Ln23 = Line(-24.18167415, 8.87060598, -24.18167415, 5.02500000);
  p.Ln24 = Line(-47.81832586, 5.41927308, -15.00000000, 5.41927308);
  p.Ln25 = Line(-24.18167415, 8.87060598, -15.00000000, 8.87060598);
  p.Ln26 = Line(-57.00000000, 5.02500000, -36.00000000, -31.34806696);
  p.Ln27 = Line(-36.00000000, -31.34806696, -15.00000000, 5.02500000);
  p.Ln28 = Line(-36.00000000, -31.34806696, -47.81832586, 5.02500000);
  p.Ln29 = Line(-36.00000000, -31.34806696, -36.00000000, 5.02500000);
  p.Ln30 = Line(-36.00000000, -31.34806696, -24.18167415, 5.02500000);
  p.Ln31 = Line(-15.00000000, 5.02500000, -6.36139660, 10.01250000);
  p.Ln32 = Line(-15.00000000, 15.00000000, -6.36139660, 10.01250000);
  p.Ln33 = Line(-15.00000000, 8.87060598, -6.36139660, 10.01250000);
  p.Ln34 = Line(-15.00000000, 7.69779319, -6.36139660, 10.01250000);
  p.Ln35 = Line(-15.00000000, 5.41927308, -6.36139660, 10.01250000);
  p.Ln36 = Line(-36.00000000, 7.69779319, -15.00000000, 7.69779319);
  p.Ln37 = Line(-24.18167415, 8.87060598, -15.00000000, 15.00000000);
  p.Ln38 = Line(-15.00000000, 15.00000000, -10.54684215, 17.97278673);
}

//Sketch
p.SkHubC2 = p.Plane.NewSketch();
p.SkHubC2.Name = ""HubControl2"";
p.SkHubC2.Visibility = -1

//Edges
with (p.SkHubC2)
{
  p.Ln39 = Line(-15.00000000, 15.00000000, 0.00000000, 15.00000000);
  p.Ln40 = Line(0.00000000, 60.00000000, 0.00000000, 15.00000000);
  p.Ln41 = Line(-10.54684215, 15.00000000, -10.54684215, 17.97278673);
  p.Ln42 = Line(-3.65761380, 15.00000000, -3.65761380, 30.40128683);
  p.Ln43 = Line(-0.17320952, 15.00000000, -0.17320952, 49.98123693);
  p.Ln44 = Line(-10.54684215, 17.97278673, 0.00000000, 17.97278673);
  p.Ln45 = Line(-3.65761380, 30.40128683, 0.00000000, 30.40128683);
  p.Ln46 = Line(-0.17320952, 49.98123693, -0.00000000, 49.98123693);
  p.Ln47 = Line(0.00000000, 60.00000000, 38.97114317, 37.50000000);
  p.Ln48 = Line(38.97114317, 37.50000000, 0.00000000, 15.00000000);
  p.Ln49 = Line(0.00000000, 30.40128683, 38.97114317, 37.50000000);
  p.Ln50 = Line(-0.00000000, 49.98123693, 38.97114317, 37.50000000);
  p.Ln51 = Line(0.00000000, 17.97278673, 38.97114317, 37.50000000);
  p.Ln52 = Line(-15.00000000, 15.00000000, -7.50000000, 2.00961894);
  p.Ln53 = Line(-7.50000000, 2.00961894, 0.00000000, 15.00000000);
  p.Ln54 = Line(-10.54684215, 15.00000000, -7.50000000, 2.00961894);
  p.Ln55 = Line(-3.65761380, 15.00000000, -7.50000000, 2.00961894);
  p.Ln56 = Line(-0.17320952, 15.00000000, -7.50000000, 2.00961894);
}

//Sketch
p.SkShroudC1 = p.Plane.NewSketch();
p.SkShroudC1.Name = ""ShroudControl1"";
p.SkShroudC1.Visibility = -1

//Edges
with (p.SkShroudC1)
{
  p.Ln57 = Line(-57.00000000, 30.65250000, -25.00000000, 30.65250000);
  p.Ln58 = Line(-25.00000000, 28.27019611, -25.00000000, 30.65250000);
  p.Ln59 = Line(-50.00443875, 30.42340403, -50.00443875, 30.65250000);
  p.Ln60 = Line(-41.00000000, 29.46134805, -41.00000000, 30.65250000);
  p.Ln61 = Line(-31.99556125, 28.27019611, -31.99556125, 30.65250000);
  p.Ln62 = Line(-31.99556125, 28.27019611, -25.00000000, 28.27019611);
  p.Ln63 = Line(-25.00000000, 29.46134805, -41.00000000, 29.46134805);
  p.Ln64 = Line(-25.00000000, 30.42340403, -50.00443875, 30.42340403);
  p.Ln65 = Line(-25.00000000, 28.27019611, -22.93686431, 29.46134806);
  p.Ln66 = Line(-25.00000000, 30.65250000, -22.93686431, 29.46134806);
  p.Ln67 = Line(-22.93686431, 29.46134806, -25.00000000, 30.42340403);
  p.Ln68 = Line(-25.00000000, 29.46134805, -22.93686431, 29.46134806);
  p.Ln69 = Line(-25.00000000, 28.27019611, -22.93686431, 29.46134806);
  p.Ln70 = Line(-57.00000000, 30.65250000, -41.00000000, 58.36531292);
  p.Ln71 = Line(-41.00000000, 58.36531292, -25.00000000, 30.65250000);
  p.Ln72 = Line(-31.99556125, 30.65250000, -41.00000000, 58.36531292);
  p.Ln73 = Line(-41.00000000, 30.65250000, -41.00000000, 58.36531292);
  p.Ln74 = Line(-50.00443875, 30.65250000, -41.00000000, 58.36531292);
}

//Sketch
p.SkShroudC2 = p.Plane.NewSketch();
p.SkShroudC2.Name = ""ShroudControl2"";
p.SkShroudC2.Visibility = -1

//Edges
with (p.SkShroudC2)
{
  p.Ln75 = Line(-25.00000000, 28.27019611, -5.06816003, 28.27019611);
  p.Ln76 = Line(-5.06816003, 60.00000000, -5.06816003, 28.27019611);
  p.Ln77 = Line(-19.38193363, 28.51677564, -19.38193363, 28.27019611);
  p.Ln78 = Line(-19.38193363, 28.51677564, -5.06816003, 28.51677564);
  p.Ln79 = Line(-10.44401650, 35.57598358, -10.44401650, 28.27019611);
  p.Ln80 = Line(-10.44401650, 35.57598358, -5.06816003, 35.57598358);
  p.Ln81 = Line(-5.74210792, 50.56642044, -5.06816003, 50.56642044);
  p.Ln82 = Line(-5.74210792, 50.56642044, -5.74210792, 28.27019611);
  p.Ln83 = Line(-25.00000000, 28.27019611, -15.03408002, 11.00871635);
  p.Ln84 = Line(-15.03408002, 11.00871635, -5.06816003, 28.27019611);
  p.Ln85 = Line(-15.03408002, 11.00871635, -19.38193363, 28.27019611);
  p.Ln86 = Line(-15.03408002, 11.00871635, -10.44401650, 28.27019611);
  p.Ln87 = Line(-15.03408002, 11.00871635, -5.74210792, 28.27019611);
  p.Ln88 = Line(-5.06816003, 28.27019611, 22.41065620, 44.13509806);
  p.Ln89 = Line(-5.06816003, 60.00000000, 22.41065620, 44.13509806);
  p.Ln90 = Line(-5.06816003, 28.51677564, 22.41065620, 44.13509806);
  p.Ln91 = Line(-5.06816003, 35.57598358, 22.41065620, 44.13509806);
  p.Ln92 = Line(-5.06816003, 50.56642044, 22.41065620, 44.13509806);
}

//Sketch
p.SkShroudC3 = p.Plane.NewSketch();
p.SkShroudC3.Name = ""ShroudControl3"";
p.SkShroudC3.Visibility = -1

//Edges
with (p.SkShroudC3)
{
  p.Ln93 = Line(-5.06816003, 60.00000000, -3.59818342, 60.00000000);
  p.Ln94 = Line(-3.59818342, 60.00000000, -3.59818342, 70.00000000);
  p.Ln95 = Line(-4.33317172, 63.47296355, -3.59818342, 63.47296355);
  p.Ln96 = Line(-4.74680655, 61.84792531, -3.59818342, 61.84792531);
  p.Ln97 = Line(-4.74680655, 61.84792531, -4.74680655, 60.00000000);
  p.Ln98 = Line(-4.33317172, 63.47296355, -4.33317172, 60.00000000);
  p.Ln99 = Line(-3.65628589, 68.15207469, -3.65628589, 60.00000000);
  p.Ln100 = Line(-4.33317173, 58.72696291, -3.59818342, 60.00000000);
  p.Ln101 = Line(-4.74680655, 60.00000000, -4.33317173, 58.72696291);
  p.Ln102 = Line(-5.06816003, 60.00000000, -4.33317173, 58.72696291);
  p.Ln103 = Line(-4.33317172, 60.00000000, -4.33317173, 58.72696291);
  p.Ln104 = Line(-3.65628589, 60.00000000, -4.33317173, 58.72696291);
  p.Ln105 = Line(-3.59818342, 60.00000000, 5.06207062, 65.00000000);
  p.Ln106 = Line(-3.59818342, 70.00000000, 5.06207062, 65.00000000);
  p.Ln107 = Line(-3.59818342, 68.15207469, 5.06207062, 65.00000000);
  p.Ln108 = Line(-3.59818342, 63.47296355, 5.06207062, 65.00000000);
  p.Ln109 = Line(-3.59818342, 61.84792531, 5.06207062, 65.00000000);
  p.Ln110 = Line(-3.65628589, 68.15207469, -3.59818342, 68.15207469);
}
";
			// The control sketches are written with Visibility -1 and hold only construction
			// lines. Horizontal and vertical lines tie each spline control point to a base line,
			// and further lines fan out from an apex to the feet of those control points. Each
			// apex forms a triangle with a base edge. For example, (0, 60), (38.97114317, 37.5)
			// and (0, 15) have all three sides equal to 45, and the equal-length constraints
			// written later keep that triangle equilateral as the base changes.
			jsWriter.WriteLine(outline);
			// This flush ends the sketch part of planeSketchesOnly. The dimension fragment that
			// follows refers to entities such as p.Ln15, p.Sp9 and p.Ln17, which are already
			// defined at this point in the script.
			jsWriter.Flush();

			// Add the splitter leading edge sketch if NSplitter equals NMain
			if (NSplit == NMain)
			{
				// The splitter leading edge is a single line, Ln114, in its own sketch named
				// LEContour2. Its ends are later made coincident with the hub spline Sp9 and the
				// shroud spline Sp12. It must be written before any fragment that names p.Ln114,
				// which is why this is the first of the matching tests. Every one of those tests
				// uses the identical condition NSplit == NMain.
				outline = @"
//Sketch
p.SkLE2 = p.Plane.NewSketch();
p.SkLE2.Name = ""LEContour2"";

//Edges
    with (p.SkLE2)
    {
      p.Ln114 = Line(-2.92149069, 37.62720151, -9.99178160, 40.21452916);
    }
";
				// This text is still inside planeSketchesOnly, between the last control sketch and
				// the dimensions block, so the line exists by the time plane-level dimensions and
				// constraints refer to it.
				jsWriter.WriteLine(outline);
				// Flushed on its own so that the conditional sketch lands in the file before the
				// dimensions fragment written next.
				jsWriter.Flush();
			}
			// Generate JScript for dimensions and constraints
			outline = @"
//Dimensions and/or constraints
with (p.Plane)
{
  //Dimensions
  var dim;
  p.dimHX1 = HorizontalDim(p.Origin, 0.00000000, 0.00000000,
    p.Ln15.Base, -57.00000000, 5.02500000,
    -31.81334464, -9.48249649);
  if(p.dimHX1) p.dimHX1.Name = ""HX1"";
  p.dimHX2 = HorizontalDim(p.Origin, 0.00000000, 0.00000000,
    p.Sp9.Base, -15.00000000, 15.00000000,
    -10.27263061, 1.02890084);
  if(p.dimHX2) p.dimHX2.Name = ""HX2"";
  p.dimSX1 = HorizontalDim(p.Ln15.End, -57.00000000, 30.65250000,
    p.Origin, 0.00000000, 0.00000000,
    -31.30637560, -7.58046075);
  if(p.dimSX1) p.dimSX1.Name = ""SX1"";
  p.dimSX2 = HorizontalDim(p.Origin, 0.00000000, 0.00000000,
    p.Ln17.End, -25.00000000, 28.27019611,
    -16.63120917, -1.82504353);
  if(p.dimSX2) p.dimSX2.Name = ""SX2"";
  p.dimSX3 = HorizontalDim(p.Ln18.End, -5.06816003, 60.00000000,
    p.Origin, 0.00000000, 0.00000000,
    -9.97696776, 62.03024886);
  if(p.dimSX3) p.dimSX3.Name = ""SX3"";
  p.dimSX4 = HorizontalDim(p.Origin, 0.00000000, 0.00000000,
    p.Ln16.Base, -3.59818342, 70.00000000,
    -10.20043934, 71.16929083);
  if(p.dimSX4) p.dimSX4.Name = ""SX4"";
";

			// This fragment opens the with (p.Plane) block that holds every dimension and
			// constraint, and leaves it open. The optional splitter dimensions, the remaining
			// dimensions and all constraints are written into it before it is closed. Only
			// dimensions stored on p can be changed later by the mainline; here those are dimHX1,
			// dimHX2 and dimSX1 to dimSX4. Each is a horizontal distance from the plane origin to
			// a contour end point, such as 57 for the hub inlet point at x = -57.
			jsWriter.WriteLine(outline);
			// Flushes the first group of horizontal dimensions before the optional splitter
			// dimensions are appended inside the same open block.
			jsWriter.Flush();

			// Need to increase dimensions and constraints if NSplitter equals NMain
			if (NSplit == NMain)
			{
				// HX2A measures the horizontal distance from the origin to Ln114's base, which is
				// tied to the hub spline. SX2A measures the distance to its end, which is tied to
				// the shroud spline. The splitter leading edge is therefore positioned by two x
				// values, just as HX2 and SX2 position the main leading edge.
				outline = @"
  p.dimHX2A = HorizontalDim(p.Origin, 0.00000000, 0.00000000,
    p.Ln114.Base, -2.92149069, 37.62720151,
    -9.38540830, 7.82475537);
  if(p.dimHX2A) p.dimHX2A.Name = ""HX2A"";
  p.dimSX2A = HorizontalDim(p.Origin, 0.00000000, 0.00000000,
    p.Ln114.End, -9.99178160, 40.21452916,
    -5.47593828, 3.50569587);
  if(p.dimSX2A) p.dimSX2A.Name = ""SX2A"";
";
				// This text must land inside the still-open with (p.Plane) block and after the
				// sketch fragment that created p.Ln114, since both dimensions reference that line.
				jsWriter.WriteLine(outline);
				// Flushes the splitter dimensions so they precede the vertical and angle
				// dimensions in the file.
				jsWriter.Flush();

			}
			// This fragment adds the vertical distances from the origin (HY1 to HY4, SY1 and SY2),
			// which are stored on p so the mainline can set them. It also adds angle dimensions,
			// which are kept only in the local dim and named. Each angle lies between a side of an
			// apex triangle and a line from the apex to a control-point foot on the base. It
			// therefore fixes that point as a fraction of the base. When the end-point dimensions
			// change the base length, the triangle scales and the control points move
			// proportionally instead of staying at absolute coordinates.
			outline = @"
  p.dimSY1 = VerticalDim(p.Ln15.End, -57.00000000, 30.65250000,
    p.Origin, 0.00000000, 0.00000000,
    -62.97142183, 17.17501541);
  if(p.dimSY1) p.dimSY1.Name = ""SY1"";
  p.dimHY2 = VerticalDim(p.Origin, 0.00000000, 0.00000000,
    p.Sp9.Base, -15.00000000, 15.00000000,
    -20.55159329, 7.12598339);
  if(p.dimHY2) p.dimHY2.Name = ""HY2"";
  p.dimSY2 = VerticalDim(p.Origin, 0.00000000, 0.00000000,
    p.Ln17.End, -25.00000000, 28.27019611,
    -34.39486880, 16.21185268);
  if(p.dimSY2) p.dimSY2.Name = ""SY2"";
  p.dimHY1 = VerticalDim(p.Origin, 0.00000000, 0.00000000,
    p.Ln15.Base, -57.00000000, 5.02500000,
    -59.63070845, 2.41281074);
  if(p.dimHY1) p.dimHY1.Name = ""HY1"";
  p.dimHY3 = VerticalDim(p.Origin, 0.00000000, 0.00000000,
    p.Sp9.End, 0.00000000, 60.00000000,
    3.77812079, 39.42443424);
  if(p.dimHY3) p.dimHY3.Name = ""HY3"";
  p.dimHY4 = VerticalDim(p.Origin, 0.00000000, 0.00000000,
    p.Ln16.End, 0.00000000, 70.00000000,
    8.90417643, 35.42685211);
  if(p.dimHY4) p.dimHY4.Name = ""HY4"";
  dim = AngleDim(p.Ln49, 0.00000000, 30.40128683,
    p.Ln48, 0.00000000, 15.00000000,
    38.55687770, 23.15037724);
  if(dim) dim.Name = ""HYA2"";
  dim = AngleDim(p.Ln50, -0.00000000, 49.98123693,
    p.Ln48, 0.00000000, 15.00000000,
    39.03879415, 30.74056180);
  if(dim) dim.Name = ""HYA3"";
  dim = AngleDim(p.Ln55, -3.65761380, 15.00000000,
    p.Ln52, -15.00000000, 15.00000000,
    -19.26612019, 3.50569587);
  if(dim) dim.Name = ""HXA2"";
  dim = AngleDim(p.Ln56, -0.17320952, 15.00000000,
    p.Ln52, -15.00000000, 15.00000000,
    -27.11852120, 6.18386346);
  if(dim) dim.Name = ""HXA3"";
  dim = AngleDim(p.Ln53, 0.00000000, 15.00000000,
    p.Ln54, -10.54684215, 15.00000000,
    -1.44130811, 4.15199758);
  if(dim) dim.Name = ""HXA1"";
  dim = AngleDim(p.Ln47, 0.00000000, 60.00000000,
    p.Ln51, 0.00000000, 17.97278673,
    31.21598457, 47.14178405);
  if(dim) dim.Name = ""HYA1"";
  dim = AngleDim(p.Ln84, -5.06816003, 28.27019611,
    p.Ln85, -19.38193363, 28.27019611,
    -27.92817131, 16.84456169);
  if(dim) dim.Name = ""SXA1"";
  dim = AngleDim(p.Ln86, -10.44401650, 28.27019611,
    p.Ln83, -25.00000000, 28.27019611,
    -29.96486384, 24.16156808);
  if(dim) dim.Name = ""SXA2"";
  dim = AngleDim(p.Ln87, -5.74210792, 28.27019611,
    p.Ln83, -25.00000000, 28.27019611,
    -29.88943079, 27.63148863);
  if(dim) dim.Name = ""SXA3"";
  dim = AngleDim(p.Ln89, -5.06816003, 60.00000000,
    p.Ln90, -5.06816003, 28.51677564,
    19.70000673, 39.69010074);
  if(dim) dim.Name = ""SYA1"";
  dim = AngleDim(p.Ln92, -5.06816003, 50.56642044,
    p.Ln88, -5.06816003, 28.27019611,
    19.09654228, 34.18348768);
  if(dim) dim.Name = ""SYA3"";
  dim = AngleDim(p.Ln91, -5.06816003, 35.57598358,
    p.Ln88, -5.06816003, 28.27019611,
    12.60929938, 33.20285796);
  if(dim) dim.Name = ""SYA2"";
  dim = AngleDim(p.Ln28, -47.81832586, 5.02500000,
    p.Ln26, -57.00000000, 5.02500000,
    -46.56903131, -22.99437610);
  if(dim) dim.Name = ""H1XA1"";
  dim = AngleDim(p.Ln29, -36.00000000, 5.02500000,
    p.Ln26, -57.00000000, 5.02500000,
    -44.66501170, -27.39205120);
  if(dim) dim.Name = ""H1XA2"";
  dim = AngleDim(p.Ln30, -24.18167415, 5.02500000,
    p.Ln26, -57.00000000, 5.02500000,
    -41.82034628, -28.50578653);
  if(dim) dim.Name = ""H1XA3"";
  dim = AngleDim(p.Ln70, -57.00000000, 30.65250000,
    p.Ln74, -50.00443875, 30.65250000,
    -45.78224052, 59.60343581);
  if(dim) dim.Name = ""S1XA1"";
  dim = AngleDim(p.Ln70, -57.00000000, 30.65250000,
    p.Ln73, -41.00000000, 30.65250000,
    -47.36910051, 54.47587486);
  if(dim) dim.Name = ""S1XA2"";
  dim = AngleDim(p.Ln72, -31.99556125, 30.65250000,
    p.Ln71, -25.00000000, 30.65250000,
    -32.41027160, 53.19325837);
  if(dim) dim.Name = ""S1XA3"";
  dim = AngleDim(p.Ln68, -25.00000000, 29.46134805,
    p.Ln65, -25.00000000, 28.27019611,
    -23.18381052, 28.80287128);
  if(dim) dim.Name = ""S1YA2"";
  dim = AngleDim(p.Ln66, -25.00000000, 30.65250000,
    p.Ln69, -25.00000000, 28.27019611,
    -23.16425075, 30.49216571);
  if(dim) dim.Name = ""S1YA1"";
  dim = AngleDim(p.Ln67, -25.00000000, 30.42340403,
    p.Ln65, -25.00000000, 28.27019611,
    -23.82642767, 28.42173596);
  if(dim) dim.Name = ""S1YA3"";
  dim = AngleDim(p.Ln109, -3.59818342, 61.84792531,
    p.Ln105, -3.59818342, 60.00000000,
    4.11113572, 63.47093100);
  if(dim) dim.Name = ""A63"";
  dim = AngleDim(p.Ln108, -3.59818342, 63.47296355,
    p.Ln105, -3.59818342, 60.00000000,
    3.17687259, 63.20431122);
  if(dim) dim.Name = ""A64"";
  dim = AngleDim(p.Ln106, -3.59818342, 70.00000000,
    p.Ln107, -3.59818342, 68.15207469,
    3.67122719, 66.47777957);
  if(dim) dim.Name = ""A65"";
  dim = AngleDim(p.Ln100, -3.59818342, 60.00000000,
    p.Ln101, -4.74680655, 60.00000000,
    -5.56967479, 59.31298683);
  if(dim) dim.Name = ""A66"";
  dim = AngleDim(p.Ln103, -4.33317172, 60.00000000,
    p.Ln102, -5.06816003, 60.00000000,
    -5.15574775, 58.84661340);
  if(dim) dim.Name = ""A67"";
  dim = AngleDim(p.Ln104, -3.65628589, 60.00000000,
    p.Ln102, -5.06816003, 60.00000000,
    -6.14622724, 59.27364182);
  if(dim) dim.Name = ""A68"";
  dim = AngleDim(p.Ln33, -15.00000000, 8.87060598,
    p.Ln31, -15.00000000, 5.02500000,
    -7.29772229, 6.04521801);
  if(dim)
  {
    dim.DimRefFlag = agc.Yes;
    dim.Name = ""H1YA3"";
  }
  dim = AngleDim(p.Ln34, -15.00000000, 7.69779319,
    p.Ln31, -15.00000000, 5.02500000,
    -7.55749888, 7.82475537);
  if(dim) dim.Name = ""H1YA2"";
  dim = AngleDim(p.Ln32, -15.00000000, 15.00000000,
    p.Ln35, -15.00000000, 5.41927308,
    -7.86352030, 7.06156069);
  if(dim) dim.Name = ""H1YA1"";

  //Constraints
  HorizontalCon(p.Ln18);
  HorizontalCon(p.Ln39);
  HorizontalCon(p.Ln44);
  HorizontalCon(p.Ln45);
  HorizontalCon(p.Ln46);
  HorizontalCon(p.Ln75);
  HorizontalCon(p.Ln78);
  HorizontalCon(p.Ln80);
  HorizontalCon(p.Ln81);
  HorizontalCon(p.Ln19);
  HorizontalCon(p.Ln24);
  HorizontalCon(p.Ln25);
  HorizontalCon(p.Ln36);
  HorizontalCon(p.Ln57);
  HorizontalCon(p.Ln62);
  HorizontalCon(p.Ln63);
  HorizontalCon(p.Ln64);
  HorizontalCon(p.Ln16);
  HorizontalCon(p.Ln95);
  HorizontalCon(p.Ln96);
  HorizontalCon(p.Ln93);
  HorizontalCon(p.Ln110);
  VerticalCon(p.Ln41);
  VerticalCon(p.Ln42);
  VerticalCon(p.Ln43);
  VerticalCon(p.Ln40);
  VerticalCon(p.Ln76);
  VerticalCon(p.Ln77);
  VerticalCon(p.Ln79);
  VerticalCon(p.Ln82);
  VerticalCon(p.Ln23);
  VerticalCon(p.Ln58);
  VerticalCon(p.Ln60);
  VerticalCon(p.Ln61);
  VerticalCon(p.Ln59);
  VerticalCon(p.Ln94);
  VerticalCon(p.Ln97);
  VerticalCon(p.Ln98);
  VerticalCon(p.Ln99);
  VerticalCon(p.Ln22);
  VerticalCon(p.Ln21);
  VerticalCon(p.Ln20);
  CoincidentCon(p.Sp9.Base, -15.00000000, 15.00000000,
                p.Ln17.Base, -15.00000000, 15.00000000);
  CoincidentCon(p.Ln18.Base, 0.00000000, 60.00000000,
                p.YAxis, 0.00000000, 48.52502541);
  CoincidentCon(p.Sp9_Control26, -10.54684215, 17.97278673,
                p.Pt21, -10.54684215, 17.97278673);
  CoincidentCon(p.Sp9_Control27, -3.65761380, 30.40128683,
                p.Pt22, -3.65761380, 30.40128683);
  CoincidentCon(p.Sp9_Control28, -0.17320952, 49.98123693,
                p.Pt23, -0.17320952, 49.98123693);
  CoincidentCon(p.Sp9.End, 0.00000000, 60.00000000,
                p.Ln18.Base, 0.00000000, 60.00000000);
  CoincidentCon(p.Ln39.Base, -15.00000000, 15.00000000,
                p.Ln17.Base, -15.00000000, 15.00000000);
  CoincidentCon(p.Ln40.Base, 0.00000000, 60.00000000,
                p.Ln18.Base, 0.00000000, 60.00000000);
  CoincidentCon(p.Ln40.End, 0.00000000, 15.00000000,
                p.Ln39.End, 0.00000000, 15.00000000);
  CoincidentCon(p.Ln41.Base, -10.54684215, 15.00000000,
                p.Ln39, -26.21204995, 10.00001310);
  CoincidentCon(p.Ln41, -26.21204995, 12.65900246,
                p.Sp9_Control26, -10.54684215, 17.97278673);
  CoincidentCon(p.Ln42.Base, -3.65761380, 15.00000000,
                p.Ln39, -9.00171018, 10.00001310);
  CoincidentCon(p.Ln43.Base, -0.17320952, 15.00000000,
                p.Ln39, -2.68228854, 10.00001310);
  CoincidentCon(p.Ln43, -2.68228854, 25.40332401,
                p.Sp9_Control28, -0.17320952, 49.98123693);
  CoincidentCon(p.Ln44.Base, -10.54684215, 17.97278673,
                p.Pt21, -10.54684215, 17.97278673);
  CoincidentCon(p.Ln44.End, 0.00000000, 17.97278673,
                p.Ln40, 15.88484038, 12.82674431);
  CoincidentCon(p.Ln45.Base, -3.65761380, 30.40128683,
                p.Pt22, -3.65761380, 30.40128683);
  CoincidentCon(p.Ln45.End, 0.00000000, 30.40128683,
                p.Ln40, 11.40763391, 23.37463016);
  CoincidentCon(p.Ln46.Base, -0.17320952, 49.98123693,
                p.Pt23, -0.17320952, 49.98123693);
  CoincidentCon(p.Ln46.End, -0.00000000, 49.98123693,
                p.Ln40, 3.88333941, 41.24077543);
  CoincidentCon(p.Ln48.Base, 38.97114317, 37.50000000,
                p.Ln47.End, 38.97114317, 37.50000000);
  CoincidentCon(p.Ln48.End, 0.00000000, 15.00000000,
                p.Ln40.End, 0.00000000, 15.00000000);
  CoincidentCon(p.Ln49.Base, 0.00000000, 30.40128683,
                p.Ln45.End, 0.00000000, 30.40128683);
  CoincidentCon(p.Ln49.End, 38.97114317, 37.50000000,
                p.Ln48.Base, 38.97114317, 37.50000000);
  CoincidentCon(p.Ln50.Base, -0.00000000, 49.98123693,
                p.Ln46.End, -0.00000000, 49.98123693);
  CoincidentCon(p.Ln50.End, 38.97114317, 37.50000000,
                p.Ln49.End, 38.97114317, 37.50000000);
  CoincidentCon(p.Ln51.Base, 0.00000000, 17.97278673,
                p.Ln44.End, 0.00000000, 17.97278673);
  CoincidentCon(p.Ln51.End, 38.97114317, 37.50000000,
                p.Ln50.End, 38.97114317, 37.50000000);
  CoincidentCon(p.Ln52.Base, -15.00000000, 15.00000000,
                p.Ln39.Base, -15.00000000, 15.00000000);
  CoincidentCon(p.Ln53.Base, -7.50000000, 2.00961894,
                p.Ln52.End, -7.50000000, 2.00961894);
  CoincidentCon(p.Ln53.End, 0.00000000, 15.00000000,
                p.Ln48.End, 0.00000000, 15.00000000);
  CoincidentCon(p.Ln54.Base, -10.54684215, 15.00000000,
                p.Ln41.Base, -10.54684215, 15.00000000);
  CoincidentCon(p.Ln54.End, -7.50000000, 2.00961894,
                p.Ln53.Base, -7.50000000, 2.00961894);
  CoincidentCon(p.Ln55.Base, -3.65761380, 15.00000000,
                p.Ln42.Base, -3.65761380, 15.00000000);
  CoincidentCon(p.Ln55.End, -7.50000000, 2.00961894,
                p.Ln54.End, -7.50000000, 2.00961894);
  CoincidentCon(p.Ln56.Base, -0.17320952, 15.00000000,
                p.Ln43.Base, -0.17320952, 15.00000000);
  CoincidentCon(p.Ln56.End, -7.50000000, 2.00961894,
                p.Ln55.End, -7.50000000, 2.00961894);
  CoincidentCon(p.Sp9_Control26, -10.54684215, 17.97278673,
                p.Ln41.End, -10.54684215, 17.97278673);
  CoincidentCon(p.Ln47.Base, 0.00000000, 60.00000000,
                p.Ln40.Base, 0.00000000, 60.00000000);
  CoincidentCon(p.Ln42, -9.00171018, 23.77559185,
                p.Sp9_Control27, -3.65761380, 30.40128683);
  CoincidentCon(p.Sp9_Control27, -3.65761380, 30.40128683,
                p.Ln42.End, -3.65761380, 30.40128683);
  CoincidentCon(p.Sp9_Control28, -0.17320952, 49.98123693,
                p.Ln43.End, -0.17320952, 49.98123693);
  CoincidentCon(p.Sp12.End, -5.06816003, 60.00000000,
                p.Ln18.End, -5.06816003, 60.00000000);
  CoincidentConLock(p.Sp12, -5.06816003, 60.00000000,
                p.Ln18.End, -5.06816003, 60.00000000, 1);
  CoincidentCon(p.Ln75.Base, -25.00000000, 28.27019611,
                p.Ln17.End, -25.00000000, 28.27019611);
  CoincidentCon(p.Ln75.Base, -25.00000000, 28.27019611,
                p.Sp12.Base, -25.00000000, 28.27019611);
  CoincidentCon(p.Ln76.Base, -5.06816003, 60.00000000,
                p.Ln18.End, -5.06816003, 60.00000000);
  CoincidentCon(p.Ln76.End, -5.06816003, 28.27019611,
                p.Ln75.End, -5.06816003, 28.27019611);
  CoincidentCon(p.Ln76.Base, -5.06816003, 60.00000000,
                p.Sp12, -5.06816003, 50.25000000);
  CoincidentCon(p.Ln77.Base, -19.38193363, 28.51677564,
                p.Sp12_Control38, -19.38193363, 28.51677564);
  CoincidentCon(p.Ln77.End, -19.38193363, 28.27019611,
                p.Ln75, -27.99666327, 28.27019611);
  CoincidentCon(p.Ln78.Base, -19.38193363, 28.51677564,
                p.Ln77.Base, -19.38193363, 28.51677564);
  CoincidentCon(p.Ln78.End, -5.06816003, 28.51677564,
                p.Ln76, -5.06816003, 28.83640194);
  CoincidentCon(p.Ln79.Base, -10.44401650, 35.57598358,
                p.Sp12_Control39, -10.44401650, 35.57598358);
  CoincidentCon(p.Ln79.End, -10.44401650, 28.27019611,
                p.Ln75, -13.54051253, 28.27019611);
  CoincidentCon(p.Ln80.Base, -10.44401650, 35.57598358,
                p.Ln79.Base, -10.44401650, 35.57598358);
  CoincidentCon(p.Ln80.End, -5.06816003, 35.57598358,
                p.Ln76, -5.06816003, 33.30867104);
  CoincidentCon(p.Ln81.Base, -5.74210792, 50.56642044,
                p.Sp12_Control40, -5.74210792, 50.56642044);
  CoincidentCon(p.Ln81.End, -5.06816003, 50.56642044,
                p.Ln76, -5.06816003, 43.73646725);
  CoincidentCon(p.Ln82.Base, -5.74210792, 50.56642044,
                p.Ln81.Base, -5.74210792, 50.56642044);
  CoincidentCon(p.Ln82.End, -5.74210792, 28.27019611,
                p.Ln75, -6.07879460, 28.27019611);
  CoincidentCon(p.Ln83.Base, -25.00000000, 28.27019611,
                p.Ln75.Base, -25.00000000, 28.27019611);
  CoincidentCon(p.Ln84.Base, -15.03408002, 11.00871635,
                p.Ln83.End, -15.03408002, 11.00871635);
  CoincidentCon(p.Ln84.End, -5.06816003, 28.27019611,
                p.Ln76.End, -5.06816003, 28.27019611);
  CoincidentCon(p.Ln85.Base, -15.03408002, 11.00871635,
                p.Ln84.Base, -15.03408002, 11.00871635);
  CoincidentCon(p.Ln85.End, -19.38193363, 28.27019611,
                p.Ln77.End, -19.38193363, 28.27019611);
  CoincidentCon(p.Ln86.Base, -15.03408002, 11.00871635,
                p.Ln85.Base, -15.03408002, 11.00871635);
  CoincidentCon(p.Ln86.End, -10.44401650, 28.27019611,
                p.Ln79.End, -10.44401650, 28.27019611);
  CoincidentCon(p.Ln87.Base, -15.03408002, 11.00871635,
                p.Ln86.Base, -15.03408002, 11.00871635);
  CoincidentCon(p.Ln87.End, -5.74210792, 28.27019611,
                p.Ln82.End, -5.74210792, 28.27019611);
  CoincidentCon(p.Ln88.Base, -5.06816003, 28.27019611,
                p.Ln84.End, -5.06816003, 28.27019611);
  CoincidentCon(p.Ln89.Base, -5.06816003, 60.00000000,
                p.Ln76.Base, -5.06816003, 60.00000000);
  CoincidentCon(p.Ln89.End, 22.41065620, 44.13509806,
                p.Ln88.End, 22.41065620, 44.13509806);
  CoincidentCon(p.Ln90.Base, -5.06816003, 28.51677564,
                p.Ln78.End, -5.06816003, 28.51677564);
  CoincidentCon(p.Ln91.Base, -5.06816003, 35.57598358,
                p.Ln80.End, -5.06816003, 35.57598358);
  CoincidentCon(p.Ln91.End, 22.41065620, 44.13509806,
                p.Ln89.End, 22.41065620, 44.13509806);
  CoincidentCon(p.Ln92.Base, -5.06816003, 50.56642044,
                p.Ln81.End, -5.06816003, 50.56642044);
  CoincidentCon(p.Ln92.End, 22.41065620, 44.13509806,
                p.Ln91.End, 22.41065620, 44.13509806);
  CoincidentCon(p.Ln90.End, 22.41065620, 44.13509806,
                p.Ln92.End, 22.41065620, 44.13509806);
  CoincidentCon(p.Sp10.Base, -57.00000000, 5.02500000,
                p.Ln15.Base, -57.00000000, 5.02500000);
  CoincidentCon(p.Sp10.End, -15.00000000, 15.00000000,
                p.Sp9.Base, -15.00000000, 15.00000000);
  CoincidentConLock(p.Sp10, -57.00000000, 5.02500000,
                p.Ln15.Base, -57.00000000, 5.02500000, 1);
  CoincidentConLock(p.Sp10, -15.00000000, 15.00000000,
                p.Sp9.Base, -15.00000000, 15.00000000, 1);
  CoincidentCon(p.Ln19.Base, -57.00000000, 5.02500000,
                p.Ln15.Base, -57.00000000, 5.02500000);
  CoincidentCon(p.Ln23.Base, -24.18167415, 8.87060598,
                p.Sp10_Control33, -24.18167415, 8.87060598);
  CoincidentCon(p.Ln23.End, -24.18167415, 5.02500000,
                p.Ln19, -40.58874999, 5.02500000);
  CoincidentCon(p.Ln25.Base, -24.18167415, 8.87060598,
                p.Ln23.Base, -24.18167415, 8.87060598);
  CoincidentCon(p.Ln26.Base, -57.00000000, 5.02500000,
                p.Ln19.Base, -57.00000000, 5.02500000);
  CoincidentCon(p.Ln27.Base, -36.00000000, -31.34806696,
                p.Ln26.End, -36.00000000, -31.34806696);
  CoincidentCon(p.Ln28.Base, -36.00000000, -31.34806696,
                p.Ln27.Base, -36.00000000, -31.34806696);
  CoincidentCon(p.Ln29.Base, -36.00000000, -31.34806696,
                p.Ln28.Base, -36.00000000, -31.34806696);
  CoincidentCon(p.Ln30.Base, -36.00000000, -31.34806696,
                p.Ln29.Base, -36.00000000, -31.34806696);
  CoincidentCon(p.Ln30.End, -24.18167415, 5.02500000,
                p.Ln23.End, -24.18167415, 5.02500000);
  CoincidentCon(p.Ln33.Base, -15.00000000, 8.87060598,
                p.Ln25.End, -15.00000000, 8.87060598);
  CoincidentCon(p.Sp13.Base, -57.00000000, 30.65250000,
                p.Ln15.End, -57.00000000, 30.65250000);
  CoincidentCon(p.Sp13.End, -25.00000000, 28.27019611,
                p.Sp12.Base, -25.00000000, 28.27019611);
  CoincidentConLock(p.Sp13, -57.00000000, 30.65250000,
                p.Ln15.End, -57.00000000, 30.65250000, 1);
  CoincidentConLock(p.Sp13, -25.00000000, 28.27019611,
                p.Sp12.Base, -25.00000000, 28.27019611, 1);
  CoincidentCon(p.Ln57.Base, -57.00000000, 30.65250000,
                p.Ln15.End, -57.00000000, 30.65250000);
  CoincidentCon(p.Ln58.Base, -25.00000000, 28.27019611,
                p.Ln17.End, -25.00000000, 28.27019611);
  CoincidentCon(p.Ln58.End, -25.00000000, 30.65250000,
                p.Ln57.End, -25.00000000, 30.65250000);
  CoincidentCon(p.Ln60.Base, -41.00000000, 29.46134805,
                p.Sp13_Control44, -41.00000000, 29.46134805);
  CoincidentCon(p.Ln60.End, -41.00000000, 30.65250000,
                p.Ln57, -46.99949915, 30.65250000);
  CoincidentCon(p.Ln61.Base, -31.99556125, 28.27019611,
                p.Sp13_Control45, -31.99556125, 28.27019611);
  CoincidentCon(p.Ln61.End, -31.99556125, 30.65250000,
                p.Ln57, -40.17063431, 30.65250000);
  CoincidentCon(p.Ln62.Base, -31.99556125, 28.27019611,
                p.Ln61.Base, -31.99556125, 28.27019611);
  CoincidentCon(p.Ln62.End, -25.00000000, 28.27019611,
                p.Ln58, -37.00000325, 28.85648222);
  CoincidentCon(p.Ln63.Base, -25.00000000, 29.46134805,
                p.Ln58, -37.00000325, 29.35870801);
  CoincidentCon(p.Ln63.End, -41.00000000, 29.46134805,
                p.Ln60.Base, -41.00000000, 29.46134805);
  CoincidentCon(p.Ln64.Base, -25.00000000, 30.42340403,
                p.Ln58, -37.00000325, 30.13698366);
  CoincidentCon(p.Ln64.End, -50.00443875, 30.42340403,
                p.Ln59.Base, -50.00443875, 30.42340403);
  CoincidentCon(p.Ln65.Base, -25.00000000, 28.27019611,
                p.Ln58.Base, -25.00000000, 28.27019611);
  CoincidentCon(p.Ln66.Base, -25.00000000, 30.65250000,
                p.Ln58.End, -25.00000000, 30.65250000);
  CoincidentCon(p.Ln66.End, -22.93686431, 29.46134806,
                p.Ln65.End, -22.93686431, 29.46134806);
  CoincidentCon(p.Ln67.Base, -22.93686431, 29.46134806,
                p.Ln66.End, -22.93686431, 29.46134806);
  CoincidentCon(p.Ln67.End, -25.00000000, 30.42340403,
                p.Ln64.Base, -25.00000000, 30.42340403);
  CoincidentCon(p.Ln68.Base, -25.00000000, 29.46134805,
                p.Ln63.Base, -25.00000000, 29.46134805);
  CoincidentCon(p.Ln69.Base, -25.00000000, 28.27019611,
                p.Ln62.End, -25.00000000, 28.27019611);
  CoincidentCon(p.Ln69.End, -22.93686431, 29.46134806,
                p.Ln67.Base, -22.93686431, 29.46134806);
  CoincidentCon(p.Ln68.End, -22.93686431, 29.46134806,
                p.Ln69.End, -22.93686431, 29.46134806);
  CoincidentCon(p.Ln70.Base, -57.00000000, 30.65250000,
                p.Ln57.Base, -57.00000000, 30.65250000);
  CoincidentCon(p.Ln71.Base, -41.00000000, 58.36531292,
                p.Ln70.End, -41.00000000, 58.36531292);
  CoincidentCon(p.Ln71.End, -25.00000000, 30.65250000,
                p.Ln66.Base, -25.00000000, 30.65250000);
  CoincidentCon(p.Ln72.Base, -31.99556125, 30.65250000,
                p.Ln61.End, -31.99556125, 30.65250000);
  CoincidentCon(p.Ln72.End, -41.00000000, 58.36531292,
                p.Ln71.Base, -41.00000000, 58.36531292);
  CoincidentCon(p.Ln73.Base, -41.00000000, 30.65250000,
                p.Ln60.End, -41.00000000, 30.65250000);
  CoincidentCon(p.Ln73.End, -41.00000000, 58.36531292,
                p.Ln72.End, -41.00000000, 58.36531292);
  CoincidentCon(p.Ln74.End, -41.00000000, 58.36531292,
                p.Ln73.End, -41.00000000, 58.36531292);
  CoincidentCon(p.Ln74.Base, -50.00443875, 30.65250000,
                p.Ln59.End, -50.00443875, 30.65250000);
  CoincidentCon(p.Ln59.End, -50.00443875, 30.65250000,
                p.Ln57, -54.09895018, 30.65250000);
  CoincidentCon(p.Ln59.Base, -50.00443875, 30.42340403,
                p.Sp13_Control43, -50.00443875, 30.42340403);
  CoincidentCon(p.Ln11.Base, 0.00000000, 60.00000000,
                p.Sp9.End, 0.00000000, 60.00000000);
  CoincidentCon(p.Ln11.End, 0.00000000, 70.00000000,
                p.YAxis, 0.00000000, 60.48948512);
  CoincidentCon(p.Sp14.Base, -5.06816003, 60.00000000,
                p.Sp12.End, -5.06816003, 60.00000000);
  CoincidentConLock(p.Sp14, -5.06816003, 60.00000000,
                p.Sp12.End, -5.06816003, 60.00000000, 1);
  CoincidentCon(p.Ln16.Base, -3.59818342, 70.00000000,
                p.Sp14.End, -3.59818342, 70.00000000);
  CoincidentCon(p.Ln16.End, 0.00000000, 70.00000000,
                p.Ln11.End, 0.00000000, 70.00000000);
  CoincidentCon(p.Ln93.Base, -5.06816003, 60.00000000,
                p.Ln18.End, -5.06816003, 60.00000000);
  CoincidentCon(p.Ln94.Base, -3.59818342, 60.00000000,
                p.Ln93.End, -3.59818342, 60.00000000);
  CoincidentCon(p.Ln94.End, -3.59818342, 70.00000000,
                p.Ln16.Base, -3.59818342, 70.00000000);
  CoincidentCon(p.Ln95.Base, -4.33317172, 63.47296355,
                p.Sp14_Control49, -4.33317172, 63.47296355);
  CoincidentCon(p.Ln95.End, -3.59818342, 63.47296355,
                p.Ln94, -3.92489370, 56.07349409);
  CoincidentCon(p.Ln96.Base, -4.74680655, 61.84792531,
                p.Sp14_Control48, -4.74680655, 61.84792531);
  CoincidentCon(p.Ln96.End, -3.59818342, 61.84792531,
                p.Ln94, -3.30844951, 51.99152362);
  CoincidentCon(p.Ln97.Base, -4.74680655, 61.84792531,
                p.Ln96.Base, -4.74680655, 61.84792531);
  CoincidentCon(p.Ln97.End, -4.74680655, 60.00000000,
                p.Ln93, -4.46374579, 50.54004836);
  CoincidentCon(p.Ln98.Base, -4.33317172, 63.47296355,
                p.Ln95.Base, -4.33317172, 63.47296355);
  CoincidentCon(p.Ln98.End, -4.33317172, 60.00000000,
                p.Ln93, -4.01801715, 50.75394614);
  CoincidentCon(p.Ln99.Base, -3.65628589, 68.15207469,
                p.Sp14_Control50, -3.65628589, 68.15207469);
  CoincidentCon(p.Ln99.End, -3.65628589, 60.00000000,
                p.Ln93, -3.64669591, 50.93213704);
  CoincidentCon(p.Ln100.End, -3.59818342, 60.00000000,
                p.Ln94.Base, -3.59818342, 60.00000000);
  CoincidentCon(p.Ln101.Base, -4.74680655, 60.00000000,
                p.Ln97.End, -4.74680655, 60.00000000);
  CoincidentCon(p.Ln101.End, -4.33317173, 58.72696291,
                p.Ln100.Base, -4.33317173, 58.72696291);
  CoincidentCon(p.Ln102.Base, -5.06816003, 60.00000000,
                p.Ln93.Base, -5.06816003, 60.00000000);
  CoincidentCon(p.Ln102.End, -4.33317173, 58.72696291,
                p.Ln101.End, -4.33317173, 58.72696291);
  CoincidentCon(p.Ln103.Base, -4.33317172, 60.00000000,
                p.Ln98.End, -4.33317172, 60.00000000);
  CoincidentCon(p.Ln103.End, -4.33317173, 58.72696291,
                p.Ln102.End, -4.33317173, 58.72696291);
  CoincidentCon(p.Ln104.Base, -3.65628589, 60.00000000,
                p.Ln99.End, -3.65628589, 60.00000000);
  CoincidentCon(p.Ln104.End, -4.33317173, 58.72696291,
                p.Ln103.End, -4.33317173, 58.72696291);
  CoincidentCon(p.Ln105.Base, -3.59818342, 60.00000000,
                p.Ln100.End, -3.59818342, 60.00000000);
  CoincidentCon(p.Ln106.Base, -3.59818342, 70.00000000,
                p.Ln94.End, -3.59818342, 70.00000000);
  CoincidentCon(p.Ln106.End, 5.06207062, 65.00000000,
                p.Ln105.End, 5.06207062, 65.00000000);
  CoincidentCon(p.Ln107.End, 5.06207062, 65.00000000,
                p.Ln106.End, 5.06207062, 65.00000000);
  CoincidentCon(p.Ln108.Base, -3.59818342, 63.47296355,
                p.Ln95.End, -3.59818342, 63.47296355);
  CoincidentCon(p.Ln108.End, 5.06207062, 65.00000000,
                p.Ln107.End, 5.06207062, 65.00000000);
  CoincidentCon(p.Ln109.Base, -3.59818342, 61.84792531,
                p.Ln96.End, -3.59818342, 61.84792531);
  CoincidentCon(p.Ln109.End, 5.06207062, 65.00000000,
                p.Ln108.End, 5.06207062, 65.00000000);
  CoincidentCon(p.Ln110.Base, -3.65628589, 68.15207469,
                p.Ln99.Base, -3.65628589, 68.15207469);
  CoincidentCon(p.Ln110.End, -3.59818342, 68.15207469,
                p.Ln94, -3.59818342, 60.03253419);
  CoincidentCon(p.Ln107.Base, -3.59818342, 68.15207469,
                p.Ln110.End, -3.59818342, 68.15207469);
  CoincidentCon(p.Ln32.Base, -15.00000000, 15.00000000,
                p.Sp10, -37.00000000, 10.00000000);
  CoincidentCon(p.Ln32.Base, -15.00000000, 15.00000000,
                p.Ln20.End, -15.00000000, 15.00000000);
  CoincidentCon(p.Ln22.Base, -36.00000000, 7.69779319,
                p.Sp10_Control32, -36.00000000, 7.69779319);
  CoincidentCon(p.Ln20.Base, -15.00000000, 5.02500000,
                p.Ln19.End, -15.00000000, 5.02500000);
  CoincidentCon(p.Ln21.Base, -47.81832586, 5.41927308,
                p.Sp10_Control31, -47.81832586, 5.41927308);
  CoincidentCon(p.Ln33.End, -6.36139660, 10.01250000,
                p.Ln32.End, -6.36139660, 10.01250000);
  CoincidentCon(p.Ln32.End, -6.36139660, 10.01250000,
                p.Ln31.End, -6.36139660, 10.01250000);
  CoincidentCon(p.Ln31.Base, -15.00000000, 5.02500000,
                p.Ln27.End, -15.00000000, 5.02500000);
  CoincidentCon(p.Ln22.End, -36.00000000, 5.02500000,
                p.Ln19, -47.50271890, 5.02500000);
  CoincidentCon(p.Ln29.End, -36.00000000, 5.02500000,
                p.Ln22.End, -36.00000000, 5.02500000);
  CoincidentCon(p.Ln36.Base, -36.00000000, 7.69779319,
                p.Ln22.Base, -36.00000000, 7.69779319);
  CoincidentCon(p.Ln34.End, -6.36139660, 10.01250000,
                p.Ln33.End, -6.36139660, 10.01250000);
  CoincidentCon(p.Ln36.End, -15.00000000, 7.69779319,
                p.Ln34.Base, -15.00000000, 7.69779319);
  CoincidentCon(p.Ln21.End, -47.81832586, 5.02500000,
                p.Ln19, -54.06009343, 5.02500000);
  CoincidentCon(p.Ln28.End, -47.81832586, 5.02500000,
                p.Ln21.End, -47.81832586, 5.02500000);
  CoincidentCon(p.Ln24.Base, -47.81832586, 5.41927308,
                p.Ln21.Base, -47.81832586, 5.41927308);
  CoincidentCon(p.Ln35.End, -6.36139660, 10.01250000,
                p.Ln34.End, -6.36139660, 10.01250000);
  CoincidentCon(p.Ln35.Base, -15.00000000, 5.41927308,
                p.Ln24.End, -15.00000000, 5.41927308);
  CoincidentCon(p.Ln24.End, -15.00000000, 5.41927308,
                p.Ln20, -37.00000325, 6.42041899);
  CoincidentCon(p.Ln25.End, -15.00000000, 8.87060598,
                p.Ln20, -37.00000325, 9.57033616);
  CoincidentCon(p.Ln20, -37.00000325, 8.04912680,
                p.Ln36.End, -15.00000000, 7.69779319);
  CoincidentCon(p.Ln20.End, -15.00000000, 15.00000000,
                p.Ln17.Base, -15.00000000, 15.00000000);
  CoincidentCon(p.Ln27.End, -15.00000000, 5.02500000,
                p.Ln20.Base, -15.00000000, 5.02500000);
  CoincidentCon(p.Ln37.Base, -24.18167415, 8.87060598,
                p.Ln25.Base, -24.18167415, 8.87060598);
  CoincidentCon(p.Ln32.Base, -15.00000000, 15.00000000,
                p.Ln37.End, -15.00000000, 15.00000000);
  CoincidentCon(p.Ln38.Base, -15.00000000, 15.00000000,
                p.Ln37.End, -15.00000000, 15.00000000);
  CoincidentCon(p.Ln38.End, -10.54684215, 17.97278673,
                p.Pt21, -10.54684215, 17.97278673);
  CoincidentCon(p.Sp13.End, -25.00000000, 28.27019611,
                p.Ln17.End, -25.00000000, 28.27019611);
";
			// The coincident constraints tie spline ends to neighbouring contour ends; for
			// example, Sp10 runs from Ln15.Base to Sp9.Base. They also tie spline control points
			// to construction points and guide-line ends, and guide-line ends onto base lines.
			// CoincidentConLock, with a final argument of 1, is used for the spline joins at (-57,
			// 5.025), (-15, 15), (-57, 30.6525), (-25, 28.27019611) and (-5.06816003, 60). The
			// plane block is still open after this write.
			jsWriter.WriteLine(outline);
			// Flushes the vertical and angle dimensions and most of the constraints. Among the
			// angle dimensions, H1YA3 is the only one written with DimRefFlag set to agc.Yes; the
			// others are only given a name.
			jsWriter.Flush();

			// This test matches the one that wrote Ln114, so the constraints below exist exactly
			// when that line does. Without the test, p.Ln114 would be referenced whenever the
			// splitter sketch was absent.
			if (NSplit == NMain)
			{
				// Anchors Ln114's base on the hub spline Sp9 and its end on the shroud spline
				// Sp12. The splitter leading edge therefore stays between the two contours when
				// the HX2A and SX2A distances slide its ends.
				outline = @"
  CoincidentCon(p.Ln114.Base, -2.92149069, 37.62720151,
                p.Sp9, -2.92149069, 37.62720151);
  CoincidentCon(p.Ln114.End, -9.99178160, 40.21452916,
                p.Sp12, -9.99178160, 40.21452916);
";
				// These constraints go into the open plane block after the other coincident
				// constraints and before the parallel and equal-length constraints.
				jsWriter.WriteLine(outline);
				// Flushes the splitter constraints before the fragment that closes the plane
				// block.
				jsWriter.Flush();
			}

			// Closes the plane block with a parallel constraint and equal-length constraints that
			// keep each apex triangle equilateral. For instance, the hub inlet triangle (-57,
			// 5.025), (-36, -31.34806696), (-15, 5.025) has all three sides equal to 42. The
			// fragment then evaluates the plane, returns p and ends planeSketchesOnly. In the
			// mainline, a missing "BladeEditor" add-in or a missing PagePath shows an error box
			// and nothing else runs. Otherwise an else block opens and stays open until the last
			// fragment.
			outline = @"
  ParallelCon(p.Ln37, p.Ln38);
  EqualLengthCon(p.Ln40, p.Ln48);
  EqualLengthCon(p.Ln48, p.Ln47);
  EqualLengthCon(p.Ln52, p.Ln39);
  EqualLengthCon(p.Ln53, p.Ln52);
  EqualLengthCon(p.Ln83, p.Ln84);
  EqualLengthCon(p.Ln83, p.Ln75);
  EqualLengthCon(p.Ln88, p.Ln76);
  EqualLengthCon(p.Ln88, p.Ln89);
  EqualLengthCon(p.Ln26, p.Ln19);
  EqualLengthCon(p.Ln26, p.Ln27);
  EqualLengthCon(p.Ln65, p.Ln66);
  EqualLengthCon(p.Ln65, p.Ln58);
  EqualLengthCon(p.Ln70, p.Ln71);
  EqualLengthCon(p.Ln70, p.Ln57);
  EqualLengthCon(p.Ln102, p.Ln100);
  EqualLengthCon(p.Ln102, p.Ln93);
  EqualLengthCon(p.Ln105, p.Ln106);
  EqualLengthCon(p.Ln105, p.Ln94);
  EqualLengthCon(p.Ln31, p.Ln32);
  EqualLengthCon(p.Ln31, p.Ln20);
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
  ag.m.setUnits(" + ((int)BMunitsOption).ToString() +
@", 0, 0);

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

  // Create the meridional contours
  var ps1 = planeSketchesOnly (new Object());

  // Modify the key dimensions of the axisymmetric design
  ps1.dimHX1.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(HubInCtrlX[0].GetConvertedValue(BMunits))) + @";
  ps1.dimHY1.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(HubInCtrlY[0].GetConvertedValue(BMunits))) + @";
  ps1.dimSX1.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(ShrInCtrlX[0].GetConvertedValue(BMunits))) + @";
  ps1.dimSY1.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(ShrInCtrlY[0].GetConvertedValue(BMunits))) + @";
  ps1.dimHX2.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(HubCtrlX[0].GetConvertedValue(BMunits))) + @";
  ps1.dimHY2.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(HubCtrlY[0].GetConvertedValue(BMunits))) + @";
  ps1.dimSX2.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(ShrCtrlX[0].GetConvertedValue(BMunits))) + @";
  ps1.dimSY2.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(ShrCtrlY[0].GetConvertedValue(BMunits))) + @";
  ps1.dimHY3.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(HubOutCtrlY[0].GetConvertedValue(BMunits))) + @";
  ps1.dimSX3.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(ShrOutCtrlX[0].GetConvertedValue(BMunits))) + @";
  ps1.dimHY4.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(HubOutCtrlY[1].GetConvertedValue(BMunits))) + @";
  ps1.dimSX4.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(ShrOutCtrlX[1].GetConvertedValue(BMunits))) + ";";
			// Inside the else block, the script sets units from BMunitsOption's integer value,
			// turns automatic constraints off and builds the meridional plane from the XY plane
			// rotated -90 degrees about global Y and then global Z. It makes that plane active
			// before calling planeSketchesOnly, which reads the active plane, so that order must
			// hold. The twelve DimValue lines write absolute values after
			// GetConvertedValue(BMunits): -57.25 becomes "57.25", and 0.123456789 becomes
			// "0.12345679" (at most eight decimals). The trailing semicolon gets its line break
			// from WriteLine.
			jsWriter.WriteLine(outline);
			// Each index read above must exist: index 0 of every control array, and index 1 of
			// HubOutCtrlY and ShrOutCtrlX, which drive the outlet dimensions HY4 and SX4. An
			// out-of-range index throws while the string is being built, after the previous
			// fragments have already been flushed.
			jsWriter.Flush();


			// Need to increase dimensions and constraints if NSplitter equals NMain
			if (NSplit == NMain)
			{
				// Sets the splitter leading-edge distances from SplitterHubLE_X and
				// SplitterShrLE_X, again as converted absolute values. They are written before the
				// EvalDimCons call that starts the next fragment, so all fourteen new dimension
				// values are evaluated together.
				outline = @"
  ps1.dimHX2A.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(SplitterHubLE_X.GetConvertedValue(BMunits))) + @";
  ps1.dimSX2A.DimValue = " + string.Format(format, "{0:0.########}", System.Math.Abs(SplitterShrLE_X.GetConvertedValue(BMunits))) + ";";
				// The fragment begins with a line break, so its first assignment starts on a new
				// line after the SX4 assignment.
				jsWriter.WriteLine(outline);
				// Flushes the splitter dimension values before the evaluation and feature-creation
				// fragment.
				jsWriter.Flush();
			}

			// Re-evaluates the plane, then builds the flow path from the hub, shroud, inlet and
			// outlet sketches. It then builds the blade with NMain blades ("{0:0}" writes 7 as
			// "7") and the LE and TE sketches. Definition 0 gets a five-point Bezier theta
			// camberline and a thickness spline at 0, 30 and 100. The first thickness value is
			// 0.699999988079071 times ThkHub, so a ThkHub of 2 gives "1.39999998". Definition 1
			// gets a beta camberline with ThetaAtRef from ShrThetaLE and a constant ThkShr.
			outline = @"
  ps1.Plane.EvalDimCons();

  // Create the flow path feature
  var host = BMScript.CreateFlowPath();
  var flowpath = host.GetListviewObject();
  with (flowpath)
  {
    RotationDirection = 1;
    DeviceType = MachineType;
    PutHubContour(ps1.SkHub);
    PutShroudContour(ps1.SkShroud);
    PutInletContour(ps1.SkInlet);
    PutOutletContour(ps1.SkOutlet);
//    var layer2 = InsertSpanLayer(0.25);
//    var layer3 = InsertSpanLayer(0.5);
//    var layer4 = InsertSpanLayer(0.75);
  }
  agb.Regen(); // update the model

  // Create the blade feature for the Impeller
  host = BMScript.CreateBlade();
  var ImpBlade = host.GetListviewObject();
  ImpBlade.Name = ""Blade1"";
  ImpBlade.PutFlowPath(flowpath);
  ImpBlade.BladeType = 0; // Rotor
  ImpBlade.NumBladeSet = " + string.Format(format, "{0:0}", NMain) + @";
  ImpBlade.PutLEContour(ps1.SkLE);
  ImpBlade.PutTEContour(ps1.SkTE);

  agb.Regen(); // update the model

  // Extract the default Camberlines from the Impeller
  var ImpCmbThkDetails = ImpBlade.CmbThkDefDetails;
  var ImpCam1 = ImpCmbThkDetails.GetCmbThkDef(0);
  var ImpCam2 = ImpCmbThkDetails.GetCmbThkDef(1);

  // Create the Camberlines for the Impeller
  var ImpAngleDef1 = ImpCam1.GetCamberline();
  with(ImpAngleDef1)
  {
   AngleDefType = 0; // switch to theta
   ConvertSegAs(0, 0, BMScript.bm.c.SegBezier, 5);
   SetControlPoint(0, 0, 0, " + string.Format(format, "{0:0.########}", HubThetaCtrlX[0]) + ", " + string.Format(format, "{0:0.########}", HubThetaCtrlY[0]) + @");
   SetControlPoint(0, 0, 1, " + string.Format(format, "{0:0.########}", HubThetaCtrlX[1]) + ", " + string.Format(format, "{0:0.########}", HubThetaCtrlY[1]) + @");
   SetControlPoint(0, 0, 2, " + string.Format(format, "{0:0.########}", HubThetaCtrlX[2]) + ", " + string.Format(format, "{0:0.########}", HubThetaCtrlY[2]) + @");
   SetControlPoint(0, 0, 3, " + string.Format(format, "{0:0.########}", HubThetaCtrlX[3]) + ", " + string.Format(format, "{0:0.########}", HubThetaCtrlY[3]) + @");
   SetControlPoint(0, 0, 4, " + string.Format(format, "{0:0.########}", HubThetaCtrlX[4]) + ", " + string.Format(format, "{0:0.########}", HubThetaCtrlY[4]) + @");
  }
  var ImpThickDef1 = ImpCam1.GetThickness();
  with(ImpThickDef1)
  {
   ThicknessDefType = 1; //Normal to Camberline on Layer Surface
   ConvertSegAs(0, 0, BMScript.bm.c.SegSpline, 3);
   SetControlPoint(0, 0, 0, 0.0, " + string.Format(format, "{0:0.########}", (0.699999988079071 * ThkHub.GetConvertedValue(BMunits))) + @");
   SetControlPoint(0, 0, 1, 30.0, " + string.Format(format, "{0:0.########}", ThkHub.GetConvertedValue(BMunits)) + @");
   SetControlPoint(0, 0, 2, 100.0, " + string.Format(format, "{0:0.########}", ThkHub.GetConvertedValue(BMunits)) + @");
  }
  agb.Regen(); // update the model

  var ImpAngleDef2 = ImpCam2.GetCamberline();
  with(ImpAngleDef2)
  {
   AngleDefType = 1; // switch to beta
   ThetaReference = 0;
   ThetaAtRef = " + string.Format(format, "{0:0.########}", ShrThetaLE) + @";
   ConvertSegAs(0, 0, BMScript.bm.c.SegBezier, 5);
   SetControlPoint(0, 0, 0, " + string.Format(format, "{0:0.########}", ShrBetaCtrlX[0]) + ", " + string.Format(format, "{0:0.########}", ShrBetaCtrlY[0]) + @");
   SetControlPoint(0, 0, 1, " + string.Format(format, "{0:0.########}", ShrBetaCtrlX[1]) + ", " + string.Format(format, "{0:0.########}", ShrBetaCtrlY[1]) + @");
   SetControlPoint(0, 0, 2, " + string.Format(format, "{0:0.########}", ShrBetaCtrlX[2]) + ", " + string.Format(format, "{0:0.########}", ShrBetaCtrlY[2]) + @");
   SetControlPoint(0, 0, 3, " + string.Format(format, "{0:0.########}", ShrBetaCtrlX[3]) + ", " + string.Format(format, "{0:0.########}", ShrBetaCtrlY[3]) + @");
   SetControlPoint(0, 0, 4, " + string.Format(format, "{0:0.########}", ShrBetaCtrlX[4]) + ", " + string.Format(format, "{0:0.########}", ShrBetaCtrlY[4]) + @");
  }
  var ImpThickDef2 = ImpCam2.GetThickness();
  with(ImpThickDef2)
  {
   ThicknessDefType = 1; //Normal to Camberline on Layer Surface
   SetControlPoint(0, 0, 0, 0.0, " + string.Format(format, "{0:0.########}", ThkShr.GetConvertedValue(BMunits)) + @");
   SetControlPoint(0, 0, 1, 100.0, " + string.Format(format, "{0:0.########}", ThkShr.GetConvertedValue(BMunits)) + @");
  }
  agb.Regen(); // update the model
";
			// Each of the HubThetaCtrl and ShrBetaCtrl arrays needs at least five entries, because
			// indices 0 to 4 are read while the string is concatenated. The theta and beta values
			// are written as stored, without the unit conversion applied to lengths and
			// thicknesses.
			jsWriter.WriteLine(outline);
			// Flushes the blade definition before the optional splitter feature is appended.
			jsWriter.Flush();

			// This test matches the earlier ones because the splitter feature uses ps1.SkLE2,
			// which exists only when the guarded sketch fragment was written.
			if (NSplit == NMain)
			{
				// The splitter is attached to the main blade through PutBladeSelection. It takes
				// LEContour2 as its leading edge while reusing the main blade's TEContour, so both
				// end on the same trailing-edge line. The variable ImpSplit declared here is the
				// one the export selection refers to when a splitter is present.
				outline = @"
  // Create the splitter feature for the impeller
  host = BMScript.CreateSplitter();
  var ImpSplit = host.GetListviewObject();
  ImpSplit.Name = ""Splitter1"";
  ImpSplit.PutBladeSelection(ImpBlade);
  ImpSplit.SplitterDesignType = 3; // Independent
  ImpSplit.PutLEContour(ps1.SkLE2);
  ImpSplit.PutTEContour(ps1.SkTE);

  // Extract the default Camberlines from the Impeller
  var ImpSplitCmbThkDetails = ImpSplit.CmbThkDefDetails;
  var ImpSplitCam1 = ImpSplitCmbThkDetails.GetCmbThkDef(0);
  var ImpSplitCam2 = ImpSplitCmbThkDetails.GetCmbThkDef(1);

  agb.Regen(); // update the model
";
				// The splitter block is written only in this branch, so ImpSplit is defined in the
				// script exactly when the later export line may name it.
				jsWriter.WriteLine(outline);
				// Flushes the splitter fragment before the throat-area and export features.
				jsWriter.Flush();
			}

			// Adds a throat-area feature whose blade selection is the main blade in both cases. It
			// then creates the export feature Vista1 and leaves its blade selection to the next
			// fragment.
			outline = @"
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
			// Write is used here instead of WriteLine, and for the next two fragments as well.
			// Each of those fragments starts with its own line break, so the generated lines still
			// stay separate.
			jsWriter.Write(outline);
			// Flushes the feature creation before the selection line is chosen.
			jsWriter.Flush();

			// With a splitter, Vista1 receives ImpSplit; otherwise it receives the main blade
			// ImpBlade. Exactly one AddBladeToSelection line is written either way.
			if (NSplit == NMain)
			{
				// In this branch only the splitter is added to the export selection.
				outline = @"
  Vista1.AddBladeToSelection(ImpSplit);
";
			}
			else
			{
				// Without a splitter, the main blade is the only blade added to the export
				// selection.
				outline = @"
  Vista1.AddBladeToSelection(ImpBlade);
";
			}
			// Writes whichever selection line the branch placed in outline.
			jsWriter.Write(outline);
			// Flushes the selection line before the regenerate step.
			jsWriter.Flush();


			// Regenerates the model once the export feature has its blade selection.
			outline = @"
  agb.Regen(); // update the model
";
			// Written with Write, like the preceding fragments; the fragment's leading line break
			// keeps it on its own line.
			jsWriter.Write(outline);
			// Flushes the regenerate step before the closing fragment.
			jsWriter.Flush();

			// The closing brace ends the else branch opened after the add-in check. Every step
			// from setting units through the export therefore runs only when the add-in and its
			// PagePath were found.
			outline = @"
}
//End DM JScript
";
			// WriteLine adds the final line break after the closing comment.
			jsWriter.WriteLine(outline);
			// This last flush must come before the FileStream is closed, because closing the
			// stream directly does not flush the writer's own buffer.
			jsWriter.Flush();
			// Closes the FileStream and releases the file; the StreamWriter over it is not used
			// after this point.
			jsEditor.Close();
		}

		#endregion
	}
}
