/*
 * Turns the stored pump impeller design into two export forms: a keyed dictionary of
 * flow-evaluation inputs and a text BGI file describing the blade geometry. TFInputData reads the
 * speed, flow, density, inlet angle and diameter fields, and fills in fixed inlet conditions for
 * water. WriteBGIFile reads the hub and shroud control points, leading-edge points, blade angle
 * fields and thickness, and converts every length to BMunits. It calls ExitLength each time it
 * extends the hub or shroud past its last control point. The list helpers convert between floats
 * and Quantities, and WriteJScript hands its work to WriteJScriptInteractive.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.IO;
// Melmedex.Addins.Core namespaces
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
// TurboSystem namespaces
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.VistaTF.DataModel;
using static Melmedex.VistaTF.DataModel.Data.Setup;
#endregion
namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class VistaCPDBladeDesign : VistaToolsDataObject, IVistaToolsExport, IVistaToolsBGDImport
    {
        // converts a list of floats to a list of Quantities
        private List<Quantity> MakeListOfQuantities(List<float> value, string unit)
        {
            // Pairs every float with the same unit string and keeps the order, so index i of the
            // result matches index i of value; an empty list yields an empty list, and a null list
            // throws at value.Count.
            List<Quantity> quantityList = new List<Quantity>();

            for (int i = 0; i < value.Count; i++)
            {
                quantityList.Add(new Quantity(value[i], unit));
            }
            return quantityList;
        }

        //converts a list of Quantities to a different unit
        private List<Quantity> ConvertListOfQuantities(List<Quantity> quantityList, string newUnit)
        {

            // Builds a new list and leaves the given one as it is: each entry is converted to
            // newUnit and wrapped in a fresh Quantity, so a value of 250 in mm, asked for in m,
            // becomes 0.25 m at the same index.
            List<Quantity> newQuantityList = new List<Quantity>();

            for (int i = 0; i < quantityList.Count; i++)
            {
                newQuantityList.Add(new Quantity(quantityList[i].GetConvertedValue(newUnit), newUnit));
            }
            return newQuantityList;
        }

        public override void SetEditorTitle(string title)
        {
            // The caller's title comes first with no separator, followed by fixed padded text and
            // the release string from TSBaseAddin, so any gap after the title must be part of the
            // title itself; here the result is only stored in _vistaCPDTitle.
            _vistaCPDTitle = title + "Example Design Co                                                                             Vista Centrifugal Pump Design " + TSBaseAddin.Release;
        }

        #region Container Methods

        #region Flow Evaluation

        public Dictionary<string, object> TFInputData()
        {
            // Builds a fresh dictionary on each call, keyed by the names the flow evaluation
            // reads. Add throws on a key that is already present, so each key may appear only once
            // across the initializer and the Add calls below. Rotation is fixed to Negative,
            // matching RotationType=Negative in the BGI file, and _speed goes in as stored,
            // without unit conversion.
            var tfInput = new Dictionary<string, object>
            {
                { "RotationalDirection", RotationType.Negative },
                { "RotationalSpeed", _speed },
                { "FlowOption", FlowType.MassFlow },
                { "FluidOption", FluidType.Water }
            };

            // Mass flow is volume flow times density in SI units, e.g. 0.05 m^3 s^-1 at 998 kg
            // m^-3 gives 49.9 kg s^-1. Both values are narrowed to float first, so the product
            // carries float precision.
            var vfl = (float)_volflow.GetConvertedValue("m^3 s^-1");
            var density = (float)_rho.GetConvertedValue("kg m^-3");
            tfInput.Add("MassFlow", new Quantity(vfl * density, "kg s^-1"));

            // Inlet total pressure and temperature are fixed values rather than design fields, so
            // changing them here changes every evaluation this method feeds.
            tfInput.Add("InletPt", new Quantity(101.325, "kPa"));
            tfInput.Add("InletTt", new Quantity(15.0, "C"));
            // The stored inlet angle is written as its complement: an _alphaIn of 90 degrees gives
            // a swirl angle of 0, and 75 degrees gives 15.
            tfInput.Add("InletSwirlAngle",
                        new Quantity(90.0 - _alphaIn.GetConvertedValue("degree"), "degree"));
            // The specific heat is fixed as well, in line with FluidType.Water above, while the
            // density comes from the design.
            tfInput.Add("CpGas", new Quantity(4182, "J kg^-1 C^-1"));
            // The _rho and _d2 Quantity objects go in as they are, with whatever unit they carry,
            // unlike the mass flow, which is rebuilt in kg s^-1; whoever reads these two entries
            // must handle their units.
            tfInput.Add("RhoFluid", _rho);

            tfInput.Add("RefDiameter", _d2);

            return tfInput;
        }
        #endregion

        #endregion

        #region Import Methods
        private double ExitLength()
        {
            // Gives the length, in BMunits, by which WriteBGIFile extends the hub and shroud
            // beyond their last control points, and so places the exhaust curve. For the
            // centrifugal export option it is half of _tongueClear, e.g. a 12 mm clearance gives 6
            // mm. For semiVaneless and for any other option it is _b2.
            double _exitExt;
            if (_bmExportOption == VistaCPDOptionTypes.ImpellerExportType.centrifugal)
            {
                _exitExt = 0.5 * _tongueClear.GetConvertedValue(BMunits);
            }
            else if (_bmExportOption == VistaCPDOptionTypes.ImpellerExportType.semiVaneless)
            {
                _exitExt = _b2.GetConvertedValue(BMunits);
            }
            else
            {
                _exitExt = _b2.GetConvertedValue(BMunits);
            }

            return _exitExt;
        }

        public void WriteBGIFile(IFullContext context, string filename)
        {

            // Writes the whole BGI text in one pass. The Defaults and Equations sections are
            // empty, followed by the Model settings, the Meridional hub, shroud, inlet, exhaust,
            // leading-edge and trailing-edge curves with five span layers, and the Blade angle and
            // thickness curves. FileMode.Create replaces any existing file of that name. The hub
            // and shroud control-point lists are read at indices 0 to 3, so each must hold at
            // least four entries, or an index exception stops the write part way.
            FileStream fUserInput = new FileStream(filename, FileMode.Create, FileAccess.Write);
            StreamWriter outfile = new StreamWriter(fUserInput);
            // Formatting with en-US keeps a dot as the decimal separator whatever the machine's
            // culture, so 0.5 is never written as 0,5, which would also clash with the comma
            // between coordinates.
            IFormatProvider provider = new System.Globalization.CultureInfo("en-US");
            // A newly created stream is already at position 0; the seek makes the start explicit
            // before the first write.
            outfile.BaseStream.Seek(0, SeekOrigin.Begin);

            outfile.WriteLine("Begin Defaults");
            // Defaults and Equations are written as empty blocks, and no design value goes into
            // them.
            outfile.WriteLine("End Defaults");
            outfile.WriteLine("Begin Equations");
            outfile.WriteLine("End Equations");
            outfile.WriteLine("Begin Model");
            // _numVanes is written with {0:0}, as a whole number with no decimal part.
            outfile.WriteLine("\t" + "NumMainBlades = " + string.Format(provider, "{0:0}", _numVanes));
            // Mode, coordinate handedness, clustering and point counts are fixed text rather than
            // design fields, so every export asks for 60 blade points and 9 points at each edge.
            outfile.WriteLine("\t" + "Mode=Angle/Thickness");
            outfile.WriteLine("\t" + "LeftHandedCoordSystem");
            outfile.WriteLine();
            outfile.WriteLine("\t" + "BladeOutputPointClustering=BothEnds");
            outfile.WriteLine("\t" + "NumBladePoints=60");
            outfile.WriteLine("\t" + "NumLeadingEdgePoints=9");
            outfile.WriteLine("\t" + "NumTrailingEdgePoints=9");
            outfile.WriteLine();
            outfile.WriteLine("\t" + "CurveDisplayMaximumError=0.010000");
            outfile.WriteLine();
            outfile.WriteLine("\t" + "DataFromLeToTe");
            outfile.WriteLine("\t" + "BetaTangentialDef");
            outfile.WriteLine("\t" + "ThicknessIsDimension");
            outfile.WriteLine();
            outfile.WriteLine("\t" + "DeviceType=Pump");
            outfile.WriteLine("\t" + "ConfigurationType=Radial");
            // This rotation entry matches the Negative rotation that TFInputData reports, so the
            // two exports describe the same sense of rotation.
            outfile.WriteLine("\t" + "RotationType=Negative");
            // BMunits is declared as the geometry unit, which is why every length below is
            // converted with GetConvertedValue(BMunits); angles are converted to degree or radian
            // instead.
            outfile.WriteLine("\t" + "GeometryUnits=" + BMunits);
            outfile.WriteLine("End Model");
            outfile.WriteLine();
            outfile.WriteLine("Begin Meridional");
            outfile.WriteLine("\t" + "MeridionalControlCurveMode=Normal");
            outfile.WriteLine("\t" + "SpanByGeom");
            // The hub curve has three joined segments: a straight inlet extension, a four-point
            // Bezier through _hubCtrlX and _hubCtrlY, and a straight exit extension. Each segment
            // starts at the point where the previous one ends.
            outfile.WriteLine("\t" + "Begin HubCurve");
            outfile.WriteLine("\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t" + "CurveType=Linear");
            outfile.WriteLine("\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "Begin Data");
            // The inlet extension starts upstream of the first shroud point by the hub-to-shroud
            // height difference there. With _shrCtrlX[0] = 20, _shrCtrlY[0] = 50 and _hubCtrlY[0]
            // = 30, x = 20 - (50 - 30) = 0, and the point sits at the hub height of 30.
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          (_shrCtrlX[0].GetConvertedValue(BMunits) -
                                                           (_shrCtrlY[0].GetConvertedValue(BMunits) -
                                                            _hubCtrlY[0].GetConvertedValue(BMunits)))) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlY[0].GetConvertedValue(BMunits)) + " )");
            // The extension ends at the first hub Bezier point, which the next segment repeats as
            // its start, so the curve has no gap.
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlX[0].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlY[0].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t" + "End Segment");
            outfile.WriteLine("\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t" + "CurveType=Bezier");
            outfile.WriteLine("\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "Begin Data");
            // The four Bezier control points are written in order from index 0 to 3; index 3 is
            // also the hub end of the trailing edge curve further down.
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlX[0].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlY[0].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlX[1].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlY[1].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlX[2].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlY[2].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlX[3].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlY[3].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t" + "End Segment");
            outfile.WriteLine("\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t" + "CurveType=Linear");
            outfile.WriteLine("\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "Begin Data");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlX[3].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlY[3].GetConvertedValue(BMunits)) + " )");
            // The exit extension leaves the last hub point along the direction set by _theta2: x
            // grows by ExitLength() times its sine and y by ExitLength() times its cosine. At
            // _theta2 = 90 degrees and an exit length of 6, x gains 6 and y is unchanged; at 0
            // degrees, y gains 6 instead.
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          (_hubCtrlX[3].GetConvertedValue(BMunits) +
                                                   ExitLength() * Math.Sin(_theta2.GetConvertedValue("radian")))) +
                                            "," +
                                            string.Format(provider, "{0:0.########}",
                                                          (_hubCtrlY[3].GetConvertedValue(BMunits) +
                                                   ExitLength() * Math.Cos(_theta2.GetConvertedValue("radian")))) +
                                            " )");
            outfile.WriteLine("\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t" + "End Segment");
            outfile.WriteLine("\t" + "End HubCurve");
            // The shroud curve follows the hub layout. Its inlet extension starts at the same x as
            // the hub's, _shrCtrlX[0] minus the height difference, but at the shroud height, so
            // the inlet curve between the two is a line of constant x.
            outfile.WriteLine("\t" + "Begin ShroudCurve");
            outfile.WriteLine("\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t" + "CurveType=Linear");
            outfile.WriteLine("\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "Begin Data");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          (_shrCtrlX[0].GetConvertedValue(BMunits) -
                                                           (_shrCtrlY[0].GetConvertedValue(BMunits) -
                                                            _hubCtrlY[0].GetConvertedValue(BMunits)))) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlY[0].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlX[0].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlY[0].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t" + "End Segment");
            outfile.WriteLine("\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t" + "CurveType=Bezier");
            outfile.WriteLine("\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "Begin Data");
            // The shroud Bezier control points 0 to 3 are written in the same order as the hub's.
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlX[0].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlY[0].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlX[1].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlY[1].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlX[2].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlY[2].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlX[3].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlY[3].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t" + "End Segment");
            outfile.WriteLine("\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t" + "CurveType=Linear");
            outfile.WriteLine("\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "Begin Data");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlX[3].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlY[3].GetConvertedValue(BMunits)) + " )");
            // The shroud exit end uses the same ExitLength() and _theta2 as the hub, so both
            // extensions are parallel and equally long, and the exhaust curve below joins their
            // ends.
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          (_shrCtrlX[3].GetConvertedValue(BMunits) +
                                                   ExitLength() * Math.Sin(_theta2.GetConvertedValue("radian")))) +
                                            "," +
                                            string.Format(provider, "{0:0.########}",
                                                          (_shrCtrlY[3].GetConvertedValue(BMunits) +
                                                   ExitLength() * Math.Cos(_theta2.GetConvertedValue("radian")))) +
                                            " )");
            outfile.WriteLine("\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t" + "End Segment");
            outfile.WriteLine("\t" + "End ShroudCurve");
            // The inlet curve joins the starting points of the hub and shroud extensions. Both
            // points repeat the x expression used there, which appears in four places in all, so a
            // change to it must be made in every one of them.
            outfile.WriteLine("\t" + "Begin InletCurve");
            outfile.WriteLine("\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t" + "CurveType=Linear");
            outfile.WriteLine("\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "Begin Data");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          (_shrCtrlX[0].GetConvertedValue(BMunits) -
                                                           (_shrCtrlY[0].GetConvertedValue(BMunits) -
                                                            _hubCtrlY[0].GetConvertedValue(BMunits)))) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlY[0].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          (_shrCtrlX[0].GetConvertedValue(BMunits) -
                                                           (_shrCtrlY[0].GetConvertedValue(BMunits) -
                                                            _hubCtrlY[0].GetConvertedValue(BMunits)))) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlY[0].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t" + "End Segment");
            outfile.WriteLine("\t" + "End InletCurve");
            // The exhaust curve joins the outer ends of the hub and shroud exit extensions,
            // recomputed with the same formulas, and closes the meridional outline at the outlet.
            outfile.WriteLine("\t" + "Begin ExhaustCurve");
            outfile.WriteLine("\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t" + "CurveType=Linear");
            outfile.WriteLine("\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "Begin Data");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          (_hubCtrlX[3].GetConvertedValue(BMunits) +
                                                   ExitLength() * Math.Sin(_theta2.GetConvertedValue("radian")))) +
                                            "," +
                                            string.Format(provider, "{0:0.########}",
                                                          (_hubCtrlY[3].GetConvertedValue(BMunits) +
                                                   ExitLength() * Math.Cos(_theta2.GetConvertedValue("radian")))) +
                                            " )");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          (_shrCtrlX[3].GetConvertedValue(BMunits) +
                                                   ExitLength() * Math.Sin(_theta2.GetConvertedValue("radian")))) +
                                            "," +
                                            string.Format(provider, "{0:0.########}",
                                                          (_shrCtrlY[3].GetConvertedValue(BMunits) +
                                                   ExitLength() * Math.Cos(_theta2.GetConvertedValue("radian")))) +
                                            " )");
            outfile.WriteLine("\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t" + "End Segment");
            outfile.WriteLine("\t" + "End ExhaustCurve");
            // The leading edge is a straight line between the separately stored hub and shroud
            // leading-edge points, not tied to any Bezier control point.
            outfile.WriteLine("\t" + "Begin LeadingEdgeCurve");
            outfile.WriteLine("\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t" + "CurveType=Linear");
            outfile.WriteLine("\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "Begin Data");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubLE_X.GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubLE_Y.GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrLE_X.GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrLE_Y.GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t" + "End Segment");
            outfile.WriteLine("\t" + "End LeadingEdgeCurve");
            // The trailing edge is a straight line between the last hub and shroud Bezier points
            // at index 3, the same points where the exit extensions begin.
            outfile.WriteLine("\t" + "Begin TrailingEdgeCurve");
            outfile.WriteLine("\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t" + "CurveType=Linear");
            outfile.WriteLine("\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "Begin Data");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlX[3].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubCtrlY[3].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t( " +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlX[3].GetConvertedValue(BMunits)) + "," +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrCtrlY[3].GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t" + "End Segment");
            outfile.WriteLine("\t" + "End TrailingEdgeCurve");
            // Five span layers are written at fractions of 0.25 * i: i from 0 to 4 gives 0, 0.25,
            // 0.5, 0.75 and 1, named Layer1 to Layer5. {0:0.##} drops trailing zeros, so the
            // middle layer is written as 0.5.
            for (int i = 0; i < 5; i++)
            {
                outfile.WriteLine("\t" + "Begin SpanLayer");
                outfile.WriteLine("\t\t" + "Name=Layer" + string.Format(provider, "{0:0}", i + 1));
                outfile.WriteLine("\t\t" + "OutputLayer=T");
                outfile.WriteLine("\t\t" + "SpanFraction=" + string.Format(provider, "{0:0.##}", 0.25f * i));
                outfile.WriteLine("\t" + "End SpanLayer");
            }
            outfile.WriteLine("End Meridional");
            outfile.WriteLine();
            outfile.WriteLine("Begin Blade");
            // Pitch fraction and edge shapes are fixed: an elliptic leading edge with ratio 4 at
            // hub and shroud, and a cut-off trailing edge.
            outfile.WriteLine("\t" + "PitchFraction=0.00");
            outfile.WriteLine("\t" + "LeadingEdgeEndType=Ellipse");
            outfile.WriteLine("\t" + "HubLE_EllipseRatio=4");
            outfile.WriteLine("\t" + "ShrLE_EllipseRatio=4");
            outfile.WriteLine("\t" + "EllipseAtMean=T");
            outfile.WriteLine("\t" + "TrailingEdgeEndType=Cutoff");
            outfile.WriteLine("\t" + "Begin AngleDefinition");
            // Angle curves are written only for Layer1 at span 0 and Layer5 at span 1, using the
            // hub and shroud fields respectively; no curve is written for the three middle layers.
            outfile.WriteLine("\t\t" + "AngleLocation=MeanLine");
            outfile.WriteLine("\t\t" + "SpanwiseDistribution=General");
            outfile.WriteLine("\t\t" + "Begin AngleCurve");
            outfile.WriteLine("\t\t\t" + "Layer=\"Layer1\"");
            outfile.WriteLine("\t\t\t" + "DefinitionType=BetaCurve");
            outfile.WriteLine("\t\t\t" + "HorizDim=PercentMeridionalPrime");
            outfile.WriteLine("\t\t\t" + "VertDim=Degree");
            // _hubThetaLE is converted to degrees and written as LE_Theta for Layer1.
            outfile.WriteLine("\t\t\t" + "LE_Theta=" +
                                            string.Format(provider, "{0:0.########}",
                                                          _hubThetaLE.GetConvertedValue("degree")));
            outfile.WriteLine("\t\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t\t" + "CurveType=Bezier");
            outfile.WriteLine("\t\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t\t" + "Begin Data");
            // Each curve has four Bezier points. x is _hubBetaCtrlX[i] as a plain number with at
            // most two decimals, so 33.3333 is written as 33.33. y is 90 minus the stored angle in
            // degrees, so 25 becomes 65. Both arrays must hold at least four entries.
            for (int i = 0; i < 4; i++)
            {
                outfile.WriteLine("\t\t\t\t\t( " + string.Format(provider, "{0:0.##}", _hubBetaCtrlX[i]) + ", " +
                                            string.Format(provider, "{0:0.########}",
                                                          (90.0 - _hubBetaCtrlY[i].GetConvertedValue("degree"))) +
                                            " )");
            }
            outfile.WriteLine("\t\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "End Segment");
            outfile.WriteLine("\t\t" + "End AngleCurve");
            outfile.WriteLine("\t\t" + "Begin AngleCurve");
            outfile.WriteLine("\t\t\t" + "Layer=\"Layer5\"");
            outfile.WriteLine("\t\t\t" + "DefinitionType=BetaCurve");
            outfile.WriteLine("\t\t\t" + "HorizDim=PercentMeridionalPrime");
            outfile.WriteLine("\t\t\t" + "VertDim=Degree");
            // _shrThetaLE plays the same part for Layer5 that _hubThetaLE plays for Layer1.
            outfile.WriteLine("\t\t\t" + "LE_Theta=" +
                                            string.Format(provider, "{0:0.########}",
                                                          _shrThetaLE.GetConvertedValue("degree")));
            outfile.WriteLine("\t\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t\t" + "CurveType=Bezier");
            outfile.WriteLine("\t\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t\t" + "Begin Data");
            // The same four-point layout is used for the shroud layer, read from _shrBetaCtrlX and
            // _shrBetaCtrlY with the same complement to 90 degrees.
            for (int i = 0; i < 4; i++)
            {
                outfile.WriteLine("\t\t\t\t\t( " + string.Format(provider, "{0:0.##}", _shrBetaCtrlX[i]) + ", " +
                                            string.Format(provider, "{0:0.########}",
                                                          (90.0 - _shrBetaCtrlY[i].GetConvertedValue("degree"))) +
                                            " )");
            }
            outfile.WriteLine("\t\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "End Segment");
            outfile.WriteLine("\t\t" + "End AngleCurve");
            outfile.WriteLine("\t" + "End AngleDefinition");
            outfile.WriteLine();
            outfile.WriteLine("\t" + "Begin ThicknessDefinition");
            outfile.WriteLine("\t\t" + "ThicknessType=Normal to Camber Line");
            outfile.WriteLine("\t\t" + "SpanwiseDistribution=General");
            // Thickness is the single value _thk at four evenly spaced Bezier points, at 0,
            // 33.333, 66.667 and 100 percent of meridional length, so the exported blade has
            // constant thickness; e.g. a _thk of 4 mm gives 4 at every point when BMunits is mm.
            outfile.WriteLine("\t\t" + "Begin ThicknessCurve");
            outfile.WriteLine("\t\t\t" + "Layer=\"Layer1\"");
            outfile.WriteLine("\t\t\t" + "HorizDim=PercentMeridional");
            outfile.WriteLine("\t\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t\t" + "CurveType=Bezier");
            outfile.WriteLine("\t\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t\t" + "Begin Data");

            outfile.WriteLine("\t\t\t\t(0.000, " + string.Format(provider, "{0:0.########}",
                                                                 _thk.GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t(33.333, " + string.Format(provider, "{0:0.########}",
                                                                  _thk.GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t(66.667, " + string.Format(provider, "{0:0.########}",
                                                                  _thk.GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t(100.000, " + string.Format(provider, "{0:0.########}",
                                                                   _thk.GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "End Segment");
            outfile.WriteLine("\t\t" + "End ThicknessCurve");
            // Layer5 receives exactly the same four thickness points as Layer1, so hub and shroud
            // thickness are equal.
            outfile.WriteLine("\t\t" + "Begin ThicknessCurve");
            outfile.WriteLine("\t\t\t" + "Layer=\"Layer5\"");
            outfile.WriteLine("\t\t\t" + "HorizDim=PercentMeridional");
            outfile.WriteLine("\t\t\t" + "Begin Segment");
            outfile.WriteLine("\t\t\t\t" + "CurveType=Bezier");
            outfile.WriteLine("\t\t\t\t" + "UpstreamControl=Free");
            outfile.WriteLine("\t\t\t\t" + "Begin Data");
            outfile.WriteLine("\t\t\t\t(0.000, " + string.Format(provider, "{0:0.########}",
                                                                 _thk.GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t(33.333, " + string.Format(provider, "{0:0.########}",
                                                                  _thk.GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t(66.667, " + string.Format(provider, "{0:0.########}",
                                                                  _thk.GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t(100.000, " + string.Format(provider, "{0:0.########}",
                                                                   _thk.GetConvertedValue(BMunits)) + " )");
            outfile.WriteLine("\t\t\t\t" + "End Data");
            outfile.WriteLine("\t\t\t\t" + "DownstreamControl=Free");
            outfile.WriteLine("\t\t\t" + "End Segment");
            outfile.WriteLine("\t\t" + "End ThicknessCurve");
            outfile.WriteLine("\t" + "End ThicknessDefinition");
            outfile.WriteLine("End Blade");

            // Flush moves the StreamWriter's buffered text into the FileStream before that stream
            // is closed. Closing only the FileStream does not empty the writer's buffer, so
            // without this call the end of the file would be missing.
            outfile.Flush();
            fUserInput.Close();
        }
        public void WriteJScript(IFullContext context, string filename)
        {

            // Forwards both arguments unchanged to WriteJScriptInteractive and does nothing of its
            // own.
            WriteJScriptInteractive(context, filename);
        }
        #endregion
    }
}
