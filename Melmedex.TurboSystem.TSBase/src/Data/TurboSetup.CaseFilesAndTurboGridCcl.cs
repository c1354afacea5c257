/*
 * Saves the turbo setup to an XML case file, loads it back, and builds a block of command text
 * from some of its settings. ReadCase parses the whole file into an XDocument, then sets
 * properties section by section while holding the container write lock. A section or element that
 * is absent is skipped, so its property keeps its current value. WriteCase writes the same element
 * layout line by line from the current property values, so a file it writes can be read back by
 * ReadCase. Numbers are written in en-US format, followed by the unit in brackets where there is
 * one. tgCCL uses the component configuration, the tip clearance flag and the mesh node count to
 * assemble the text it returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.VistaCommonTools;
using static Melmedex.TurboSystem.VistaCommonTools.TurboSetupTypes;
using static Melmedex.VistaTF.DataModel.Data.Setup;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class TurboSetup : VistaToolsDataObject
    {
        /// <summary>
        /// Loads a case file into this object's properties. The whole document is parsed and the
        /// file closed before the container write lock is taken, so the lock is held only while
        /// properties are set. Each element found overwrites its property. Any exception, from
        /// opening the file to a bad number or enum name, is rethrown as a
        /// UserReadableFailureException that names the element last being read.
        /// </summary>
        public void ReadCase(IFullContext context, string filename)
        {
            // Name of the element currently being read. It is set before each parse so the error
            // message can say where reading stopped. It is cleared where the code raises its own
            // limit errors, whose text already says where.
            string location = "";
            try
            {
                // en-US formatting reads '.' as the decimal point whatever the machine's culture.
                // It is passed only to the float and double parses below, matching how WriteCase
                // formats numbers.
                IFormatProvider invariantCulture = new CultureInfo("en-US");
                System.IO.FileStream stream = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.StreamReader reader = new System.IO.StreamReader(stream);
                // DTD processing is prohibited and no resolver is set, so a document containing a
                // DTD fails to load and no external entity is fetched.
                System.Xml.XmlReaderSettings xmlSettings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null };
                System.Xml.Linq.XDocument openFile;
                using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(reader, xmlSettings))
                {
                    openFile = System.Xml.Linq.XDocument.Load(xmlReader);
                }
                reader.Close();
                stream.Close();
                // Every property below is set while this write lock is held; the using block
                // releases it when reading ends, also when an exception is thrown.
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    // The root element must be TurboSetup; if it is missing this is null, and the
                    // next Element call throws, which the catch reports as a read error.
                    System.Xml.Linq.XElement TurboSetupEntries = openFile.Element("TurboSetup");

                    System.Xml.Linq.XElement ConfigAndMeshing = TurboSetupEntries.Element("ConfigurationAndMeshing");
                    if (ConfigAndMeshing != null)
                    {
                        location = "ComponentConfiguration";
                        if (ConfigAndMeshing.Element(location) != null)
                        {
                            // Enum values are matched by name with case ignored, so 'full' and
                            // 'Full' parse alike; WriteCase writes these names with ToString. An
                            // unknown name throws and is reported with this location.
                            SetProperty("ComponentConfig", (ComponentConfigType)Enum.Parse(typeof(ComponentConfigType), ConfigAndMeshing.Element(location).Value, true));
                        }
                        location = "TipConfiguration";
                        if (ConfigAndMeshing.Element(location) != null)
                        {
                            SetProperty("TipConfig", (VistaCommonTypes.ImpellerType)Enum.Parse(typeof(VistaCommonTypes.ImpellerType), ConfigAndMeshing.Element(location).Value, true));
                        }
                        location = "UseTipClearance";
                        if (ConfigAndMeshing.Element(location) != null)
                        {
                            // bool.Parse accepts True or False in any case, the form that
                            // bool.ToString gives in WriteCase.
                            SetProperty(location, bool.Parse(ConfigAndMeshing.Element(location).Value));
                        }

                        location = "RotationalDirection";
                        if (ConfigAndMeshing.Element(location) != null)
                        {
                            SetProperty("RotationalDirection", (RotationType)Enum.Parse(typeof(RotationType), ConfigAndMeshing.Element(location).Value, true));
                        }

                        location = "TargetPassageNodeCount";
                        if (ConfigAndMeshing.Element(location) != null)
                        {
                            // The XML name TargetPassageNodeCount is stored as MeshNodeCount, the
                            // value tgCCL writes as the target mesh node count.
                            SetProperty("MeshNodeCount", int.Parse(ConfigAndMeshing.Element(location).Value));
                        }
                    }

                    System.Xml.Linq.XElement StagProps = TurboSetupEntries.Element("StagnationProperties");
                    if (StagProps != null)
                    {
                        location = "InletStagnationTemperature";
                        if (StagProps.Element(location) != null)
                        {
                            // Quantity values are passed the raw element text, which WriteCase
                            // writes as a number followed by the unit in brackets.
                            SetProperty("StagTemp", new Quantity(StagProps.Element(location).Value));
                        }
                        location = "InletStagnationPressure";
                        if (StagProps.Element(location) != null)
                        {
                            SetProperty("StagPressure", new Quantity(StagProps.Element(location).Value));
                        }
                    }

                    System.Xml.Linq.XElement FlowDirection = TurboSetupEntries.Element("FlowInletDirection");
                    if (FlowDirection != null)
                    {
                        location = "InletAngle";
                        if (FlowDirection.Element(location) != null)
                        {
                            // InletAngle in the file is held as Alpha3, and RadialDistribution
                            // below is held as Preswirl.
                            SetProperty("Alpha3", new Quantity(FlowDirection.Element(location).Value));
                        }

                        location = "RadialDistribution";
                        if (FlowDirection.Element(location) != null)
                        {
                            SetProperty("Preswirl", (PreswirlType)Enum.Parse(typeof(PreswirlType), FlowDirection.Element(location).Value, true));
                        }

                    }

                    System.Xml.Linq.XElement BaseDuty = TurboSetupEntries.Element("BaseDuty");
                    if (BaseDuty != null)
                    {
                        location = "RotationalSpeed";
                        if (BaseDuty.Element(location) != null)
                        {
                            // BaseDuty gives a single operating point as Omega and MassFlow; the
                            // numbered speed lines below are stored under separate properties.
                            SetProperty("Omega", new Quantity(BaseDuty.Element(location).Value));
                        }
                        location = "MassFlowRate";
                        if (BaseDuty.Element(location) != null)
                        {
                            SetProperty("MassFlow", new Quantity(BaseDuty.Element(location).Value));
                        }
                    }

                    System.Xml.Linq.XElement Speedlines = TurboSetupEntries.Element("Speedlines");
                    if (Speedlines != null)
                    {

                        // Each RotationalSpeed element becomes speed line N, numbered from 1 in
                        // document order. Its properties are named with that number (Omega1,
                        // MinFlow1, Speed1MassFlow2, ...). NFlowN and NSpeeds record how many were
                        // read. The table is emptied first, so no speed line or flow rate of a case
                        // read before is left over.
                        SetProperty("NSpeeds", 0);
                        IEnumerable<System.Xml.Linq.XElement> speedlines = Speedlines.Elements("RotationalSpeed");
                        int iSpeed = 0;
                        foreach (System.Xml.Linq.XElement rotspeed in speedlines)
                        {
                            // Speed lines are counted from 0, so this throws on the element after
                            // the MaxSpeedlines-th; with a maximum of 5, the sixth RotationalSpeed
                            // fails. Properties already set for earlier lines stay set, and
                            // NSpeeds stays 0 because the final count is never written.
                            if (iSpeed > MaxSpeedlines - 1)
                            {
                                location = "";
                                throw new ApplicationException(Message.Format("Speedlines: Too many Rotational Speeds. Maximum is " + MaxSpeedlines.ToString(), Array.Empty<object>()));
                            }

                            location = "Speedlines: RotationalSpeed" + (iSpeed + 1).ToString();
                            // The speed comes from the element's first attribute, whichever
                            // attribute that is; WriteCase writes it as value. An element with no
                            // attributes makes FirstAttribute null, and the exception that follows
                            // is reported at this location. The text is passed to SetProperty as a
                            // string, not converted to a number.
                            if (rotspeed.FirstAttribute.Value != null)
                            {
                                SetProperty("Omega" + (iSpeed + 1).ToString(), rotspeed.FirstAttribute.Value);
                            }

                            location = "MinFlow";
                            if (rotspeed.Element(location) != null)
                            {
                                SetProperty("MinFlow" + (iSpeed + 1).ToString(), new Quantity(rotspeed.Element(location).Value));
                            }
                            location = "MaxFlow";
                            if (rotspeed.Element(location) != null)
                            {
                                SetProperty("MaxFlow" + (iSpeed + 1).ToString(), new Quantity(rotspeed.Element(location).Value));
                            }

                            // Mass flow rates are numbered from 1 within each speed line. With two
                            // lines holding 3 and 2 rates, the properties set are
                            // Speed1MassFlow1..3 and Speed2MassFlow1..2, with NFlow1 = 3 and
                            // NFlow2 = 2.
                            IEnumerable<System.Xml.Linq.XElement> flowrates = rotspeed.Elements("MassFlowRate");
                            int iFlow = 0;
                            foreach (System.Xml.Linq.XElement flowrate in flowrates)
                            {

                                // This is the same bound as for speed lines: the rate after the
                                // MaxFlowrates-th throws, and the rates before it stay stored.
                                if (iFlow > MaxFlowrates - 1)
                                {
                                    location = "";
                                    throw new ApplicationException(Message.Format("Speedline" + (iSpeed + 1).ToString() + ": Too many MassFlowRates. Maximum is " + MaxFlowrates.ToString(), Array.Empty<object>()));
                                }

                                location = "Speedlines: RotationalSpeed" + (iSpeed + 1).ToString() + " :MassFlowRate" + (iFlow + 1).ToString();
                                if (flowrate.Value != null)
                                {
                                    SetProperty("Speed" + (iSpeed + 1).ToString() + "MassFlow" + (iFlow + 1).ToString(), new Quantity(flowrate.Value));
                                }
                                iFlow += 1;
                            }
                            // NFlowN counts the rate elements read, not the non-zero ones.
                            // WriteCase uses it only to decide whether to write the speed line at
                            // all.
                            SetProperty("NFlow" + (iSpeed + 1).ToString(), iFlow);

                            iSpeed += 1;
                        }
                        // The count is written only after every line is read; slots beyond it keep
                        // whatever values they had before.
                        SetProperty("NSpeeds", iSpeed);

                    }


                    System.Xml.Linq.XElement GasProps = TurboSetupEntries.Element("GasProperties");
                    if (GasProps != null)
                    {
                        location = "Model";
                        if (GasProps.Element(location) != null)
                        {
                            // Model, Material and MaterialName hold enum names, which are parsed
                            // case-insensitively like the configuration values.
                            SetProperty("GasModel", (GasPropsTypes.GasModelType)Enum.Parse(typeof(GasPropsTypes.GasModelType), GasProps.Element(location).Value, true));
                        }
                        location = "Material";
                        if (GasProps.Element(location) != null)
                        {
                            SetProperty("MaterialPropsOption", (GasPropsTypes.MaterialPropsType)Enum.Parse(typeof(GasPropsTypes.MaterialPropsType), GasProps.Element(location).Value, true));
                        }
                        location = "MaterialName";
                        if (GasProps.Element(location) != null)
                        {
                            SetProperty("MaterialNameSelection", (GasPropsTypes.MaterialNamesList)Enum.Parse(typeof(GasPropsTypes.MaterialNamesList), GasProps.Element(location).Value, true));
                        }

                        location = "GasConstant";
                        if (GasProps.Element(location) != null)
                        {
                            // GasConstant and DynamicViscosity carry units and become Quantity
                            // values; Gamma below has no unit and is parsed as a float with en-US
                            // formatting.
                            SetProperty("RUser", new Quantity(GasProps.Element(location).Value));
                        }

                        location = "Gamma";
                        if (GasProps.Element(location) != null)
                        {
                            SetProperty("GammaUser", float.Parse(GasProps.Element(location).Value, invariantCulture));
                        }

                        location = "DynamicViscosity";
                        if (GasProps.Element(location) != null)
                        {
                            SetProperty("MuUser", new Quantity(GasProps.Element(location).Value));
                        }
                    }

                    System.Xml.Linq.XElement RealGasProps = TurboSetupEntries.Element("RealGasProperties");
                    if (RealGasProps != null)
                    {
                        location = "CriticalPressure";
                        if (RealGasProps.Element(location) != null)
                        {
                            // Critical pressure, temperature and volume carry units; the acentric
                            // factor below is a plain float.
                            SetProperty("CriticalPressure", new Quantity(RealGasProps.Element(location).Value));
                        }
                        location = "CriticalTemperature";
                        if (RealGasProps.Element(location) != null)
                        {
                            SetProperty("CriticalTemp", new Quantity(RealGasProps.Element(location).Value));
                        }
                        location = "CriticalVolume";
                        if (RealGasProps.Element(location) != null)
                        {
                            SetProperty("CriticalVol", new Quantity(RealGasProps.Element(location).Value));
                        }
                        location = "AcentricFactor";
                        if (RealGasProps.Element(location) != null)
                        {
                            SetProperty("Acentric", float.Parse(RealGasProps.Element(location).Value, invariantCulture));
                        }

                    }

                    System.Xml.Linq.XElement CpPolyProps = TurboSetupEntries.Element("CpPoly");
                    if (CpPolyProps != null)
                    {
                        location = "Tmin";
                        if (CpPolyProps.Element(location) != null)
                        {
                            // Tmin and Tmax are stored as Cp_Amin and Cp_Amax and parsed as plain
                            // floats, with no unit.
                            SetProperty("Cp_Amin", float.Parse(CpPolyProps.Element(location).Value, invariantCulture));
                        }
                        location = "Tmax";
                        if (CpPolyProps.Element(location) != null)
                        {
                            SetProperty("Cp_Amax", float.Parse(CpPolyProps.Element(location).Value, invariantCulture));
                        }

                        // Up to five Coeff elements are read in document order into Cp_A0 to
                        // Cp_A4. The property index counts from 0, while the reported location
                        // counts from 1, so Coeff1 is Cp_A0.
                        IEnumerable<System.Xml.Linq.XElement> coeffs = CpPolyProps.Elements("Coeff");
                        if (coeffs != null)
                        {
                            int icoeff = 0;
                            foreach (System.Xml.Linq.XElement coeff in coeffs)
                            {
                                // A sixth Coeff throws; the first five have already been stored by
                                // then.
                                if (icoeff > 4)
                                {
                                    location = "";
                                    throw new ApplicationException(Message.Format("Too many CpPoly Coeffs. Maximum is 5", Array.Empty<object>()));
                                }

                                location = "CpPoly: Coeff" + (icoeff + 1).ToString();
                                if (coeff != null)
                                {
                                    SetProperty("Cp_A" + icoeff.ToString(), double.Parse(coeff.Value, invariantCulture));
                                }

                                icoeff += 1;
                            }
                            // Coefficients the file did not supply are set to zero rather than
                            // keeping values from an earlier case. For example, three Coeff
                            // elements set Cp_A0..Cp_A2 from the file and Cp_A3 and Cp_A4 to 0.
                            // This happens only when a CpPoly section is present.
                            while (icoeff < 5)
                            {
                                SetProperty("Cp_A" + icoeff.ToString(), 0d);
                                icoeff += 1;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message joins a fixed heading, the location and the inner message, for
                // example 'InletStagnationTemperature: ...'. The original exception is kept as the
                // inner exception.
                throw new UserReadableFailureException(Message.Format("Error reading Turbo Setup case file\n" + location + ": " + ex.Message.ToString(), Array.Empty<object>()), ex);
            }
        }

        /// <summary>
        /// Writes every property to an XML case file in the layout ReadCase expects, replacing any
        /// existing file. The text is built by string concatenation, one element per line with tab
        /// indentation. Any exception is rethrown as a UserReadableFailureException carrying only
        /// the original message.
        /// </summary>
        public void WriteCase(IFullContext context, string filename)
        {
            try
            {
                // FileMode.Create makes a new file or truncates an existing one, so the seek to 0
                // below starts at an empty file.
                System.IO.FileStream stream = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);
                // en-US formatting keeps '.' as the decimal point, which is what ReadCase parses.
                IFormatProvider invariantCulture = new CultureInfo("en-US");
                writer.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

                writer.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                writer.WriteLine("<TurboSetup>");

                writer.WriteLine("\t<ConfigurationAndMeshing>");
                writer.WriteLine("\t\t<ComponentConfiguration>" + ComponentConfig.ToString() + "</ComponentConfiguration>");
                writer.WriteLine("\t\t<TipConfiguration>" + TipConfig.ToString() + "</TipConfiguration>");
                writer.WriteLine("\t\t<UseTipClearance>" + UseTipClearance.ToString() + "</UseTipClearance>");
                writer.WriteLine("\t\t<RotationalDirection>" + RotationalDirection.ToString() + "</RotationalDirection>");
                writer.WriteLine("\t\t<TargetPassageNodeCount>" + $"{MeshNodeCount}" + "</TargetPassageNodeCount>");
                writer.WriteLine("\t</ConfigurationAndMeshing>");

                writer.WriteLine("");

                writer.WriteLine("\t<StagnationProperties>");
                // '0.###' keeps at most three decimals and drops trailing zeros: 288.15 stays
                // '288.15' and 101325.0 becomes '101325'. Digits beyond the third decimal are lost
                // on a round trip. The unit follows in brackets, the form ReadCase hands to
                // Quantity.
                writer.WriteLine("\t\t<InletStagnationTemperature>" + string.Format(invariantCulture, "{0:0.###}", StagTemp.Value) + " [" + StagTemp.Unit + "]</InletStagnationTemperature>");
                writer.WriteLine("\t\t<InletStagnationPressure>" + string.Format(invariantCulture, "{0:0.###}", StagPressure.Value) + " [" + StagPressure.Unit + "]</InletStagnationPressure>");
                writer.WriteLine("\t</StagnationProperties>");

                writer.WriteLine("");

                writer.WriteLine("\t<FlowInletDirection>");
                writer.WriteLine("\t\t<InletAngle>" + string.Format(invariantCulture, "{0:0.###}", Alpha3.Value) + " [" + Alpha3.Unit + "]</InletAngle>");
                writer.WriteLine("\t\t<RadialDistribution>" + Preswirl.ToString() + "</RadialDistribution>");
                writer.WriteLine("\t</FlowInletDirection>");

                writer.WriteLine("");

                writer.WriteLine("\t<BaseDuty>");
                writer.WriteLine("\t\t<RotationalSpeed>" + string.Format(invariantCulture, "{0:0.###}", Omega.Value) + " [" + Omega.Unit + "]</RotationalSpeed>");
                writer.WriteLine("\t\t<MassFlowRate>" + string.Format(invariantCulture, "{0:0.###}", MassFlow.Value) + " [" + MassFlow.Unit + "]</MassFlowRate>");
                writer.WriteLine("\t</BaseDuty>");
                writer.WriteLine("");

                writer.WriteLine("\t<Speedlines>");
                // Every speed line slot up to TSBaseAddin.TurboSetupMaxSpeedlines is visited, not
                // just the first NSpeeds; a slot is written only when its NFlow is at least 1.
                for (int iSpeedline = 0; iSpeedline < TSBaseAddin.TurboSetupMaxSpeedlines; iSpeedline++)
                {
                    int speed;
                    int nflow;
                    Quantity minflow;
                    Quantity maxflow;
                    // The four numbered properties of this slot are read together under the
                    // container read lock, which is released before anything is written.
                    using (context.ContainerReadLock(Container.ContainerReference))
                    {
                        speed = (int)GetProperty("Omega" + (iSpeedline + 1).ToString());
                        nflow = (int)GetProperty("NFlow" + (iSpeedline + 1).ToString());
                        minflow = (Quantity)GetProperty("MinFlow" + (iSpeedline + 1).ToString());
                        maxflow = (Quantity)GetProperty("MaxFlow" + (iSpeedline + 1).ToString());
                    }

                    if (nflow >= 1)
                    {
                        // The speed is written with no decimals as the value attribute, which
                        // ReadCase takes back as the element's first attribute.
                        writer.WriteLine("\t\t<RotationalSpeed value=\"" + string.Format(invariantCulture, "{0:0}", speed) + "\">");
                        writer.WriteLine("\t\t\t<MinFlow>" + string.Format(invariantCulture, "{0:0.###}", minflow.Value) + " [" + minflow.Unit + "]</MinFlow>");
                        writer.WriteLine("\t\t\t<MaxFlow>" + string.Format(invariantCulture, "{0:0.###}", maxflow.Value) + " [" + maxflow.Unit + "]</MaxFlow>");

                        // All mass flow slots are scanned, not only the first nflow, and only
                        // rates above zero are written. Empty slots are therefore dropped and the
                        // rest renumbered on reading: slots holding 2.0, 0 and 3.5 give two
                        // elements, read back as Speed1MassFlow1 = 2.0 and Speed1MassFlow2 = 3.5
                        // with NFlow1 = 2.
                        for (int iflow = 0; iflow < TSBaseAddin.TurboSetupMaxFlowrates; iflow++)
                        {
                            Quantity massflow;
                            using (context.ContainerReadLock(Container.ContainerReference))
                            {
                                massflow = (Quantity)GetProperty("Speed" + (iSpeedline + 1).ToString() + "MassFlow" + (iflow + 1).ToString());
                            }
                            if (massflow.Value > 0)
                            {
                                writer.WriteLine("\t\t\t<MassFlowRate>" + string.Format(invariantCulture, "{0:0.###}", massflow.Value) + " [" + massflow.Unit + "]</MassFlowRate>");
                            }
                        }

                        writer.WriteLine("\t\t</RotationalSpeed>");
                    }
                }
                writer.WriteLine("\t</Speedlines>");

                writer.WriteLine("");

                writer.WriteLine("\t<GasProperties>");
                // Enum values are written with ToString, giving the member names that ReadCase
                // parses back.
                writer.WriteLine("\t\t<Model>" + GasModel.ToString() + "</Model>");
                writer.WriteLine("\t\t<Material>" + MaterialPropsOption.ToString() + "</Material>");
                writer.WriteLine("\t\t<MaterialName>" + MaterialNameSelection.ToString() + "</MaterialName>");
                writer.WriteLine("\t\t<GasConstant>" + string.Format(invariantCulture, "{0:0.###}", RUser.Value) + " [" + RUser.Unit + "]</GasConstant>");
                writer.WriteLine("\t\t<Gamma>" + string.Format(invariantCulture, "{0:0.###}", GammaUser) + "</Gamma>");
                // Viscosity uses scientific format with three decimals, so 1.8e-5 is written as
                // '1.800e-005'; '0.###' would round such a value to 0.
                writer.WriteLine("\t\t<DynamicViscosity>" + string.Format(invariantCulture, "{0:e3}", MuUser.Value) + " [" + MuUser.Unit + "]</DynamicViscosity>");
                writer.WriteLine("\t</GasProperties>");

                writer.WriteLine("");

                writer.WriteLine("\t<RealGasProperties>");
                writer.WriteLine("\t\t<CriticalPressure>" + string.Format(invariantCulture, "{0:0.###}", CriticalPressure.Value) + " [" + CriticalPressure.Unit + "]</CriticalPressure>");
                writer.WriteLine("\t\t<CriticalTemperature>" + string.Format(invariantCulture, "{0:0.###}", CriticalTemp.Value) + " [" + CriticalTemp.Unit + "]</CriticalTemperature>");
                // Critical volume keeps six decimals instead of three, so small values are not
                // rounded to zero.
                writer.WriteLine("\t\t<CriticalVolume>" + string.Format(invariantCulture, "{0:0.######}", CriticalVol.Value) + " [" + CriticalVol.Unit + "]</CriticalVolume>");
                writer.WriteLine("\t\t<AcentricFactor>" + string.Format(invariantCulture, "{0:0.###}", Acentric) + "</AcentricFactor>");
                writer.WriteLine("\t</RealGasProperties>");

                writer.WriteLine("");

                writer.WriteLine("\t<CpPoly>");
                writer.WriteLine("\t\t<Tmin>" + string.Format(invariantCulture, "{0:0.###}", Cp_Amin) + "</Tmin>");
                writer.WriteLine("\t\t<Tmax>" + string.Format(invariantCulture, "{0:0.###}", Cp_Amax) + "</Tmax>");
                // All five coefficients are written, in scientific format with six decimals, in
                // the order Cp_A0 to Cp_A4 that ReadCase expects; 1003.5 becomes '1.003500e+003'.
                writer.WriteLine("\t\t<Coeff>" + string.Format(invariantCulture, "{0:e6}", Cp_A0) + "</Coeff>");
                writer.WriteLine("\t\t<Coeff>" + string.Format(invariantCulture, "{0:e6}", Cp_A1) + "</Coeff>");
                writer.WriteLine("\t\t<Coeff>" + string.Format(invariantCulture, "{0:e6}", Cp_A2) + "</Coeff>");
                writer.WriteLine("\t\t<Coeff>" + string.Format(invariantCulture, "{0:e6}", Cp_A3) + "</Coeff>");
                writer.WriteLine("\t\t<Coeff>" + string.Format(invariantCulture, "{0:e6}", Cp_A4) + "</Coeff>");
                writer.WriteLine("\t</CpPoly>");

                writer.WriteLine("</TurboSetup>");
                // Flush pushes the buffered text to the stream before the writer and the stream
                // are closed.
                writer.Flush();
                writer.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                throw new UserReadableFailureException($"{ex.Message.ToString()}", ex);
            }
        }

        /// <summary>
        /// Returns command text with two parts. The first is embedded script lines that place the
        /// outlet points. The second is a mesh data block using MeshNodeCount and, when
        /// UnshroudedWithTipClearance is true, one blade mesh block per blade. ComponentConfig
        /// decides how many blades are listed.
        /// </summary>
        public string tgCCL()
        {

            // Full gives one blade block, Blade1P two and Blade2P three; any other configuration
            // throws before any text is built.
            int nBlades = 0;
            switch (ComponentConfig)
            {
                case ComponentConfigType.Full:
                    nBlades = 1;
                    break;
                case ComponentConfigType.Blade1P:
                    nBlades = 2;
                    break;
                case ComponentConfigType.Blade2P:
                    nBlades = 3;
                    break;
                default:
                    throw new UserReadableFailureException(Message.Format("Unrecognised component configuration specified in Turbo Setup. Please check the input and try again.", Array.Empty<object>()));
            }

            // Lines starting with ! hold Perl script, and the other lines are commands. The script
            // reads the requested position of point 1 on Blade 1's trailing edge and takes its
            // first two coordinates as x and y. It then sets the outlet hub and shroud points to
            // 1.05 times that radius: x = 0.06 and y = 0.08 give 0.1, so the requested radius is
            // 0.105 in the same unit. $ART in the GEOMETRY block is filled from that script
            // variable.
            String ccl = "\r\n" +
"#\r\n" +
"# CALCULATE THE OUTLET RADIUS FROM THE MAIN BLADE, HUB TRAILING EDGE POSITION\r\n" +
"#\r\n" +
"! my $location = getValue(\"/GEOMETRY/BLADE SET/BLADE:Blade 1/GEO LINE:Trailing Edge/PROFILE POINT:Point 1\", \"Requested Position\");\r\n" +
"! my @coords = split(/,/, $location);\r\n" +
"! my $Xval, $Xunit, $Yval, $Yunit;\r\n" +
"! ($Xval, $Xunit) = evaluate( $coords[0] );\r\n" +
"! ($Yval, $Yunit) = evaluate( $coords[1] );\r\n" +
"# NOTE THAT THIS ASSUMES THE AXIS IS Z\r\n" +
"! my $tipRadius = sqrt($Xval * $Xval + $Yval * $Yval);\r\n" +
"! my $ART = \"Requested ART = 0.0 [\" . $Xunit . \"],\" . (1.05 * $tipRadius) . \" [\" . $Xunit . \"],0.0 [degree]\";\r\n" +
"#\r\n" +
"# ISSUE THE COMMANDS\r\n" +
"#\r\n" +
"GEOMETRY:\r\n" +
"  BLADE SET:\r\n" +
"    Vertices On Line Of Rotation At Trailing Edge = On\r\n" +
"  END\r\n" +
"  OUTLET:\r\n" +
"    Opening Mode = Points\r\n" +
"    GEO POINT: Low Hub Point\r\n" +
"      AR Location Method = Set R\r\n" +
"      $ART\r\n" +
"    END\r\n" +
"    GEO POINT: Low Shroud Point\r\n" +
"       AR Location Method = Set R\r\n" +
"      $ART\r\n" +
"     END\r\n" +
"  END\r\n" +
"END\r\n" +
"\r\n" +
"MESH DATA:\r\n" +
"  Mesh Size Specification Mode = Target Total Node Count\r\n" +
"  Target Maximum Expansion Rate Enabled = false\r\n" +
"  Target Mesh Granularity = Specify\r\n" +
"  Target Mesh Node Count = " + MeshNodeCount + "\r\n";
            // Blade blocks are added only when UnshroudedWithTipClearance is true. They are named
            // Blade 1 up to Blade nBlades, so Blade1P gives Blade 1 and Blade 2, and each sets
            // both GGI tip shroud cut-off mean line methods to Middle.
            if (UnshroudedWithTipClearance)
            {
                for (int i = 0; i < nBlades; i++)
                {
                    ccl += "\r\n  BLADE MESH DATA:Blade " + (i + 1).ToString() +
"\r\n" +
"    GGI Tip Shroud Le Cut Off MeanLine Method = Middle\r\n" +
"    GGI Tip Shroud Te Cut Off MeanLine Method = Middle    \r\n" +
"  END\r\n";
                }
            }
            // This END closes MESH DATA, which was left open above so that any blade blocks land
            // inside it.
            ccl += "    \r\n" +
"END\r\n";
            return ccl;
        }

    }
}
