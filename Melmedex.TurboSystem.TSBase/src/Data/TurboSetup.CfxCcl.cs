/*
 * Builds one block-structured solver input text for a single rotor row from the setup's current
 * inputs and returns it as a string. Inlet total temperature and pressure, mass flow, speed,
 * rotation sense, inlet flow angle and component configuration are read once in fixed units, and
 * every number is formatted with an en-US culture. The text is assembled in a fixed order:
 * material library, expression library, flow domain with its boundaries, fluid definition,
 * interfaces, initialisation, monitors and solver control. Names defined early, such as the
 * material name and the expression names, are referred to by later blocks, so renaming one side
 * means renaming the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.VistaCommonTools;
using static Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes;
using static Melmedex.TurboSystem.VistaCommonTools.TurboSetupTypes;
using static Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes;
using Melmedex.VistaTF.DataModel.Data;
using static Melmedex.VistaTF.DataModel.Data.Setup;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class TurboSetup : VistaToolsDataObject
    {
        /// <summary>
        /// Returns the full input text. Each call rebuilds every piece, including the built-in
        /// material table, and the method assigns no fields of its own. It throws
        /// UserReadableFailureException when ComponentConfig is not one of the three handled
        /// values, before any text is built. A MaterialNameSelection that is missing from the
        /// built-in table makes the dictionary indexer throw KeyNotFoundException. That can only
        /// happen on the predefined-material path, because the user-material path never indexes the
        /// table.
        /// </summary>
        public string cfxCCL()
        {
            // Every number written below passes through this culture, so decimals come out with a
            // point whatever the machine's regional settings are. For example, 288.15 formats as
            // "288.15" here, where a culture that uses commas would give "288,15". Any new numeric
            // output added to this method should pass the same culture to string.Format, or the
            // generated text would vary from machine to machine.
            var locale = new CultureInfo("en-US");

            double inTempK, inPresPa;
            // Inlet stagnation temperature in kelvin. It is written with two decimals as the inlet
            // boundary's stationary-frame total temperature. Less 2 K, it becomes the initial
            // temperature guess in the initialisation block.
            inTempK = _stagTemp.GetConvertedValue("K");
            // Inlet stagnation pressure in pascals. It is written as a whole number for the inlet
            // total pressure and, less 1000 Pa, for the initial static pressure. The domain's
            // reference pressure is set to 0 Pa further down, so these relative pressures equal
            // absolute ones.
            inPresPa = _stagPressure.GetConvertedValue("Pa");

            // Mass flow in kg/s becomes the massflow expression, which the outlet boundary uses as
            // its mass flow rate for all sectors. The format keeps up to eight decimals and drops
            // trailing zeros, so 0.5 prints as "0.5" and 1.25 as "1.25".
            double massFlowKgs = _massFlow.GetConvertedValue("kg s^-1");

            // Rotational speed in rev/min becomes baseSpeed, printed as a whole number. For
            // example, 29999.6 prints as "30000", so fractional rpm is rounded away. baseSpeed
            // drives both the time-scale expressions and the domain angular velocity.
            double omegaRpm = _omega.GetConvertedValue("rev min^-1");

            // Sign applied to the domain angular velocity and to the inlet swirl angle. Clockwise
            // gives 1 and every other RotationType value gives -1, so any additional enum member
            // would be treated as the opposite direction.
            int orientationValue;
            if (_rotationalDirection == RotationType.Clockwise)
            {
                orientationValue = 1;
            }
            else
            {
                orientationValue = -1;
            }

            // Inlet flow angle in degrees. It goes into the alpha expression multiplied by
            // orientation, so a 20 degree angle on a rotor that is not clockwise becomes "-1 * 20
            // [deg]" at solve time. The preswirl expressions take its sine and cosine.
            double alpha3Value = _alpha3.GetConvertedValue("degree");

            // Count of blade wall boundaries to emit: Passage gives 1, Blade gives 2 and FullWheel
            // gives 3. A value below 2 selects the single-blade branch with the "Row1 BLADE"
            // location, and 2 or more selects the numbered loop. The same count also sets how many
            // tip-clearance domain interfaces are written later. The check runs before any text
            // exists, so an unsupported configuration never yields partial output.
            int numOfRotorBlockages = 0;
            switch (ComponentConfig)
            {
      			case ComponentConfigType.Passage:
                    numOfRotorBlockages = 1;
                    break;
                case ComponentConfigType.Blade:
                    numOfRotorBlockages = 2;
                    break;
                case ComponentConfigType.FullWheel:
                    numOfRotorBlockages = 3;
                    break;
                default:
                    // Any other configuration ends generation here with a message meant for the
                    // user; nothing has been built yet.
                    throw new UserReadableFailureException(Message.Format("Unrecognised component configuration specified in Turbo Setup. Please check the input and try again."));
            }

            // Built-in gas data keyed by MaterialNamesList, rebuilt on every call because it is a
            // local. Each value holds two string lists: index 0 is the ideal-gas record and index
            // 1 the real-gas record. Every string after the first is a complete "Name = value
            // [unit]" parameter line that is copied verbatim into the output, so each must already
            // be valid solver syntax with its own unit. The first string of each record is the
            // material name, reused both as the MATERIAL header and by the fluid definition.
            var PreDefinedMaterialProperties = new Dictionary<MaterialNamesList, List<List<string>>>()
            {
                {
                    MaterialNamesList.Air, new List<List<string>>
                    {
                        new List<string>
                        {
                            "Air Ideal Gas", 
                            "Material Description = Air Ideal Gas (constant Cp)",
                            "Material Group = Air Data, Calorically Perfect Ideal Gases",
                            "Molar Mass = 28.96 [kg kmol^-1]",
                            "Specific Heat Capacity = 1.0044E+03 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 25 [C]",
                            "Dynamic Viscosity = 1.831E-05 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 2.61E-02 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "AirRK",
                            "Material Description = Air Real Gas",
                            "Material Group = Dry Redlich Kwong",
                            "Acentric Factor = 0.033",
                            "Boiling Temperature = 78 [K]",
                            "Critical Pressure = 37.58 [bar]",
                            "Critical Temperature = 132.30 [K]",
                            "Critical Volume = 82.739 [cm^3 mol^-1]",
                            "Molar Mass = 28.96 [kg kmol^-1]",
                            "Maximum Temperature = 1000 [K]",
                            "Minimum Temperature = 100 [K]",
                            "Zero Pressure a1 = 3.751",
                            "Zero Pressure a2 = -2.086E-03 [K^-1]",
                            "Zero Pressure a3 = 5.327E-06 [K^-2]",
                            "Zero Pressure a4 = -4.191E-09 [K^-3]",
                            "Zero Pressure a5 = 1.172E-12 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.CO2, new List<List<string>>
                    {
                        new List<string> 
                        {
                            "CO2 Ideal Gas", 
                            "Material Description = Carbon Dioxide CO2 Ideal Gas (0 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases", 
                            "Molar Mass = 44.01 [kg kmol^-1]", 
                            "Specific Heat Capacity = 851 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1 [atm]", 
                            "Reference Temperature = 0 [C]", 
                            "Dynamic Viscosity = 14.9E-06 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 145E-04 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "CO2RK", 
                            "Material Description = Carbon Dioxide (CO2)", 
                            "Material Group = Dry Redlich Kwong, Redlich Kwong Dry Refrigerants", 
                            "Acentric Factor = 0.225", 
                            "Boiling Temperature = 194.75 [K]", 
                            "Critical Pressure = 73.74 [bar]", 
                            "Critical Temperature = 304.12 [K]", 
                            "Critical Volume = 94.07 [cm^3 mol^-1]", 
                            "Molar Mass = 44.01 [kg kmol^-1]", 
                            "Maximum Temperature = 1000 [K]", 
                            "Minimum Temperature = 100 [K]", 
                            "Zero Pressure a1 = 3.259", 
                            "Zero Pressure a2 = 1.356E-03 [K^-1]", 
                            "Zero Pressure a3 = 1.502E-05 [K^-2]", 
                            "Zero Pressure a4 = -2.374E-08 [K^-3]", 
                            "Zero Pressure a5 = 1.056E-11 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.H2, new List<List<string>>
                    {
                        new List<string>
                        {
                            "H2 Ideal Gas", 
                            "Material Description = Hydrogen H2 Ideal Gas (0 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases", 
                            "Molar Mass = 2.016 [kg kmol^-1]", 
                            "Specific Heat Capacity = 14300 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1 [atm]", 
                            "Reference Temperature = 0 [C]", 
                            "Dynamic Viscosity = 8.8E-06 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 1.809E-01 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "H2RK", 
                            "Material Description = Hydrogen (H2)", 
                            "Material Group = Dry Redlich Kwong", 
                            "Acentric Factor = -0.217", 
                            "Boiling Temperature = 20.27 [K]", 
                            "Critical Pressure = 12.93 [bar]", 
                            "Critical Temperature = 32.98 [K]", 
                            "Critical Volume = 64.20 [cm^3 mol^-1]", 
                            "Molar Mass = 2.016 [kg kmol^-1]", 
                            "Maximum Temperature = 1000 [K]", 
                            "Minimum Temperature = 100 [K]", 
                            "Zero Pressure a1 = 2.883", 
                            "Zero Pressure a2 = 3.681E-03 [K^-1]", 
                            "Zero Pressure a3 = -0.772E-05 [K^-2]", 
                            "Zero Pressure a4 = 0.692E-08 [K^-3]", 
                            "Zero Pressure a5 = -0.213E-11 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.CH4, new List<List<string>>
                    {
                        new List<string>
                        {
                            "CH4 Ideal Gas",  
                            "Material Description = Methane CH4 Ideal Gas (0 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases", 
                            "Molar Mass = 16.04 [kg kmol^-1]", 
                            "Specific Heat Capacity = 2210 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1 [atm]", 
                            "Reference Temperature = 0 [C]", 
                            "Dynamic Viscosity = 11.1E-06 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 343E-04 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "CH4RK",  
                            "Material Description = Methane (CH4)", 
                            "Material Group = Dry Redlich Kwong, Redlich Kwong Dry Hydrocarbons", 
                            "Acentric Factor = 0.011", 
                            "Boiling Temperature = 111.66 [K]", 
                            "Critical Pressure = 45.99 [bar]", 
                            "Critical Temperature = 190.56 [K]", 
                            "Critical Volume = 98.6 [cm^3 mol^-1]", 
                            "Molar Mass = 16.043 [kg kmol^-1]", 
                            "Maximum Temperature = 1000 [K]", 
                            "Minimum Temperature = 100 [K]", 
                            "Zero Pressure a1 = 4.568", 
                            "Zero Pressure a2 = -8.975E-03 [K^-1]", 
                            "Zero Pressure a3 = 3.631E-05 [K^-2]", 
                            "Zero Pressure a4 = -3.407E-08 [K^-3]", 
                            "Zero Pressure a5 = 1.091E-11 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.N2, new List<List<string>>
                    {
                        new List<string>
                        {
                            "N2 Ideal Gas", 
                            "Material Description = Nitrogen N2 Ideal Gas (0 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases", 
                            "Molar Mass = 28.01 [kg kmol^-1]", 
                            "Specific Heat Capacity = 1040 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1 [atm]", 
                            "Reference Temperature = 0 [C]", 
                            "Dynamic Viscosity = 17.7E-06 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 259E-04 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "N2RK", 
                            "Material Description = Nitrogen (N2)", 
                            "Material Group = Dry Redlich Kwong", 
                            "Acentric Factor = 0.037", 
                            "Boiling Temperature = 77.35 [K]", 
                            "Critical Pressure = 33.98 [bar]", 
                            "Critical Temperature = 126.20 [K]", 
                            "Critical Volume = 90.10 [cm^3 mol^-1]", 
                            "Molar Mass = 28.014 [kg kmol^-1]", 
                            "Maximum Temperature = 1000 [K]", 
                            "Minimum Temperature = 100 [K]", 
                            "Zero Pressure a1 = 3.539", 
                            "Zero Pressure a2 = -0.261E-03 [K^-1]", 
                            "Zero Pressure a3 = 0.007E-05 [K^-2]", 
                            "Zero Pressure a4 = 0.157E-08 [K^-3]", 
                            "Zero Pressure a5 = -0.099E-11 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.O2, new List<List<string>>
                    {
                        new List<string>
                        {
                            "O2 Ideal Gas", 
                            "Material Description = Oxygen O2 Ideal Gas (0 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases", 
                            "Molar Mass = 32.00 [kg kmol^-1]", 
                            "Specific Heat Capacity = 920 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1 [atm]", 
                            "Reference Temperature = 0 [C]", 
                            "Dynamic Viscosity = 19.2E-06 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 266E-04 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "O2RK", 
                            "Material Description = Oxygen (O2)", 
                            "Material Group = Dry Redlich Kwong", 
                            "Acentric Factor = 0.0222", 
                            "Boiling Temperature = 90.17 [K]", 
                            "Critical Pressure = 50.43 [bar]", 
                            "Critical Temperature = 154.58 [K]", 
                            "Critical Volume = 73.37 [cm^3 mol^-1]", 
                            "Molar Mass = 31.999 [kg kmol^-1]", 
                            "Maximum Temperature = 1000 [K]", 
                            "Minimum Temperature = 100 [K]", 
                            "Zero Pressure a1 = 3.630", 
                            "Zero Pressure a2 = -1.794E-03 [K^-1]", 
                            "Zero Pressure a3 = 0.658E-05 [K^-2]", 
                            "Zero Pressure a4 = -0.601E-08 [K^-3]", 
                            "Zero Pressure a5 = 0.179E-11 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.pH2, new List<List<string>>
                    {
                        new List<string>
                        {
                            "PH2 Ideal Gas", 
                            "Material Description = Parahydrogen p-H2 Ideal Gas (0 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases", 
                            "Molar Mass = 2.016 [kg kmol^-1]", 
                            "Specific Heat Capacity = 15063 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1 [atm]", 
                            "Reference Temperature = 0 [C]", 
                            "Dynamic Viscosity = 8.4E-06 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 1.8244E-01 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "PH2RK", 
                            "Material Description = Parahydrogen (p-H2)", 
                            "Material Group = Dry Redlich Kwong", 
                            "Acentric Factor = -0.218", 
                            "Boiling Temperature = 20.2769 [K]", 
                            "Critical Pressure = 12.8377 [bar]", 
                            "Critical Temperature = 32.938 [K]", 
                            "Critical Volume = 64.2838 [cm^3 mol^-1]", 
                            "Molar Mass = 2.01594 [kg kmol^-1]", 
                            "Maximum Temperature = 100 [K]", 
                            "Minimum Temperature = 14 [K]", 
                            "Zero Pressure a1 = 2.33805", 
                            "Zero Pressure a2 = 1.7706E-02 [K^-1]", 
                            "Zero Pressure a3 = -6.37725E-04 [K^-2]", 
                            "Zero Pressure a4 = 8.7739E-6 [K^-3]", 
                            "Zero Pressure a5 = -3.245788E-08 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.C3H6, new List<List<string>>
                    {
                        new List<string>
                        {
                            "C3H6 Ideal Gas", 
                            "Material Description = Propene (Propylene - C3H6) Ideal Gas (0 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases", 
                            "Molar Mass = 42.08 [kg kmol^-1]", 
                            "Specific Heat Capacity = 1464.1 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1 [atm]", 
                            "Reference Temperature = 0 [C]", 
                            "Dynamic Viscosity = 7.8122E-06 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 1.4673E-02 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "C3H6RK", 
                            "Material Description = Propene (Propylene - C3H6)", 
                            "Material Group = Dry Redlich Kwong, Redlich Kwong Dry Hydrocarbons", 
                            "Acentric Factor = 0.142", 
                            "Boiling Temperature = 225.46 [K]", 
                            "Critical Pressure = 46.00 [bar]", 
                            "Critical Temperature = 364.90 [K]", 
                            "Critical Volume = 184.60 [cm^3 mol^-1]", 
                            "Molar Mass = 42.081 [kg kmol^-1]", 
                            "Maximum Temperature = 1000 [K]", 
                            "Minimum Temperature = 100 [K]", 
                            "Zero Pressure a1 = 3.834", 
                            "Zero Pressure a2 = 3.893E-03 [K^-1]", 
                            "Zero Pressure a3 = 4.688E-05 [K^-2]", 
                            "Zero Pressure a4 = -6.013E-08 [K^-3]", 
                            "Zero Pressure a5 = 2.283E-11 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.R123, new List<List<string>>
                    {
                        new List<string>
                        {
                            "R123 Ideal Gas", 
                            "Material Description = R-123 (1,1-Dichloro-2,2,2-Tetrafluoroethane) Ideal Gas (100 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases", 
                            "Molar Mass = 152.9 [kg kmol^-1]", 
                            "Specific Heat Capacity = 765.17 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1 [atm]", 
                            "Reference Temperature = 100 [C]", 
                            "Dynamic Viscosity = 1.3383E-05 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 1.3548E-02 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "R123RK", 
                            "Material Description = R-123 (1,1-Dichloro-2,2,2-Tetrafluoroethane)", 
                            "Material Group = Dry Redlich Kwong, Redlich Kwong Dry Refrigerants", 
                            "Acentric Factor = 0.282", 
                            "Boiling Temperature = 300.81 [K]", 
                            "Critical Pressure = 36.74 [bar]", 
                            "Critical Temperature = 456.90 [K]", 
                            "Critical Volume = 278.05 [cm^3 mol^-1]", 
                            "Molar Mass = 152.931 [kg kmol^-1]", 
                            "Maximum Temperature = 1000 [K]", 
                            "Minimum Temperature = 100 [K]", 
                            "Zero Pressure a1 = 2.996", 
                            "Zero Pressure a2 = 39.490E-03 [K^-1]", 
                            "Zero Pressure a3 = -2.743E-05 [K^-2]", 
                            "Zero Pressure a4 = -0.122E-08 [K^-3]", 
                            "Zero Pressure a5 = 0.572E-11 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.R125, new List<List<string>>
                    {
                        new List<string>
                        {
                            "R125 Ideal Gas", 
                            "Material Description = R-125 (Pentafluoroethane) Ideal Gas (0 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases", 
                            "Molar Mass = 120.02 [kg kmol^-1]", 
                            "Specific Heat Capacity = 760.36 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1 [atm]", 
                            "Reference Temperature = 0 [C]", 
                            "Dynamic Viscosity = 1.1956e-5 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 1.2163e-2 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "R125RK", 
                            "Material Description = R-125 (Pentafluoroethane)", 
                            "Material Group = Dry Redlich Kwong, Redlich Kwong Dry Refrigerants", 
                            "Acentric Factor = 0.3052", 
                            "Boiling Temperature = 225.06 [K]", 
                            "Critical Pressure = 36.177 [bar]", 
                            "Critical Temperature = 339.17 [K]", 
                            "Critical Volume = 209.247 [cm^3 mol^-1]", 
                            "Molar Mass = 120.02 [kg kmol^-1]", 
                            "Maximum Temperature = 500 [K]", 
                            "Minimum Temperature = 173 [K]", 
                            "Zero Pressure a1 = 2.8241", 
                            "Zero Pressure a2 = 3.4663E-02 [K^-1]", 
                            "Zero Pressure a3 = -2.2727E-05 [K^-2]", 
                            "Zero Pressure a4 = 1.2771E-08 [K^-3]", 
                            "Zero Pressure a5 = -1.4875E-11 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.R134a, new List<List<string>>
                    {
                        new List<string>
                        {
                            "R134a Ideal Gas", 
                            "Material Description = R-134a (1,1,1,2-Tetrafluoroethane) Ideal Gas (0 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases", 
                            "Molar Mass = 102.03 [kg kmol^-1]", 
                            "Specific Heat Capacity = 815.82 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1 [atm]", 
                            "Reference Temperature = 0 [C]", 
                            "Dynamic Viscosity = 1.0831e-5 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 1.1393e-2 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "R134aRK", 
                            "Material Description = R-134a (1,1,1,2-Tetrafluoroethane)", 
                            "Material Group = Dry Redlich Kwong, Redlich Kwong Dry Refrigerants", 
                            "Acentric Factor = 0.326", 
                            "Boiling Temperature = 247.04 [K]", 
                            "Critical Pressure = 40.59 [bar]", 
                            "Critical Temperature = 374.26 [K]", 
                            "Critical Volume = 200.80 [cm^3 mol^-1]", 
                            "Molar Mass = 102.032 [kg kmol^-1]", 
                            "Maximum Temperature = 1000 [K]", 
                            "Minimum Temperature = 100 [K]", 
                            "Zero Pressure a1 = 3.064", 
                            "Zero Pressure a2 = 25.420E-03 [K^-1]", 
                            "Zero Pressure a3 = 0.586E-05 [K^-2]", 
                            "Zero Pressure a4 = -3.339E-08 [K^-3]", 
                            "Zero Pressure a5 = 1.7165E-11 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.R141b, new List<List<string>>
                    {
                        new List<string>
                        {
                            "R141b Ideal Gas", 
                            "Material Description = R-141b (1,1-Dicholoro-1-Fluoroethane) Ideal Gas (100 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases", 
                            "Molar Mass = 116.95 [kg kmol^-1]", 
                            "Specific Heat Capacity = 870.54 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1 [atm]", 
                            "Reference Temperature = 100 [C]", 
                            "Dynamic Viscosity = 1.163e-5 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 1.5893e-2 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "R141bRK", 
                            "Material Description = R-141b (1,1-Dicholoro-1-Fluoroethane)", 
                            "Material Group = Dry Redlich Kwong, Redlich Kwong Dry Refrigerants", 
                            "Acentric Factor = 0.225", 
                            "Boiling Temperature = 305.20 [K]", 
                            "Critical Pressure = 42.50 [bar]", 
                            "Critical Temperature = 477.35 [K]", 
                            "Critical Volume = 254.00 [cm^3 mol^-1]", 
                            "Molar Mass = 116.950 [kg kmol^-1]", 
                            "Maximum Temperature = 1000 [K]", 
                            "Minimum Temperature = 100 [K]", 
                            "Zero Pressure a1 = 2.140", 
                            "Zero Pressure a2 = 36.934E-03 [K^-1]", 
                            "Zero Pressure a3 = -3.121E-05 [K^-2]", 
                            "Zero Pressure a4 = 0.927E-08 [K^-3]", 
                            "Zero Pressure a5 = 0.068E-11 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.R142b, new List<List<string>>
                    {
                        new List<string>
                        {
                            "R142b Ideal Gas", 
                            "Material Description = R-142b (1-choloro-1,1-difluoroethane) Ideal Gas (100 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases", 
                            "Molar Mass = 100.5 [kg kmol^-1]", 
                            "Specific Heat Capacity = 960.05 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1 [atm]", 
                            "Reference Temperature = 100 [C]", 
                            "Dynamic Viscosity = 1.3032e-5 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 1.6795e-2 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "R142bRK", 
                            "Material Description = R-142b (1-choloro-1,1-difluoroethane)", 
                            "Material Group = Dry Redlich Kwong, Redlich Kwong Dry Refrigerants", 
                            "Acentric Factor = 0.2321", 
                            "Boiling Temperature = 264.0 [K]", 
                            "Critical Pressure = 40.55 [bar]", 
                            "Critical Temperature = 410.26 [K]", 
                            "Critical Volume = 225.32 [cm^3 mol^-1]", 
                            "Molar Mass = 100.5 [kg kmol^-1]", 
                            "Maximum Temperature = 1000 [K]", 
                            "Minimum Temperature = 100 [K]", 
                            "Zero Pressure a1 = 1.820", 
                            "Zero Pressure a2 = 3.420E-02 [K^-1]", 
                            "Zero Pressure a3 = -2.317E-05 [K^-2]", 
                            "Zero Pressure a4 = 1.611E-09 [K^-3]", 
                            "Zero Pressure a5 = 2.998E-12 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.R245fa, new List<List<string>>
                    {
                        new List<string>
                        {
                            "R245fa Ideal Gas", 
                            "Material Description = R-245fa (1,1,1,3,3-pentafluoropropane) Ideal Gas (100 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases", 
                            "Molar Mass = 134.05 [kg kmol^-1]", 
                            "Specific Heat Capacity = 1004.2 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1 [atm]", 
                            "Reference Temperature = 100 [C]", 
                            "Dynamic Viscosity = 1.3038e-5 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 1.9794e-2 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "R245faRK", 
                            "Material Description = R-245fa (1,1,1,3,3-pentafluoropropane)", 
                            "Material Group = Dry Redlich Kwong, Redlich Kwong Dry Refrigerants", 
                            "Acentric Factor = 0.3776", 
                            "Boiling Temperature = 288.45 [K]", 
                            "Critical Pressure = 36.51 [bar]", 
                            "Critical Temperature = 427.16 [K]", 
                            "Critical Volume = 259.79 [cm^3 mol^-1]", 
                            "Molar Mass = 134.05 [kg kmol^-1]", 
                            "Maximum Temperature = 600 [K]", 
                            "Minimum Temperature = 100 [K]", 
                            "Zero Pressure a1 = 5.608", 
                            "Zero Pressure a2 = 1.508E-02 [K^-1]", 
                            "Zero Pressure a3 = 8.421E-05 [K^-2]", 
                            "Zero Pressure a4 = -1.735E-07 [K^-3]", 
                            "Zero Pressure a5 = 1.074E-10 [K^-4]"
                        }
                    }
                },
                {
                    MaterialNamesList.H2O, new List<List<string>>
                    {
                        new List<string>
                        {
                            "Water Ideal Gas", 
                            "Material Description = Water Vapour Ideal Gas (100 C and 1 atm)", 
                            "Material Group = Calorically Perfect Ideal Gases, Water Data", 
                            "Molar Mass = 18.02 [kg kmol^-1]", 
                            "Specific Heat Capacity = 2080.1 [J kg^-1 K^-1]", 
                            "Reference Pressure = 1.014 [bar]", 
                            "Reference Temperature = 100 [C]", 
                            "Dynamic Viscosity = 9.4E-06 [kg m^-1 s^-1]", 
                            "Thermal Conductivity = 193E-04 [W m^-1 K^-1]"
                        },
                        new List<string>
                        {
                            "H20RK", 
                            "Material Description = Water (H2O)", 
                            "Material Group = Dry Redlich Kwong, Redlich Kwong Dry Steam", 
                            "Acentric Factor = 0.344", 
                            "Boiling Temperature = 373.15 [K]", 
                            "Critical Pressure = 220.64 [bar]", 
                            "Critical Temperature = 647.14 [K]", 
                            "Critical Volume = 55.95 [cm^3 mol^-1]", 
                            "Molar Mass = 18.015 [kg kmol^-1]", 
                            "Maximum Temperature = 1000 [K]", 
                            "Minimum Temperature = 100 [K]", 
                            "Zero Pressure a1 = 4.395", 
                            "Zero Pressure a2 = -4.186E-03 [K^-1]", 
                            "Zero Pressure a3 = 1.405E-05 [K^-2]", 
                            "Zero Pressure a4 = -1.564E-08 [K^-3]", 
                            "Zero Pressure a5 = 0.632E-11 [K^-4]"
                        }
                    }
                }
            };

            // Molar mass in kg/kmol from the user's specific gas constant, M = 8314.5 / R, with
            // 8314.5 the universal gas constant in J/(kmol K). For R = 287 J/(kg K), this gives
            // 28.97, written as "28.97". The value is computed on every call, including the
            // predefined path where it goes unused. R must be non-zero for a finite result.
            double gasConstantValue = 8314.5/RUser.GetConvertedValue("J kg^-1 K^-1");
            // Constant-pressure specific heat from R and the ratio of specific heats, cp = R *
            // gamma / (gamma - 1). With R = 287 and gamma = 1.4, this is 287 * 1.4 / 0.4 = 1004.5
            // J/(kg K). GammaUser must differ from 1, since the denominator is zero at 1.
            double spheatcapconstvalue = (RUser.GetConvertedValue("J kg^-1 K^-1") * GammaUser / (GammaUser - 1));
            // Estimated normal boiling temperature from critical temperature, critical pressure
            // and acentric factor, using 100000 Pa as the reference pressure. Worked with air-like
            // data (Tc = 132.3 K, Pc = 37.58 bar, acentric 0.033): log10(100000 / 3758000) =
            // -1.575. The denominator is then 1.033 + 0.4286 * 1.575 = 1.708, and 132.3 * 1.033 /
            // 1.708 gives about 80.0 K. Only the user real-gas branch writes this value.
            double boilPntCalcT = CriticalTemp.GetConvertedValue("K") * (1 + Acentric) / (((1 + Acentric) - (0.42857142857142855) * System.Math.Log10(100000 / CriticalPressure.GetConvertedValue("Pa"))));
            // Critical molar volume in cm^3/mol. Molar mass (kg/kmol) times critical specific
            // volume (m^3/kg) gives m^3/kmol, and the factor 1000 turns m^3/kmol into cm^3/mol.
            // For 28.96 kg/kmol and 0.002857 m^3/kg: 28.96 * 0.002857 = 0.08274, times 1000 =
            // 82.74. Only the user real-gas branch writes this value.
            double Liqspevol = gasConstantValue * 1000 * CriticalVol.GetConvertedValue("m^3 kg^-1");

            // Opens the material LIBRARY block. The matching END comes from the first literal of
            // cclText below, not from the material branches, so no branch may close LIBRARY
            // itself.
            var gasMatString = "\r\nLIBRARY:\r\n";
            // User-entered properties build a material from the values computed above; otherwise a
            // record is copied from the built-in table. On each side, _gasModel chooses an
            // ideal-gas or a real-gas material, and any value other than Ideal takes the real-gas
            // branch. The fluid definition further down repeats exactly these two tests to pick
            // the matching material name.
            if (MaterialPropsOption == MaterialPropsType.User)
            {
                if (_gasModel == GasModelType.Ideal)
                {
                    // Material header for the user ideal gas. Its name must stay identical to the
                    // FLUID DEFINITION name and Material value written later for the same branch.
                    // Otherwise the fluid would refer to a material that this library does not
                    // define.
                    gasMatString += "\r\n  MATERIAL: User Defined Ideal Gas\r\n" +
                                    "    Material Description = User Defined Ideal Gas (constant Cp)\r\n" +
                                    "    Material Group = Calorically Perfect Ideal Gases\r\n" +
                                    "    Option = Pure Substance\r\n" +
                                    "    Thermodynamic State = Gas\r\n";
                    // Equation of state and specific heat for the user ideal gas. Molar mass
                    // prints with two decimals and cp with format e4, so 1004.5 appears as
                    // "1.0045e+003". The reference state is fixed at 1 atm and 25 C with zero
                    // reference enthalpy and entropy. The REFERENCE STATE block opened at the end
                    // of this string is closed by the next statement.
                    gasMatString += "    PROPERTIES:\r\n" +
                                    "      Option = General Material\r\n" +
                                    "      EQUATION OF STATE:\r\n" +
                                    "        Molar Mass = " + string.Format(locale, "{0:0.00}", gasConstantValue) + " [kg kmol^-1]\r\n" +
                                    "        Option = Ideal Gas\r\n" +
                                    "      END\r\n" +
                                    "      SPECIFIC HEAT CAPACITY:\r\n" +
                                    "        Option = Value\r\n" +
                                    "        Specific Heat Capacity = " + string.Format(locale, "{0:e4}", spheatcapconstvalue) + " [J kg^-1 K^-1]\r\n" +
                                    "        Specific Heat Type = Constant Pressure\r\n" +
                                    "      END\r\n" +
                                    "      REFERENCE STATE:\r\n" +
                                    "        Option = Specified Point\r\n" +
                                    "        Reference Pressure = 1 [atm]\r\n" +
                                    "        Reference Specific Enthalpy = 0. [J/kg]\r\n" +
                                    "        Reference Specific Entropy = 0. [J/kg/K]\r\n" +
                                    "        Reference Temperature = 25 [C]\r\n";
                    // Closes REFERENCE STATE, so the viscosity and conductivity blocks that follow
                    // sit beside it inside PROPERTIES.
                    gasMatString += "      END\r\n";
                    // Dynamic viscosity is a constant taken from MuUser in Pa s, the same quantity
                    // as the kg m^-1 s^-1 label. Format e3 keeps three decimals, so 1.831E-05 Pa s
                    // prints as "1.831e-005".
                    gasMatString += "      DYNAMIC VISCOSITY:\r\n" +
                                    "        Option = Value\r\n" +
                                    "        Dynamic Viscosity = " + string.Format(locale, "{0:e3}", (MuUser.GetConvertedValue("Pa s"))) + " [kg m^-1 s^-1]\r\n" +
                                    "      END\r\n";
                    // No user conductivity is read for the user ideal gas; conductivity comes from
                    // a kinetic-theory model. The predefined ideal gases, by contrast, copy a
                    // constant value from the table.
                    gasMatString += "      THERMAL CONDUCTIVITY:\r\n" +
                                    "        Option = Kinetic Theory Model\r\n" +
                                    "        THERMAL CONDUCTIVITY MODEL:\r\n" +
                                    "          Option = Modified Eucken\r\n" +
                                    "        END\r\n" +
                                    "      END\r\n";
                    // Closes PROPERTIES and then MATERIAL, leaving LIBRARY open for the END that
                    // starts cclText.
                    gasMatString += "    END\r\n" +
                                    "  END\r\n";
                }
                else
                {
                    // Material header for the user real gas. As in the ideal case, this name must
                    // equal the fluid definition's name written later under the same branch tests.
                    gasMatString += "\r\n  MATERIAL: User Defined Real Gas\r\n" +
                                    "    Material Description = User Defined Real Gas\r\n" +
                                    "    Material Group = Dry Redlich Kwong\r\n" +
                                    "    Option = Pure Substance\r\n" +
                                    "    Thermodynamic State = Gas\r\n";
                    // Real-gas equation-of-state data from user inputs. The acentric factor has
                    // four decimals; boiling temperature, critical pressure in bar, critical
                    // temperature in kelvin, critical volume and molar mass each have two.
                    // Critical pressure is read in bar here but in Pa for the boiling estimate, so
                    // both readings come from the same stored quantity.
                    gasMatString += "    PROPERTIES:\r\n" +
                                    "      Option = General Material\r\n" +
                                    "      EQUATION OF STATE:\r\n" +
                                    "        Acentric Factor = " + string.Format(locale, "{0:0.0000}", Acentric) + "\r\n" +
                                    "        Boiling Temperature = " + string.Format(locale, "{0:0.00}", boilPntCalcT) + " [K]\r\n" +
                                    "        Critical Pressure = " + string.Format(locale, "{0:0.00}", CriticalPressure.GetConvertedValue("bar")) + " [bar]\r\n" +
                                    "        Critical Temperature = " + string.Format(locale, "{0:0.00}", CriticalTemp.GetConvertedValue("K")) + " [K]\r\n" +
                                    "        Critical Volume = " + string.Format(locale, "{0:0.00}", Liqspevol) + " [cm^3 mol^-1]\r\n" +
                                    "        Molar Mass = " + string.Format(locale, "{0:0.00}", gasConstantValue) + " [kg kmol^-1]\r\n" +
                                    "        Option = Real Gas\r\n" +
                                    "        Real Gas Model = Aungier Redlich Kwong\r\n" +
                                    "      END\r\n";
                    // Zero-pressure specific heat as a fourth-order polynomial in temperature.
                    // Each user coefficient Cp_A0 to Cp_A4 is divided by R, so the written a1 to
                    // a5 are coefficients of cp/R. With R = 287 and Cp_A0 = 1003, a1 = 3.495 and
                    // prints as "3.495e+000". The valid temperature range comes from Cp_Amin and
                    // Cp_Amax, rounded to whole kelvin. The reference state is automatic, and
                    // viscosity and conductivity come from kinetic-theory models rather than user
                    // values.
                    gasMatString += "      SPECIFIC HEAT CAPACITY:\r\n" +
                                    "        Option = Real Gas\r\n" +
                                    "        ZERO PRESSURE COEFFICIENTS:\r\n" +
                                    "          Maximum Temperature = " + string.Format(locale, "{0:0}", Cp_Amax) + " [K]\r\n" +
                                    "          Minimum Temperature = " + string.Format(locale, "{0:0}", Cp_Amin) + " [K]\r\n" +
                                    "          Option = Fourth Order Polynomial\r\n" +
                                    "          Zero Pressure a1 = " + string.Format(locale, "{0:e3}", (Cp_A0 / RUser.GetConvertedValue("J kg^-1 K^-1"))) + "\r\n" +
                                    "          Zero Pressure a2 = " + string.Format(locale, "{0:e3}", (Cp_A1 / RUser.GetConvertedValue("J kg^-1 K^-1"))) + " [K^-1]\r\n" +
                                    "          Zero Pressure a3 = " + string.Format(locale, "{0:e3}", (Cp_A2 / RUser.GetConvertedValue("J kg^-1 K^-1"))) + " [K^-2]\r\n" +
                                    "          Zero Pressure a4 = " + string.Format(locale, "{0:e3}", (Cp_A3 / RUser.GetConvertedValue("J kg^-1 K^-1"))) + " [K^-3]\r\n" +
                                    "          Zero Pressure a5 = " + string.Format(locale, "{0:e3}", (Cp_A4 / RUser.GetConvertedValue("J kg^-1 K^-1"))) + " [K^-4]\r\n" +
                                    "        END\r\n" +
                                    "      END\r\n" +
                                    "      REFERENCE STATE:\r\n" +
                                    "        Option = Automatic\r\n" +
                                    "      END\r\n" +
                                    "      DYNAMIC VISCOSITY:\r\n" +
                                    "        Option = Kinetic Theory Model\r\n" +
                                    "        DYNAMIC VISCOSITY MODEL:\r\n" +
                                    "          Option = Rigid Non Interacting Sphere\r\n" +
                                    "        END\r\n" +
                                    "      END\r\n" +
                                    "      THERMAL CONDUCTIVITY:\r\n" +
                                    "        Option = Kinetic Theory Model\r\n" +
                                    "        THERMAL CONDUCTIVITY MODEL:\r\n" +
                                    "          Option = Modified Eucken\r\n" +
                                    "        END\r\n" +
                                    "      END\r\n";
                    // Closes PROPERTIES and MATERIAL for the user real gas; LIBRARY stays open.
                    gasMatString += "    END\r\n" +
                                    "  END\r\n";
                }
            }
            else
            {
                // Predefined material: MaterialNameSelection picks the table entry, and _gasModel
                // picks record 0 (ideal) or record 1 (real).
                if (_gasModel == GasModelType.Ideal)
                {
                    // Copies the ideal record by position: 0 name, 1 description, 2 group, 3 molar
                    // mass, 4 specific heat, 5 reference pressure, 6 reference temperature, 7
                    // viscosity, 8 conductivity. Each table line already carries its own label and
                    // unit, so only indentation and block keywords are added here. Reordering or
                    // inserting a line in any ideal record would move a parameter into the wrong
                    // block.
                    gasMatString +=
                    "\r\n" +
                    "  MATERIAL: " + PreDefinedMaterialProperties[MaterialNameSelection][0][0] + "\n" +
                    "    " + PreDefinedMaterialProperties[MaterialNameSelection][0][1] + "\n" +
                    "    " + PreDefinedMaterialProperties[MaterialNameSelection][0][2] + "\r\n" +
                    "    Option = Pure Substance\r\n" +
                    "    Thermodynamic State = Gas\r\n" +
                    "    PROPERTIES:\r\n" +
                    "      Option = General Material\r\n" +
                    "      EQUATION OF STATE:\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][0][3] + "\r\n" +
                    "        Option = Ideal Gas\r\n" +
                    "      END\r\n" +
                    "      SPECIFIC HEAT CAPACITY:\r\n" +
                    "        Option = Value\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][0][4] + "\r\n" +
                    "        Specific Heat Type = Constant Pressure\r\n" +
                    "      END\r\n" +
                    "      REFERENCE STATE:\r\n" +
                    "        Option = Specified Point\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][0][5] + "\r\n" +
                    "        Reference Specific Enthalpy = 0. [J/kg]\r\n" +
                    "        Reference Specific Entropy = 0. [J/kg/K]\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][0][6] + "\r\n" +
                    "      END\r\n" +
                    "      DYNAMIC VISCOSITY:\r\n" +
                    "        Option = Value\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][0][7] + "\r\n" +
                    "      END\r\n" +
                    "      THERMAL CONDUCTIVITY:\r\n" +
                    "        Option = Value\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][0][8] + "\r\n" +
                    "      END\r\n" +
                    "    END\r\n" +
                    "  END\r\n";
                }
                else
                {
                    // Copies the real record by position: 0 name, 1 description and 2 group. Then
                    // 3 to 8 are the equation-of-state lines (acentric factor, boiling
                    // temperature, critical pressure, critical temperature, critical volume, molar
                    // mass). 9 and 10 are the maximum and minimum temperatures, and 11 to 15 the
                    // polynomial coefficients a1 to a5. Every real record must therefore hold
                    // sixteen strings in this order; a shorter list makes the List indexer throw
                    // ArgumentOutOfRangeException.
                    gasMatString +=
                    "\r\n" +
                    "  MATERIAL: " + PreDefinedMaterialProperties[MaterialNameSelection][1][0] + "\n" +
                    "    " + PreDefinedMaterialProperties[MaterialNameSelection][1][1] + "\n" +
                    "    " + PreDefinedMaterialProperties[MaterialNameSelection][1][2] + "\r\n" +
                    "    Option = Pure Substance\r\n" +
                    "    Thermodynamic State = Gas\r\n" +
                    "    PROPERTIES:\r\n" +
                    "      Option = General Material\r\n" +
                    "      EQUATION OF STATE:\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][1][3] + "\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][1][4] + "\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][1][5] + "\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][1][6] + "\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][1][7] + "\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][1][8] + "\r\n" +
                    "        Option = Real Gas\r\n" +
                    "        Real Gas Model = Aungier Redlich Kwong\r\n" +
                    "      END\r\n" +
                    "      SPECIFIC HEAT CAPACITY:\r\n" +
                    "        Option = Real Gas\r\n" +
                    "        ZERO PRESSURE COEFFICIENTS:\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][1][9] + "\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][1][10] + "\r\n" +
                    "          Option = Fourth Order Polynomial\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][1][11] + "\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][1][12] + "\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][1][13] + "\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][1][14] + "\n" +
                    "        " + PreDefinedMaterialProperties[MaterialNameSelection][1][15] + "\r\n" +
                    "        END\r\n" +
                    "      END\r\n" +
                    "      REFERENCE STATE:\r\n" +
                    "        Option = Automatic\r\n" +
                    "      END\r\n" +
                    "      DYNAMIC VISCOSITY:\r\n" +
                    "        Option = Kinetic Theory Model\r\n" +
                    "        DYNAMIC VISCOSITY MODEL:\r\n" +
                    "          Option = Rigid Non Interacting Sphere\r\n" +
                    "        END\r\n" +
                    "      END\r\n" +
                    "      THERMAL CONDUCTIVITY:\r\n" +
                    "        Option = Kinetic Theory Model\r\n" +
                    "        THERMAL CONDUCTIVITY MODEL:\r\n" +
                    "          Option = Modified Eucken\r\n" +
                    "        END\r\n" +
                    "      END\r\n" +
                    "    END\r\n" +
                    "  END\r\n" +
                    "\r\n";
                }
            }

            // Ends the material LIBRARY and opens a second one whose expressions later blocks
            // refer to by name; EXPRESSIONS is left open for the preswirl lines. The time scale
            // starts at 0.1 rad of rotation per step, ramps linearly over nRampSteps after
            // nStartSteps, then stays at 1 rad. At 30000 rpm (3141.6 rad/s), timestep1 is 3.18e-5
            // s; step 10 gives (timestep2 - timestep1) * 5 / 10 + timestep1 = 1.75e-4 s; from step
            // 15 on it is 3.18e-4 s. interrupt requires low efficiency and normalised
            // pressure-ratio scatter, more than 3 current steps and more than 20 accumulated
            // steps.
            string cclText = gasMatString +
                "\r\n" +
                "END\r\n" +
                "\r\n" +
                "LIBRARY: \r\n" +
                "  CEL: \r\n" +
                "    EXPRESSIONS:\r\n" +
                "      massflow = " + string.Format(locale, "{0:0.########}", massFlowKgs) + " [kg s^-1]\r\n" +
                "      baseSpeed = " + string.Format(locale, "{0:0}", omegaRpm) + " [rev min^-1]\r\n" +
                "      efficiency = 100 * massFlowAve(Isentropic Compression Efficiency)@Row1 Outlet\r\n" +
                "      pressureRatio = areaAve(Total Pressure in Stn Frame)@Row1 Outlet / areaAve(Total Pressure in Stn Frame)@Row1 Inlet\r\n" +
                "      percentSpeed = 100\r\n" +
                "      nRampSteps = 10\r\n" +
                "      nStartSteps = 5\r\n" +
                "      timestep1 = 0.1 [rad] / (baseSpeed * percentSpeed / 100)\r\n" +
                "      timestep2 = 1 [rad] / (baseSpeed * percentSpeed / 100)\r\n" +
                "      timestepRamp = ((timestep2 - timestep1) * (Accumulated Time Step - nStartSteps) / nRampSteps) + timestep1\r\n" +
                "      timestep = if(Accumulated Time Step < nStartSteps, timestep1, if(Accumulated Time Step < nStartSteps + nRampSteps, timestepRamp, timestep2))\r\n" +
                "      interrupt = interruptEfficiency < 0.05 && interruptPressureRatio < 0.0005 && Current Time Step > 3 && Accumulated Time Step > 20\r\n" +
                "      interruptEfficiency = probe(Expression Value.Standard Deviation)@Efficiency\r\n" +
                "      interruptPressureRatio = probe(Expression Value.Standard Deviation)@Pressure Ratio / probe(Expression Value.Arithmetic Average)@Average Pressure Ratio     \r\n" +
                "      orientation = " + string.Format(locale, "{0:0}", orientationValue) + "\r\n" +
                "      alpha = orientation * " + string.Format(locale, "{0:0.########}", alpha3Value) + " [deg]\r\n" +
                "      RMS Inlet X = rmsAve(xGlobal)@Row1 Inlet\r\n" +
                "      RMS Inlet Y = rmsAve(yGlobal)@Row1 Inlet\r\n" +
                "      RMS Inlet Radius = sqrt((RMS Inlet X * RMS Inlet X) + (RMS Inlet Y * RMS Inlet Y))\r\n";

            // Appends the two inlet direction expressions that the Row1 Inlet boundary uses as its
            // axial and theta unit-vector components, so every preswirl choice in use must define
            // both names. alpha already carries the orientation sign, so the tangential component
            // flips with the rotation direction.
            switch (_preswirl)
            {
                // Prescribed: the same angle at every radius, so the components are sin(alpha) and
                // cos(alpha); for 30 degrees, these are 0.5 and 0.866.
                case PreswirlType.Prescribed:
                    cclText += 
                "\r\n" +
                "      inlet tangential compt = sin(alpha)\r\n" +
                "      inlet axial compt = cos(alpha)\r\n";
                    break;
                // Radial: the tangential part scales with RMS Inlet Radius / r, so it equals
                // sin(alpha) at the RMS radius and grows towards the axis. The axial part is
                // cos(asin(t)), which keeps the direction a unit vector. With alpha = 30 degrees
                // and r at 0.8 of the RMS radius, t = 0.625 and the axial part is 0.781. asin
                // needs |t| of at most 1, which holds only where r is at least RMS radius *
                // |sin(alpha)|.
                case PreswirlType.Radial:
                    cclText +=
                "\r\n" +
                "      inlet tangential compt = (RMS Inlet Radius/r)*sin(alpha)\r\n" +
                "      inlet axial compt = cos(asin(inlet tangential compt))\r\n";
                    break;
                // Tangential: the tangential part scales with r / RMS Inlet Radius instead, so it
                // is largest at the outer radius. At r = 1.2 times the RMS radius and alpha = 30
                // degrees, t = 0.6 and the axial part is 0.8. The RMS radius used by both
                // radius-dependent cases is the root of the summed squared RMS x and y over the
                // inlet, defined in the expression block above.
                case PreswirlType.Tangential:
                    cclText +=
                "\r\n" +
                "      inlet tangential compt = (r/RMS Inlet Radius)*sin(alpha)\r\n" +
                "      inlet axial compt = cos(asin(inlet tangential compt))\r\n";
                    break;
            }

            // Closes EXPRESSIONS, CEL and the second LIBRARY, then opens a steady-state flow
            // analysis and the single fluid domain Row1 on Row1 Passage. The DOMAIN block stays
            // open: blade, hub, inlet, outlet, shroud and periodic boundaries, the domain models,
            // the fluid definition and the fluid models are appended inside it. It is finally
            // closed by the last END of the fluid-models string.
            cclText +=
                "\r\n" +
                "    END\r\n" +
                "  END\r\n" +
                "END\r\n" +
                "\r\n" +
                "FLOW: Flow Analysis 1\r\n" +
                "  SOLUTION UNITS:\r\n" +
                "    Angle Units = [rad]\r\n" +
                "    Length Units = [m]\r\n" +
                "    Mass Units = [kg]\r\n" +
                "    Solid Angle Units = [sr]\r\n" +
                "    Temperature Units = [K]\r\n" +
                "    Time Units = [s]\r\n" +
                "  END\r\n" +
                "  ANALYSIS TYPE:\r\n" +
                "    Option = Steady State\r\n" +
                "    EXTERNAL SOLVER COUPLING:\r\n" +
                "      Option = None\r\n" +
                "    END\r\n" +
                "  END\r\n" +
                "  DOMAIN: Row1\r\n" +
                "    Coord Frame = Coord 0\r\n" +
                "    Domain Type = Fluid\r\n" +
                "    Location = Row1 Passage\r\n";

            // Blades Vs Passage
            if (numOfRotorBlockages < 2)
            {
                // Passage configuration: one rotating, adiabatic, no-slip, smooth blade wall on
                // the location "Row1 BLADE". Its name, Row1 Blade1, matches the first name the
                // numbered loop would produce. The later tip interface loop therefore finds it
                // when it counts from Blade1.
                cclText +=
                    "\r\n" +
                    "    BOUNDARY: Row1 Blade1\r\n" +
                    "      Boundary Type = WALL\r\n" +
                    "      Frame Type = Rotating\r\n" +
                    "      Location = Row1 BLADE\r\n" +
                    "      BOUNDARY CONDITIONS:\r\n" +
                    "        HEAT TRANSFER:\r\n" +
                    "          Option = Adiabatic\r\n" +
                    "        END\r\n" +
                    "        MASS AND MOMENTUM:\r\n" +
                    "          Option = No Slip Wall\r\n" +
                    "        END\r\n" +
                    "        WALL ROUGHNESS:\r\n" +
                    "          Option = Smooth Wall\r\n" +
                    "        END\r\n" +
                    "      END\r\n" +
                    "    END\r\n";

                // With tip clearance on an unshrouded impeller, two interface boundaries are
                // written for the two sides of the tip gap. They carry conservative interface flux
                // for heat, momentum and turbulence and are paired later into the Row1 Blade1 Tip
                // domain interface. The later pairing loop uses this same
                // UnshroudedWithTipClearance test, so the two must agree.
                if (UnshroudedWithTipClearance)
                {
                    // The single-passage mesh names its gap faces "Row1 SHROUD TIP GGI SIDE 1" and
                    // "SIDE 2", while the numbered loop below uses "Row1 Blade N SHROUD TIP GGI
                    // SIDE n".
                    cclText +=
                        "\r\n" +
                        "    BOUNDARY: Row1 Blade1 Tip Side 1\r\n" +
                        "      Boundary Type = INTERFACE\r\n" +
                        "      Location = Row1 SHROUD TIP GGI SIDE 1\r\n" +
                        "      BOUNDARY CONDITIONS:\r\n" +
                        "        HEAT TRANSFER:\r\n" +
                        "          Option = Conservative Interface Flux\r\n" +
                        "        END\r\n" +
                        "        MASS AND MOMENTUM:\r\n" +
                        "          Option = Conservative Interface Flux\r\n" +
                        "        END\r\n" +
                        "        TURBULENCE:\r\n" +
                        "          Option = Conservative Interface Flux\r\n" +
                        "        END\r\n" +
                        "      END\r\n" +
                        "    END\r\n" +
                        "    BOUNDARY: Row1 Blade1 Tip Side 2\r\n" +
                        "      Boundary Type = INTERFACE\r\n" +
                        "      Location = Row1 SHROUD TIP GGI SIDE 2\r\n" +
                        "      BOUNDARY CONDITIONS:\r\n" +
                        "        HEAT TRANSFER:\r\n" +
                        "          Option = Conservative Interface Flux\r\n" +
                        "        END\r\n" +
                        "        MASS AND MOMENTUM:\r\n" +
                        "          Option = Conservative Interface Flux\r\n" +
                        "        END\r\n" +
                        "        TURBULENCE:\r\n" +
                        "          Option = Conservative Interface Flux\r\n" +
                        "        END\r\n" +
                        "      END\r\n" +
                        "    END\r\n";
                }
            }
            else
            {
                // Blade and FullWheel configurations: one wall per blade, numbered from 1, so
                // Blade yields Blade1 and Blade2 and FullWheel yields Blade1 to Blade3.
                for (int k = 0; k < numOfRotorBlockages; k++)
                {
                    // (k + 1) appears twice: in the boundary name without a space and in the
                    // location with a space. For k = 1, the name is Row1 Blade2 and the location
                    // is Row1 Blade 2.
                    cclText +=
                        "\r\n" +
                        "    BOUNDARY: Row1 Blade" + (k + 1).ToString() + "\r\n" +
                        "      Boundary Type = WALL\r\n" +
                        "      Frame Type = Rotating\r\n" +
                        "      Location = Row1 Blade " + (k + 1).ToString() + "\r\n" +
                        "      BOUNDARY CONDITIONS:\r\n" +
                        "        HEAT TRANSFER:\r\n" +
                        "          Option = Adiabatic\r\n" +
                        "        END\r\n" +
                        "        MASS AND MOMENTUM:\r\n" +
                        "          Option = No Slip Wall\r\n" +
                        "        END\r\n" +
                        "        WALL ROUGHNESS:\r\n" +
                        "          Option = Smooth Wall\r\n" +
                        "        END\r\n" +
                        "      END\r\n" +
                        "    END\r\n";

                    // Tip-gap side boundaries for blade k + 1. They use the same numbering as the
                    // DOMAIN INTERFACE loop further down, so the k + 1 here and the m + 1 there
                    // must stay in step.
                    if (UnshroudedWithTipClearance)
                    {
                        // For k = 2 in FullWheel, this writes Row1 Blade3 Tip Side 1 on "Row1
                        // Blade 3 SHROUD TIP GGI SIDE 1", then Side 2 the same way.
                        cclText +=
                            "\r\n" +
                            "    BOUNDARY: Row1 Blade" + (k + 1).ToString() + " Tip Side 1\r\n" +
                            "      Boundary Type = INTERFACE\r\n" +
                            "      Location = Row1 Blade " + (k + 1).ToString() + " SHROUD TIP GGI SIDE 1\r\n" +
                            "      BOUNDARY CONDITIONS:\r\n" +
                            "        HEAT TRANSFER:\r\n" +
                            "          Option = Conservative Interface Flux\r\n" +
                            "        END\r\n" +
                            "        MASS AND MOMENTUM:\r\n" +
                            "          Option = Conservative Interface Flux\r\n" +
                            "        END\r\n" +
                            "        TURBULENCE:\r\n" +
                            "          Option = Conservative Interface Flux\r\n" +
                            "        END\r\n" +
                            "      END\r\n" +
                            "    END\r\n" +
                            "    BOUNDARY: Row1 Blade" + (k + 1).ToString() + " Tip Side 2\r\n" +
                            "      Boundary Type = INTERFACE\r\n" +
                            "      Location = Row1 Blade " + (k + 1).ToString() + " SHROUD TIP GGI SIDE 2\r\n" +
                            "      BOUNDARY CONDITIONS:\r\n" +
                            "        HEAT TRANSFER:\r\n" +
                            "          Option = Conservative Interface Flux\r\n" +
                            "        END\r\n" +
                            "        MASS AND MOMENTUM:\r\n" +
                            "          Option = Conservative Interface Flux\r\n" +
                            "        END\r\n" +
                            "        TURBULENCE:\r\n" +
                            "          Option = Conservative Interface Flux\r\n" +
                            "        END\r\n" +
                            "      END\r\n" +
                            "    END\r\n";
                    }
                }
            }

            // Boundaries common to every configuration. Hub0 and Hub, on the inlet block and
            // passage, are plain rotating walls, while Hub2 downstream and the inlet-block Shroud0
            // are marked Counter Rotating Wall. The inlet sets stationary-frame total temperature
            // and pressure and takes its direction from the two preswirl expressions, with zero
            // radial component. The outlet enforces massflow by shifting pressure with a 0.95
            // profile blend. The string stops inside the passage shroud's MASS AND MOMENTUM block.
            cclText +=
                "\r\n" +
                "    BOUNDARY: Row1 Hub0\r\n" +
                "      Boundary Type = WALL\r\n" +
                "      Frame Type = Rotating\r\n" +
                "      Location = Row1 INBlock HUB\r\n" +
                "      BOUNDARY CONDITIONS:\r\n" +
                "        HEAT TRANSFER:\r\n" +
                "          Option = Adiabatic\r\n" +
                "        END\r\n" +
                "        MASS AND MOMENTUM:\r\n" +
                "          Option = No Slip Wall\r\n" +
                "        END\r\n" +
                "        WALL ROUGHNESS:\r\n" +
                "          Option = Smooth Wall\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "    BOUNDARY: Row1 Hub\r\n" +
                "      Boundary Type = WALL\r\n" +
                "      Frame Type = Rotating\r\n" +
                "      Location = Row1 Passage HUB\r\n" +
                "      BOUNDARY CONDITIONS:\r\n" +
                "        HEAT TRANSFER:\r\n" +
                "          Option = Adiabatic\r\n" +
                "        END\r\n" +
                "        MASS AND MOMENTUM:\r\n" +
                "          Option = No Slip Wall\r\n" +
                "        END\r\n" +
                "        WALL ROUGHNESS:\r\n" +
                "          Option = Smooth Wall\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "    BOUNDARY: Row1 Hub2\r\n" +
                "      Boundary Type = WALL\r\n" +
                "      Frame Type = Rotating\r\n" +
                "      Location = Row1 HUB DOWNSTREAM,Row1 OUTBlock HUB\r\n" +
                "      BOUNDARY CONDITIONS:\r\n" +
                "        HEAT TRANSFER:\r\n" +
                "          Option = Adiabatic\r\n" +
                "        END\r\n" +
                "        MASS AND MOMENTUM:\r\n" +
                "          Option = No Slip Wall\r\n" +
                "          WALL VELOCITY:\r\n" +
                "            Option = Counter Rotating Wall\r\n" +
                "          END\r\n" +
                "        END\r\n" +
                "        WALL ROUGHNESS:\r\n" +
                "          Option = Smooth Wall\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "    BOUNDARY: Row1 Inlet\r\n" +
                "      Boundary Type = INLET\r\n" +
                "      Frame Type = Stationary\r\n" +
                "      Location = Row1 INBlock INFLOW\r\n" +
                "      BOUNDARY CONDITIONS:\r\n" +
                "        FLOW DIRECTION:\r\n" +
                "          Option = Cylindrical Components\r\n" +
                "          Unit Vector Axial Component = inlet axial compt\r\n" +
                "          Unit Vector Theta Component = inlet tangential compt\r\n" +
                "          Unit Vector r Component = 0\r\n" +
                "        END\r\n" +
                "        FLOW REGIME:\r\n" +
                "          Option = Subsonic\r\n" +
                "        END\r\n" +
                "        HEAT TRANSFER:\r\n" +
                "          Option = Stationary Frame Total Temperature\r\n" +
                "          Stationary Frame Total Temperature = " + string.Format(locale, "{0:0.00}", inTempK) + " [K]\r\n" +
                "        END\r\n" +
                "        MASS AND MOMENTUM:\r\n" +
                "          Option = Stationary Frame Total Pressure\r\n" +
                "          Relative Pressure = " + string.Format(locale, "{0:0}", inPresPa) + " [Pa]\r\n" +
                "        END\r\n" +
                "        TURBULENCE:\r\n" +
                "          Option = Medium Intensity and Eddy Viscosity Ratio\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "    BOUNDARY: Row1 Outlet\r\n" +
                "      Boundary Type = OUTLET\r\n" +
                "      Frame Type = Stationary\r\n" +
                "      Location = Row1 OUTBlock OUTFLOW\r\n" +
                "      BOUNDARY CONDITIONS:\r\n" +
                "        FLOW REGIME:\r\n" +
                "          Option = Subsonic\r\n" +
                "        END\r\n" +
                "        MASS AND MOMENTUM:\r\n" +
                "          Mass Flow Rate = massflow\r\n" +
                "          Mass Flow Rate Area = Total for All Sectors\r\n" +
                "          Option = Mass Flow Rate\r\n" +
                "          MASS FLOW UPDATE:\r\n" +
                "            Option = Shift Pressure\r\n" +
                "            Pressure Profile Blend = 0.95\r\n" +
                "            Pressure Profile Shape = 0.0 [Pa]\r\n" +
                "          END\r\n" +
                "        END\r\n" +
                "        PRESSURE AVERAGING:\r\n" +
                "          Option = None\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "    BOUNDARY: Row1 Shroud0\r\n" +
                "      Boundary Type = WALL\r\n" +
                "      Frame Type = Rotating\r\n" +
                "      Location = Row1 INBlock SHROUD\r\n" +
                "      BOUNDARY CONDITIONS:\r\n" +
                "        HEAT TRANSFER:\r\n" +
                "          Option = Adiabatic\r\n" +
                "        END\r\n" +
                "        MASS AND MOMENTUM:\r\n" +
                "          Option = No Slip Wall\r\n" +
                "          WALL VELOCITY:\r\n" +
                "            Option = Counter Rotating Wall\r\n" +
                "          END\r\n" +
                "        END\r\n" +
                "        WALL ROUGHNESS:\r\n" +
                "          Option = Smooth Wall\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "    BOUNDARY: Row1 Shroud\r\n" +
                "      Boundary Type = WALL\r\n" +
                "      Frame Type = Rotating\r\n" +
                "      Location = Row1 Passage SHROUD\r\n" +
                "      BOUNDARY CONDITIONS:\r\n" +
                "        HEAT TRANSFER:\r\n" +
                "          Option = Adiabatic\r\n" +
                "        END\r\n" +
                "        MASS AND MOMENTUM:\r\n" +
                "          Option = No Slip Wall\r\n";

            // Only an unshrouded impeller gets a counter-rotating passage shroud. A shrouded
            // impeller's passage shroud turns with the rotating frame. The WALL VELOCITY block must sit
            // inside MASS AND MOMENTUM, which the next string closes.
            if (TipConfig != ImpellerType.Shrouded)
            {
                // The inserted lines are indented one level inside MASS AND MOMENTUM; for a
                // Shrouded impeller, that block keeps only "Option = No Slip Wall".
                cclText +=
                    "\r\n" +
                    "          WALL VELOCITY:\r\n" +
                    "            Option = Counter Rotating Wall\r\n" +
                    "          END\r\n";
            }

            // Closes the passage shroud's MASS AND MOMENTUM whether or not WALL VELOCITY was
            // inserted, then finishes that boundary; Shroud2 downstream is always
            // counter-rotating. The two periodic sides list the inlet-block, outlet-block and
            // passage faces for each side and are joined later by the Row1 Periodic interface. The
            // domain spins about Coord 0.3 at orientation * baseSpeed * percentSpeed / 100, which
            // with percentSpeed fixed at 100 is plus or minus baseSpeed. A reference pressure of 0
            // Pa makes every relative pressure in the text absolute.
            cclText +=
                "\r\n" +
                "        END\r\n" +
                "        WALL ROUGHNESS:\r\n" +
                "          Option = Smooth Wall\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "    BOUNDARY: Row1 Shroud2\r\n" +
                "      Boundary Type = WALL\r\n" +
                "      Frame Type = Rotating\r\n" +
                "      Location = Row1 OUTBlock SHROUD,Row1 SHROUD DOWNSTREAM\r\n" +
                "      BOUNDARY CONDITIONS:\r\n" +
                "        HEAT TRANSFER:\r\n" +
                "          Option = Adiabatic\r\n" +
                "        END\r\n" +
                "        MASS AND MOMENTUM:\r\n" +
                "          Option = No Slip Wall\r\n" +
                "          WALL VELOCITY:\r\n" +
                "            Option = Counter Rotating Wall\r\n" +
                "          END\r\n" +
                "        END\r\n" +
                "        WALL ROUGHNESS:\r\n" +
                "          Option = Smooth Wall\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "    BOUNDARY: Row1 Periodic Side 1\r\n" +
                "      Boundary Type = INTERFACE\r\n" +
                "      Location = Row1 INBlock PER1,Row1 OUTBlock PER1,Row1 Passage PER1\r\n" +
                "      BOUNDARY CONDITIONS:\r\n" +
                "        HEAT TRANSFER:\r\n" +
                "          Option = Conservative Interface Flux\r\n" +
                "        END\r\n" +
                "        MASS AND MOMENTUM:\r\n" +
                "          Option = Conservative Interface Flux\r\n" +
                "        END\r\n" +
                "        TURBULENCE:\r\n" +
                "          Option = Conservative Interface Flux\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "    BOUNDARY: Row1 Periodic Side 2\r\n" +
                "      Boundary Type = INTERFACE\r\n" +
                "      Location = Row1 INBlock PER2,Row1 OUTBlock PER2,Row1 Passage PER2\r\n" +
                "      BOUNDARY CONDITIONS:\r\n" +
                "        HEAT TRANSFER:\r\n" +
                "          Option = Conservative Interface Flux\r\n" +
                "        END\r\n" +
                "        MASS AND MOMENTUM:\r\n" +
                "          Option = Conservative Interface Flux\r\n" +
                "        END\r\n" +
                "        TURBULENCE:\r\n" +
                "          Option = Conservative Interface Flux\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "    DOMAIN MODELS:\r\n" +
                "      BUOYANCY MODEL:\r\n" +
                "        Option = Non Buoyant\r\n" +
                "      END\r\n" +
                "      DOMAIN MOTION:\r\n" +
                "        Alternate Rotation Model = true\r\n" +
                "        Angular Velocity = orientation * baseSpeed * percentSpeed / 100.0\r\n" +
                "        Option = Rotating\r\n" +
                "        AXIS DEFINITION:\r\n" +
                "          Option = Coordinate Axis\r\n" +
                "          Rotation Axis = Coord 0.3\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "      MESH DEFORMATION:\r\n" +
                "        Option = None\r\n" +
                "      END\r\n" +
                "      REFERENCE PRESSURE:\r\n" +
                "        Reference Pressure = 0 [Pa]\r\n" +
                "      END\r\n" +
                "    END\r\n";

            // Fluid definition inside the domain. The material name must equal the MATERIAL header
            // written into gasMatString, and these two branch tests repeat the ones used there.
            // The two decision trees must stay identical, or the fluid would name a material that
            // was never defined.
            if (MaterialPropsOption == MaterialPropsType.User)
            {
                if (_gasModel == GasModelType.Ideal)
                {
                    // None of these four strings ends with a line break; the next statement begins
                    // with one, which terminates the Material line.
                    cclText +=
                    "\r\n" +
                    "    FLUID DEFINITION: User Defined Ideal Gas\r\n" +
                    "      Material = User Defined Ideal Gas";
                }
                else
                {
                    // Real user gas: the name matches the "MATERIAL: User Defined Real Gas" header
                    // from the user real-gas branch.
                    cclText +=
                    "\r\n" +
                    "    FLUID DEFINITION: User Defined Real Gas\r\n" +
                    "      Material = User Defined Real Gas";
                }
            }
            else
            {
                if (_gasModel == GasModelType.Ideal)
                {
                    // Predefined fluids reuse the record's first string, the same string that
                    // named the MATERIAL header, so the two names cannot differ.
                    cclText +=
                        "\r\n" +
                        "    FLUID DEFINITION: " + PreDefinedMaterialProperties[MaterialNameSelection][0][0] + "\r\n" +
                        "      Material = " + PreDefinedMaterialProperties[MaterialNameSelection][0][0];
                }
                else
                {
                    // Real predefined fluids take record 1's name rather than record 0's, matching
                    // the header chosen by the same _gasModel test above.
                    cclText +=
                        "\r\n" +
                        "    FLUID DEFINITION: " + PreDefinedMaterialProperties[MaterialNameSelection][1][0] + "\r\n" +
                        "      Material = " + PreDefinedMaterialProperties[MaterialNameSelection][1][0];
                }
            }

            // Declares the fluid as a continuous library material, then sets the fluid models.
            // These are total-energy heat transfer with the viscous work term, SST turbulence with
            // automatic high-speed wall functions, and no combustion or radiation. The final END
            // closes the Row1 DOMAIN opened with the flow analysis, so the interfaces that follow
            // sit directly under FLOW.
            cclText +=
                "\r\n" +
                "      Option = Material Library\r\n" +
                "      MORPHOLOGY:\r\n" +
                "        Option = Continuous Fluid\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "    FLUID MODELS:\r\n" +
                "      COMBUSTION MODEL:\r\n" +
                "        Option = None\r\n" +
                "      END\r\n" +
                "      HEAT TRANSFER MODEL:\r\n" +
                "        Include Viscous Work Term = On\r\n" +
                "        Option = Total Energy\r\n" +
                "      END\r\n" +
                "      THERMAL RADIATION MODEL:\r\n" +
                "        Option = None\r\n" +
                "      END\r\n" +
                "      TURBULENCE MODEL:\r\n" +
                "        Option = SST\r\n" +
                "      END\r\n" +
                "      TURBULENT WALL FUNCTIONS:\r\n" +
                "        High Speed Model = On\r\n" +
                "        Option = Automatic\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "  END\r\n";

            // Blades Vs Passage 
            if (UnshroudedWithTipClearance)
            {
                // Writes one tip-gap domain interface per blade wall, counted by
                // numOfRotorBlockages: 1 for Passage, 2 for Blade and 3 for FullWheel. Each pairs
                // the Tip Side 1 and Tip Side 2 boundaries written earlier under the same
                // UnshroudedWithTipClearance test. There is no frame or pitch change, since both
                // sides belong to the one rotating domain Row1.
                for (int m = 0; m < numOfRotorBlockages; m++)
                {
                    // The Boundary List names must match the boundary names character for
                    // character. For m = 0, these are Row1 Blade1 Tip Side 1 and Side 2, which the
                    // Passage branch also writes.
                    cclText +=
                        "\r\n" +
                        "  DOMAIN INTERFACE: Row1 Blade" + (m + 1).ToString() + " Tip\r\n" +
                        "    Boundary List1 = Row1 Blade" + (m + 1).ToString() + " Tip Side 1\r\n" +
                        "    Boundary List2 = Row1 Blade" + (m + 1).ToString() + " Tip Side 2\r\n" +
                        "    Interface Type = Fluid Fluid\r\n" +
                        "    INTERFACE MODELS:\r\n" +
                        "      Option = General Connection\r\n" +
                        "      FRAME CHANGE:\r\n" +
                        "        Option = None\r\n" +
                        "      END\r\n" +
                        "      MASS AND MOMENTUM:\r\n" +
                        "        Option = Conservative Interface Flux\r\n" +
                        "        MOMENTUM INTERFACE MODEL:\r\n" +
                        "          Option = None\r\n" +
                        "        END\r\n" +
                        "      END\r\n" +
                        "      PITCH CHANGE:\r\n" +
                        "        Option = None\r\n" +
                        "      END\r\n" +
                        "    END\r\n" +
                        "    MESH CONNECTION:\r\n" +
                        "      Option = Automatic\r\n" +
                        "    END\r\n" +
                        "  END\r\n";
                }
            }

            // Rotational periodicity joins the two periodic sides about the same Coord 0.3 axis as
            // the domain rotation. Initialisation guesses 5 m/s axial velocity, a static pressure
            // 1000 Pa below inlet total pressure and a temperature 2 K below inlet total
            // temperature; for 101325 Pa and 288.15 K, that is 100325 Pa and 286.15 K. The monitor
            // names Efficiency, Pressure Ratio and Average Pressure Ratio must match the probe
            // targets in the interrupt expressions. Each monitor keeps statistics over 20
            // iterations, the same count interrupt requires. The run is capped at 200 iterations,
            // with timestep as the physical time scale.
            cclText +=
                "\r\n" +
                "  DOMAIN INTERFACE: Row1 Periodic\r\n" +
                "    Boundary List1 = Row1 Periodic Side 1\r\n" +
                "    Boundary List2 = Row1 Periodic Side 2\r\n" +
                "    Interface Type = Fluid Fluid\r\n" +
                "    INTERFACE MODELS:\r\n" +
                "      Option = Rotational Periodicity\r\n" +
                "      AXIS DEFINITION:\r\n" +
                "        Option = Coordinate Axis\r\n" +
                "        Rotation Axis = Coord 0.3\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "    MESH CONNECTION:\r\n" +
                "      Option = Automatic\r\n" +
                "    END\r\n" +
                "  END\r\n" +
                "  INITIALISATION:\r\n" +
                "    Frame Type = Stationary\r\n" +
                "    Option = Automatic\r\n" +
                "    INITIAL CONDITIONS:\r\n" +
                "      Velocity Type = Cylindrical\r\n" +
                "      CYLINDRICAL VELOCITY COMPONENTS:\r\n" +
                "        Option = Automatic with Value\r\n" +
                "        Velocity Axial Component = 5 [m s^-1]\r\n" +
                "        Velocity Theta Component = 0 [m s^-1]\r\n" +
                "        Velocity r Component = 0 [m s^-1]\r\n" +
                "        AXIS DEFINITION:\r\n" +
                "          Option = Coordinate Axis\r\n" +
                "          Rotation Axis = Coord 0.3\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "      STATIC PRESSURE:\r\n" +
                "        Option = Automatic with Value\r\n" +
                "        Relative Pressure = " + string.Format(locale, "{0:0}", inPresPa - 1000.0) + " [Pa]\r\n" +
                "      END\r\n" +
                "      TEMPERATURE:\r\n" +
                "        Option = Automatic with Value\r\n" +
                "        Temperature = " + string.Format(locale, "{0:0.00}", inTempK - 2) + " [K]\r\n" +
                "      END\r\n" +
                "      TURBULENCE INITIAL CONDITIONS:\r\n" +
                "        Option = Medium Intensity and Eddy Viscosity Ratio\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "  END\r\n" +
                "  OUTPUT CONTROL:\r\n" +
                "    MONITOR OBJECTS:\r\n" +
                "      EFFICIENCY OUTPUT:\r\n" +
                "        Efficiency Calculation Method = Total to Total\r\n" +
                "        Efficiency Type = Compression\r\n" +
                "        Inflow Boundary = Row1 Inlet\r\n" +
                "        Option = Output To Solver Monitor\r\n" +
                "        Outflow Boundary = Row1 Outlet\r\n" +
                "      END\r\n" +
                "      MONITOR BALANCES:\r\n" +
                "        Option = Full\r\n" +
                "      END\r\n" +
                "      MONITOR FORCES:\r\n" +
                "        Option = Full\r\n" +
                "      END\r\n" +
                "      MONITOR PARTICLES:\r\n" +
                "        Option = Full\r\n" +
                "      END\r\n" +
                "      MONITOR POINT: Average Pressure Ratio\r\n" +
                "        Coord Frame = Coord 0\r\n" +
                "        Expression Value = pressureRatio\r\n" +
                "        Option = Expression\r\n" +
                "        MONITOR STATISTICS:\r\n" +
                "          Option = Moving Interval\r\n" +
                "          Statistics List = Arithmetic Average\r\n" +
                "          INTERVAL DEFINITION:\r\n" +
                "            Number of Iterations = 20\r\n" +
                "            Option = Iterations\r\n" +
                "          END\r\n" +
                "        END\r\n" +
                "      END      \r\n" +
                "      MONITOR POINT: Efficiency\r\n" +
                "        Coord Frame = Coord 0\r\n" +
                "        Expression Value = efficiency\r\n" +
                "        Option = Expression\r\n" +
                "        MONITOR STATISTICS:\r\n" +
                "          Option = Moving Interval\r\n" +
                "          Statistics List = Standard Deviation\r\n" +
                "          INTERVAL DEFINITION:\r\n" +
                "            Number of Iterations = 20\r\n" +
                "            Option = Iterations\r\n" +
                "          END\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "      MONITOR POINT: Normalised Pressure Ratio _ Standard Deviation\r\n" +
                "        Coord Frame = Coord 0\r\n" +
                "        Expression Value = interruptPressureRatio\r\n" +
                "        Option = Expression\r\n" +
                "      END\r\n" +
                "      MONITOR POINT: Pressure Ratio\r\n" +
                "        Coord Frame = Coord 0\r\n" +
                "        Expression Value = pressureRatio\r\n" +
                "        Option = Expression\r\n" +
                "        MONITOR STATISTICS:\r\n" +
                "          Option = Moving Interval\r\n" +
                "          Statistics List = Standard Deviation\r\n" +
                "          INTERVAL DEFINITION:\r\n" +
                "            Number of Iterations = 20\r\n" +
                "            Option = Iterations\r\n" +
                "          END\r\n" +
                "        END\r\n" +
                "      END\r\n" +
                "      MONITOR RESIDUALS:\r\n" +
                "        Option = Full\r\n" +
                "      END\r\n" +
                "      MONITOR TOTALS:\r\n" +
                "        Option = Full\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "    RESULTS:\r\n" +
                "      File Compression Level = Default\r\n" +
                "      Option = Standard\r\n" +
                "    END\r\n" +
                "  END\r\n" +
                "  SOLVER CONTROL:\r\n" +
                "    Turbulence Numerics = First Order\r\n" +
                "    ADVECTION SCHEME:\r\n" +
                "      Option = High Resolution\r\n" +
                "    END\r\n" +
                "    COMPRESSIBILITY CONTROL:\r\n" +
                "      High Speed Numerics = On\r\n" +
                "    END\r\n" +
                "    CONVERGENCE CONTROL:\r\n" +
                "      Maximum Number of Iterations = 200\r\n" +
                "      Minimum Number of Iterations = 3\r\n" +
                "      Physical Timescale = timestep\r\n" +
                "      Timescale Control = Physical Timescale\r\n" +
                "    END\r\n" +
                "    CONVERGENCE CRITERIA:\r\n" +
                "      Conservation Target = 0.01\r\n" +
                "      Residual Target = 1.E-4\r\n" +
                "      Residual Type = MAX\r\n" +
                "    END\r\n" +
                "    DYNAMIC MODEL CONTROL:\r\n" +
                "      Global Dynamic Model Control = On\r\n" +
                "    END\r\n" +
                "    INTERRUPT CONTROL:\r\n" +
                "      INTERRUPT CONDITION: Interrupt Condition 1\r\n" +
                "        Logical Expression = interrupt\r\n" +
                "        Option = Logical Expression\r\n" +
                "      END\r\n" +
                "    END\r\n" +
                "  END\r\n" +
                "  EXPERT PARAMETERS:\r\n" +
                "    mg solver option = 3\r\n" +
                "    max table messages = 100\r\n" +
                "  END\r\n" +
                "END\r\n" +
                "COMMAND FILE:\r\n" +
                "  Version = 16.0\r\n" +
                "END\r\n";

            // Returns the text built in order; nothing is cached, so each call reflects the
            // setup's values at the time of the call.
            return cclText;
        }
    }
}
