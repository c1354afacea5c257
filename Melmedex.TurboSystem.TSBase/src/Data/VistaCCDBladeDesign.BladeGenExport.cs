/*
 * Writes the blade design into two kinds of export file: a plain-text BGI input file built line by
 * line, and a script whose writer depends on the geometry style. WriteBGIFile writes a fixed
 * Defaults, Equations and Model header. It then writes meridional hub, shroud, inlet, exhaust and
 * edge curves from the control-point properties, plus span layers whose numbering depends on the
 * closed-impeller clearance. Next come the main blade's angle and thickness curves, which refer
 * back to those layer names, and an optional splitter blade. WriteJScript only picks between the
 * interactive and parametric script writers.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.TurboSystem.VistaCommonTools;
using static Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes;
using Melmedex.Core.Locale;
using Melmedex.TurboSystem.TSBase;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class VistaCCDBladeDesign : VistaToolsDataObject, Melmedex.TurboSystem.CCDInterface.IVistaCCDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
    {
        /// <summary>
        /// Writes the whole BGI file in one pass, and sections must come in the order shown because
        /// later blocks name layers defined in the Meridional block. Geometry values are converted
        /// to BMunits and printed with up to eight decimals and no trailing zeros; for example,
        /// 12.5 prints as "12.5" and 3.0 as "3".
        /// </summary>
        public void WriteBGIFile(IFullContext context, string filename)
        {
            // FileMode.Create truncates an existing file or makes a new one. An invalid path or a
            // refused access throws here, before anything is written, and the exception reaches
            // the caller.
            FileStream retVal = new FileStream(filename, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(retVal);
            // A fixed en-US culture makes every number use '.' as the decimal separator whatever
            // the machine's regional settings are. Without it, commas could appear inside the "(
            // x,y )" pairs and break them.
            IFormatProvider formatProvider = new System.Globalization.CultureInfo("en-US");

            // The stream has just been created or truncated, so this keeps the write position at
            // the start of the file.
            sw.BaseStream.Seek(0, SeekOrigin.Begin);

            sw.WriteLine("Begin Defaults");
            sw.WriteLine("End Defaults");
            sw.WriteLine("Begin Equations");
            sw.WriteLine("End Equations");
            sw.WriteLine("Begin Model");
            // The "0" format prints the main blade count with no decimal places.
            sw.WriteLine("\tNumMainBlades = " + String.Format(formatProvider, "{0:0}", NMain));
            sw.WriteLine("\tMode=Angle/Thickness");
            sw.WriteLine("\tRightHandedCoordSystem");
            sw.WriteLine("");
            sw.WriteLine("\tOutputBladePoints");
            sw.WriteLine("\tBladeOutputPointClustering=BothEnds");
            // The point counts on this and the next two lines are fixed literals. The property
            // names in the inline comments are not read, so changing those properties does not
            // change the file.
            sw.WriteLine("\tNumBladePoints=" + 60 /* NGrid */);
            sw.WriteLine("\tNumLeadingEdgePoints=" + 9 /* NLECut*/);
            sw.WriteLine("\tNumTrailingEdgePoints=" + 9 /* NTECut*/);
            sw.WriteLine("");
            sw.WriteLine("\tCurveDisplayMaximumError=0.010000");
            sw.WriteLine("");
            sw.WriteLine("\tDataFromLeToTe");
            sw.WriteLine("\tBetaAxialDef");
            sw.WriteLine("\tThicknessIsDimension");
            sw.WriteLine("");
            sw.WriteLine("\tMeridionalSpanCurveRuledShape=RuledElementOnly");
            sw.WriteLine("");
            sw.WriteLine("\tDeviceType=Compressor");
            sw.WriteLine("\tConfigurationType=Radial");
            sw.WriteLine("\tRotationType=Negative");
            // The unit name written here is BMunits in upper case. Every coordinate below is
            // converted with GetConvertedValue(BMunits), so the numbers always match this declared
            // unit.
            sw.WriteLine("\tGeometryUnits=" + BMunits.ToUpper());
            sw.WriteLine("End Model");
            sw.WriteLine("");

            //******** Meridional Section ********
            sw.WriteLine("Begin Meridional");
            // Each meridional curve is a list of segments, and each segment lists its (x,y) points
            // between Begin Data and End Data. The hub and the shroud each get three segments: a
            // linear inlet piece, a five-point Bezier, and a linear outlet piece.
            sw.WriteLine("\tMeridionalControlCurveMode=Normal");
            sw.WriteLine("\tSpanByGeom");
            sw.WriteLine("\tBegin HubCurve");
            sw.WriteLine("\t\tBegin Segment");
            sw.WriteLine("\t\t\tCurveType=Linear");
            sw.WriteLine("\t\t\tUpstreamControl=Free");
            sw.WriteLine("\t\t\tBegin Data");
            // Both points of the hub inlet segment take Y from HubInCtrlY[3], while X comes from
            // indices 0 and 3. The segment therefore has constant Y; for example, X 0 and 5 with
            // Y[3] = 20 gives (0,20) to (5,20).
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", HubInCtrlX[0].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", HubInCtrlY[3].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", HubInCtrlX[3].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", HubInCtrlY[3].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\tEnd Data");
            sw.WriteLine("\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\tEnd Segment");
            sw.WriteLine("\t\tBegin Segment");
            sw.WriteLine("\t\t\tCurveType=Bezier");
            sw.WriteLine("\t\t\tUpstreamControl=Free");
            sw.WriteLine("\t\t\tBegin Data");
            // The Bezier uses HubCtrlX and HubCtrlY indices 0 to 4, so both arrays need at least
            // five entries. Otherwise an index exception stops the export after the file has been
            // partly written.
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", HubCtrlX[0].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", HubCtrlY[0].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", HubCtrlX[1].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", HubCtrlY[1].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", HubCtrlX[2].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", HubCtrlY[2].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", HubCtrlX[3].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", HubCtrlY[3].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", HubCtrlX[4].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", HubCtrlY[4].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\tEnd Data");
            sw.WriteLine("\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\tEnd Segment");
            sw.WriteLine("\t\tBegin Segment");
            sw.WriteLine("\t\t\tCurveType=Linear");
            sw.WriteLine("\t\t\tUpstreamControl=Free");
            sw.WriteLine("\t\t\tBegin Data");
            // The hub outlet piece is the straight line from HubOutCtrl index 0 to index 1. Index
            // 1 is reused below as the hub end of the exhaust curve.
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", HubOutCtrlX[0].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", HubOutCtrlY[0].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", HubOutCtrlX[1].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", HubOutCtrlY[1].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\tEnd Data");
            sw.WriteLine("\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\tEnd Segment");
            sw.WriteLine("\tEnd HubCurve");
            sw.WriteLine("\tBegin ShroudCurve");
            sw.WriteLine("\t\tBegin Segment");
            sw.WriteLine("\t\t\tCurveType=Linear");
            sw.WriteLine("\t\t\tUpstreamControl=Free");
            sw.WriteLine("\t\t\tBegin Data");
            // The shroud repeats the hub pattern with the ShrIn, ShrCtrl and ShrOut arrays. As on
            // the hub, both inlet points share Y from index 3.
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", ShrInCtrlX[0].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", ShrInCtrlY[3].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", ShrInCtrlX[3].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", ShrInCtrlY[3].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\tEnd Data");
            sw.WriteLine("\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\tEnd Segment");
            sw.WriteLine("\t\tBegin Segment");
            sw.WriteLine("\t\t\tCurveType=Bezier");
            sw.WriteLine("\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\t\tBegin Data");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", ShrCtrlX[0].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", ShrCtrlY[0].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", ShrCtrlX[1].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", ShrCtrlY[1].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", ShrCtrlX[2].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", ShrCtrlY[2].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", ShrCtrlX[3].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", ShrCtrlY[3].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", ShrCtrlX[4].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", ShrCtrlY[4].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\tEnd Data");
            sw.WriteLine("\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\tEnd Segment");
            sw.WriteLine("\t\tBegin Segment");
            sw.WriteLine("\t\t\tCurveType=Linear");
            sw.WriteLine("\t\t\tUpstreamControl=Free");
            sw.WriteLine("\t\t\tBegin Data");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", ShrOutCtrlX[0].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", ShrOutCtrlY[0].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", ShrOutCtrlX[1].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", ShrOutCtrlY[1].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\tEnd Data");
            sw.WriteLine("\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\tEnd Segment");
            sw.WriteLine("\tEnd ShroudCurve");
            sw.WriteLine("\tBegin InletCurve");
            sw.WriteLine("\t\tBegin Segment");
            sw.WriteLine("\t\t\tCurveType=Linear");
            sw.WriteLine("\t\t\tUpstreamControl=Free");
            sw.WriteLine("\t\t\tBegin Data");
            // The inlet curve joins the first hub inlet point to the first shroud inlet point. It
            // uses the same expressions as the first points of the hub and shroud inlet segments,
            // so the endpoints match character for character. If either side changes, these lines
            // must change with it.
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", HubInCtrlX[0].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", HubInCtrlY[3].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", ShrInCtrlX[0].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", ShrInCtrlY[3].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\tEnd Data");
            sw.WriteLine("\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\tEnd Segment");
            sw.WriteLine("\tEnd InletCurve");
            sw.WriteLine("\tBegin ExhaustCurve");
            sw.WriteLine("\t\tBegin Segment");
            sw.WriteLine("\t\t\tCurveType=Linear");
            sw.WriteLine("\t\t\tUpstreamControl=Free");
            sw.WriteLine("\t\t\tBegin Data");
            // The exhaust curve joins the last hub outlet point to the last shroud outlet point,
            // which is index 1 of each outlet array.
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", HubOutCtrlX[1].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", HubOutCtrlY[1].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", ShrOutCtrlX[1].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", ShrOutCtrlY[1].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\tEnd Data");
            sw.WriteLine("\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\tEnd Segment");
            sw.WriteLine("\tEnd ExhaustCurve");
            sw.WriteLine("\tBegin LeadingEdgeCurve");
            sw.WriteLine("\t\tBegin Segment");
            sw.WriteLine("\t\t\tCurveType=Linear");
            sw.WriteLine("\t\t\tUpstreamControl=Free");
            sw.WriteLine("\t\t\tBegin Data");
            // The leading edge comes from its own hub and shroud LE properties, not from any curve
            // control point. Nothing in this code forces these points onto the hub or shroud
            // curves.
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", HubLE_X.GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", HubLE_Y.GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", ShrLE_X.GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", ShrLE_Y.GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\tEnd Data");
            sw.WriteLine("\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\tEnd Segment");
            sw.WriteLine("\tEnd LeadingEdgeCurve");
            sw.WriteLine("\tBegin TrailingEdgeCurve");
            sw.WriteLine("\t\tBegin Segment");
            sw.WriteLine("\t\t\tCurveType=Linear");
            sw.WriteLine("\t\t\tUpstreamControl=Free");
            sw.WriteLine("\t\t\tBegin Data");
            // The trailing edge runs between the last Bezier control points, index 4 of the hub
            // and shroud arrays. It matches the final points of the Bezier segments written above.
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", HubCtrlX[4].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", HubCtrlY[4].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", ShrCtrlX[4].GetConvertedValue(BMunits)) + "," + string.Format(formatProvider, "{0:0.########}", ShrCtrlY[4].GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\tEnd Data");
            sw.WriteLine("\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\tEnd Segment");
            sw.WriteLine("\tEnd TrailingEdgeCurve");

            // Four evenly spaced span layers, Layer1 to Layer4, sit at fractions i/4. The "0.##"
            // format prints them as 0, 0.25, 0.5 and 0.75, and the layer at fraction 1 is added
            // after this loop.
            for (int i = 0; i < 4; i++)
            {
                sw.WriteLine("\tBegin SpanLayer");
                sw.WriteLine("\t\tName=Layer" + string.Format(formatProvider, "{0:0}", i + 1));
                sw.WriteLine("\t\tOutputLayer=T");
                sw.WriteLine("\t\tSpanFraction=" + string.Format(formatProvider, "{0:0.##}", i * (1.0f / 4)));
                sw.WriteLine("\tEnd SpanLayer");
            }
            // The clearance stays 0 for any impeller type other than Closed, so the gap layer is
            // only possible for closed impellers.
            double clearanceProp = 0.0;
            if (Impeller == ImpellerType.Closed)
            {
                // The clearance is the ratio times B5 in the export units; for example, ClearRatio
                // 0.02 and B5 = 10 gives 0.2. A zero or negative ratio leaves it at or below 0,
                // which takes the branch without a gap layer.
                clearanceProp = ClearRatio * (B5.GetConvertedValue(BMunits));
            }
            // This test sets the layer numbering. With a positive clearance, Layer5 is the shroud
            // gap layer and Layer6 is the span-1.0 layer; otherwise Layer5 is the span-1.0 layer.
            // The same test is repeated for the angle and thickness curves, and all three must
            // stay in step.
            if (clearanceProp > 0.0)               // must be Closed centrifugal (Clearance Papameter > 0.0)
            {
                sw.WriteLine("\tBegin ShroudGapLayer");
                sw.WriteLine("\t\tName=Layer5");
                sw.WriteLine("\t\tOutputLayer=T");
                // The same clearance value is written for both the leading-edge gap and the
                // trailing-edge gap, so the gap is uniform along the blade.
                sw.WriteLine("\t\tLeadingEdgeGap=" + string.Format(formatProvider, "{0:0.########}", clearanceProp));
                sw.WriteLine("\t\tTrailingEdgeGap=" + string.Format(formatProvider, "{0:0.########}", clearanceProp));
                sw.WriteLine("\tEnd ShroudGapLayer");

                sw.WriteLine("\tBegin SpanLayer");
                sw.WriteLine("\t\tName=Layer6");
                sw.WriteLine("\t\tOutputLayer=T");
                // The "0.00" format prints the full-span fraction as "1.00".
                sw.WriteLine("\t\tSpanFraction=" + string.Format(formatProvider, "{0:0.00}", 1.0));
                sw.WriteLine("\tEnd SpanLayer");
            }
            else
            {
                sw.WriteLine("\tBegin SpanLayer");
                sw.WriteLine("\t\tName=Layer5");
                sw.WriteLine("\t\tOutputLayer=T");
                sw.WriteLine("\t\tSpanFraction=" + string.Format(formatProvider, "{0:0.00}", 1.0));
                sw.WriteLine("\tEnd SpanLayer");
            }
            sw.WriteLine("End Meridional");
            sw.WriteLine("");

            //******** Main Blade Section ********
            sw.WriteLine("Begin Blade");
            // The main blade is placed at pitch fraction 0, and the splitter below is placed at
            // 0.5.
            sw.WriteLine("\tPitchFraction=" + String.Format(formatProvider, "{0:0.00}", 0.0f));
            sw.WriteLine("\tLeadingEdgeEndType=Ellipse");
            sw.WriteLine("\tTrailingEdgeEndType=Cutoff");
            sw.WriteLine("\tHubLE_EllipseRatio=4");
            sw.WriteLine("\tShrLE_EllipseRatio=4");
            sw.WriteLine("\tEllipseAtMean=T");
            sw.WriteLine("\tBegin AngleDefinition");
            sw.WriteLine("\t\tAngleLocation=MeanLine");
            sw.WriteLine("\t\tSpanwiseDistribution=General");
            sw.WriteLine("\t\tBegin AngleCurve");
            // The hub layer, Layer1 at span fraction 0, is defined by a theta curve. The span-1.0
            // layer further down is defined by a beta curve.
            sw.WriteLine("\t\t\tLayer=\"Layer1\"");
            sw.WriteLine("\t\t\tDefinitionType=ThetaCurve");
            sw.WriteLine("\t\t\tHorizDim=PercentMeridionalPrime");
            sw.WriteLine("\t\t\tVertDim=Degree");
            sw.WriteLine("\t\t\tBegin Segment");
            sw.WriteLine("\t\t\t\tCurveType=Bezier");
            sw.WriteLine("\t\t\t\tUpstreamControl=Free");
            sw.WriteLine("\t\t\t\tBegin Data");
            for (int j = 0; j < 5; j++)
            {
                // The hub theta control points are written as they are, with no unit conversion.
                // Their horizontal values are read as percent of meridional length and their
                // vertical values as degrees, as declared by HorizDim and VertDim above. Both
                // arrays need at least five entries.
                sw.WriteLine("\t\t\t\t\t( " + String.Format(formatProvider, "{0:0.########}", HubThetaCtrlX[j]) + ", " + String.Format(formatProvider, "{0:0.########}", HubThetaCtrlY[j]) + " )");
            }
            sw.WriteLine("\t\t\t\tEnd Data");
            sw.WriteLine("\t\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\t\tEnd Segment");
            sw.WriteLine("\t\tEnd AngleCurve");
            sw.WriteLine("\t\tBegin AngleCurve");
            // This must choose the same layer name as the span-1.0 layer defined in the Meridional
            // block, or the beta curve would attach to the gap layer or to a name that does not
            // exist.
            if (clearanceProp > 0.0)               // must be Closed centrifugal (Clearance Papameter > 0.0)
            {
                sw.WriteLine("\t\t\tLayer=\"Layer6\"");
            }
            else
            {
                sw.WriteLine("\t\t\tLayer=\"Layer5\"");
            }
            sw.WriteLine("\t\t\tDefinitionType=BetaCurve");
            sw.WriteLine("\t\t\tHorizDim=PercentMeridionalPrime");
            sw.WriteLine("\t\t\tVertDim=Degree");
            // ShrThetaLE is written as a raw number, without unit conversion, as the starting
            // theta for the beta curve at the span-1.0 layer.
            sw.WriteLine("\t\t\tLE_Theta=" + string.Format(formatProvider, "{0:0.########}", ShrThetaLE));
            sw.WriteLine("\t\t\tBegin Segment");
            sw.WriteLine("\t\t\t\tCurveType=Bezier");
            sw.WriteLine("\t\t\t\tUpstreamControl=Free");
            sw.WriteLine("\t\t\t\tBegin Data");
            for (int k = 0; k < 5; k++)
            {
                // The beta control points also need at least five entries, and they are written
                // unconverted in the same percent and degree dimensions.
                sw.WriteLine("\t\t\t\t\t( " + String.Format(formatProvider, "{0:0.########}", ShrBetaCtrlX[k]) + ", " + String.Format(formatProvider, "{0:0.########}", ShrBetaCtrlY[k]) + " )");
            }
            sw.WriteLine("\t\t\t\tEnd Data");
            sw.WriteLine("\t\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\t\tEnd Segment");
            sw.WriteLine("\t\tEnd AngleCurve");
            sw.WriteLine("\tEnd AngleDefinition");
            sw.WriteLine("");
            sw.WriteLine("\tBegin ThicknessDefinition");
            sw.WriteLine("\t\tThicknessType=Normal to Camber Line");
            sw.WriteLine("\t\tSpanwiseDistribution=General");
            sw.WriteLine("\t\tBegin ThicknessCurve");
            sw.WriteLine("\t\t\tLayer=\"Layer1\"");
            sw.WriteLine("\t\t\tHorizDim=PercentMeridional");
            sw.WriteLine("\t\t\tBegin Segment");
            sw.WriteLine("\t\t\t\tCurveType=Spline");
            sw.WriteLine("\t\t\t\tUpstreamControl=Free");
            sw.WriteLine("\t\t\t\tBegin Data");
            // The hub thickness is 0.7 of ThkHub at the leading edge, rises to the full ThkHub at
            // 30 percent, and stays there to 100 percent. For example, ThkHub 2.0 writes about
            // 1.4, then 2 and 2.
            sw.WriteLine("\t\t\t\t(0.000, " + String.Format(formatProvider, "{0:0.########}", ThkHub.GetConvertedValue(BMunits) * 0.7f) + " )");
            sw.WriteLine("\t\t\t\t(30.000, " + String.Format(formatProvider, "{0:0.########}", ThkHub.GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t(100.000, " + String.Format(formatProvider, "{0:0.########}", ThkHub.GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\tEnd Data");
            sw.WriteLine("\t\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\t\tEnd Segment");
            sw.WriteLine("\t\tEnd ThicknessCurve");
            sw.WriteLine("\t\tBegin ThicknessCurve");
            // The layer choice here mirrors the angle curve and the Meridional block, so the
            // thickness lands on the span-1.0 layer.
            if (clearanceProp > 0.0)               // must be Closed centrifugal (Clearance Papameter > 0.0)
            {
                sw.WriteLine("\t\t\tLayer=\"Layer6\"");
            }
            else
            {
                sw.WriteLine("\t\t\tLayer=\"Layer5\"");
            }
            sw.WriteLine("\t\t\tHorizDim=PercentMeridional");
            sw.WriteLine("\t\t\tBegin Segment");
            sw.WriteLine("\t\t\t\tCurveType=Linear");
            sw.WriteLine("\t\t\t\tUpstreamControl=Free");
            sw.WriteLine("\t\t\t\tBegin Data");
            // The span-1.0 thickness is constant: ThkShr at 0 percent and at 100 percent, joined
            // by a linear segment.
            sw.WriteLine("\t\t\t\t(0.000, " + String.Format(formatProvider, "{0:0.########}", ThkShr.GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\t(100.000, " + String.Format(formatProvider, "{0:0.########}", ThkShr.GetConvertedValue(BMunits)) + " )");
            sw.WriteLine("\t\t\t\tEnd Data");
            sw.WriteLine("\t\t\t\tDownstreamControl=Free");
            sw.WriteLine("\t\t\tEnd Segment");
            sw.WriteLine("\t\tEnd ThicknessCurve");
            sw.WriteLine("\tEnd ThicknessDefinition");
            sw.WriteLine("End Blade");

            //******** Splitter Blade Section ********
            if (NSplit == NMain)
            {
                // A splitter blade is written only when NSplit equals NMain; any other count
                // leaves the file with the main blade alone. The splitter sits at pitch fraction
                // 0.5 and defines only a leading-edge cut, a line from the splitter hub LE point
                // to the splitter shroud LE point.
                sw.WriteLine("Begin Blade");
                sw.WriteLine("\tPitchFraction=" + String.Format(formatProvider, "{0:0.00}", 0.5f));
                sw.WriteLine("\tLeadingEdgeEndType=Ellipse");
                sw.WriteLine("\tTrailingEdgeEndType=Cutoff");
                sw.WriteLine("\tHubLE_EllipseRatio=4");
                sw.WriteLine("\tShrLE_EllipseRatio=4");
                sw.WriteLine("\tEllipseAtMean=T");
                sw.WriteLine("\tBegin LeadingEdgeCut");
                sw.WriteLine("\t\tBegin Segment");
                sw.WriteLine("\t\t\tCurveType=Linear");
                sw.WriteLine("\t\t\tUpstreamControl=Free");
                sw.WriteLine("\t\t\tBegin Data");
                // The splitter LE pairs are separated by ", " with a space, unlike the meridional
                // pairs, which use "," with no space.
                sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", SplitterHubLE_X.GetConvertedValue(BMunits)) + ", " + string.Format(formatProvider, "{0:0.########}", SplitterHubLE_Y.GetConvertedValue(BMunits)) + " )");
                sw.WriteLine("\t\t\t\t( " + string.Format(formatProvider, "{0:0.########}", SplitterShrLE_X.GetConvertedValue(BMunits)) + ", " + string.Format(formatProvider, "{0:0.########}", SplitterShrLE_Y.GetConvertedValue(BMunits)) + " )");
                sw.WriteLine("\t\t\tEnd Data");
                sw.WriteLine("\t\tEnd Segment");
                sw.WriteLine("\tEnd LeadingEdgeCut");
                sw.WriteLine("End Blade");
            }

            // The StreamWriter holds buffered text. It must be flushed before the underlying
            // FileStream is closed, because closing the FileStream directly does not empty the
            // writer's buffer, and the end of the file would be lost.
            sw.Flush();
            retVal.Close();
        }


        /// <summary>
        /// Chooses the script writer from _geometryStyle and passes context and filename through
        /// unchanged.
        /// </summary>
        public void WriteJScript(IFullContext context,  string filename)
        {
            // Only the Interactive style goes straight to the interactive writer, and every other
            // value falls through to the parametric path.
            if (_geometryStyle == GeometryStyleType.Interactive)
            {
                WriteJScriptInteractive(context, filename);
            }
            else
            {
                // GeometryStyle = parametric/standard
                ErrorMessage.showMessage(context, Melmedex.Core.Messaging.MessageType.Warning, "VistaCCD", Melmedex.Core.Locale.Message.Format(
                    "VistaCCD: The parametric geometry export style is obsolete and will not be available in future releases."), "");

                // The warning is shown first, and the parametric export still runs afterward, so
                // the user gets both the message and the file.
                WriteJScriptParametric(context, filename);
            }
        }
    }
}
