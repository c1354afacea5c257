/*
 * Turns the design held in this class's fields into data for other tools. It converts float lists
 * into unit-tagged quantities, builds a name-to-value map of operating-point inputs, and writes an
 * ASCII blade-geometry file of nested "Begin X"/"End X" blocks. The file has empty Defaults and
 * Equations blocks, then Model settings, the meridional hub and shroud curves with their span
 * layers, and the blade angle and thickness curves. The methods share only the class's fields and
 * need no particular call order; the map and the file read the current field values each time they
 * are called.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.AFDCore;
using Melmedex.TurboSystem.RTDCore;
using Melmedex.TurboSystem.RTDGUI;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.VistaTF.DataModel.Data;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Melmedex.TurboSystem.CCDInterface;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class VistaRTDBladeDesign : VistaToolsDataObject, IVistaRTDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
    { 
        /// <summary>
        /// Wraps each float in a Quantity tagged with the same units string, keeping the input
        /// order, so [1.5, 2.0] with "mm" gives two Quantities in mm. An empty list gives an empty
        /// list; a null list throws on the Count access.
        /// </summary>
        private List<Quantity> MakeListOfQuantities(List<float> values, string units)
        {
            List<Quantity> listOfQuantities = new List<Quantity>();
            
            // The index loop makes the output the same length as the input, so positions in the
            // two lists match.
            for (int i = 0; i < values.Count; i++)
            {
                listOfQuantities.Add(new Quantity(values[i], units));
            }

            return listOfQuantities;
        }

        /// <summary>
        /// Stores the caller's title followed by a fixed banner and the add-in's release string in
        /// _vistaRTDTitle; nothing is returned, and whatever displays the title reads it from that
        /// field.
        /// </summary>
        public override void SetEditorTitle(string title)
        {
            _vistaRTDTitle = title + "Sample Design Works                                          Vista Radial Turbine Design " + TSBaseAddin.Release;
        }

        /// <summary>
        /// Builds a new dictionary on every call, so a caller can change the returned map without
        /// touching this object. Rotation direction, flow type and fluid type are fixed constants
        /// here, while speed, mass flow, inlet total pressure and temperature, inlet swirl angle,
        /// mean Cp and gamma, and reference diameter come from the current fields.
        /// </summary>
        public Dictionary<string, object> TFInputData()
        {
            // Keys are case-sensitive strings matched exactly by the default comparer, so a
            // consumer must look them up with this exact spelling; values are stored as object and
            // must be cast back to their own types.
            var inputData = new Dictionary<string, object>
            {
                {"RotationalDirection", Setup.RotationType.Clockwise},
                {"RotationalSpeed", _omega},
                {"FlowOption", Setup.FlowType.Full},
                {"FluidOption", Setup.FluidType.Ideal_Gas},
                {"MassFlow", _massFlow},
                {"InletPt", _p02},
                {"InletTt", _t02},
                {"InletSwirlAngle", _alpha2},
                {"CpGas", _cpMean},
                {"GammaGas", _gammaMean},
                {"RefDiameter", _d2},
            };

            return inputData;
        }

        /// <summary>
        /// Writes the blade-geometry text file section by section in a fixed order: Defaults,
        /// Equations, Model, Meridional, Blade. Every length is converted to BMunits first.
        /// Indexing needs at least two entries in each inlet control list, four in each main and
        /// outlet control list, and five in each beta list; shorter lists throw an index exception
        /// partway through writing.
        /// </summary>
        public void WriteBGIFile(IFullContext context, string filename)
        {
            FileStream vistaAsciiFileStream;
            StreamWriter vistaBGDData;
            IFormatProvider formatter;

            //Open the file
            vistaAsciiFileStream = new FileStream(filename, FileMode.Create, FileAccess.Write);
            // The writer wraps the FileStream, which was opened with FileMode.Create, so an
            // existing file at this path is overwritten and a new one is created otherwise.
            vistaBGDData = new StreamWriter(vistaAsciiFileStream);
            // Fixing the culture to en-US makes every number use '.' as its decimal separator
            // whatever the machine's regional settings are. Without it, a comma locale would write
            // 0,5 and break the comma-separated "( x,y )" point pairs below.
            formatter = new CultureInfo("en-US");
            vistaBGDData.BaseStream.Seek(0, SeekOrigin.Begin);

            //Begin file output
            vistaBGDData.WriteLine("Begin Defaults");
            // These blocks are written with nothing inside them; only their Begin/End markers
            // appear in the file.
            vistaBGDData.WriteLine("End Defaults");
            vistaBGDData.WriteLine("Begin Equations");
            vistaBGDData.WriteLine("End Equations");

            //Model Section
            vistaBGDData.WriteLine("Begin Model");
            // The blade count is the only value in the Model block taken from the design; the
            // point counts, clustering and mode lines that follow are fixed text.
            vistaBGDData.WriteLine("\tNumMainBlades = " + ImpellerNumber.ToString(formatter));
            vistaBGDData.WriteLine("\tMode=Angle/Thickness");
            vistaBGDData.WriteLine("\tRightHandedCoordSystem");
            vistaBGDData.WriteLine("");
            vistaBGDData.WriteLine("\tBladeOutputPointClustering=BothEnds");
            vistaBGDData.WriteLine("\tNumBladePoints=60");
            vistaBGDData.WriteLine("\tNumLeadingEdgePoints=9");
            vistaBGDData.WriteLine("\tNumTrailingEdgePoints=9");
            vistaBGDData.WriteLine("");
            vistaBGDData.WriteLine("\tCurveDisplayMaximumError=0.010000");
            vistaBGDData.WriteLine("");
            vistaBGDData.WriteLine("\tDataFromLeToTe");
            vistaBGDData.WriteLine("\tBetaAxialDef");
            vistaBGDData.WriteLine("\tThicknessIsDimension");
            vistaBGDData.WriteLine("");
            vistaBGDData.WriteLine("\tDeviceType=Turbine");
            vistaBGDData.WriteLine("\tConfigurationType=Radial");
            vistaBGDData.WriteLine("\tRotationType=Negative");
            // The unit name is uppercased only in this output line, while every conversion in the
            // file uses BMunits exactly as stored.
            vistaBGDData.WriteLine("\tGeometryUnits=" + BMunits.ToUpper());
            vistaBGDData.WriteLine("End Model");
            vistaBGDData.WriteLine("");
            
            //Meridional Section
            vistaBGDData.WriteLine("Begin Meridional");
            // The hub and shroud curves each have three segments in order: a two-point linear
            // inlet piece, a four-point Bezier main piece and a four-point Bezier outlet piece.
            vistaBGDData.WriteLine("\tMeridionalControlCurveMode=Normal");
            vistaBGDData.WriteLine("\tSpanByGeom");
            vistaBGDData.WriteLine("\tBegin HubCurve");
            vistaBGDData.WriteLine("\t\tBegin Segment");
            vistaBGDData.WriteLine("\t\t\tCurveType=Linear");
            vistaBGDData.WriteLine("\t\t\tUpstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\tBegin Data");
            // Each point prints as "( x,y )" with at most eight decimals and no trailing zeros, so
            // 0.0125 prints as "0.0125" and 3.0 prints as "3".
            vistaBGDData.WriteLine("\t\t\t\t( " + HubInCtrlX[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubInCtrlY[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + HubInCtrlX[1].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubInCtrlY[1].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\tDownstreamControl=Free");
            vistaBGDData.WriteLine("\t\tEnd Segment");
            vistaBGDData.WriteLine("\t\tBegin Segment");
            // Tangent upstream control on the hub's main Bezier segment ties its start direction
            // to the linear inlet segment before it.
            vistaBGDData.WriteLine("\t\t\tCurveType=Bezier");
            vistaBGDData.WriteLine("\t\t\tUpstreamControl=Tangent");
            vistaBGDData.WriteLine("\t\t\tBegin Data");
            // The main hub segment uses all four HubCtrl points; point 0 and point 3 are reused
            // below as the hub ends of the leading- and trailing-edge curves.
            vistaBGDData.WriteLine("\t\t\t\t( " + HubCtrlX[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubCtrlY[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + HubCtrlX[1].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubCtrlY[1].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + HubCtrlX[2].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubCtrlY[2].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + HubCtrlX[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubCtrlY[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\tDownstreamControl=Free");
            vistaBGDData.WriteLine("\t\tEnd Segment");
            vistaBGDData.WriteLine("\t\tBegin Segment");
            vistaBGDData.WriteLine("\t\t\tCurveType=Bezier");
            vistaBGDData.WriteLine("\t\t\tUpstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\tBegin Data");
            // The outlet segment's last point, HubOutCtrl[3], is reused below as the hub end of
            // the exhaust curve.
            vistaBGDData.WriteLine("\t\t\t\t( " + HubOutCtrlX[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubOutCtrlY[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + HubOutCtrlX[1].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubOutCtrlY[1].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + HubOutCtrlX[2].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubOutCtrlY[2].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + HubOutCtrlX[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubOutCtrlY[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\tDownstreamControl=Free");
            vistaBGDData.WriteLine("\t\tEnd Segment");
            vistaBGDData.WriteLine("\tEnd HubCurve");
            // The shroud mirrors the hub's three-segment layout. Here the tangent control sits on
            // the downstream side of the main Bezier segment, linking it to the outlet piece.
            vistaBGDData.WriteLine("\tBegin ShroudCurve");
            vistaBGDData.WriteLine("\t\tBegin Segment");
            vistaBGDData.WriteLine("\t\t\tCurveType=Linear");
            vistaBGDData.WriteLine("\t\t\tUpstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\tBegin Data");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrInCtrlX[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrInCtrlY[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrInCtrlX[1].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrInCtrlY[1].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\tDownstreamControl=Free");
            vistaBGDData.WriteLine("\t\tEnd Segment");
            vistaBGDData.WriteLine("\t\tBegin Segment");
            vistaBGDData.WriteLine("\t\t\tCurveType=Bezier");
            vistaBGDData.WriteLine("\t\t\tUpstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\tBegin Data");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrCtrlX[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrCtrlY[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrCtrlX[1].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrCtrlY[1].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrCtrlX[2].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrCtrlY[2].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrCtrlX[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrCtrlY[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\tDownstreamControl=Tangent");
            vistaBGDData.WriteLine("\t\tEnd Segment");
            vistaBGDData.WriteLine("\t\tBegin Segment");
            vistaBGDData.WriteLine("\t\t\tCurveType=Bezier");
            vistaBGDData.WriteLine("\t\t\tUpstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\tBegin Data");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrOutCtrlX[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrOutCtrlY[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrOutCtrlX[1].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrOutCtrlY[1].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrOutCtrlX[2].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrOutCtrlY[2].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrOutCtrlX[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrOutCtrlY[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\tDownstreamControl=Free");
            vistaBGDData.WriteLine("\t\tEnd Segment");
            vistaBGDData.WriteLine("\tEnd ShroudCurve");
            // The inlet curve joins the first hub-inlet point to the first shroud-inlet point; it
            // reuses those points rather than storing separate data.
            vistaBGDData.WriteLine("\tBegin InletCurve");
            vistaBGDData.WriteLine("\t\tBegin Segment");
            vistaBGDData.WriteLine("\t\t\tCurveType=Linear");
            vistaBGDData.WriteLine("\t\t\tUpstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\tBegin Data");
            vistaBGDData.WriteLine("\t\t\t\t( " + HubInCtrlX[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubInCtrlY[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrInCtrlX[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrInCtrlY[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\tDownstreamControl=Free");
            vistaBGDData.WriteLine("\t\tEnd Segment");
            vistaBGDData.WriteLine("\tEnd InletCurve");
            // The exhaust curve joins the last hub-outlet point to the last shroud-outlet point,
            // closing the meridional region at the outlet.
            vistaBGDData.WriteLine("\tBegin ExhaustCurve");
            vistaBGDData.WriteLine("\t\tBegin Segment");
            vistaBGDData.WriteLine("\t\t\tCurveType=Linear");
            vistaBGDData.WriteLine("\t\t\tUpstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\tBegin Data");
            vistaBGDData.WriteLine("\t\t\t\t( " + HubOutCtrlX[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubOutCtrlY[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrOutCtrlX[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrOutCtrlY[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\tDownstreamControl=Free");
            vistaBGDData.WriteLine("\t\tEnd Segment");
            vistaBGDData.WriteLine("\tEnd ExhaustCurve");
            // The leading-edge curve runs from the first hub main control point to the first
            // shroud main control point.
            vistaBGDData.WriteLine("\tBegin LeadingEdgeCurve");
            vistaBGDData.WriteLine("\t\tBegin Segment");
            vistaBGDData.WriteLine("\t\t\tCurveType=Linear");
            vistaBGDData.WriteLine("\t\t\tUpstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\tBegin Data");
            vistaBGDData.WriteLine("\t\t\t\t( " + HubCtrlX[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubCtrlY[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrCtrlX[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrCtrlY[0].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\tDownstreamControl=Free");
            vistaBGDData.WriteLine("\t\tEnd Segment");
            vistaBGDData.WriteLine("\tEnd LeadingEdgeCurve");
            // The trailing-edge curve uses index 3, the last main control point, on both hub and
            // shroud.
            vistaBGDData.WriteLine("\tBegin TrailingEdgeCurve");
            vistaBGDData.WriteLine("\t\tBegin Segment");
            vistaBGDData.WriteLine("\t\t\tCurveType=Linear");
            vistaBGDData.WriteLine("\t\t\tUpstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\tBegin Data");
            vistaBGDData.WriteLine("\t\t\t\t( " + HubCtrlX[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + HubCtrlY[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t( " + ShrCtrlX[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + "," + ShrCtrlY[3].GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\tDownstreamControl=Free");
            vistaBGDData.WriteLine("\t\tEnd Segment");
            vistaBGDData.WriteLine("\tEnd TrailingEdgeCurve");

            // Writes four span layers, Layer1 to Layer4. Layer1 at span 0 is the layer the hub
            // angle and thickness curves refer to.
            for (int layerCtr = 0; layerCtr < 4; ++layerCtr)
            {
                vistaBGDData.WriteLine("\tBegin SpanLayer");
                // Layer names are one-based, so the counter values 0 to 3 become Layer1 to Layer4.
                vistaBGDData.WriteLine("\t\tName=Layer" + (layerCtr + 1).ToString("0", formatter));
                vistaBGDData.WriteLine("\t\tOutputLayer=T");
                // The span fraction is counter × 0.25, printed as "0", "0.25", "0.5" and "0.75".
                // The span-1.00 layer is written after the gap check.
                vistaBGDData.WriteLine("\t\tSpanFraction=" + (layerCtr * 0.25f).ToString("0.##", formatter));
                vistaBGDData.WriteLine("\tEnd SpanLayer");
            }

            // The tip gap is the clearance ratio times the tip width in output units; for example,
            // a ratio of 0.05 and a width of 10 give 0.5.
            Double dShrGapOffset = ClearRatio * TipWidth.GetConvertedValue(BMunits);

            // Only a positive gap adds a gap layer. A zero or negative gap goes to the else
            // branch, and so does NaN, since the comparison with NaN is false.
            if (dShrGapOffset > 0.0)
            {
                // With a gap, Layer5 is the shroud-gap layer, with the same gap written at the
                // leading and trailing edges.
                vistaBGDData.WriteLine("\tBegin ShroudGapLayer");
                vistaBGDData.WriteLine("\t\tName=Layer5");
                vistaBGDData.WriteLine("\t\tOutputLayer=T");
                vistaBGDData.WriteLine("\t\tLeadingEdgeGap=" + dShrGapOffset.ToString("0.########", formatter));
                vistaBGDData.WriteLine("\t\tTrailingEdgeGap=" + dShrGapOffset.ToString("0.########", formatter));
                vistaBGDData.WriteLine("\tEnd ShroudGapLayer");
                
                //clearance effect "Layer6"
                vistaBGDData.WriteLine("\tBegin SpanLayer");
                // With a gap, the full-span layer moves to the name Layer6 so that Layer5 can stay
                // the name used by the shroud angle and thickness curves.
                vistaBGDData.WriteLine("\t\tName=Layer6");
                vistaBGDData.WriteLine("\t\tOutputLayer=T");
                vistaBGDData.WriteLine("\t\tSpanFraction=1.00");
                vistaBGDData.WriteLine("\tEnd SpanLayer");
                           
            }
            else
            {
                // Without a gap, Layer5 is the plain full-span layer, so the Layer5 references in
                // the Blade section resolve in both branches.
                vistaBGDData.WriteLine("\tBegin SpanLayer");
                vistaBGDData.WriteLine("\t\tName=Layer5");
                vistaBGDData.WriteLine("\t\tOutputLayer=T");
                vistaBGDData.WriteLine("\t\tSpanFraction=1.00");
                vistaBGDData.WriteLine("\tEnd SpanLayer");
            }

            vistaBGDData.WriteLine("End Meridional");
            vistaBGDData.WriteLine("");
            vistaBGDData.WriteLine("Begin Blade");

            //Begin angle definition
            vistaBGDData.WriteLine("\tPitchFraction=0.00");
            // The leading-edge cutoff, the elliptical trailing edge and its ratios are fixed text
            // here, not taken from the design.
            vistaBGDData.WriteLine("\tLeadingEdgeEndType=Cutoff");
            vistaBGDData.WriteLine("\tTrailingEdgeEndType=Ellipse");
            vistaBGDData.WriteLine("\tHubTE_EllipseRatio=4");
            vistaBGDData.WriteLine("\tShrTE_EllipseRatio=4");
            vistaBGDData.WriteLine("\tEllipseAtMean=T");
            vistaBGDData.WriteLine("\tBegin AngleDefinition");
            // Blade angles are given on the mean line, and the spanwise mode written next decides
            // how the hub and shroud curves are blended across the span.
            vistaBGDData.WriteLine("\t\tAngleLocation=MeanLine");

            // Maps the design's spanwise option to the file keyword: GeneralCurveDefinition gives
            // "General" and RadialDefinition gives "Radial".
            switch (SpanwiseDistributionOption)
            {
                case VistaRTDOptionTypes.SpanwiseDistributionType.GeneralCurveDefinition:
                    vistaBGDData.WriteLine("\t\tSpanwiseDistribution=General");
                    break;

                case VistaRTDOptionTypes.SpanwiseDistributionType.RadialDefinition:
                    vistaBGDData.WriteLine("\t\tSpanwiseDistribution=Radial");
                    break;

                // Any other option value throws ApplicationException here, after the Model and
                // Meridional sections have already been written to the stream.
                default:
                    throw new ApplicationException("VistaRTD: Unknown impeller vane spanwise distribution");
            }

            // The hub beta curve goes on Layer1 and the shroud beta curve on Layer5; the layers in
            // between are left to the blending mode chosen above.
            vistaBGDData.WriteLine("\t\tBegin AngleCurve");
            vistaBGDData.WriteLine("\t\t\tLayer=\"Layer1\"");
            vistaBGDData.WriteLine("\t\t\tDefinitionType=BetaCurve");
            vistaBGDData.WriteLine("\t\t\tHorizDim=PercentMeridionalPrime");
            vistaBGDData.WriteLine("\t\t\tVertDim=Degree");
            // LE_Theta takes only the first HubTheta entry; no other theta values are written.
            vistaBGDData.WriteLine("\t\t\tLE_Theta=" + HubTheta[0].ToString("0.########", formatter));
            vistaBGDData.WriteLine("\t\t\tBegin Segment");
            vistaBGDData.WriteLine("\t\t\t\tCurveType=Spline");
            vistaBGDData.WriteLine("\t\t\t\tUpstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\t\tBegin Data");

            // Five points are spaced evenly at 0, 25, 50, 75 and 100 percent meridional, so
            // HubBeta[i] is placed at i × 25 percent.
            for (int ptCtr = 0; ptCtr < 5; ++ptCtr)
            {
                // The percentage uses "0.##", so whole values print without decimals ("25" rather
                // than "25.00"), while beta keeps up to eight decimals.
                vistaBGDData.WriteLine("\t\t\t\t\t( " + (ptCtr * 25f).ToString("0.##", formatter) + ", " + HubBeta[ptCtr].ToString("0.########", formatter) + " )");
            }

            vistaBGDData.WriteLine("\t\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\t\tDownstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\tEnd Segment");
            vistaBGDData.WriteLine("\t\tEnd AngleCurve");
            vistaBGDData.WriteLine("\t\tBegin AngleCurve");
            vistaBGDData.WriteLine("\t\t\tLayer=\"Layer5\"");
            vistaBGDData.WriteLine("\t\t\tDefinitionType=BetaCurve");
            vistaBGDData.WriteLine("\t\t\tHorizDim=PercentMeridionalPrime");
            vistaBGDData.WriteLine("\t\t\tVertDim=Degree");
            // The shroud curve repeats the hub layout but uses ShrTheta[0] and ShrBeta, and it is
            // tied to Layer5, whichever of the two branches above defined it.
            vistaBGDData.WriteLine("\t\t\tLE_Theta=" + ShrTheta[0].ToString("0.########", formatter));
            vistaBGDData.WriteLine("\t\t\tBegin Segment");
            vistaBGDData.WriteLine("\t\t\t\tCurveType=Spline");
            vistaBGDData.WriteLine("\t\t\t\tUpstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\t\tBegin Data");

            // ShrBeta needs at least five entries, the same as HubBeta.
            for (int ptCtr = 0; ptCtr < 5; ++ptCtr)
            {
                vistaBGDData.WriteLine("\t\t\t\t\t( " + (ptCtr * 25f).ToString("0.##", formatter) + ", " + ShrBeta[ptCtr].ToString("0.########", formatter) + " )");
            }

            vistaBGDData.WriteLine("\t\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\t\tDownstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\tEnd Segment");
            vistaBGDData.WriteLine("\t\tEnd AngleCurve");
            vistaBGDData.WriteLine("\tEnd AngleDefinition");
            vistaBGDData.WriteLine("");

            //Begin thickness definition
            vistaBGDData.WriteLine("\tBegin ThicknessDefinition");
            // Thickness is written as a dimension measured normal to the camber line, with General
            // spanwise blending between the hub and shroud curves.
            vistaBGDData.WriteLine("\t\tThicknessType=Normal to Camber Line");
            vistaBGDData.WriteLine("\t\tSpanwiseDistribution=General");
            vistaBGDData.WriteLine("\t\tBegin ThicknessCurve");
            vistaBGDData.WriteLine("\t\t\tLayer=\"Layer1\"");
            vistaBGDData.WriteLine("\t\t\tHorizDim=PercentMeridional");
            vistaBGDData.WriteLine("\t\t\tBegin Segment");
            vistaBGDData.WriteLine("\t\t\t\tCurveType=Spline");
            vistaBGDData.WriteLine("\t\t\t\tUpstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\t\tBegin Data");
            // The hub thickness starts at 70 percent of HubImpThk at the leading edge and reaches
            // the full value by 30 percent meridional; for example, a thickness of 2 gives 1.4 at
            // 0 percent and 2 at 30 and 100 percent.
            vistaBGDData.WriteLine("\t\t\t\t(0.000, " + (0.7f * HubImpThk.GetConvertedValue(BMunits)).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t(30.000, " + HubImpThk.GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t(100.000, " + HubImpThk.GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\t\tDownstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\tEnd Segment");
            vistaBGDData.WriteLine("\t\tEnd ThicknessCurve");
            vistaBGDData.WriteLine("\t\tBegin ThicknessCurve");
            vistaBGDData.WriteLine("\t\t\tLayer=\"Layer5\"");
            vistaBGDData.WriteLine("\t\t\tHorizDim=PercentMeridional");
            vistaBGDData.WriteLine("\t\t\tBegin Segment");
            vistaBGDData.WriteLine("\t\t\t\tCurveType=Spline");
            vistaBGDData.WriteLine("\t\t\t\tUpstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\t\tBegin Data");
            // The shroud thickness is constant, with ShrImpThk at both 0 and 100 percent
            // meridional.
            vistaBGDData.WriteLine("\t\t\t\t(0.000, " + ShrImpThk.GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");
            vistaBGDData.WriteLine("\t\t\t\t(100.000, " + ShrImpThk.GetConvertedValue(BMunits).ToString("0.########", formatter) + " )");

            vistaBGDData.WriteLine("\t\t\t\tEnd Data");
            vistaBGDData.WriteLine("\t\t\t\tDownstreamControl=Free");
            vistaBGDData.WriteLine("\t\t\tEnd Segment");
            vistaBGDData.WriteLine("\t\tEnd ThicknessCurve");
            vistaBGDData.WriteLine("\tEnd ThicknessDefinition");
            vistaBGDData.WriteLine("End Blade");

            //End file
            vistaBGDData.Flush();
            // The Flush before this line matters because closing the FileStream does not empty the
            // StreamWriter's buffer; without it, the last buffered lines would never reach the
            // file.
            vistaAsciiFileStream.Close();
        }

        public void WriteJScript(IFullContext context, string filename)
        {
            // Passes both arguments unchanged to WriteJScriptInteractive and returns when it
            // returns.
            WriteJScriptInteractive(context, filename);
        }
    }
}
