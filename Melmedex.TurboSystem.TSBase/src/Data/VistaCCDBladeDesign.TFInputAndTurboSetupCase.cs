/*
 * Turns the centrifugal compressor blade design's inlet conditions, duty and gas properties into
 * forms that two downstream consumers read. TFInputData returns an in-memory dictionary of named
 * values. writeTurboSetupCase writes an XML setup-case file to disk and then shows warnings where
 * the design uses options that the file format cannot represent. Both methods only read the
 * object's properties and backing fields, so they can be called in either order. SetEditorTitle
 * builds the editor caption from a fixed banner.
 */
namespace Melmedex.TurboSystem.TSBase.Data
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Melmedex.TurboSystem.CCDInterface;
    using Melmedex.TurboSystem.VistaCommonTools;
    using static Melmedex.VistaTF.DataModel.Data.Setup;
    using Melmedex.CFX.Foundation.Utils;
    using Melmedex.Core;
    using Melmedex.Core.Units;
    using Melmedex.Core.Messaging;

    public partial class VistaCCDBladeDesign : VistaToolsDataObject, IVistaCCDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
    {
        /// <summary>
        /// Wraps each raw value in a Quantity with the same unit string, keeping the input order.
        /// An empty input list gives an empty result.
        /// </summary>
        private List<Quantity> MakeListOfQuantities(List<Single> values, string units)
        {
            List<Quantity> newVals = new List<Quantity>();
            for (int i = 0; i < values.Count; ++i)
            {
                newVals.Add(new Quantity(values[i], units));
            }
            return newVals;
        }

        public override void SetEditorTitle(string title)
        {
            // The caller's title comes first, followed by the fixed banner and the add-in release
            // text, and the combined string is stored in VistaCCDTitle.
            VistaCCDTitle =
                title + ("Northwind Turbine Works                                    Vista Centrifugal Compressor Design " + TSBaseAddin.Release);
        }

        /// <summary>
        /// Each key is added exactly once on every branch, which matters because Dictionary.Add
        /// throws on a duplicate key. Quantities are added as stored, without conversion, except
        /// for CpGas, which is derived below in fixed SI units.
        /// </summary>
        public Dictionary<string, object> TFInputData()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();

            data.Add("RotationalDirection", RotationType.RightHanded);
            data.Add("RotationalSpeed", _omega);
            data.Add("FlowOption", FlowType.FlowRate);

            // The perfect gas model maps to the plain gas option, and every other gas model maps
            // to the custom gas option.
            if (GasModelOption == GasPropsTypes.GasModelType.PerfectGasModel)
            {
                data.Add("FluidOption", FluidType.Gas);
            }
            else
            {
                data.Add("FluidOption", FluidType.CustomGas);
            }

            if (MaterialPropsOption == GasPropsTypes.MaterialPropsType.MaterialLibrary)
            {
                // Maps the library material to the matching real-gas enum. The mixture names are
                // reordered, so Hydrogen_5_Methane_95 maps to Methane_95_Hydrogen_5. Any material
                // not listed falls to the default and is reported as hydrogen.
                switch (MaterialNameSelection)
                {
                    case GasPropsTypes.MaterialNamesList.Hydrogen:
                        data.Add("RealGasOption", RealGas.Hydrogen);
                        break;
                    case GasPropsTypes.MaterialNamesList.Helium:
                        data.Add("RealGasOption", RealGas.Helium);
                        break;
                    case GasPropsTypes.MaterialNamesList.Methane:
                        data.Add("RealGasOption", RealGas.Methane);
                        break;
                    case GasPropsTypes.MaterialNamesList.CarbonMonoxide:
                        data.Add("RealGasOption", RealGas.CarbonMonoxide);
                        break;
                    case GasPropsTypes.MaterialNamesList.Nitrogen:
                        data.Add("RealGasOption", RealGas.Nitrogen);
                        break;
                    case GasPropsTypes.MaterialNamesList.Oxygen:
                        data.Add("RealGasOption", RealGas.Oxygen);
                        break;
                    case GasPropsTypes.MaterialNamesList.CarbonDioxide:
                        data.Add("RealGasOption", RealGas.CarbonDioxide);
                        break;
                    case GasPropsTypes.MaterialNamesList.Hydrogen_5_Methane_95:
                        data.Add("RealGasOption", RealGas.Methane_95_Hydrogen_5);
                        break;
                    case GasPropsTypes.MaterialNamesList.Hydrogen_10_Methane_90:
                        data.Add("RealGasOption", RealGas.Methane_90_Hydrogen_10);
                        break;
                    case GasPropsTypes.MaterialNamesList.Hydrogen_15_Methane_85:
                        data.Add("RealGasOption", RealGas.Methane_85_Hydrogen_15);
                        break;
                    case GasPropsTypes.MaterialNamesList.Hydrogen_20_Methane_80:
                        data.Add("RealGasOption", RealGas.Methane_80_Hydrogen_20);
                        break;
                    case GasPropsTypes.MaterialNamesList.Hydrogen_1_Carbon_Monoxide_99:
                        data.Add("RealGasOption", RealGas.CarbonMonoxide_99_Hydrogen_1);
                        break;
                    case GasPropsTypes.MaterialNamesList.Hydrogen_10_Carbon_Monoxide_90:
                        data.Add("RealGasOption", RealGas.CarbonMonoxide_90_Hydrogen_10);
                        break;
                    case GasPropsTypes.MaterialNamesList.Air:
                        data.Add("RealGasOption", RealGas.Air);
                        break;
                    case GasPropsTypes.MaterialNamesList.Argon:
                        data.Add("RealGasOption", RealGas.Argon);
                        break;
                    default:
                        data.Add("RealGasOption", RealGas.Hydrogen);
                        break;
                }
            }
            else
            {
                // Outside the material library, the real-gas option is always the single custom
                // gas, whatever material name is selected.
                data.Add("RealGasOption", RealGas.CustomGas_single_gas);
            }

            data.Add("RGas", _rGas);
            data.Add("CriticalPressure", _criticalPressure);
            data.Add("CriticalTemp", _criticalTemp);
            data.Add("CriticalVol", _criticalVol);
            data.Add("Acentric", _acentric);
            data.Add("CpMin", _cpAmin);
            data.Add("CpMax", _cpAmax);

            // All eight Cp polynomial coefficients, A0 to A7, are passed in index order. The XML
            // writer below keeps only A0 to A4.
            List<Double> cpcoeffs = new List<Double>();
            cpcoeffs.Add(_cpA0);
            cpcoeffs.Add(_cpA1);
            cpcoeffs.Add(_cpA2);
            cpcoeffs.Add(_cpA3);
            cpcoeffs.Add(_cpA4);
            cpcoeffs.Add(_cpA5);
            cpcoeffs.Add(_cpA6);
            cpcoeffs.Add(_cpA7);
            data.Add("CpCoeff", cpcoeffs);

            data.Add("MassFlow", _massFlow);
            data.Add("InletPt", _stagPressure);
            data.Add("InletTt", _stagTemp);
            data.Add("InletSwirlAngle", _alpha3);
            // Derives specific heat at constant pressure as cp = R·γ/(γ−1), using R converted to J
            // kg^-1 K^-1 so the result does not depend on the stored unit. For example, R = 287
            // and γ = 1.4 give 287 × 1.4 / 0.4 = 1004.5 J kg^-1 K^-1.
            Single h = (Single)_rGas.GetConvertedValue("J kg^-1 K^-1") * _gamma / (_gamma - (Single)1.0);
            data.Add("CpGas", new Quantity(h, "J kg^-1 K^-1"));
            data.Add("GammaGas", _gamma);
            data.Add("RefDiameter", _d5);

            return data;
        }
        /// <summary>
        /// Writes the setup case as XML text line by line with string concatenation.
        /// FileMode.Create overwrites an existing file of the same name. The warnings are shown
        /// only after the file has been written and closed, so they do not stop the export.
        /// </summary>
        public void writeTurboSetupCase(string filename)
        {
            FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write);
            StreamWriter streamWriter = new StreamWriter((Stream)fileStream);
            // The en-US format provider makes every number use a period as the decimal separator,
            // whatever the machine's culture.
            IFormatProvider provider = (IFormatProvider)new CultureInfo("en-US");
            streamWriter.BaseStream.Seek(0L, SeekOrigin.Begin);

            streamWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            streamWriter.WriteLine("<TurboSetup>");
            streamWriter.WriteLine("\t<ConfigurationAndMeshing>");
            // When the splitter count equals the main blade count, the configuration is written as
            // full setup and specification. In every other case it is written as analysis.
            if (NSplit == NMain)
            {
                streamWriter.WriteLine("\t\t<ComponentConfiguration>" + TurboSetupTypes.ComponentConfigType.FullSetupAndSpecification.ToString() + "</ComponentConfiguration>");
            }
            else
            {
                streamWriter.WriteLine("\t\t<ComponentConfiguration>" + TurboSetupTypes.ComponentConfigType.Analysis.ToString() + "</ComponentConfiguration>");
            }
            streamWriter.WriteLine("\t\t<TipConfiguration>" + Impeller.ToString() + "</TipConfiguration>");
            // The tip clearance element is written only for unshrouded impellers and is left out
            // entirely for shrouded ones. Clearance counts as used when the active measure is
            // positive. For example, a radial clearance of 0.3 mm writes True, while a ratio
            // option with a ratio of 0 writes False even if a radial value is set.
            if (Impeller == VistaCommonTypes.ImpellerType.Unshrouded)
            {
                if ((ClearanceOption == VistaCommonTypes.ClearanceType.RatioToLeadingEdge && ClearRatioUser > 0.0) ||
                    (ClearanceOption == VistaCommonTypes.ClearanceType.Radial && ClearUser.GetConvertedValue("mm") > 0.0))
                {
                    streamWriter.WriteLine("\t\t<UseTipClearance>True</UseTipClearance>");
                }
                else
                {
                    streamWriter.WriteLine("\t\t<UseTipClearance>False</UseTipClearance>");
                }
            }
            streamWriter.WriteLine("\t\t<RotationalDirection>LeftHanded</RotationalDirection>");

            streamWriter.WriteLine("\t</ConfigurationAndMeshing>");
            streamWriter.WriteLine();

            streamWriter.WriteLine("\t<StagnationProperties>");
            // The "0.###" format keeps at most three decimals and drops trailing zeros, so 288.15
            // becomes "288.15" and 101325.0 becomes "101325". The unit follows in square brackets.
            streamWriter.WriteLine("\t\t<InletStagnationTemperature>" + string.Format(provider, "{0:0.###}", StagTemp.Value) + " [" + StagTemp.Unit + "]" + "</InletStagnationTemperature>");
            streamWriter.WriteLine("\t\t<InletStagnationPressure>" + string.Format(provider, "{0:0.###}", StagPressure.Value) + " [" + StagPressure.Unit + "]" + "</InletStagnationPressure>");
            streamWriter.WriteLine("\t</StagnationProperties>");
            streamWriter.WriteLine();

            streamWriter.WriteLine("\t<FlowInletDirection>");
            streamWriter.WriteLine("\t\t<InletAngle>" + string.Format(provider, "{0:0.###}", Alpha3.Value) + " [" + Alpha3.Unit + "]" + "</InletAngle>");
            // The linear-variation preswirl option is written as Constant, and the user is warned
            // of the substitution. Every other option is written under its own enum name.
            if (PreswirlOption == VistaCCDOptionTypes.PreswirlType.Vw_linearVariationRadius)
            {
                ErrorMessage.showMessage(MessageType.Warning, "Vista CCD", Melmedex.Core.Locale.Message.Format("Vista CCD: Using a constant inlet flow angle.\n The 'linear variation of Vw' radial distribution option is not available in Turbo Setup."), "");
                streamWriter.WriteLine("\t\t<RadialDistribution>" + VistaCCDOptionTypes.PreswirlType.Constant + "</RadialDistribution>");
            }
            else
            {
                streamWriter.WriteLine("\t\t<RadialDistribution>" + PreswirlOption.ToString() + "</RadialDistribution>");
            }
            streamWriter.WriteLine("\t</FlowInletDirection>");
            streamWriter.WriteLine();

            streamWriter.WriteLine("\t<BaseDuty>");
            streamWriter.WriteLine("\t\t<RotationalSpeed>" + string.Format(provider, "{0:0.###}", Omega.Value) + " [" + Omega.Unit + "]" + "</RotationalSpeed>");
            streamWriter.WriteLine("\t\t<MassFlowRate>" + string.Format(provider, "{0:0.###}", MassFlow.Value) + " [" + MassFlow.Unit + "]" + "</MassFlowRate>");
            streamWriter.WriteLine("\t</BaseDuty>");
            streamWriter.WriteLine();

            streamWriter.WriteLine("\t<GasProperties>");
            streamWriter.WriteLine("\t\t<Model>" + GasModel.ToString() + "</Model>");
            streamWriter.WriteLine("\t\t<Material>" + MaterialPropsOption.ToString() + "</Material>");
            streamWriter.WriteLine("\t\t<MaterialName>" + MaterialNameSelection.ToString() + "</MaterialName>");
            streamWriter.WriteLine("\t\t<GasConstant>" + string.Format(provider, "{0:0.###}", RUser.Value) + " [" + RUser.Unit + "]" + "</GasConstant>");
            streamWriter.WriteLine("\t\t<Gamma>" + string.Format(provider, "{0:0.###}", GammaUser) + "</Gamma>");
            // The "e3" format writes viscosity in scientific notation with three decimals, so
            // 1.8e-5 becomes "1.800e-005". A fixed "0.###" format would round such a small value
            // to "0".
            streamWriter.WriteLine("\t\t<DynamicViscosity>" + string.Format(provider, "{0:e3}", MuUser.Value) + " [" + MuUser.Unit + "]" + "</DynamicViscosity>");
            streamWriter.WriteLine("\t</GasProperties>");
            streamWriter.WriteLine();

            streamWriter.WriteLine("\t<RealGasProperties>");
            streamWriter.WriteLine("\t\t<CriticalPressure>" + string.Format(provider, "{0:0.###}", CriticalPressure.Value) + " [" + CriticalPressure.Unit + "]" + "</CriticalPressure>");
            streamWriter.WriteLine("\t\t<CriticalTemperature>" + string.Format(provider, "{0:0.###}", CriticalTemp.Value) + " [" + CriticalTemp.Unit + "]" + "</CriticalTemperature>");
            // Critical volume uses six decimals because its values are small enough that three
            // decimals would lose the significant digits.
            streamWriter.WriteLine("\t\t<CriticalVolume>" + string.Format(provider, "{0:0.######}", CriticalVol.Value) + " [" + CriticalVol.Unit + "]" + "</CriticalVolume>");
            streamWriter.WriteLine("\t\t<AcentricFactor>" + string.Format(provider, "{0:0.###}", Acentric) + "</AcentricFactor>");
            streamWriter.WriteLine("\t</RealGasProperties>");
            streamWriter.WriteLine();

            streamWriter.WriteLine("\t<CpPoly>");
            // Tmin and Tmax are taken from the Cp polynomial's minimum and maximum bounds.
            streamWriter.WriteLine("\t\t<Tmin>" + string.Format(provider, "{0:0.###}", Cp_Amin) + "</Tmin>");
            streamWriter.WriteLine("\t\t<Tmax>" + string.Format(provider, "{0:0.###}", Cp_Amax) + "</Tmax>");
            // Only coefficients A0 to A4 are written, which gives a fourth-order polynomial. A5 to
            // A7 are dropped without notice here; the warning below covers only the CpPolynomials
            // material option.
            streamWriter.WriteLine("\t\t<Coeff>" + string.Format(provider, "{0:e6}", Cp_A0) + "</Coeff>");
            streamWriter.WriteLine("\t\t<Coeff>" + string.Format(provider, "{0:e6}", Cp_A1) + "</Coeff>");
            streamWriter.WriteLine("\t\t<Coeff>" + string.Format(provider, "{0:e6}", Cp_A2) + "</Coeff>");
            streamWriter.WriteLine("\t\t<Coeff>" + string.Format(provider, "{0:e6}", Cp_A3) + "</Coeff>");
            streamWriter.WriteLine("\t\t<Coeff>" + string.Format(provider, "{0:e6}", Cp_A4) + "</Coeff>");
            streamWriter.WriteLine("\t</CpPoly>");
            streamWriter.WriteLine("</TurboSetup>");

            // Flushing before closing pushes the buffered text to the file. Closing the writer
            // also closes the underlying file stream it wraps.
            streamWriter.Flush();
            streamWriter.Close();
            fileStream.Close();

            // These warnings apply only when the material properties come from Cp polynomials. The
            // viscosity warning appears only in that case, and only when viscosity is not set as a
            // constant value.
            if (MaterialPropsOption == GasPropsTypes.MaterialPropsType.CpPolynomials)
            {
                ErrorMessage.showMessage(MessageType.Warning, "Vista CCD", Melmedex.Core.Locale.Message.Format("Vista CCD: Only 4th order Cp polynomials are supported by Turbo Setup.\n Please check that the truncated expression is suitable."), "");
                if (ViscosityOption != GasPropsTypes.ViscosityType.ConstantValue)
                {
                    ErrorMessage.showMessage(MessageType.Warning, "Vista CCD", Melmedex.Core.Locale.Message.Format("Vista CCD: Using a specified dynamic viscosity.\n This is the only available option in Turbo Setup."), "");
                }
            }
        }
    }
}
