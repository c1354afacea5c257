/*
 * Imports an impeller and volute design from a text file into this design object's project
 * properties. ImportBGDFile scans the file line by line for a marker line and then reads a fixed
 * sequence of following lines: version, units, operating duty, efficiencies, main design,
 * tip-diameter method, blade angles, advanced geometry, volute style and export flag. Each value
 * is checked, and UserReadableFailureException ends the import at the first bad value. Only after
 * the whole file has been read does it take the container write lock and store the values, rounded
 * and with units chosen by the SI flag. DataItems splits the multi-value lines into tokens, and
 * tgCCL and cfxCCL each return a constant empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.Core.Units;
using static Melmedex.TurboSystem.VistaCommonTools.VistaCPDOptionTypes;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Commands;
using Melmedex.CFX.Foundation.Utils;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class VistaCPDBladeDesign : VistaToolsDataObject, IVistaToolsExport, IVistaToolsBGDImport
    {


        /// <summary>This method generates the corresponding TurboGrid (ICEM) Session file.</summary>
        /// <returns>The function returns the string that corresponds to the Session file for TurboGrid.</returns>
        public string tgCCL()
        {
            // Returns a constant on every call and reads no state of the object.
            return ("");
        }

        /// <summary>This method generates the corresponding CFX Definition file.</summary>
        /// <returns>The function returns the string that corresponds to the Session file for CFX.</returns>
        public string cfxCCL()
        {
            // Returns a constant on every call and reads no state of the object.
            return ("");
        }

        /// <summary>
        /// Splits one line into its non-empty whitespace-separated tokens, so multi-value lines can
        /// be indexed by position. For example "  12.5\t300   1450 " gives ["12.5", "300", "1450"],
        /// and a blank line gives an empty list.
        /// </summary>
        private List<string> DataItems(string dataline)
        {
            List<string> dataitems = new List<string>();
            // Split with no arguments splits on every whitespace character, so runs of spaces or
            // tabs leave empty strings between them that must be dropped.
            string[] words = dataline.Split();

            foreach (string word in words)
            {
                // Drops the empty strings left by repeated, leading or trailing whitespace, so
                // token positions depend only on the order of the values.
                if (word.Length > 0)
                    dataitems.Add(word);
            }
            return dataitems;
        }

        /// <summary>
        /// Method to import data from a .bgd file. References to the VistaCPD Data Format v1.1 (6 July 2010) and v1.2 (10 April 2012) 
        /// are linked directly to sections of the specification outlined in Appendix A of the VistaCPD 2019 R3 User Manual.
        /// </summary>
        /// <param name="context">The interrogation context.</param>
        /// <param name="filename">The name of the data file.</param>
        public void ImportBGDFile(IFullContext context, string filename)
        {
            // Set only once a complete marker block has been parsed. It decides after the read
            // loop whether anything may be written to the project.
            bool VistaCPDdata = false;

            //Read the .BGD file
            List<string> dataitems = new List<string>();
            string dataline;

            //Tranent data input parameters
            float datafilever = 0.0f;

            // Chosen by the units line, "SI" or "IMP". It selects the unit strings attached to
            // head, flow and density when they are stored.
            bool SItype = false;

            // The starting values below are replaced on every successful parse. Values read only
            // under some option (HeadCoeff, BetaShr, Incidence, BetaHub, BetaMean) are written to
            // the project only when that option was chosen, so their starting values never reach
            // it.
            float HeadRise = 0.0f;
            float VolFlow = 0.0f;
            float Speed = 0.0f;
            float Rho = 0.0f;

            // Parsed from the last line of the block. True stores ImpellerExportType.USER and
            // false stores DEFAULT.
            bool BMexport = true;

            // Holds the efficiency letter P, H, V or M. The import branch and the stored
            // EfficiencyOption both depend on it.
            string effoption = "P";
            // True for "eff_corr" and false for "eff_user". Only when false is the stored
            // EfficiencyOption changed from POWERCORRELATION to the user type matching effoption.
            bool UseEfficiencyCorrelation = true;
            float HydEff = 0.0f;
            float VolEff = 0.0f;
            float MechEff = 0.0f;
            float PumpEff = 0.0f;

            float Bstar = 0.0f;
            float Cm = 0.0f;

            // Replaced by the tip-diameter line: "HC" gives CaseyJonnson plus a head coefficient,
            // and "KS" gives KerronyStanitz.
            TipDiamType D2OptionUser = TipDiamType.KerronyStanitz;
            float HeadCoeff = 0.0f;

            ShrLEBetaType ShrBeta1 = ShrLEBetaType.INCIDENCE;
            float BetaShr = 0.0f;
            float Incidence = 0.0f;

            HubLEBetaType HubBeta1 = HubLEBetaType.COT;
            float BetaHub = 0.0f;
            float BetaMean = 0.0f;

            float Beta2 = 0.0f;
            float BetaRake = 0.0f;

            // Overwritten by int.TryParse on the advanced-design line. A failed parse throws, so a
            // zero left by TryParse is never stored.
            Int32 NBlade = 5;
            float DiamFactor = 1.0f;
            float DiamRatio = 1.1f;
            float Thk = 0.3f;

            // Every accepted volute text maps to ELLIPTICCIRCULAR, so this starting value never
            // reaches the project.
            VoluteType Tongue = VoluteType.CIRC;

            // End of tranen data input parameters

            using (FileStream inputStream = new FileStream(filename,
                                                             FileMode.Open, FileAccess.Read))
            {
                // StreamReader with no encoding argument reads as UTF-8 and detects a byte order
                // mark at the start of the stream.
                using (var sr = new StreamReader(inputStream))
                {
                    // All numbers are parsed with en-US formatting, so "." is the decimal
                    // separator. Because useUserOverride is true, a current user culture of en-US
                    // with custom settings would apply those settings.
                    IFormatProvider cult = new System.Globalization.CultureInfo("en-US", true);
                    sr.BaseStream.Seek(0, SeekOrigin.Begin);

                    //Read the file and display it by lines until the end is reached
                    while ((dataline = sr.ReadLine()) != null)
                    {
                        // VistaCPD Data Format v1.0 and above
                        if (dataline.Contains("$$$VistaCPD"))
                        {
                            // The version must be on the line right after the marker. At end of
                            // file ReadLine returns null, and TryParse then fails, giving the
                            // version error.
                            dataline = sr.ReadLine();
                            // Check for valid VistaCPD data format
                            if (!float.TryParse(Convert.ToString(dataline), System.Globalization.NumberStyles.Float, cult, out datafilever) || datafilever < 13)
                            {
                                // NumberStyles.Float accepts surrounding whitespace, a sign, a
                                // decimal point and an exponent, so "13", "13.0" and "1.3e1" pass,
                                // while "12.9" or text fails here before any other line is read.
                                throw new UserReadableFailureException("Only import of version 13.0 files and above are supported.");
                            }
                            // The units flag is the line after the version.
                            dataline = sr.ReadLine();   // Units
                            // The comparison is exact and case-sensitive with no trimming, so "si"
                            // or "SI " aborts the import.
                            switch (dataline)
                            {
                                case "SI":
                                    SItype = true;
                                    break;
                                case "IMP":
                                    SItype = false;
                                    break;
                                default:
                                    throw new UserReadableFailureException("Error reading the units flag. Please check the BladeGen file");
                            }

                            // Operating Duty 
                            dataitems = DataItems(sr.ReadLine());
                            // The duty line holds at least five tokens: head, flow, speed, an
                            // unread fourth token and density. Head may be zero, while flow, speed
                            // and density must be positive. A line with fewer tokens makes the
                            // List indexer throw ArgumentOutOfRangeException instead of the
                            // readable message.
                            if (!float.TryParse(dataitems[0], System.Globalization.NumberStyles.Float, cult, out HeadRise) || HeadRise < 0.0) // Head Rise
                            {
                                throw new UserReadableFailureException("Error reading the head rise. Please check the BladeGen file");
                            }

                            if (!float.TryParse(dataitems[1], System.Globalization.NumberStyles.Float, cult, out VolFlow) || VolFlow <= 0.0) // Volume Flow Rate
                            {
                                throw new UserReadableFailureException("Error reading the volume flow rate. Please check the BladeGen file");
                            }

                            if (!float.TryParse(dataitems[2], System.Globalization.NumberStyles.Float, cult, out Speed) || Speed <= 0.0) // Rotational Speed
                            {
                                throw new UserReadableFailureException("Error reading the rotational speed. Please check the BladeGen file");
                            }

                            // Density is the fifth token (index 4). Index 3 is skipped and its
                            // content is never checked.
                            if (!float.TryParse(dataitems[4], System.Globalization.NumberStyles.Float, cult, out Rho) || Rho <= 0.0) // Fluid Density
                            {
                                throw new UserReadableFailureException("Error reading the fluid density. Please check the BladeGen file");
                            }

                            // Efficiency
                            dataline = sr.ReadLine();
                            // Exact, case-sensitive match on one of two flag words. Anything else
                            // aborts the import.
                            if (dataline == "eff_corr")
                                UseEfficiencyCorrelation = true;
                            else if (dataline == "eff_user")
                                UseEfficiencyCorrelation = false;
                            else
                            {
                                throw new UserReadableFailureException("Error reading efficiency correlation flag. Please chech the BladeGen file");
                            }

                            // The option letter and its values are read and validated even when
                            // the correlation flag was chosen. The line layout is the same in both
                            // cases, and the four efficiencies are stored either way.
                            effoption = (sr.ReadLine()); // User efficiency option
                            switch (effoption)
                            {
                                // Each branch reads three given efficiencies in [0, 1] from one
                                // line in a fixed order and derives the fourth from overall =
                                // hydraulic × volumetric × mechanical.
                                case "P": //Pump Efficiency
                                    dataitems = DataItems(sr.ReadLine());

                                    if (!float.TryParse(dataitems[0], System.Globalization.NumberStyles.Float, cult, out HydEff) || HydEff < 0.0f || HydEff > 1.0f)
                                    {
                                        throw new UserReadableFailureException("Error reading the hydraulic efficiency. Please check the BladeGen file");
                                    }

                                    if (!float.TryParse(dataitems[1], System.Globalization.NumberStyles.Float, cult, out VolEff) || VolEff < 0.0f || VolEff > 1.0f)
                                    {
                                        throw new UserReadableFailureException("Error reading the volumetric efficiency. Please check the BladeGen file");
                                    }

                                    if (!float.TryParse(dataitems[2], System.Globalization.NumberStyles.Float, cult, out MechEff) || MechEff < 0.0f || MechEff > 1.0f)
                                    {
                                        throw new UserReadableFailureException("Error reading the mechanical efficiency. Please check the BladeGen file");
                                    }
                                    // Example: 0.9 × 0.95 × 0.97 = 0.82935, stored after rounding
                                    // as 0.829.
                                    PumpEff = HydEff * VolEff * MechEff;
                                    break;
                                case "H":     //Hydraulic Efficiency
                                    dataitems = DataItems(sr.ReadLine());
                                    if (!float.TryParse(dataitems[0], System.Globalization.NumberStyles.Float, cult, out PumpEff) || PumpEff < 0.0f || PumpEff > 1.0f)
                                    {
                                        throw new UserReadableFailureException("Error reading the overall pump efficiency. Please check the BladeGen file");
                                    }

                                    if (!float.TryParse(dataitems[1], System.Globalization.NumberStyles.Float, cult, out VolEff) || VolEff < 0.0f || VolEff > 1.0f)
                                    {
                                        throw new UserReadableFailureException("Error reading the volumetric efficiency. Please check the BladeGen file");
                                    }

                                    if (!float.TryParse(dataitems[2], System.Globalization.NumberStyles.Float, cult, out MechEff) || MechEff < 0.0f || MechEff > 1.0f)
                                    {
                                        throw new UserReadableFailureException("Error reading the mechanical efficiency. Please check the BladeGen file");
                                    }

                                    // Example: 0.8 / (0.95 × 0.97) = 0.8 / 0.9215 ≈ 0.868. The
                                    // derived value is not range-checked, so 0.9 / (0.8 × 0.9)
                                    // gives 1.25. A zero divisor gives float infinity, or NaN if
                                    // the overall value is also zero, without throwing.
                                    HydEff = PumpEff / (VolEff * MechEff);
                                    break;
                                case "V":     //Volumetric Efficiency
                                    dataitems = DataItems(sr.ReadLine());
                                    if (!float.TryParse(dataitems[0], System.Globalization.NumberStyles.Float, cult, out PumpEff) || PumpEff < 0.0f || PumpEff > 1.0f)
                                    {
                                        throw new UserReadableFailureException("Error reading the overall pump efficiency. Please check the BladeGen file");
                                    }
                                    if (!float.TryParse(dataitems[1], System.Globalization.NumberStyles.Float, cult, out HydEff) || HydEff < 0.0f || HydEff > 1.0f)
                                    {
                                        throw new UserReadableFailureException("Error reading the hydraulic efficiency. Please check the BladeGen file");
                                    }
                                    if (!float.TryParse(dataitems[2], System.Globalization.NumberStyles.Float, cult, out MechEff) || MechEff < 0.0f || MechEff > 1.0f)
                                    {
                                        throw new UserReadableFailureException("Error reading the mechanical efficiency. Please check the BladeGen file");
                                    }
                                    // Example: 0.8 / (0.9 × 0.97) = 0.8 / 0.873 ≈ 0.916. The same
                                    // unchecked range and zero-divisor behaviour as the other
                                    // derived cases applies.
                                    VolEff = PumpEff / (HydEff * MechEff);
                                    break;
                                case "M":     //Mechanical Efficiency
                                    dataitems = DataItems(sr.ReadLine());
                                    if (!float.TryParse(dataitems[0], System.Globalization.NumberStyles.Float, cult, out PumpEff) || PumpEff < 0.0f || PumpEff > 1.0f)
                                    {
                                        throw new UserReadableFailureException("Error reading the overall pump efficiency. Please check the BladeGen file");
                                    }
                                    if (!float.TryParse(dataitems[1], System.Globalization.NumberStyles.Float, cult, out HydEff) || HydEff < 0.0f || HydEff > 1.0f)
                                    {
                                        throw new UserReadableFailureException("Error reading the hydraulic efficiency. Please check the BladeGen file");
                                    }
                                    if (!float.TryParse(dataitems[2], System.Globalization.NumberStyles.Float, cult, out VolEff) || VolEff < 0.0f || VolEff > 1.0f)
                                    {
                                        throw new UserReadableFailureException("Error reading the volumetric efficiency. Please check the BladeGen file");
                                    }
                                    // Example: 0.8 / (0.9 × 0.95) = 0.8 / 0.855 ≈ 0.936. The same
                                    // unchecked range and zero-divisor behaviour applies.
                                    MechEff = PumpEff / (HydEff * VolEff);
                                    break;
                                default:
                                    // A missing line (null) or any letter other than P, H, V or M
                                    // ends here, so effoption is always one of those four letters
                                    // after this switch.
                                    throw new UserReadableFailureException("Error reading the user-defined efficiency option. Please check the BladeGen file");
                            }

                            // Impeller Main Design
                            dataitems = DataItems(sr.ReadLine());
                            // Main design line: token 0 is the inlet angle, stored as AlphaIn in
                            // degrees, and must lie in [5, 175]. Token 1 is the meridional
                            // velocity ratio in [0.1, 5].
                            if (!float.TryParse(dataitems[0], System.Globalization.NumberStyles.Float, cult, out Bstar) || Bstar < 5.0 || Bstar > 175.0)
                            {
                                throw new UserReadableFailureException("Error reading the inlet fluid angle. Please check the BladeGen file");
                            }

                            if (!float.TryParse(dataitems[1], System.Globalization.NumberStyles.Float, cult, out Cm) || Cm < 0.1 || Cm > 5.0)
                            {
                                throw new UserReadableFailureException("Error reading the meridional velocity ratio. Please check the BladeGen file");
                            }

                            // The number of lines in this section depends on the method: "HC" is
                            // followed by its coefficient line, while "KS" has none. Every later
                            // read shifts by one line accordingly.
                            dataline = (sr.ReadLine()); // Read tip diameter calculation method
                            if (dataline == "HC")
                            {
                                D2OptionUser = TipDiamType.CaseyJonnson;
                                dataline = (sr.ReadLine());
                                // The head coefficient sits alone on its own line and must be
                                // non-negative. It is stored only for the CaseyJonnson method.
                                if (!float.TryParse(dataline, System.Globalization.NumberStyles.Float, cult, out HeadCoeff) || HeadCoeff < 0.0)
                                {
                                    throw new UserReadableFailureException("Error reading the head coefficient. Please check the BladeGen file");
                                }
                            }
                            else if (dataline == "KS")
                            {
                                D2OptionUser = TipDiamType.KerronyStanitz;
                            }
                            else
                            {
                                throw new UserReadableFailureException("Error reading tip diameter calculation method. Please check the BladeGen file");
                            }

                            // Blade Angle Distribution
                            dataline = (sr.ReadLine());
                            // The line read just before this one is discarded, and this line
                            // carries the shroud leading-edge option letter. "B" is followed by a
                            // blade angle and "I" by an incidence, each on its own line and with
                            // no range check.
                            dataline = (sr.ReadLine());
                            if (dataline == "B") // Option for shroud Leading Edge blade angle
                            {
                                ShrBeta1 = ShrLEBetaType.BLADE;
                                dataline = (sr.ReadLine());
                                if (!float.TryParse(dataline, System.Globalization.NumberStyles.Float, cult, out BetaShr))
                                {
                                    throw new UserReadableFailureException("Error reading the shroud LE blade angle. Please check the BladeGen file");
                                }
                            }
                            else if (dataline == "I")
                            {
                                ShrBeta1 = ShrLEBetaType.INCIDENCE;
                                dataline = (sr.ReadLine());
                                if (!float.TryParse(dataline, System.Globalization.NumberStyles.Float, cult, out Incidence))
                                {
                                    throw new UserReadableFailureException("Error reading the incidence at the shroud. Please check the BladeGen file");
                                }
                            }
                            else
                            {
                                throw new UserReadableFailureException("Error reading shroud LE blade angle option. Please check the BladeGen file");
                            }

                            // The hub option: "U" is followed by one line with hub and mean
                            // angles, and "R" by one line naming COT or COS.
                            dataline = (sr.ReadLine()); // Hub Leading edge blade angle option
                            if (dataline == "U") // User defined leading edge blade angle at the hub and mean
                            {
                                HubBeta1 = HubLEBetaType.USER;
                                // Hub angle is token 0 and mean angle is token 1 of the same line.
                                // Neither is range-checked.
                                dataitems = DataItems(sr.ReadLine());
                                if (!float.TryParse(dataitems[0], System.Globalization.NumberStyles.Float, cult, out BetaHub))
                                {
                                    throw new UserReadableFailureException("Error reading the hub LE blade angle. Please check the BladeGen file");
                                }

                                if (!float.TryParse(dataitems[1], System.Globalization.NumberStyles.Float, cult, out BetaMean))
                                {
                                    throw new UserReadableFailureException("Error reading the mean LE blade angle. Please check the BladeGen file");
                                }

                            }
                            else if (dataline == "R") // Radial hub blade angle
                            {
                                // The COT/COS line is consumed even when its text is not
                                // recognised, so the following reads stay aligned.
                                dataline = (sr.ReadLine()); // Read in the Cot / Cos option
                                if (dataline == "COT")
                                {
                                    HubBeta1 = HubLEBetaType.COT;
                                }
                                else if (dataline == "COS")
                                {
                                    HubBeta1 = HubLEBetaType.COS;
                                }
                                else
                                {
                                    // Unlike the other option lines, unknown text here does not
                                    // abort the import: it falls back to COT and shows a warning.
                                    HubBeta1 = HubLEBetaType.COT;
                                    ErrorMessage.showMessage(context, MessageType.Warning, "VistaCPD", Message.Format("VistaCPD. Error reading the hub/mean LE blade angle option. Value set to default. Please check this is as desired."));
                                }
                            }
                            else
                            {
                                throw new UserReadableFailureException("Error reading the user defined hub/mean LE blade angle option. Please check the BladeGen file");
                            }

                            // The trailing-edge option line is read and discarded. Only the
                            // following value line is used.
                            dataline = (sr.ReadLine()); // Read the trailing edge blade angle option, ".. = B .."
                            // The exit blade angle is token 0 and the rake angle is token 1. Both
                            // are stored in degrees without range checks.
                            dataitems = DataItems(sr.ReadLine());
                            if (!float.TryParse(dataitems[0], System.Globalization.NumberStyles.Float, cult, out Beta2))
                            {
                                throw new UserReadableFailureException("Error reading the exit blade angle. Please check the BladeGen file.");
                            }

                            if (!float.TryParse(dataitems[1], System.Globalization.NumberStyles.Float, cult, out BetaRake))
                            {
                                throw new UserReadableFailureException("Error reading the rake angle. Please check the BladeGen file.");
                            }

                            // Impeller Advanced Design
                            dataitems = DataItems(sr.ReadLine());
                            // NumberStyles.Integer rejects a decimal point, so "5.0" fails just
                            // like "2" (below the minimum of 3 vanes).
                            if (!int.TryParse(dataitems[0], System.Globalization.NumberStyles.Integer, cult, out NBlade) || NBlade < 3)
                            {
                                throw new UserReadableFailureException("Error reading the number of impeller vanes. Please check the BladeGen file.");
                            }

                            // Shaft minimum diameter factor and shaft diameter ratio must each be
                            // at least 1. The vane thickness ratio must be at least 0.001.
                            if (!float.TryParse(dataitems[1], System.Globalization.NumberStyles.Float, cult, out DiamFactor) || DiamFactor < 1.0)
                            {
                                throw new UserReadableFailureException("Error reading the shaft minimum diameter factor. Please check the BladeGen file.");
                            }

                            if (!float.TryParse(dataitems[2], System.Globalization.NumberStyles.Float, cult, out DiamRatio) || DiamRatio < 1.0)
                            {
                                throw new UserReadableFailureException("Error reading the shaft diameter ratio. Please check the BladeGen file.");
                            }

                            if (!float.TryParse(dataitems[3], System.Globalization.NumberStyles.Float, cult, out Thk) || Thk < 0.001)
                            {
                                throw new UserReadableFailureException("Error reading the vane thickness ratio. Please check the BladeGen file.");
                            }

                            // Setting the Impeller Clearance
                            dataline = (sr.ReadLine());
                            // The two lines after the advanced-design line are discarded, and the
                            // third carries the volute style text.
                            dataline = (sr.ReadLine()); // Value is obtained automatically from the shroud radius
                            dataline = (sr.ReadLine());  // Now look for volute style option.

                            // Every accepted volute style maps to VoluteType.ELLIPTICCIRCULAR. The two
                            // retired styles also raise a warning. Any other text aborts the import.
                            switch (dataline)
                            {
                                // Matching is exact and lowercase, so "EPSE" or trailing spaces
                                // reach the default branch and abort the import.
                                case "epse":
                                    Tongue = VoluteType.ELLIPTICCIRCULAR;
                                    break;
                                case "circ":
                                    Tongue = VoluteType.ELLIPTICCIRCULAR;
                                    ErrorMessage.showMessage(context, MessageType.Warning, "VistaCPD", Message.Format("VistaCPD: The all-circular volute type is no longer available. The default elliptic type has been selected."));
                                    break;
                                case "circ+rect":
                                    Tongue = VoluteType.ELLIPTICCIRCULAR;
                                    ErrorMessage.showMessage(context, MessageType.Warning, "VistaCPD", Message.Format("VistaCPD: The circular/rectangular volute type is no longer available. The default elliptic type has been selected."));
                                    break;
                                default:
                                    throw new UserReadableFailureException("Error reading the volute cross section type. Please check the BladeGen file.");
                            }

                            // bool.TryParse accepts "true" or "false" in any letter case but
                            // rejects "1", "0" or "yes".
                            dataline = (sr.ReadLine());    // Impeller export option
                            if (!bool.TryParse(dataline, out BMexport))
                            {
                                throw new UserReadableFailureException("Error reading the impeller export option. Please check the BladeGen file.");
                            }

                            // Reached only after every read in the block has succeeded. The loop
                            // then keeps scanning, so a later marker block is parsed again and its
                            // values replace the earlier ones.
                            VistaCPDdata = true;
                        } // End of VistaCPD Data Format v1.0 and above
                    } // End of the loop to search for VistaCPD data format.
                } // End of the .bgd input stream
            } // End of the .bgd file

            // Without a complete block nothing has been written yet. Every failure before this
            // point leaves the project untouched, since all writes happen below.
            if (VistaCPDdata == false)
            {
                throw new UserReadableFailureException("No VistaCPD data found in BladeGen file.");
            }


            // One write lock covers every property write and is released when the using block
            // ends, also on an exception.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                // The two flags are always stored as opposites of each other.
                context.Project.SetProperty(GetDataReference(), "SIunits", SItype);
                context.Project.SetProperty(GetDataReference(), "ImperialUnits", !SItype);

                if (SItype)
                {
                    // Values are rounded to three decimals before being wrapped as quantities. For
                    // example, a head of 32.45678 is stored as 32.457 m.
                    context.Project.SetProperty(GetDataReference(), "Head", new Quantity(Math.Round(HeadRise, 3), "m"));
                    context.Project.SetProperty(GetDataReference(), "VolFlow", new Quantity(Math.Round(VolFlow, 3), "m^3 hr^-1"));
                    context.Project.SetProperty(GetDataReference(), "Rho", new Quantity(Math.Round(Rho, 3), "kg m^-3"));
                }
                else
                {
                    context.Project.SetProperty(GetDataReference(), "Head", new Quantity(Math.Round(HeadRise, 3), "ft"));
                    context.Project.SetProperty(GetDataReference(), "VolFlow", new Quantity(Math.Round(VolFlow, 3), "ft^3 min^-1"));
                    context.Project.SetProperty(GetDataReference(), "Rho", new Quantity(Math.Round(Rho, 3), "lb ft^-3"));
                }

                // Speed is rounded to a whole number with Math.Round's default to-even rule:
                // 1450.5 becomes 1450, and 1451.5 becomes 1452.
                context.Project.SetProperty(GetDataReference(), "Speed", new Quantity(Math.Round(Speed, 0), "rev min^-1"));
                // POWERCORRELATION is written first and replaced below only for "eff_user" files.
                // All four efficiencies are stored in both cases.
                context.Project.SetProperty(GetDataReference(), "EfficiencyOption", EffType.POWERCORRELATION);
                context.Project.SetProperty(GetDataReference(), "PumpEffUser", Math.Round(PumpEff, 3));
                context.Project.SetProperty(GetDataReference(), "HydEffUser", Math.Round(HydEff, 3));
                context.Project.SetProperty(GetDataReference(), "VolEffUser", Math.Round(VolEff, 3));
                context.Project.SetProperty(GetDataReference(), "MechEffUser", Math.Round(MechEff, 3));
                // Maps the validated letter P, H, V or M to the matching user efficiency type,
                // overwriting the value just written.
                if ((UseEfficiencyCorrelation == false) && !(effoption == null))
                {
                    switch (effoption)
                    {
                        case "P":
                            context.Project.SetProperty(GetDataReference(), "EfficiencyOption", EffType.USERPUMP);
                            break;
                        case "H":
                            context.Project.SetProperty(GetDataReference(), "EfficiencyOption", EffType.USERHYDRAULIC);
                            break;
                        case "V":
                            context.Project.SetProperty(GetDataReference(), "EfficiencyOption", EffType.USERVOLUMETRIC);
                            break;
                        case "M":
                            context.Project.SetProperty(GetDataReference(), "EfficiencyOption", EffType.USERMECHANICAL);
                            break;
                    }
                }
                // AlphaIn is stored in degrees, while the meridional velocity ratio is stored as a
                // plain rounded number.
                context.Project.SetProperty(GetDataReference(), "AlphaIn", new Quantity(Math.Round(Bstar, 3), "degree"));
                context.Project.SetProperty(GetDataReference(), "MerVelRatio", Math.Round(Cm, 3));
                context.Project.SetProperty(GetDataReference(), "D2Opt", D2OptionUser);
                // The head coefficient is written only for CaseyJonnson, so a KS import leaves any
                // earlier HeadCoeffUser unchanged.
                if (D2OptionUser == TipDiamType.CaseyJonnson)
                    context.Project.SetProperty(GetDataReference(), "HeadCoeffUser", Math.Round(HeadCoeff, 3));
                context.Project.SetProperty(GetDataReference(), "ShrBeta1Opt", ShrBeta1);
                // Only the angle belonging to the chosen shroud option is written. The other
                // property keeps its previous value.
                if (ShrBeta1 == ShrLEBetaType.INCIDENCE)
                {
                    context.Project.SetProperty(GetDataReference(), "IncShrUser", new Quantity(Math.Round(Incidence, 3), "degree"));
                }
                else if (ShrBeta1 == ShrLEBetaType.BLADE)
                {
                    context.Project.SetProperty(GetDataReference(), "Beta1BladeShrUser", new Quantity(Math.Round(BetaShr, 3), "degree"));
                }
                context.Project.SetProperty(GetDataReference(), "HubBeta1Opt", HubBeta1);
                // Hub and mean angles are written only for the USER option. COT and COS leave both
                // properties unchanged.
                if (HubBeta1 == HubLEBetaType.USER)
                {
                    context.Project.SetProperty(GetDataReference(), "Beta1BladeHubUser", new Quantity(Math.Round(BetaHub, 3), "degree"));
                    context.Project.SetProperty(GetDataReference(), "Beta1BladeUser", new Quantity(Math.Round(BetaMean, 3), "degree"));
                }

                context.Project.SetProperty(GetDataReference(), "Beta2Blade", new Quantity(Math.Round(Beta2, 3), "degree"));
                context.Project.SetProperty(GetDataReference(), "RakeUser", new Quantity(Math.Round(BetaRake, 3), "degree"));
                context.Project.SetProperty(GetDataReference(), "NumVanes", NBlade);
                context.Project.SetProperty(GetDataReference(), "MinDiamFactor", Math.Round(DiamFactor, 3));
                context.Project.SetProperty(GetDataReference(), "ShaftDiamRatio", Math.Round(DiamRatio, 3));
                context.Project.SetProperty(GetDataReference(), "ThkRatio", Math.Round(Thk, 3));
                context.Project.SetProperty(GetDataReference(), "VoluteStyleOpt", Tongue);
                // The parsed export flag selects between two export types: true gives USER and
                // false gives DEFAULT.
                if (BMexport)
                    context.Project.SetProperty(GetDataReference(), "BMExportOption", ImpellerExportType.USER);
                else
                    context.Project.SetProperty(GetDataReference(), "BMExportOption", ImpellerExportType.DEFAULT);
            }
        }
    } // End of class VistaCPDBladeDesign


} // End of namespace
