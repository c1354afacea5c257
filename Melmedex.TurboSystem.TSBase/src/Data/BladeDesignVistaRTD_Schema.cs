/*
 * Imports turbine design inputs from a BladeGen text file and decides which design members apply
 * for the current option settings. ImportBGDFile scans the file for a "$$$VistaRTD" marker line.
 * It then reads a fixed sequence of single-value lines after the marker, checking the range of
 * each, and only after the whole file is read does it write the values as project properties under
 * a container write lock. The SI flag read from the file picks the units attached to the
 * dimensional quantities. GetApplicableMembers reads the option values from a name-to-value
 * dictionary and returns the member names, adding the dependent input members only when their
 * option selects them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;

using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.TurboSystem.RTDGUI;
using Melmedex.Utilities;
using Melmedex.Core.Units;
using Melmedex.Core.DataSpecs;


namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class VistaRTDBladeDesign : VistaToolsDataObject, IVistaRTDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
    {
        /// <summary>
        /// Returns an empty string whatever the state of the object.
        /// </summary>
        public string tgCCL()
        {
            return "";
        }

        /// <summary>
        /// Returns an empty string whatever the state of the object.
        /// </summary>
        public string cfxCCL()
        {
            return "";
        }

        /// <summary>
        /// All parsing and checking finishes before any project property is written, so a failure
        /// on any line leaves the project unchanged. If the marker appears more than once, every
        /// block is parsed, and values from a later block overwrite those from an earlier one. A
        /// block that selects the model efficiency or zero beta inlet has fewer lines, so the
        /// meaning of each later line depends on the option values read before it.
        /// </summary>
        public void ImportBGDFile(IFullContext context, string filename)
        {
            // Set only after a complete block following the marker has been parsed, so a file
            // whose block fails part way throws the specific field error and never reaches the "no
            // data" error.
            bool VistaRTDFound = false;
            string sLine;

            // Read in the VistaRTD properties, if any
            float omega = 0F;
            float stagtemp = 0F;
            float stagp = 0F;
            float expratio = 0F;
            float shroudratio = 0F;
            float speedratio = 0F;
            float massflow = 0F;
            float hubratio = 0F;
            int impeller = 0;

            int nozzlevanes = 0;
            float thickness_imp = 0F;
            float thickness_noz = 0F;
            float nozzlearea = 0F;
            VistaRTDOptionTypes.GasPropType gasprops = VistaRTDOptionTypes.GasPropType.CONSTANT;

            float cp = 0.0F;
            float r = 0.0F;

            bool SI = true;
            float axlenperc = 0;

            VistaRTDOptionTypes.EtaType effoption = VistaRTDOptionTypes.EtaType.USER;
            float userefficiency = 0F;

            int zerobetaopt = 0;
            bool zerobeta = false;
            float beta2 = 0F;
            float alpha3 = 0F;

            // FileMode.Open makes a missing file throw before any parsing; the reader and stream
            // are disposed when the block exits, including when a parse error is thrown.
            using (System.IO.StreamReader file = new System.IO.StreamReader(new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read)))
            {
                // A fixed en-US culture makes "1.5" parse as one and a half no matter what the
                // machine's regional settings are.
                IFormatProvider formatter = new System.Globalization.CultureInfo("en-US");
                file.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

                // Reads every line to the end of the file rather than stopping at the first block.
                while ((sLine = file.ReadLine()) != null)
                {
                    // Check if this is the start of the VistaRTD keywords
                    if (sLine.Contains("$$$VistaRTD"))
                    {
                        string commentline;

                        // Read the turbo core properties.
                        sLine = file.ReadLine();
                        // The line directly after the marker is read and discarded; this line
                        // holds the rotational speed, which must be strictly positive. If the file
                        // ends early, ReadLine returns null, TryParse fails and the same error is
                        // thrown.
                        sLine = file.ReadLine();
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out omega) || omega <= 0.0)
                            throw new UserReadableFailureException("Error reading the rotational speed. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        // Unlike the other fields, the stagnation temperature has no range check,
                        // so zero or negative values are accepted; in Fahrenheit a negative value
                        // can be valid.
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out stagtemp))
                            throw new UserReadableFailureException("Error reading the stagnation temperature. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out stagp) || stagp <= 0.0)
                            throw new UserReadableFailureException("Error reading the stagnation pressure. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out expratio) || expratio <= 0.0)
                            throw new UserReadableFailureException("Error reading the expansion ratio. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out shroudratio) || shroudratio <= 0.0)
                            throw new UserReadableFailureException("Error reading the exducer shroud radius ratio. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out speedratio) || speedratio <= 0.0)
                            throw new UserReadableFailureException("Error reading the blade speed ratio. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out massflow) || massflow <= 0.0)
                            throw new UserReadableFailureException("Error reading the mass flow rate. Please check the BladeGen file");

                        // One line between mass flow and hub ratio is consumed without parsing, so
                        // that the reads after it stay aligned with the file layout.
                        commentline = file.ReadLine();

                        sLine = file.ReadLine();
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out hubratio) || hubratio <= 0.0)
                            throw new UserReadableFailureException("Error reading the exducer hub radius ratio. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        // Integer counts are parsed with NumberStyles.Float, so "12.0" or "1.2E1"
                        // are accepted as 12, while "12.5" fails because the value is not
                        // integral. At least two vanes are required.
                        if (!int.TryParse(sLine, NumberStyles.Float, formatter, out impeller) || impeller < 2)
                            throw new UserReadableFailureException("Error reading the number of impeller vanes. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        if (!int.TryParse(sLine, NumberStyles.Float, formatter, out nozzlevanes) || nozzlevanes < 2)
                            throw new UserReadableFailureException("Error reading the number of nozzle vanes. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out thickness_imp) || thickness_imp <= 0.0)
                            throw new UserReadableFailureException("Error reading the impeller thickness. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out thickness_noz) || thickness_noz <= 0.0)
                            throw new UserReadableFailureException("Error reading the nozzle thickness. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        // The nozzle area may be zero, while the thicknesses above must be
                        // strictly positive.
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out nozzlearea) || nozzlearea < 0.0)
                            throw new UserReadableFailureException("Error reading the nozzle area. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        int gaspropoption_int;
                        // The range check guarantees exactly one switch case below is taken, so
                        // gasprops never keeps its CONSTANT default by accident. The file codes
                        // are 1 for table air, 2 for the air-fuel ratio input and 3 for constant
                        // properties.
                        if (!int.TryParse(sLine, NumberStyles.Float, formatter, out gaspropoption_int) || gaspropoption_int < 1 || gaspropoption_int > 3)
                            throw new UserReadableFailureException("Error reading the gas properties option. Please check the BladeGen file");
                        switch (gaspropoption_int)
                        {
                            case 1:
                                gasprops = VistaRTDOptionTypes.GasPropType.TABLE_AIR;
                                break;
                            case 2:
                                gasprops = VistaRTDOptionTypes.GasPropType.AFR_INPUT;
                                break;
                            case 3:
                                gasprops = VistaRTDOptionTypes.GasPropType.CONSTANT;
                                break;
                        }

                        sLine = file.ReadLine();
                        // Cp and R accept zero and are read whatever gas property option was
                        // chosen.
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out cp) || cp < 0.0F)
                            throw new UserReadableFailureException("Error reading Cp. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out r) || r < 0.0F)
                            throw new UserReadableFailureException("Error reading gas constant, R. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        //Read the unit flag (SI or IN) in
                        sLine = sLine.Trim(new char[] { '#' });
                        sLine = sLine.ToLower();
                        if (!bool.TryParse(sLine, out SI))
                            throw new UserReadableFailureException("Error reading units flag. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        // The axial length is given as a percentage, e.g. 35 for 35 %, and is
                        // converted to a fraction when stored.
                        if (!float.TryParse(sLine, NumberStyles.Float, formatter, out axlenperc) || axlenperc < 0)
                            throw new UserReadableFailureException("Error reading impeller axial length %. Please check the BladeGen file");

                        sLine = file.ReadLine();
                        int effoption_int = 0;
                        // 1 selects a user efficiency and 2 selects the model correlation; the
                        // range check leaves no value unmapped.
                        if (!int.TryParse(sLine, NumberStyles.Float, formatter, out effoption_int) || effoption_int < 1 || effoption_int > 2)
                            throw new UserReadableFailureException("Error reading the efficiency option. Please check the BladeGen file");
                        switch (effoption_int)
                        {
                            case 1:
                                effoption = VistaRTDOptionTypes.EtaType.USER;
                                break;
                            case 2:
                                effoption = VistaRTDOptionTypes.EtaType.MODEL;
                                break;
                        }

                        // The efficiency line exists only for the user option. With the model
                        // option, the next line is read as the zero beta option instead.
                        if (effoption == VistaRTDOptionTypes.EtaType.USER)
                        {
                            sLine = file.ReadLine();
                            // The efficiency must lie in (0, 1], so 0.85 is valid but 85 is
                            // rejected.
                            if (!float.TryParse(sLine, NumberStyles.Float, formatter, out userefficiency) || userefficiency <= 0.0 || userefficiency > 1.0)
                                throw new UserReadableFailureException("Error reading the user defined efficiency. Please check the BladeGen file");
                        }

                        sLine = file.ReadLine();
                        // 1 means the inlet is not zero beta and 2 means it is.
                        if (!int.TryParse(sLine, NumberStyles.Float, formatter, out zerobetaopt) || zerobetaopt < 1 || zerobetaopt > 2)
                            throw new UserReadableFailureException("Error reading the zero beta inlet option. Please check the BladeGen file");
                        switch (zerobetaopt)
                        {
                            case 1:
                                zerobeta = false;
                                break;
                            case 2:
                                zerobeta = true;
                                break;
                        }

                        // The two angle lines are present only when zero beta inlet is off. Each
                        // must lie strictly between -90 and 90 degrees, so a value of exactly 90
                        // is rejected.
                        if (!zerobeta)
                        {
                            sLine = file.ReadLine();
                            if (!float.TryParse(sLine, NumberStyles.Float, formatter, out beta2) || beta2 <= -90.0 || beta2 >= 90.0)
                                throw new UserReadableFailureException("Error reading the relative inlet angle. Please check the BladeGen file");

                            sLine = file.ReadLine();
                            if (!float.TryParse(sLine, NumberStyles.Float, formatter, out alpha3) || alpha3 <= -90.0 || alpha3 >= 90.0)
                                throw new UserReadableFailureException("Error reading the exit angle. Please check the BladeGen file");
                        }

                        VistaRTDFound = true;
                    }
                }

                if (!VistaRTDFound)
                    throw new UserReadableFailureException("No VistaRTD data found in BladeGen file.");
            }

            // Every property write happens under a single write lock on the owning container,
            // after the file has been closed.
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                context.Project.SetProperty(this.GetDataReference(), "SIunits", SI);
                // Speed is rounded to whole rev/min, e.g. 45000.4 becomes 45000; the dimensionless
                // ratios below keep three decimals.
                context.Project.SetProperty(this.GetDataReference(), "Omega", new Quantity(Math.Round(omega, 0), "rev min^-1"));
                context.Project.SetProperty(this.GetDataReference(), "ExpRatio", Math.Round(expratio, 3));
                context.Project.SetProperty(this.GetDataReference(), "ShroudRatio", Math.Round(shroudratio, 3));
                context.Project.SetProperty(this.GetDataReference(), "SpeedRatio", Math.Round(speedratio, 3));
                context.Project.SetProperty(this.GetDataReference(), "HubRatio", Math.Round(hubratio, 3));
                context.Project.SetProperty(this.GetDataReference(), "ImpellerNumber", impeller);
                context.Project.SetProperty(this.GetDataReference(), "GasProps", gasprops);
                // Converts the percentage to a fraction and forces the percentage option, e.g. 35
                // is stored as 0.35.
                context.Project.SetProperty(this.GetDataReference(), "ImpellerLengthUser", Math.Round(axlenperc / 100, 3));
                context.Project.SetProperty(this.GetDataReference(), "ImpellerLengthOption", VistaCommonTypes.ImpellerLengthType.PERCENTAGE);

                context.Project.SetProperty(this.GetDataReference(), "EtaOption", effoption);
                // EtaUser is written only for the user option, so with the model option any
                // earlier EtaUser value in the project stays as it was.
                if (effoption == VistaRTDOptionTypes.EtaType.USER)
                    context.Project.SetProperty(this.GetDataReference(), "EtaUser", Math.Round(userefficiency, 3));

                context.Project.SetProperty(this.GetDataReference(), "ZeroBetaInlet", zerobeta);
                // When zero beta inlet is on, the inlet and exit options and their angles are not
                // written and keep their previous project values. Otherwise the inlet option is
                // forced to beta and the exit option to alpha, matching the two angles the file
                // provides.
                if (!zerobeta)
                {
                    context.Project.SetProperty(this.GetDataReference(), "InletOption", VistaRTDOptionTypes.InletAngleType.BETA);
                    context.Project.SetProperty(this.GetDataReference(), "Beta2User", new Quantity(Math.Round(beta2, 3), "degree"));

                    context.Project.SetProperty(this.GetDataReference(), "ExitOption", VistaRTDOptionTypes.ExitAngleType.ALPHA);
                    context.Project.SetProperty(this.GetDataReference(), "Alpha3User", new Quantity(Math.Round(alpha3, 3), "degree"));
                }

                // The unit flag only labels the numbers as read; no conversion is done here. SI
                // values are tagged K, kPa, kg/s, mm and J/(kg K); others are tagged F, psi, lb/s,
                // in and BTU/(lb F).
                if (SI)
                {
                    context.Project.SetProperty(this.GetDataReference(), "StagTemp", new Quantity(Math.Round(stagtemp, 3), "K"));
                    context.Project.SetProperty(this.GetDataReference(), "StagPressure", new Quantity(Math.Round(stagp, 3), "kPa"));
                    context.Project.SetProperty(this.GetDataReference(), "MassFlow", new Quantity(Math.Round(massflow, 3), "kg s^-1"));
                    context.Project.SetProperty(this.GetDataReference(), "ImpellerThickness", new Quantity(Math.Round(thickness_imp, 3), "mm"));

                    context.Project.SetProperty(this.GetDataReference(), "CpUser", new Quantity(Math.Round(cp, 3), "J kg^-1 K^-1"));
                    context.Project.SetProperty(this.GetDataReference(), "RUser", new Quantity(Math.Round(r, 3), "J kg^-1 K^-1"));
                }
                else
                {
                    context.Project.SetProperty(this.GetDataReference(), "StagTemp", new Quantity(Math.Round(stagtemp, 3), "F"));
                    context.Project.SetProperty(this.GetDataReference(), "StagPressure", new Quantity(Math.Round(stagp, 3), "psi"));
                    context.Project.SetProperty(this.GetDataReference(), "MassFlow", new Quantity(Math.Round(massflow, 3), "lb s^-1"));
                    context.Project.SetProperty(this.GetDataReference(), "ImpellerThickness", new Quantity(Math.Round(thickness_imp, 3), "in"));

                    // Cp and R in BTU units keep five decimals rather than three, e.g. 0.240123 is
                    // stored as 0.24012 instead of 0.24.
                    context.Project.SetProperty(this.GetDataReference(), "CpUser", new Quantity(Math.Round(cp, 5), "BTU lb^-1 F^-1"));
                    context.Project.SetProperty(this.GetDataReference(), "RUser", new Quantity(Math.Round(r, 5), "BTU lb^-1 F^-1"));
                }
            }
        }
    }

    /// <summary>
    /// Stateless helper whose only member is the static method below.
    /// </summary>
    public class VistaRTDMemberApplicabilityHandler
    {
        /// <summary>
        /// Builds the member list in a fixed order, grouped as inputs, then results, then
        /// dimensions. Option values are taken from data by key and cast to their enum or bool
        /// type, so a missing key throws KeyNotFoundException and a value of the wrong type throws
        /// InvalidCastException. Keys are read only on the branches that need them, e.g. ExitOption
        /// only when zero beta inlet is off.
        /// </summary>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            List<string> memberList = new List<string>();

            // Basic properties
            memberList.Add("BMunitsOption");
            memberList.Add("StagTemp");
            memberList.Add("StagPressure");
            memberList.Add("MassFlow");
            memberList.Add("ExpRatio");
            memberList.Add("Omega");
            memberList.Add("SpeedRatio");

            memberList.Add("EtaOption");
            // The user option adds EtaUser and the model option adds CorrelationOption; any other
            // value adds neither.
            VistaRTDOptionTypes.EtaType eName = (VistaRTDOptionTypes.EtaType)data["EtaOption"];
            switch (eName)
            {
                case VistaRTDOptionTypes.EtaType.USER:
                    memberList.Add("EtaUser");
                    break;
                case VistaRTDOptionTypes.EtaType.MODEL:
                    memberList.Add("CorrelationOption");
                    break;
            }
            // The nozzle efficiency is listed under every efficiency option.
            memberList.Add("EtaNozzle");

            // Properties for advanced gas model
            memberList.Add("GasProps");
            // The air-fuel ratio shows only for AFR_INPUT, Cp and R only for constant properties,
            // and table air adds no extra input.
            VistaRTDOptionTypes.GasPropType gName = (VistaRTDOptionTypes.GasPropType)data["GasProps"];
            switch (gName)
            {
                case VistaRTDOptionTypes.GasPropType.AFR_INPUT:
                    memberList.Add("AFR");
                    break;
                case VistaRTDOptionTypes.GasPropType.CONSTANT:
                    memberList.Add("CpUser");
                    memberList.Add("RUser");
                    break;
                case VistaRTDOptionTypes.GasPropType.TABLE_AIR:
                    break;
            }

            // Inlet and exit properties
            memberList.Add("InletOption");
            // The inlet angle member follows InletOption alone and is listed even when zero beta
            // inlet is on.
            VistaRTDOptionTypes.InletAngleType iName = (VistaRTDOptionTypes.InletAngleType)data["InletOption"];
            switch (iName)
            {
                case VistaRTDOptionTypes.InletAngleType.ALPHA:
                    memberList.Add("Alpha2User");
                    break;
                case VistaRTDOptionTypes.InletAngleType.BETA:
                    memberList.Add("Beta2User");
                    break;
            }

            memberList.Add("ZeroBetaInlet");
            // With zero beta inlet on, neither ExitOption nor an exit angle is listed, and data
            // need not contain an ExitOption entry.
            if (((bool)data["ZeroBetaInlet"]) == false)
            {
                memberList.Add("ExitOption");
                VistaRTDOptionTypes.ExitAngleType oName = (VistaRTDOptionTypes.ExitAngleType)data["ExitOption"];
                switch (oName)
                {
                    case VistaRTDOptionTypes.ExitAngleType.ALPHA:
                        memberList.Add("Alpha3User");
                        break;
                    case VistaRTDOptionTypes.ExitAngleType.BETA:
                        memberList.Add("Beta3User");
                        break;
                }
            }

            // Impeller options
            memberList.Add("ImpellerThickness");
            memberList.Add("ImpellerNumber");
            memberList.Add("ShroudRatio");
            memberList.Add("HubRatio");

            memberList.Add("ClearanceOption");
            // The ratio option shows the clearance ratio and the user option shows an absolute
            // clearance.
            VistaCommonTypes.ClearanceType cName = (VistaCommonTypes.ClearanceType)data["ClearanceOption"];
            switch (cName)
            {
                case VistaCommonTypes.ClearanceType.RATIO:
                    memberList.Add("ClearRatioUser");
                    break;
                case VistaCommonTypes.ClearanceType.USER:
                    memberList.Add("ClearUser");
                    break;
            }

            memberList.Add("ImpellerLengthOption");
            VistaCommonTypes.ImpellerLengthType lName = (VistaCommonTypes.ImpellerLengthType)data["ImpellerLengthOption"];
            switch (lName)
            {
                case VistaCommonTypes.ImpellerLengthType.ABSOLUTE:
                    // The option is disabled since it is not clear what the user should input here.
                    // For now, this data is added for backwards compatibility.
                    // To enable this option, we would have to implement in the UI something similar to "upscale blade".
                    break;
                case VistaCommonTypes.ImpellerLengthType.PERCENTAGE:
                    memberList.Add("ImpellerLengthUser");
                    break;
            }

            // Special settings from GUI
            bool ReCorr = false;
            // SurfaceFinish applies only to the model option with the Balje correlation.
            // CorrelationOption is read only inside the model check, so data may omit it when the
            // user efficiency is selected.
            if ((VistaRTDOptionTypes.EtaType)data["EtaOption"] == VistaRTDOptionTypes.EtaType.MODEL)
            {
                if ((VistaRTDOptionTypes.EtaCorrelType)data["CorrelationOption"] == VistaRTDOptionTypes.EtaCorrelType.BALJE)
                {
                    ReCorr = true;
                }
            }
            if (ReCorr)
            {
                memberList.Add("SurfaceFinish");
            }

            // Initial design
            memberList.Add("SpanwiseDistributionOption");
            memberList.Add("RelVelRatShroud");
            memberList.Add("VelRatio1");
            memberList.Add("ExpRatioTs");
            memberList.Add("OvrChkRatio");
            memberList.Add("MrootToverP");
            memberList.Add("Power");
            memberList.Add("Reaction");
            memberList.Add("VelRatio2");
            memberList.Add("Loading");
            memberList.Add("Ns");
            memberList.Add("T2");
            memberList.Add("P2");
            memberList.Add("T3");
            memberList.Add("T03");
            memberList.Add("P3");
            memberList.Add("P03");

            // Efficiency results
            memberList.Add("EtaStageTT");
            memberList.Add("EtaStageTS");
            memberList.Add("EtaImpTT");
            memberList.Add("EtaImpTS");
            // The loss breakdown is listed only when the model efficiency option is chosen; the
            // four stage and impeller efficiencies above are always listed.
            if ((VistaRTDOptionTypes.EtaType)data["EtaOption"] == VistaRTDOptionTypes.EtaType.MODEL)
            {
                memberList.Add("FricLoss");
                memberList.Add("LoadLoss");
                memberList.Add("ClearLoss");
                memberList.Add("IncLoss");
                memberList.Add("ExitLoss");
                memberList.Add("TotalLoss");
            }

            // Inlet design
            memberList.Add("Mach2");
            memberList.Add("MachRel2");
            memberList.Add("U2");
            memberList.Add("V2");
            memberList.Add("W2");
            memberList.Add("Vw2");
            memberList.Add("Vr2");
            memberList.Add("Alpha2");
            memberList.Add("Beta2");

            // Exit design
            memberList.Add("Mach3rms");
            memberList.Add("MachRel3shroud");
            memberList.Add("U3shroud");
            memberList.Add("V3rms");
            memberList.Add("W3shroud");
            memberList.Add("Vw3rms");
            memberList.Add("Vax3rms");
            memberList.Add("Alpha3");
            memberList.Add("Beta3shroud");
            memberList.Add("Beta3");
            memberList.Add("Beta3hub");

            // Dimensions
            memberList.Add("D2");
            memberList.Add("TipWidth");
            memberList.Add("D3hub");
            memberList.Add("D3shroud");
            memberList.Add("DiameterRatio");
            memberList.Add("ImpellerLength");

            // Nozzle
            memberList.Add("NozChkRatio");
            memberList.Add("NozExitDiameter");
            memberList.Add("NozVlessRatio");
            memberList.Add("NozThtArea");

            // The array keeps the order in which the names were added.
            return memberList.ToArray();
        }
    }
}
