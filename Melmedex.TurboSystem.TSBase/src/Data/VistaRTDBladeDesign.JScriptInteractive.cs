/*
 * Writes the impeller blade design as a JScript program for a host CAD scripting environment,
 * which the script reaches through objects named ag, agb, agc and BMScript.
 * WriteJScriptInteractive builds the text in three stages that must stay in order. A data section
 * holds coord literals for control points, camber angles and thicknesses; a geometry section
 * sketches and constrains the meridional contours and creates the flow path and blade; a tail sets
 * edge details, camberlines and further features. Design properties are only read, and coordinates
 * pass through BMunits conversion and an en-US number format.
 */
using System;
using System.Linq;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.TurboSystem.RTDGUI;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class VistaRTDBladeDesign : VistaToolsDataObject, IVistaRTDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
    {
        /**********************************************/
        /* Write the DM Batch Interactive Journal File */
        /***********************************************/
        #region write DM journal interactive
        public void WriteJScriptInteractive(IFullContext context, string filename )
        {
            // FileMode.Create makes a new file or truncates an existing one at this path, so an
            // earlier script there is lost as soon as this line runs, before any content exists. A
            // missing directory, an invalid path or a file held open elsewhere makes the
            // constructor throw here, and nothing further happens. The stream is opened before the
            // spanwise option is checked, so an unsupported option still leaves a created file
            // behind. Write-only access is enough because the method never reads the file back.
            FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
            // The writer keeps text in its own memory buffer and encodes it with the StreamWriter
            // default, UTF-8 without a byte order mark. AutoFlush is off by default, so parts of
            // the two large segments can stay in this buffer until the explicit Flush near the end
            // of the method. That is why the flush has to come before the stream is closed. Line
            // endings are whatever the built strings contain, which is carriage return plus line
            // feed throughout.
            StreamWriter sw = new StreamWriter(fs);
            // Every real number goes through this fixed culture, so the decimal separator is
            // always a point, whatever the machine's culture. Under a comma culture, 1.5 would
            // print as 1,5, and the emitted line new coord(1,5, 2) would pass three arguments to
            // the two-argument constructor. The pattern 0.######## keeps up to eight decimals,
            // drops trailing zeros and rounds the rest, so 25.0 prints as 25 and 0.123456789 as
            // 0.12345679. ImpellerNumber and the unit code go through plain ToString and do not
            // use this provider.
            IFormatProvider formater = new System.Globalization.CultureInfo("en-US");
            // Sets the underlying stream's position to offset zero so writing begins at the start
            // of the file. After FileMode.Create the file is empty, so the script fills the whole
            // file.
            sw.BaseStream.Seek(0, SeekOrigin.Begin);

           // Tip clearance in the unit of the emitted coordinates: ClearRatio is a plain
           // multiplier on the tip width after GetConvertedValue(BMunits). For example, a
           // ClearRatio of 0.02 and a converted TipWidth of 12.5 give 0.25. The value is computed
           // here but used only near the end of the method, where it decides whether clearance
           // lines are emitted and supplies both tip gaps. A zero or negative product, or NaN,
           // fails the greater-than-zero test there.
           double clrTipGap = ClearRatio * TipWidth.GetConvertedValue(BMunits);
             
           // Holds one script segment at a time. It is first set to the data section and written.
           // It is then reassigned to the geometry section, extended with the optional clearance
           // lines and the tail, and written a second time. Appends go onto the existing text, so
           // segment order in the file follows code order.
           string myString;
            // Inlet arrays read indices 0 and 1 of their X and Y sources, while hub, shroud and
            // outlet arrays read 0 to 3, so those sources need at least that many entries. TE
            // repeats Hub[3] and Shr[3], the spline end points. Camber arrays pair fixed stations
            // 0, 25, 50, 75 and 100 with entries 0 to 4 of HubBeta, HubTheta, ShrBeta and
            // ShrTheta, printed without unit conversion. HubThk starts at 0.7 times the hub
            // thickness, so 2.0 gives 1.4 at station 0, then 2.0 at 30 and 100. Edge, blade,
            // rotation and machine settings are literals; only nMain comes from the design.
            myString = "\r\n" + @"//Coordinates constructor function" + "\r\n" +
                @"function coord(X, Y)" + "\r\n" +
               @"{" + "\r\n" +  
	               "\tthis.X = X;" + "\r\n" +
	               "\tthis.Y = Y;" + "\r\n" +
               @"}" + "\r\n" +
               @"" + "\r\n" +
               @"//Hub Inlet Control Points" + "\r\n" +
               @"var HubIn = new Array();" + "\r\n" +
               @"HubIn[0] = new coord(" + @""+string.Format(formater,"{0:0.########}", HubInCtrlX[0].GetConvertedValue(BMunits)) +", " + @""+string.Format(formater, "{0:0.########}", HubInCtrlY[0].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"HubIn[1] = new coord(" + @"" + string.Format(formater, "{0:0.########}", HubInCtrlX[1].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", HubInCtrlY[1].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"" + "\r\n" +
               @"//Hub Control Points" + "\r\n" +
               @"var Hub = new Array();" + "\r\n" +
               @"Hub[0] = new coord(" + @"" + string.Format(formater, "{0:0.########}", HubCtrlX[0].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", HubCtrlY[0].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"Hub[1] = new coord(" + @"" + string.Format(formater, "{0:0.########}", HubCtrlX[1].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", HubCtrlY[1].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"Hub[2] = new coord(" + @"" + string.Format(formater, "{0:0.########}", HubCtrlX[2].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", HubCtrlY[2].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"Hub[3] = new coord(" + @"" + string.Format(formater, "{0:0.########}", HubCtrlX[3].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", HubCtrlY[3].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"" + "\r\n" +
               @"//Hub Outlet Points" + "\r\n" +
               @"var HubOut = new Array();" + "\r\n" +
               @"HubOut[0] = new coord(" + @"" + string.Format(formater, "{0:0.########}", HubOutCtrlX[0].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", HubOutCtrlY[0].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"HubOut[1] = new coord(" + @"" + string.Format(formater, "{0:0.########}", HubOutCtrlX[1].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", HubOutCtrlY[1].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"HubOut[2] = new coord(" + @"" + string.Format(formater, "{0:0.########}", HubOutCtrlX[2].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", HubOutCtrlY[2].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"HubOut[3] = new coord(" + @"" + string.Format(formater, "{0:0.########}", HubOutCtrlX[3].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", HubOutCtrlY[3].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"" + "\r\n" +
               @"//Shroud Inlet Control Points" + "\r\n" +
               @"var ShrIn = new Array();" + "\r\n" +
               @"ShrIn[0] = new coord(" + @"" + string.Format(formater, "{0:0.########}", ShrInCtrlX[0].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", ShrInCtrlY[0].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"ShrIn[1] = new coord(" + @"" + string.Format(formater, "{0:0.########}", ShrInCtrlX[1].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", ShrInCtrlY[1].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"" + "\r\n" +
               @"//Shroud Control Points" + "\r\n" +
               @"var Shr = new Array();" + "\r\n" +
               @"Shr[0] = new coord(" + @"" + string.Format(formater, "{0:0.########}", ShrCtrlX[0].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", ShrCtrlY[0].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"Shr[1] = new coord(" + @"" + string.Format(formater, "{0:0.########}", ShrCtrlX[1].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", ShrCtrlY[1].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"Shr[2] = new coord(" + @"" + string.Format(formater, "{0:0.########}", ShrCtrlX[2].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", ShrCtrlY[2].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"Shr[3] = new coord(" + @"" + string.Format(formater, "{0:0.########}", ShrCtrlX[3].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", ShrCtrlY[3].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"" + "\r\n" +
               @"//Shroud Outlet Points" + "\r\n" +
               @"var ShrOut = new Array();" + "\r\n" +
               @"ShrOut[0] = new coord(" + @"" + string.Format(formater, "{0:0.########}", ShrOutCtrlX[0].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", ShrOutCtrlY[0].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"ShrOut[1] = new coord(" + @"" + string.Format(formater, "{0:0.########}", ShrOutCtrlX[1].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", ShrOutCtrlY[1].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"ShrOut[2] = new coord(" + @"" + string.Format(formater, "{0:0.########}", ShrOutCtrlX[2].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", ShrOutCtrlY[2].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"ShrOut[3] = new coord(" + @"" + string.Format(formater, "{0:0.########}", ShrOutCtrlX[3].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", ShrOutCtrlY[3].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"" + "\r\n" +
               @"//Trailing Edge Points" + "\r\n" +
               @"var TE = new Array();" + "\r\n" +
               @"TE[0] = new coord(" + @"" + string.Format(formater, "{0:0.########}", HubCtrlX[3].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", HubCtrlY[3].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"TE[1] = new coord(" + @"" + string.Format(formater, "{0:0.########}", ShrCtrlX[3].GetConvertedValue(BMunits)) +", " + @"" + string.Format(formater, "{0:0.########}", ShrCtrlY[3].GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"" + "\r\n" +
               @"//Hub Camberline Definition" + "\r\n" +
               @"var HubBeta = new Array();" + "\r\n" +
               @"HubBeta[0] = new coord(0.0, " + @"" + string.Format(formater, "{0:0.########}", HubBeta[ 0]) +  ");" + "\r\n" +
               @"HubBeta[1] = new coord(25.0, " + @"" + string.Format(formater, "{0:0.########}", HubBeta[1]) + ");" + "\r\n" +
               @"HubBeta[2] = new coord(50.0, " + @"" + string.Format(formater, "{0:0.########}", HubBeta[2]) + ");" + "\r\n" +
               @"HubBeta[3] = new coord(75.0, " + @"" + string.Format(formater, "{0:0.########}", HubBeta[3]) + ");" + "\r\n" +
               @"HubBeta[4] = new coord(100.0, " + @"" + string.Format(formater, "{0:0.########}", HubBeta[4]) + ");" + "\r\n" +
               @"" + "\r\n" +
               @"var HubTheta = new Array();" + "\r\n" +
               @"HubTheta[0] = new coord(0.0, " + @"" + string.Format(formater, "{0:0.########}", HubTheta[0]) + ");" + "\r\n" +
               @"HubTheta[1] = new coord(25.0, " + @"" + string.Format(formater, "{0:0.########}", HubTheta[1]) + ");" + "\r\n" +
               @"HubTheta[2] = new coord(50.0, " + @"" + string.Format(formater, "{0:0.########}", HubTheta[2]) + ");" + "\r\n" +
               @"HubTheta[3] = new coord(75.0, " + @"" + string.Format(formater, "{0:0.########}", HubTheta[3]) + ");" + "\r\n" +
               @"HubTheta[4] = new coord(100.0, " + @"" + string.Format(formater, "{0:0.########}", HubTheta[4]) + ");" + "\r\n" +
               @"" + "\r\n" +
               @"var HubThk = new Array();" + "\r\n" +
               @"HubThk[0] = new coord(0.0, " + @"" + string.Format(formater, "{0:0.########}", 0.7f * HubImpThk.GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"HubThk[1] = new coord(30.0, " + @"" + string.Format(formater, "{0:0.########}", HubImpThk.GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"HubThk[2] = new coord(100.0, " + @"" + string.Format(formater, "{0:0.########}", HubImpThk.GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"" + "\r\n" +
               @"//Shroud Camberline Definition" + "\r\n" +
               @"var ShrBeta = new Array();" + "\r\n" +
               @"ShrBeta[0] = new coord(0.0, " + @"" + string.Format(formater, "{0:0.########}", ShrBeta[0]) + ");" + "\r\n" +
               @"ShrBeta[1] = new coord(25.0, " + @"" + string.Format(formater, "{0:0.########}", ShrBeta[1]) + ");" + "\r\n" +
               @"ShrBeta[2] = new coord(50.0, " + @"" + string.Format(formater, "{0:0.########}", ShrBeta[2]) + ");" + "\r\n" +
               @"ShrBeta[3] = new coord(75.0, " + @"" + string.Format(formater, "{0:0.########}", ShrBeta[3]) + ");" + "\r\n" +
               @"ShrBeta[4] = new coord(100.0, " + @"" + string.Format(formater, "{0:0.########}", ShrBeta[4]) + ");" + "\r\n" +
               @"" + "\r\n" +
               @"var ShrTheta = new Array();" + "\r\n" +
               @"ShrTheta[0] = new coord(0.0, " + @"" + string.Format(formater, "{0:0.########}", ShrTheta[0]) + ");" + "\r\n" +
               @"ShrTheta[1] = new coord(25.0, " + @"" + string.Format(formater, "{0:0.########}", ShrTheta[1]) + ");" + "\r\n" +
               @"ShrTheta[2] = new coord(50.0, " + @"" + string.Format(formater, "{0:0.########}", ShrTheta[2]) + ");" + "\r\n" +
               @"ShrTheta[3] = new coord(75.0, " + @"" + string.Format(formater, "{0:0.########}", ShrTheta[3]) + ");" + "\r\n" +
               @"ShrTheta[4] = new coord(100.0, " + @"" + string.Format(formater, "{0:0.########}", ShrTheta[4]) + ");" + "\r\n" +
               @"" + "\r\n" +
               @"var ShrThk = new Array();" + "\r\n" +
               @"ShrThk[0] = new coord(0.0, " + @"" + string.Format(formater, "{0:0.########}", ShrImpThk.GetConvertedValue(BMunits)) +");" + "\r\n" +
               @"ShrThk[1] = new coord(100.0, " + @"" + string.Format(formater, "{0:0.########}", ShrImpThk.GetConvertedValue(BMunits)) + ");" + "\r\n" +
               @"" + "\r\n" +
               @"//Leading & Trailing Edges" + "\r\n" +
               @"var LEType = 1; //0 Ellipse; 1 Cut-off; 2 Square" + "\r\n" +
               @"var HubLE_EllipseRatio = 4.0;" + "\r\n" +
               @"var ShrLE_EllipseRatio = 4.0;" + "\r\n" +
               @"" + "\r\n" +
               @"var TEType = 0; //0 Ellipse; 1 Cut-off; 2 Square" + "\r\n" +
               @"var HubTE_EllipseRatio = 4.0;" + "\r\n" +
               @"var ShrTE_EllipseRatio = 4.0;" + "\r\n" +
               @"" + "\r\n" +
               @"//Blade" + "\r\n" +
               @"var BladeType = 0; //0 Rotor; 1 Stator" + "\r\n" +
               @"var nMain = " + ImpellerNumber.ToString() + ";" + "\r\n" +
               @"var RotationType = 1; //1 RightHanded; -1 LeftHanded" + "\r\n" +
               @"var MachineType = 4; //Radial Turbine" + "\r\n" +
               @"";
            // Writes the data section before the spanwise option is examined. The JScript mainline
            // runs top to bottom and reads the arrays and variables declared here, such as Hub,
            // TE, HubBeta and nMain. This text must therefore come before the geometry section in
            // the file. The output may stay in the writer's buffer until the final Flush.
            sw.Write(myString);

           // Holds the surfacing code, which the script emits as its Surfacing variable and later
           // copies onto the blade's SurfConstruction property. The initial zero is only a
           // starting value: every path through the switch below either assigns a code or throws.
           int Surfacing = 0;
           // Translates the design's spanwise distribution option into the integer code written
           // into the script. Radial yields 2 and General yields 0, and these are the only two
           // options handled. The comment emitted beside the Surfacing variable lists code 1 as
           // well, but no branch here produces it, so a script from this method carries only 0 or
           // 2.
           switch (SpanwiseDistributionOption)
           {
               case VistaRTDOptionTypes.SpanwiseDistributionType.Radial:
                   Surfacing = 2; // Radial Element
                   break;
               case VistaRTDOptionTypes.SpanwiseDistributionType.General:
                   Surfacing = 0; // General
                   break;
               // Any other option value, such as a further enum member or an out-of-range integer
               // cast to the enum, ends the method with an ApplicationException. By then the file
               // has been created and the data section handed to the writer. The geometry section,
               // clearance lines and tail are never built, so the caller gets the exception and no
               // complete script.
               default:
                   throw new System.ApplicationException("VistaRTD: Unknown impeller vane spanwise distribution");
           }
           // planeSketchesOnly draws hidden construction-point sketches on the active plane, plus
           // visible hub, shroud, inlet, outlet, leading-edge and trailing-edge sketches. Each hub
           // or shroud contour is an inlet line plus two splines, and CoincidentCon ties each
           // spline's inner control points to dimensioned construction points. Dimension labels
           // sit at computed positions, so Hub[1].X of 2 and Hub[3].X of 10 place the HubP1X label
           // at x 6. The mainline then creates the rotated meridional plane, calls the function,
           // marks the sixteen control-point dimensions as reference, builds the flow path with
           // three span layers and starts the blade.
           myString = "\r\n" + @"var Surfacing = " + Surfacing + @" ; //0 General; 1 Ruled Element; 2 Radial Element" + "\r\n" +
               @"" + "\r\n" +
               @"function planeSketchesOnly (p)" + "\r\n" +
               @"{" + "\r\n" +	
               @"//Plane" + "\r\n" +
               @"p.Plane  = agb.GetActivePlane();" + "\r\n" +
               @"p.Origin = p.Plane.GetOrigin();" + "\r\n" +
               @"p.XAxis  = p.Plane.GetXAxis();" + "\r\n" +
               @"p.YAxis  = p.Plane.GetYAxis();" + "\r\n" +
               @"" + "\r\n" +
               @"//Sketch" + "\r\n" +
               @"p.SkHubDim = p.Plane.NewSketch();" + "\r\n" +
               @"p.SkHubDim.Name = " + '"' + "HubContour_Dim" + '"' + ";" + "\r\n" +
               @"p.SkHubDim.Visibility = -1;" + "\r\n" +
               @"" + "\r\n" +
               @"//Edges" + "\r\n" +
               @"with (p.SkHubDim)" + "\r\n" +
               @"{" + "\r\n" +
               "  p.HubPt0 = ConstructionPoint(Hub[0].X, Hub[0].Y);\t" + "\r\n" +
               @"  p.HubPt1 = ConstructionPoint(Hub[1].X, Hub[1].Y);" + "\r\n" +
               @"  p.HubPt2 = ConstructionPoint(Hub[2].X, Hub[2].Y);" + "\r\n" +
               @"  p.HubPt3 = ConstructionPoint(Hub[3].X, Hub[3].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  p.HubOutPt0 = ConstructionPoint(HubOut[0].X, HubOut[0].Y);" + "\r\n" +
               @"  p.HubOutPt1 = ConstructionPoint(HubOut[1].X, HubOut[1].Y);" + "\r\n" +
               @"  p.HubOutPt2 = ConstructionPoint(HubOut[2].X, HubOut[2].Y);" + "\r\n" +
               @"  p.HubOutPt3 = ConstructionPoint(HubOut[3].X, HubOut[3].Y);" + "\r\n" +
               @"}" + "\r\n" +
               @"" + "\r\n" +
               @"//Sketch" + "\r\n" +
               @"p.SkShrDim = p.Plane.NewSketch();" + "\r\n" +
               @"p.SkShrDim.Name = " + '"' + "ShroudContour_Dim" + '"' + ";" + "\r\n" +
               @"p.SkShrDim.Visibility = -1;" + "\r\n" +
               @"" + "\r\n" +
               @"//Edges" + "\r\n" +
               @"with (p.SkShrDim)" + "\r\n" +
               @"{" + "\r\n" +
               @"  p.ShrPt0 = ConstructionPoint(Shr[0].X, Shr[0].Y);" + "\r\n" +
               @"  p.ShrPt1 = ConstructionPoint(Shr[1].X, Shr[1].Y);" + "\r\n" +
               @"  p.ShrPt2 = ConstructionPoint(Shr[2].X, Shr[2].Y);" + "\r\n" +
               @"  p.ShrPt3 = ConstructionPoint(Shr[3].X, Shr[3].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  p.ShrOutPt0 = ConstructionPoint(ShrOut[0].X, ShrOut[0].Y);" + "\r\n" +
               @"  p.ShrOutPt1 = ConstructionPoint(ShrOut[1].X, ShrOut[1].Y);" + "\r\n" +
               @"  p.ShrOutPt2 = ConstructionPoint(ShrOut[2].X, ShrOut[2].Y);" + "\r\n" +
               @"  p.ShrOutPt3 = ConstructionPoint(ShrOut[3].X, ShrOut[3].Y);" + "\r\n" +
               @"}" + "\r\n" +
               @"" + "\r\n" +
               @"//Sketch" + "\r\n" +
               @"p.SkHub = p.Plane.NewSketch();" + "\r\n" +
               @"p.SkHub.Name = " + '"' + "HubContour" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"//Edges" + "\r\n" +
               @"with (p.SkHub)" + "\r\n" +
               @"{" + "\r\n" +
               @"  p.LnHubIn = Line(HubIn[0].X, HubIn[0].Y, HubIn[1].X, HubIn[1].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  p.SpHub = SplineBegin();" + "\r\n" +
               @"  with(p.SpHub)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    SplineFlexibility = agc.Yes;" + "\r\n" +
               @"    SplineXY(Hub[0].X, Hub[0].Y);" + "\r\n" +
               @"    SplineXY(Hub[3].X, Hub[3].Y);" + "\r\n" +
               @"    SplineFitPtEnd();" + "\r\n" +
               @"  }" + "\r\n" +
               @"  with(p.SpHub)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    p.SpHub_Control1 = CreateSplineCtrlPoint(0, Hub[1].X, Hub[1].Y);" + "\r\n" +
               @"    p.SpHub_Control2 = CreateSplineCtrlPoint(1, Hub[2].X, Hub[2].Y);" + "\r\n" +
               @"  }" + "\r\n" +
               @"" + "\r\n" +
               @"  p.SpHubOut = SplineBegin();" + "\r\n" +
               @"  with(p.SpHubOut)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    SplineFlexibility = agc.Yes;" + "\r\n" +
               @"    SplineXY(HubOut[0].X, HubOut[0].Y);" + "\r\n" +
               @"    SplineXY(HubOut[3].X, HubOut[3].Y);" + "\r\n" +
               @"    SplineFitPtEnd();" + "\r\n" +
               @"  }" + "\r\n" +
               @"  with(p.SpHubOut)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    p.SpHubOut_Control1 = CreateSplineCtrlPoint(0, HubOut[1].X, HubOut[1].Y);" + "\r\n" +
               @"    p.SpHubOut_Control2 = CreateSplineCtrlPoint(1, HubOut[2].X, HubOut[2].Y);" + "\r\n" +
               @"  }" + "\r\n" +
               @"}" + "\r\n" +
               @"" + "\r\n" +
               @"//Sketch" + "\r\n" +
               @"p.SkShr = p.Plane.NewSketch();" + "\r\n" +
               @"p.SkShr.Name = " + '"' + "ShroudContour" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"//Edges" + "\r\n" +
               @"with (p.SkShr)" + "\r\n" +
               @"{" + "\r\n" +
               @"  p.LnShrIn = Line(ShrIn[0].X, ShrIn[0].Y, ShrIn[1].X, ShrIn[1].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  p.SpShr = SplineBegin();" + "\r\n" +
               @"  with(p.SpShr)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    SplineFlexibility = agc.Yes;" + "\r\n" +
               @"    SplineXY(Shr[0].X, Shr[0].Y);" + "\r\n" +
               @"    SplineXY(Shr[3].X, Shr[3].Y);" + "\r\n" +
               @"    SplineFitPtEnd();" + "\r\n" +
               @"  }" + "\r\n" +
               @"  with(p.SpShr)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    p.SpShr_Control1 = CreateSplineCtrlPoint(0, Shr[1].X, Shr[1].Y);" + "\r\n" +
               @"    p.SpShr_Control2 = CreateSplineCtrlPoint(1, Shr[2].X, Shr[2].Y);" + "\r\n" +
               @"  }" + "\r\n" +
               @"" + "\r\n" +
               @"  p.SpShrOut = SplineBegin();" + "\r\n" +
               @"  with(p.SpShrOut)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    SplineFlexibility = agc.Yes;" + "\r\n" +
               @"    SplineXY(ShrOut[0].X, ShrOut[0].Y);" + "\r\n" +
               @"    SplineXY(ShrOut[3].X, ShrOut[3].Y);" + "\r\n" +
               @"    SplineFitPtEnd();" + "\r\n" +
               @"  }" + "\r\n" +
               @"  with(p.SpShrOut)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    p.SpShrOut_Control1 = CreateSplineCtrlPoint(0, ShrOut[1].X, ShrOut[1].Y);" + "\r\n" +
               @"    p.SpShrOut_Control2 = CreateSplineCtrlPoint(1, ShrOut[2].X, ShrOut[2].Y);" + "\r\n" +
               @"  }" + "\r\n" +
               @"}" + "\r\n" +
               @"" + "\r\n" +
               @"//Sketch" + "\r\n" +
               @"p.SkInlet = p.Plane.NewSketch();" + "\r\n" +
               @"p.SkInlet.Name = " + '"' + "InletContour" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"//Edges" + "\r\n" +
               @"with (p.SkInlet)" + "\r\n" +
               @"{" + "\r\n" +
               @"  p.LnInlet = Line(HubIn[0].X, HubIn[0].Y, ShrIn[0].X, ShrIn[0].Y);" + "\r\n" +
               @"}" + "\r\n" +
               @"" + "\r\n" +
               @"//Sketch" + "\r\n" +
               @"p.SkOutlet = p.Plane.NewSketch();" + "\r\n" +
               @"p.SkOutlet.Name = " + '"' + "OutletContour" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"//Edges" + "\r\n" +
               @"with (p.SkOutlet)" + "\r\n" +
               @"{" + "\r\n" +
               @"  p.LnOutlet = Line(HubOut[3].X, HubOut[3].Y, ShrOut[3].X, ShrOut[3].Y);" + "\r\n" +
               @"}" + "\r\n" +
               @"" + "\r\n" +
               @"//Sketch" + "\r\n" +
               @"p.SkLE = p.Plane.NewSketch();" + "\r\n" +
               @"p.SkLE.Name = " + '"' + "LEContour" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"//Edges" + "\r\n" +
               @"with (p.SkLE)" + "\r\n" +
               @"{" + "\r\n" +
               @"  p.LnLE = Line(Hub[0].X, Hub[0].Y, Shr[0].X, Shr[0].Y);" + "\r\n" +
               @"}" + "\r\n" +
               @"" + "\r\n" +
               @"//Sketch" + "\r\n" +
               @"p.SkTE = p.Plane.NewSketch();" + "\r\n" +
               @"p.SkTE.Name = " + '"' + "TEContour" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"//Edges" + "\r\n" +
               @"with (p.SkTE)" + "\r\n" +
               @"{" + "\r\n" +
               @"  p.LnTE = Line(TE[0].X, TE[0].Y, TE[1].X, TE[1].Y);" + "\r\n" +
               @"}" + "\r\n" +
               @"" + "\r\n" +
               @"//Dimensions and/or constraints" + "\r\n" +
               @"with (p.Plane)" + "\r\n" +
               @"{" + "\r\n" +
               @"  //Dimensions" + "\r\n" +
               @"  var dim;" + "\r\n" +
               @"" + "\r\n" +
               @"  p.dimHubP1X = HorizontalDim(p.HubPt3, Hub[3].X, Hub[3].Y, " + "\r\n" +
               @"    p.HubPt1, Hub[1].X, Hub[1].Y, " + "\r\n" +
               @"    (0.5 * (Hub[1].X + Hub[3].X)), Hub[1].Y);" + "\r\n" +
               @"  if(p.dimHubP1X) p.dimHubP1X.Name = " + '"' + "HubP1X" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"  p.dimHubP2X = HorizontalDim(p.HubPt3, Hub[3].X, Hub[3].Y, " + "\r\n" +
               @"    p.HubPt2, Hub[2].X, Hub[2].Y, " + "\r\n" +
               @"    (0.5 * (Hub[2].X + Hub[3].X)), Hub[2].Y);" + "\r\n" +
               @"  if(p.dimHubP2X) p.dimHubP2X.Name = " + '"' + "HubP2X" + '"' + ";" + "\r\n" +
               @"  " + "\r\n" +
               @"  p.dimHubP1Y = VerticalDim(p.Origin, 0.0, 0.0, " + "\r\n" +
               @"    p.HubPt1, Hub[1].X, Hub[1].Y, " + "\r\n" +
               @"    Hub[1].X, (0.5 * Hub[1].Y));" + "\r\n" +
               @"  if(p.dimHubP1Y) p.dimHubP1Y.Name = " + '"' + "HubP1Y" + '"' + ";" + "\r\n" +
               @"  " + "\r\n" +
               @"  p.dimHubP2Y = VerticalDim(p.Origin, 0.0, 0.0, " + "\r\n" +
               @"    p.HubPt2, Hub[2].X, Hub[2].Y, " + "\r\n" +
               @"    Hub[2].X, (0.5 * Hub[2].Y));" + "\r\n" +
               @"  if(p.dimHubP2Y) p.dimHubP2Y.Name = " + '"' + "HubP2Y" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"" + "\r\n" +
               @"  p.dimHubOutP1X = HorizontalDim(p.HubOutPt3, HubOut[3].X, HubOut[3].Y, " + "\r\n" +
               @"    p.HubOutPt1, HubOut[1].X, HubOut[1].Y, " + "\r\n" +
               @"    (0.5 * (HubOut[1].X + HubOut[3].X)), HubOut[1].Y);" + "\r\n" +
               @"  if(p.dimHubOutP1X) p.dimHubOutP1X.Name = " + '"' + "HubOutletP1X" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"  p.dimHubOutP2X = HorizontalDim(p.HubOutPt3, HubOut[3].X, HubOut[3].Y, " + "\r\n" +
               @"    p.HubOutPt2, HubOut[2].X, HubOut[2].Y, " + "\r\n" +
               @"    (0.5 * (HubOut[2].X + HubOut[3].X)), HubOut[2].Y);" + "\r\n" +
               @"  if(p.dimHubOutP2X) p.dimHubOutP2X.Name = " + '"' + "HubOutletP2X" + '"' + ";" + "\r\n" +
               @"  " + "\r\n" +
               @"  p.dimHubOutP1Y = VerticalDim(p.Origin, 0.0, 0.0, " + "\r\n" +
               @"    p.HubOutPt1, HubOut[1].X, HubOut[1].Y, " + "\r\n" +
               @"    HubOut[1].X, (0.5 * HubOut[1].Y));" + "\r\n" +
               @"  if(p.dimHubOutP1Y) p.dimHubOutP1Y.Name = " + '"' + "HubOutletP1Y" + '"' + ";" + "\r\n" +
               @"  " + "\r\n" +
               @"  p.dimHubOutP2Y = VerticalDim(p.Origin, 0.0, 0.0, " + "\r\n" +
               @"    p.HubOutPt2, HubOut[2].X, HubOut[2].Y, " + "\r\n" +
               @"    HubOut[2].X, (0.5 * HubOut[2].Y));" + "\r\n" +
               @"  if(p.dimHubOutP2Y) p.dimHubOutP2Y.Name = " + '"' + "HubOutletP2Y" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"" + "\r\n" +
               @"  p.dimShrP1X = HorizontalDim(p.ShrPt3, Shr[3].X, Shr[3].Y, " + "\r\n" +
               @"    p.ShrPt1, Shr[1].X, Shr[1].Y, " + "\r\n" +
               @"    (0.5 * (Shr[1].X + Shr[3].X)), Shr[1].Y);" + "\r\n" +
               @"  if(p.dimShrP1X) p.dimShrP1X.Name = " + '"' + "ShroudP1X" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"  p.dimShrP2X = HorizontalDim(p.ShrPt3, Shr[3].X, Shr[3].Y, " + "\r\n" +
               @"    p.ShrPt2, Shr[2].X, Shr[2].Y, " + "\r\n" +
               @"    (0.5 * (Shr[2].X + Shr[3].X)), Shr[2].Y);" + "\r\n" +
               @"  if(p.dimShrP2X) p.dimShrP2X.Name = " + '"' + "ShroudP2X" + '"' + ";" + "\r\n" +
               @"  " + "\r\n" +
               @"  p.dimShrP1Y = VerticalDim(p.Origin, 0.0, 0.0, " + "\r\n" +
               @"    p.ShrPt1, Shr[1].X, Shr[1].Y, " + "\r\n" +
               @"    Shr[1].X, (0.5 * Shr[1].Y));" + "\r\n" +
               @"  if(p.dimShrP1Y) p.dimShrP1Y.Name = " + '"' + "ShroudP1Y" + '"' + ";" + "\r\n" +
               @"  " + "\r\n" +
               @"  p.dimShrP2Y = VerticalDim(p.Origin, 0.0, 0.0, " + "\r\n" +
               @"    p.ShrPt2, Shr[2].X, Shr[2].Y, " + "\r\n" +
               @"    Shr[2].X, (0.5 * Shr[2].Y));" + "\r\n" +
               @"  if(p.dimShrP2Y) p.dimShrP2Y.Name = " + '"' + "ShroudP2Y" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"" + "\r\n" +
               @"  p.dimShrOutP1X = HorizontalDim(p.ShrOutPt3, ShrOut[3].X, ShrOut[3].Y, " + "\r\n" +
               @"    p.ShrOutPt1, ShrOut[1].X, ShrOut[1].Y, " + "\r\n" +
               @"    (0.5 * (ShrOut[1].X + ShrOut[3].X)), ShrOut[1].Y);" + "\r\n" +
               @"  if(p.dimShrOutP1X) p.dimShrOutP1X.Name = " + '"' + "ShroudOutletP1X" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"  p.dimShrOutP2X = HorizontalDim(p.ShrOutPt3, ShrOut[3].X, ShrOut[3].Y, " + "\r\n" +
               @"    p.ShrOutPt2, ShrOut[2].X, ShrOut[2].Y, " + "\r\n" +
               @"    (0.5 * (ShrOut[2].X + ShrOut[3].X)), ShrOut[2].Y);" + "\r\n" +
               @"  if(p.dimShrOutP2X) p.dimShrOutP2X.Name = " + '"' + "ShroudOutletP2X" + '"' + ";" + "\r\n" +
               @"  " + "\r\n" +
               @"  p.dimShrOutP1Y = VerticalDim(p.Origin, 0.0, 0.0, " + "\r\n" +
               @"    p.ShrOutPt1, ShrOut[1].X, ShrOut[1].Y, " + "\r\n" +
               @"    ShrOut[1].X, (0.5 * ShrOut[1].Y));" + "\r\n" +
               @"  if(p.dimShrOutP1Y) p.dimShrOutP1Y.Name = " + '"' + "ShroudOutletP1Y" + '"' + ";" + "\r\n" +
               @"  " + "\r\n" +
               @"  p.dimShrOutP2Y = VerticalDim(p.Origin, 0.0, 0.0, " + "\r\n" +
               @"    p.ShrOutPt2, ShrOut[2].X, ShrOut[2].Y, " + "\r\n" +
               @"    ShrOut[2].X, (0.5 * ShrOut[2].Y));" + "\r\n" +
               @"  if(p.dimShrOutP2Y) p.dimShrOutP2Y.Name = " + '"' + "ShroudOutletP2Y" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @" " + "\r\n" +
               @"  p.AxialLength = HorizontalDim(p.Origin, 0.0, 0.0," + "\r\n" +
               "\t\t\t\tp.SpHub.End, Hub[3].X, Hub[3].Y," + "\r\n" +
               "\t\t\t\t0.5 * Hub[3].X, -0.2 * Hub[3].Y);" + "\r\n" +
               @"  if(p.AxialLength) p.AxialLength.Name = " + '"' + "AxialLength" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"  p.TipWidth = HorizontalDim(p.LnLE.Base, Hub[0].X, Hub[0].Y, " + "\r\n" +
               "\t\t\t     p.LnLE.End, Shr[0].X, Shr[0].Y," + "\r\n" +
               "\t\t\t     -1.0 * Shr[0].X, 1.2 * Shr[0].Y);" + "\r\n" +
               @"  if(p.TipWidth) p.TipWidth.Name = " + '"' + "TipWidth" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"  p.TipRadius = VerticalDim(p.Origin, 0.0, 0.0," + "\r\n" +
               "\t\t\t    p.LnLE.Base, Hub[0].X, Hub[0].Y," + "\r\n" +
               "\t\t\t    -1.0 * Shr[0].X, 0.5 * Shr[0].Y);" + "\r\n" +
               @"  if(p.TipRadius) p.TipRadius.Name = " + '"' + "TipRadius" + '"' + ";" + "\r\n" +
               @"  " + "\r\n" +
               @"  p.HubRadius = VerticalDim(p.Origin, 0.0, 0.0," + "\r\n" +
               "\t\t\t    p.SpHub.End, Hub[3].X, Hub[3].Y," + "\r\n" +
               "\t\t\t    1.4 * HubOut[3].X, 0.5 * Hub[3].Y);" + "\r\n" +
               @"  if(p.HubRadius) p.HubRadius.Name = " + '"' + "HubRadius" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"  p.ExitHeight = VerticalDim(p.SpHub.End, Hub[3].X, Hub[3].Y," + "\r\n" +
               "\t\t\t     p.SpShr.End, Shr[3].X, Shr[3].Y," + "\r\n" +
               "\t\t\t     1.2 * HubOut[3].X, 0.5 * (Hub[3].Y + Shr[3].Y));" + "\r\n" +
               @"  if(p.ExitHeight) p.ExitHeight.Name = " + '"' + "ExitHeight" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"  p.TEinclination = AngleDim(p.XAxis, 50.0, 0.0," + "\r\n" +
               "\t\t\t     p.LnTE, TE[1].X, TE[1].Y," + "\r\n" +
               "\t\t\t     1.3 * TE[0].X, 0.5 * TE[0].Y);" + "\r\n" +
               @"  if(p.TEinclination) p.TEinclination.Name = " + '"' + "TEinclination" + '"' + ";" + "\r\n" +
               @"" + "\r\n" +
               @"" + "\r\n" +
               @"  //Constraints" + "\r\n" +
               @"  EqualDistanceCon(p.SpHub.End, p.YAxis, p.SpShr.End, p.YAxis);" + "\r\n" +
               @"" + "\r\n" +
               @"  //Hub" + "\r\n" +
               @"  CoincidentCon(p.LnHubIn.End, HubIn[1].X, HubIn[1].Y," + "\r\n" +
               @"        p.SpHub.Base, Hub[0].X, Hub[0].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpHub.Base, Hub[0].X, Hub[0].Y," + "\r\n" +
               "\t\tp.HubPt0, Hub[0].X, Hub[0].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpHub_Control1, Hub[1].X, Hub[1].Y, " + "\r\n" +
               @"        p.HubPt1, Hub[1].X, Hub[1].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpHub_Control2, Hub[2].X, Hub[2].Y, " + "\r\n" +
               @"        p.HubPt2, Hub[2].X, Hub[2].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpHub.End, Hub[3].X, Hub[3].Y," + "\r\n" +
               "\t\tp.HubPt3, Hub[3].X, Hub[3].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpHub.End, Hub[3].X, Hub[3].Y," + "\r\n" +
               "\t\tp.SpHubOut.Base, HubOut[0].X, HubOut[0].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpHubOut.Base, HubOut[0].X, HubOut[0].Y," + "\r\n" +
               "\t\tp.HubOutPt0, HubOut[0].X, HubOut[0].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpHubOut_Control1, HubOut[1].X, HubOut[1].Y, " + "\r\n" +
               @"        p.HubOutPt1, HubOut[1].X, HubOut[1].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpHubOut_Control2, HubOut[2].X, HubOut[2].Y, " + "\r\n" +
               @"        p.HubOutPt2, HubOut[2].X, HubOut[2].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpHubOut.End, HubOut[3].X, HubOut[3].Y," + "\r\n" +
               "\t\tp.HubOutPt3, HubOut[3].X, HubOut[3].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.LnHubIn.Base, 0.0, HubIn[0].Y," + "\r\n" +
               "\t\tp.YAxis, 0.0, HubIn[0].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.LnHubIn.End, 0.0, HubIn[1].Y," + "\r\n" +
               "\t\tp.YAxis, 0.0, HubIn[1].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  //Shroud" + "\r\n" +
               @"  CoincidentCon(p.LnShrIn.End, ShrIn[1].X, ShrIn[1].Y," + "\r\n" +
               "\t\tp.SpShr.Base, Shr[0].X, Shr[0].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpShr.Base, Shr[0].X, Shr[0].Y," + "\r\n" +
               "\t\tp.ShrPt0, Shr[0].X, Shr[0].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpShr_Control1, Shr[1].X, Shr[1].Y, " + "\r\n" +
               @"        p.ShrPt1, Shr[1].X, Shr[1].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpShr_Control2, Shr[2].X, Shr[2].Y, " + "\r\n" +
               @"        p.ShrPt2, Shr[2].X, Shr[2].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpShr.End, Shr[3].X, Shr[3].Y," + "\r\n" +
               "\t\tp.ShrPt3, Shr[3].X, Shr[3].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpShr.End, Shr[3].X, Shr[3].Y," + "\r\n" +
               "\t\tp.SpShrOut.Base, ShrOut[0].X, ShrOut[0].Y);  " + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpShrOut.Base, ShrOut[0].X, ShrOut[0].Y," + "\r\n" +
               "\t\tp.ShrOutPt0, ShrOut[0].X, ShrOut[0].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpShrOut_Control1, ShrOut[1].X, ShrOut[1].Y, " + "\r\n" +
               @"        p.ShrOutPt1, ShrOut[1].X, ShrOut[1].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpShrOut_Control2, ShrOut[2].X, ShrOut[2].Y, " + "\r\n" +
               @"        p.ShrOutPt2, ShrOut[2].X, ShrOut[2].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.SpShrOut.End, ShrOut[3].X, ShrOut[3].Y," + "\r\n" +
               "\t\tp.ShrOutPt3, ShrOut[3].X, ShrOut[3].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  //Inlet" + "\r\n" +
               @"  CoincidentCon(p.LnInlet.Base, HubIn[0].X, HubIn[0].Y," + "\r\n" +
               "\t\tp.LnHubIn.Base, HubIn[0].X, HubIn[0].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.LnInlet.End, ShrIn[0].X, ShrIn[0].Y," + "\r\n" +
               "\t\tp.LnShrIn.Base, ShrIn[0].X, ShrIn[0].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  HorizontalCon(p.LnInlet);" + "\r\n" +
               @"" + "\r\n" +
               @"  //Outlet" + "\r\n" +
               @"  CoincidentCon(p.LnOutlet.Base, HubOut[1].X, HubOut[1].Y," + "\r\n" +
               "\t\tp.SpHubOut.End, HubOut[3].X, HubOut[3].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.LnOutlet.End, ShrOut[1].X, ShrOut[1].Y," + "\r\n" +
               "\t\tp.SpShrOut.End, ShrOut[3].X, ShrOut[3].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  VerticalCon(p.LnOutlet);" + "\r\n" +
               @"" + "\r\n" +
               @"  //Leading Edge" + "\r\n" +
               @"  CoincidentCon(p.LnLE.Base, Hub[0].X, Hub[0].Y," + "\r\n" +
               "\t\tp.SpHub.Base, Hub[0].X, Hub[0].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.LnLE.End, Shr[0].X, Shr[0].Y," + "\r\n" +
               "\t\tp.SpShr.Base, Shr[0].X, Shr[0].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  HorizontalCon(p.LnLE);" + "\r\n" +
               @"" + "\r\n" +
               @"  //Trailing Edge" + "\r\n" +
               @"  CoincidentCon(p.LnTE.Base, TE[0].X, TE[0].Y," + "\r\n" +
               "\t\tp.SpHub, TE[0].X, TE[0].Y);" + "\r\n" +
               @"" + "\r\n" +
               @"  CoincidentCon(p.LnTE.End, TE[1].X, TE[1].Y," + "\r\n" +
               "\t\tp.SpShr, TE[1].X, TE[1].Y);" + "\r\n" +
               @"}" + "\r\n" +
               @"p.Plane.EvalDimCons(); //Final evaluate of all dimensions and constraints in plane" + "\r\n" +
               @"" + "\r\n" +
               @"return p;" + "\r\n" +
               @"} //End Plane JScript function: planeSketchesOnly" + "\r\n" +
               @"" + "\r\n" +
               @"// Start of the script mainline" + "\r\n" +
               @"" + "\r\n" +
               @"var bg = ag.wb.AddinManager.Addin(" + '"' + "BladeEditor" + '"' + ");" + "\r\n" +
               @"if( !bg || !bg.PagePath )" + "\r\n" +
               @"{" + "\r\n" +
               @"  var messagestring = ag.stringTable.String(" + '"' + "ID_BM_NOT_AVAILABLE" + '"' + ");" + "\r\n" +
               @"  var captionstring = ag.stringTable.String(" + '"' + "MelmedexWorkBench" + '"' + ");" + "\r\n" +
               @"  ag.guiScript.wbErrorMsgBox(messagestring, captionstring);" + "\r\n" +
               @"}" + "\r\n" +
               @"else" + "\r\n" +
               @"{" + "\r\n" +
               @"  var BMScript = bg.BMScript;" + "\r\n" +
               @"" + "\r\n" +
               @"  //Set units" + "\r\n" +
               @"  ag.m.setUnits(" + ((int)BMunitsOption).ToString() + ", 0, 0);" + "\r\n" +
               @"" + "\r\n" +
               @"  // Turn off autoconstraints" + "\r\n" +
               @"  BMScript.bm.bg.SetDMAutoCon(0, 0);" + "\r\n" +
               @"" + "\r\n" +
               @"  // Create the Meridional Plane" + "\r\n" +
               @"  var MerPlane = agb.PlaneFromPlane(agb.GetXYPlane());" + "\r\n" +
               @"  with (MerPlane)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    Name = " + '"' + "MerPlane1" + '"' + ";" + "\r\n" +
               @"    AddTransform(agc.XformGlobalYRotate, -90);" + "\r\n" +
               @"    AddTransform(agc.XformGlobalZRotate, -90);" + "\r\n" +
               @"  }" + "\r\n" +
               @"  agb.Regen();" + "\r\n" +
               @"  agb.SetActivePlane(MerPlane);" + "\r\n" +
               @"" + "\r\n" +
               @"  //Create the meridional contours" + "\r\n" +
               @"  var ps1 = planeSketchesOnly (new Object());" + "\r\n" +
               @"" + "\r\n" +
               @"  //Set the Dimensions as Reference Only" + "\r\n" +
               @"  ps1.dimHubP1X.DimRefFlag = agc.Yes;" + "\r\n" +
               @"  ps1.dimHubP2X.DimRefFlag = agc.Yes;" + "\r\n" +
               @"  ps1.dimHubP1Y.DimRefFlag = agc.Yes;" + "\r\n" +
               @"  ps1.dimHubP2Y.DimRefFlag = agc.Yes;" + "\r\n" +
               @"" + "\r\n" +
               @"  ps1.dimHubOutP1X.DimRefFlag = agc.Yes;" + "\r\n" +
               @"  ps1.dimHubOutP2X.DimRefFlag = agc.Yes;" + "\r\n" +
               @"  ps1.dimHubOutP1Y.DimRefFlag = agc.Yes;" + "\r\n" +
               @"  ps1.dimHubOutP2Y.DimRefFlag = agc.Yes;" + "\r\n" +
               @"" + "\r\n" +
               @"  ps1.dimShrP1X.DimRefFlag = agc.Yes;" + "\r\n" +
               @"  ps1.dimShrP2X.DimRefFlag = agc.Yes;" + "\r\n" +
               @"  ps1.dimShrP1Y.DimRefFlag = agc.Yes;" + "\r\n" +
               @"  ps1.dimShrP2Y.DimRefFlag = agc.Yes;" + "\r\n" +
               @"" + "\r\n" +
               @"  ps1.dimShrOutP1X.DimRefFlag = agc.Yes;" + "\r\n" +
               @"  ps1.dimShrOutP2X.DimRefFlag = agc.Yes;" + "\r\n" +
               @"  ps1.dimShrOutP1Y.DimRefFlag = agc.Yes;" + "\r\n" +
               @"  ps1.dimShrOutP2Y.DimRefFlag = agc.Yes;" + "\r\n" +
               @"  " + "\r\n" +
               @"  // Create the flow path feature" + "\r\n" +
               @"  var host = BMScript.CreateFlowPath();" + "\r\n" +
               @"  var flowpath = host.GetListviewObject();" + "\r\n" +
               @"  with (flowpath)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    RotationDirection = RotationType;" + "\r\n" +
               @"    DeviceType = MachineType;" + "\r\n" +
               @"    PutHubContour(ps1.SkHub);" + "\r\n" +
               @"    PutShroudContour(ps1.SkShr);" + "\r\n" +
               @"    PutInletContour(ps1.SkInlet);" + "\r\n" +
               @"    PutOutletContour(ps1.SkOutlet);" + "\r\n" +
               @"    InsertSpanLayer(0.25);" + "\r\n" +
               @"    InsertSpanLayer(0.5);" + "\r\n" +
               @"    InsertSpanLayer(0.75);" + "\r\n" +
               @"  }" + "\r\n" +
               @"  agb.Regen(); // update the model" + "\r\n" +
               @"" + "\r\n" +
               @"  // Create the blade feature for the Impeller" + "\r\n" +
               @"  host = BMScript.CreateBlade();" + "\r\n" +
               @"  var ImpBlade = host.GetListviewObject();" + "\r\n" +
               @"  ImpBlade.Name = " + '"' + "Blade1" + '"' + ";" + "\r\n" +
               @"  ImpBlade.BladeType = BladeType;                       " + "\r\n" +
               @"  ImpBlade.PutFlowPath(flowpath);" + "\r\n" +
               @"  ImpBlade.NumBladeSet = nMain;";
              // Only a strictly positive gap adds clearance lines. With a gap of 0.25, the script
              // gains a clearance type assignment and both tip gaps are set to 0.25. With zero, a
              // negative value or NaN, the comparison is false and the script assigns no shroud
              // tip clearance property at all. The tail is then appended directly after the
              // NumBladeSet statement.
              if (clrTipGap > 0.0)
              {
                  // Starts with a line break because the geometry section stops right after the
                  // NumBladeSet statement without one. The gap uses the shorter pattern 0.#####,
                  // keeping five decimals instead of eight, so 0.0123456 prints as 0.01235. Both
                  // gaps receive the same value, so the emitted clearance is equal at the leading
                  // and trailing edge.
                  myString = myString + "\r\n" +
               @"  ImpBlade.ShroudTipClearanceType = 2;" + "\r\n" +
               @"  ImpBlade.ShroudLETipGap = " + @"" + string.Format(formater, "{0:0.#####}", clrTipGap) + ";" + "\r\n" +
               @"  ImpBlade.ShroudTETipGap = " + @"" + string.Format(formater, "{0:0.#####}", clrTipGap) + ";" ;
              }  // no clearance defined.

              // Opens with a line break for the same reason as the clearance lines. Its closing
              // brace ends the else block begun in the geometry section, so it must be appended
              // last. Five camber definitions follow. Indices 0 and 4 are user-defined from the
              // hub and shroud arrays, each anchored by ThetaReference and ThetaAtRef taken from
              // the station-0 theta point, while indices 1 to 3 are interpolated. Thickness
              // splines come from HubThk and ShrThk. Throat area and export features are then
              // created for the same blade, with a regeneration after each.
              myString = myString + "\r\n" +
               @"  ImpBlade.PutLEContour(ps1.SkLE);" + "\r\n" +
               @"  ImpBlade.PutTEContour(ps1.SkTE);" + "\r\n" +
               @"  ImpBlade.LEDetails.LEEndType = LEType;" + "\r\n" +
               @"  ImpBlade.LEDetails.LERatioAtHub = HubLE_EllipseRatio;" + "\r\n" +
               @"  ImpBlade.LEDetails.LERatioAtShroud = ShrLE_EllipseRatio;" + "\r\n" +
               @"  ImpBlade.TEDetails.TEEndType = TEType;" + "\r\n" +
               @"  ImpBlade.TEDetails.TERatioAtHub = HubTE_EllipseRatio;" + "\r\n" +
               @"  ImpBlade.TEDetails.TERatioAtShroud = ShrTE_EllipseRatio;" + "\r\n" +
               @"  ImpBlade.SurfConstruction = Surfacing;" + "\r\n" +
               @"  agb.Regen(); // update the model" + "\r\n" +
               @"" + "\r\n" +
               @"  // Extract the default Camberlines from the Impeller" + "\r\n" +
               @"  var ImpCmbThkDetails = ImpBlade.CmbThkDefDetails;" + "\r\n" +
               @"  var ImpCam1 = ImpCmbThkDetails.GetCmbThkDef(0);" + "\r\n" +
               @"  var ImpCam2 = ImpCmbThkDetails.GetCmbThkDef(1);" + "\r\n" +
               @"  var ImpCam3 = ImpCmbThkDetails.GetCmbThkDef(2);" + "\r\n" +
               @"  var ImpCam4 = ImpCmbThkDetails.GetCmbThkDef(3);" + "\r\n" +
               @"  var ImpCam5 = ImpCmbThkDetails.GetCmbThkDef(4);" + "\r\n" +
               @"  ImpCam1.Defined = 1;" + "\r\n" +
               @"  ImpCam2.Defined = 1;" + "\r\n" +
               @"  ImpCam3.Defined = 1;" + "\r\n" +
               @"  ImpCam4.Defined = 1;" + "\r\n" +
               @"  ImpCam5.Defined = 1;" + "\r\n" +
               @"" + "\r\n" +
               @"  // Create the Camberlines for the Impeller" + "\r\n" +
               @"  //hub" + "\r\n" +
               @"  var ImpAngleDef1 = ImpCam1.GetCamberline();" + "\r\n" +
               @"  with(ImpAngleDef1)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    AngleDef = 1; // user defined" + "\r\n" +
               @"    AngleDefType = 1; // Switch to Beta" + "\r\n" +
               @"    ThetaReference = HubTheta[0].X;" + "\r\n" +
               @"    ThetaAtRef = HubTheta[0].Y; //LE Theta" + "\r\n" +
               @"    SetupSegmentStart(0, 0, BMScript.bm.c.SegSpline);" + "\r\n" +
               @"    for(var n=0; n<HubBeta.length; n++)" + "\r\n" +
               @"    {" + "\r\n" +
               @"      AddControlPoint(HubBeta[n].X, HubBeta[n].Y);" + "\r\n" +
               @"    }" + "\r\n" +
               @"    SetupSegmentEnd();" + "\r\n" +
               @"  }" + "\r\n" +
               @"  var ImpThickDef1 = ImpCam1.GetThickness();" + "\r\n" +
               @"  with(ImpThickDef1)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    ThicknessDef = 1; // user defined" + "\r\n" +
               @"    ThicknessDefType = 1; //Normal to Camberline on Layer Surface" + "\r\n" +
               @"    SetupSegmentStart(0, 0, BMScript.bm.c.SegSpline);" + "\r\n" +
               @"    for(var n=0; n<HubThk.length; n++)" + "\r\n" +
               @"    {" + "\r\n" +
               @"      AddControlPoint(HubThk[n].X, HubThk[n].Y);" + "\r\n" +
               @"    }" + "\r\n" +
               @"    SetupSegmentEnd();" + "\r\n" +
               @"  }" + "\r\n" +
               @"" + "\r\n" +
               @"  var ImpAngleDef2 = ImpCam2.GetCamberline();" + "\r\n" +
               @"  ImpAngleDef2.AngleDef = 0; // interpolated" + "\r\n" +
               @"  var ImpThickDef2 = ImpCam2.GetThickness();" + "\r\n" +
               @"  ImpThickDef2.ThicknessDef = 0; // interpolated" + "\r\n" +
               @"" + "\r\n" +
               @"  var ImpAngleDef3 = ImpCam3.GetCamberline();" + "\r\n" +
               @"  ImpAngleDef3.AngleDef = 0; // interpolated" + "\r\n" +
               @"  var ImpThickDef3 = ImpCam3.GetThickness();" + "\r\n" +
               @"  ImpThickDef3.ThicknessDef = 0; // interpolated" + "\r\n" +
               @"" + "\r\n" +
               @"  var ImpAngleDef4 = ImpCam4.GetCamberline();" + "\r\n" +
               @"  ImpAngleDef4.AngleDef = 0; // interpolated" + "\r\n" +
               @"  var ImpThickDef4 = ImpCam4.GetThickness();" + "\r\n" +
               @"  ImpThickDef4.ThicknessDef = 0; // interpolated" + "\r\n" +
               @"" + "\r\n" +
               @"  // shroud" + "\r\n" +
               @"  var ImpAngleDef5 = ImpCam5.GetCamberline();" + "\r\n" +
               @"  with(ImpAngleDef5)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    AngleDef = 1; // user defined" + "\r\n" +
               @"    AngleDefType = 1; // Switch to Beta" + "\r\n" +
               @"    ThetaReference = ShrTheta[0].X;" + "\r\n" +
               @"    ThetaAtRef = ShrTheta[0].Y; //LE Theta" + "\r\n" +
               @"    SetupSegmentStart(0, 0, BMScript.bm.c.SegSpline);" + "\r\n" +
               @"    for(var n=0; n<ShrBeta.length; n++)" + "\r\n" +
               @"    {" + "\r\n" +
               @"      AddControlPoint(ShrBeta[n].X, ShrBeta[n].Y);" + "\r\n" +
               @"    }" + "\r\n" +
               @"    SetupSegmentEnd();" + "\r\n" +
               @"  }" + "\r\n" +
               @"  var ImpThickDef5 = ImpCam5.GetThickness();" + "\r\n" +
               @"  with(ImpThickDef5)" + "\r\n" +
               @"  {" + "\r\n" +
               @"    ThicknessDef = 1; // user defined" + "\r\n" +
               @"    ThicknessDefType = 1; //Normal to Camberline on Layer Surface" + "\r\n" +
               @"    SetupSegmentStart(0, 0, BMScript.bm.c.SegSpline);" + "\r\n" +
               @"    for(var n=0; n<ShrThk.length; n++)" + "\r\n" +
               @"    {" + "\r\n" +
               @"      AddControlPoint(ShrThk[n].X, ShrThk[n].Y);" + "\r\n" +
               @"    }" + "\r\n" +
               @"    SetupSegmentEnd();" + "\r\n" +
               @"  }" + "\r\n" +
               @"  agb.Regen(); // update the model" + "\r\n" +
               @"" + "\r\n" +
               @"  //Create Throat Area Feature" + "\r\n" +
               @"  host = BMScript.CreateThroatArea();" + "\r\n" +
               @"  var Area1 = host.GetListviewObject();" + "\r\n" +
               @"  Area1.PutBladeSelection(ImpBlade);" + "\r\n" +
               @"  Area1.CalMethod = 2; //Minimum Area" + "\r\n" +
               @"  Area1.SurfConstMethod = 1; //No Constraint" + "\r\n" +
               @"  Area1.SearchRegion = 2; //Mid-Passage to Trailing Edge" + "\r\n" +
               @"  agb.Regen(); // update the model" + "\r\n" +
               @"" + "\r\n" +
               @"  //Create VistaTFExport Feature" + "\r\n" +
               @"  host = BMScript.CreateVistGeo();" + "\r\n" +
               @"  var Vista1 = host.GetListviewObject();" + "\r\n" +
               @"  Vista1.AddBladeToSelection(ImpBlade);" + "\r\n" +
               @"  agb.Regen(); // update the model" + "\r\n" +
               @"" + "\r\n" +
               @"}" + "\r\n" +
               @"//End DM JScript" + "\r\n" +
               @"";
            // Writes the second segment, made of the geometry section, the optional clearance
            // lines and the tail, in a single call. The whole segment is assembled in memory
            // before this point. If building the string throws, none of this segment reaches the
            // writer.
            sw.Write(myString);
            // Pushes the writer's buffered text into the FileStream. It must run before the close
            // below. Closing the FileStream alone does not drain the StreamWriter's own buffer, so
            // any text still held there would be lost.
            sw.Flush();
            // Closing the FileStream writes out its own buffer and releases the file handle, after
            // which the script is complete on disk. The StreamWriter is not closed or disposed
            // separately; the flush above has already handed over everything it held.
            fs.Close();
        }

        #endregion "write DM journal interactive"

    }
}
