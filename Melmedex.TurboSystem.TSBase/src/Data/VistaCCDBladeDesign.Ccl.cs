/*
 * Builds two plain-text setup scripts from the blade design's stored values, written as nested
 * keyword blocks that each close with END. tgCCL writes a short geometry and mesh block whose
 * outlet hub and shroud points come from _d5. cfxCCL writes a material library, one rotating fluid
 * domain with its boundaries, periodic interfaces, initialisation, output control and solver
 * settings. Both methods only read fields of the partial class and return a new string, so they
 * share no state between calls and can be called in either order. Numbers go through
 * FormattableString.Invariant, so the decimal separator is a dot whatever the machine's culture.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.CCDInterface;
using static Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel;



namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class VistaCCDBladeDesign : VistaToolsDataObject, IVistaCCDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
    {
        /// <summary>
        /// Returns the geometry and mesh block with CRLF line breaks, starting with a blank line
        /// ahead of GEOMETRY. The only input is _d5, converted to millimetres, so every other
        /// character of the result is the same on each call. The OUTLET section places two points,
        /// Low Hub Point and Low Shroud Point, using the Set R location method. The MESH DATA
        /// block's Edge Count Factor is fixed text. Changing _d5 is therefore the only way to move
        /// these points without editing this method.
        /// </summary>
        public string tgCCL()
        {
            // A fixed fraction of d5 that sets the trailing-edge point value. It is a local
            // constant and is read from no field, so callers cannot change it. Moving both outlet
            // points therefore means editing this number, which scales the result in direct
            // proportion.
            var hubtrailratio = 0.55;
            // GetConvertedValue with "mm" yields d5 in millimetres, matching the [mm] unit tag
            // that follows the number in both Requested ART lines. Converting to any other unit
            // here would also need those tags changed, or the written value and its unit would
            // disagree.
            var d5 = _d5.GetConvertedValue("mm");
            // Worked example: a d5 of 100 mm gives 0.55 × 100 = 55, which the 0.00 format writes
            // as 55.00 in the middle field of the hub point's Requested ART line. A d5 of 123.4 mm
            // gives 67.87.
            var hubtraildiam = hubtrailratio * d5;
            // The shroud point is given exactly the same value as the hub point, so both Requested
            // ART lines carry an identical middle number. Giving the shroud its own position means
            // changing only this assignment, because the string below reads the two variables
            // separately.
            var shroudtraildiam = hubtraildiam;

            // Each Requested ART line holds three comma-separated values: the first and last are
            // fixed at zero, and the computed value sits in the middle, rounded to two decimals.
            // FormattableString.Invariant keeps the dot as decimal separator. A plain interpolated
            // string on a comma-decimal culture would write 55,00, which collides with the commas
            // that separate the three values. The indentation and END lines must stay paired so
            // that each GEO POINT, OUTLET, BLADE SET and GEOMETRY block closes in order.
            return "\r\n" +
                "GEOMETRY:\r\n" +
                "  BLADE SET:\r\n" +
                "    Vertices On Line Of Rotation At Trailing Edge = On\r\n" +
                "  END\r\n" +
                "  OUTLET:\r\n" +
                "    GEO POINT: Low Hub Point\r\n" +
                "      AR Location Method = Set R\r\n" +
                FormattableString.Invariant($"      Requested ART = 0.0 [mm],{hubtraildiam:0.00} [mm],0.0 [degree]\r\n") +
                "    END\r\n" +
                "    GEO POINT: Low Shroud Point\r\n" +
                "       AR Location Method = Set R\r\n" +
                FormattableString.Invariant($"      Requested ART = 0.0 [mm],{shroudtraildiam:0.00} [mm],0.0 [degree]\r\n") +
                "     END\r\n" +
                "  END\r\n" +
                "END\r\n" +
                "\r\n" +
                "MESH DATA:\r\n" +
                "  Edge Count Factor = 0.7\r\n" +
                "END\r\n";
        }

        //cfx element

        public string cfxCCL()
        {
            // Inlet total temperature in kelvin, written with two decimals as the Stationary Frame
            // Total Temperature of the R1 Inlet boundary. For example, 293.1 K is written as
            // 293.10 [K]. The unit tag in the output is hard-coded, so the "K" conversion here
            // must stay in step with it.
            var tIn = _stagTemp.GetConvertedValue("K");
            // Inlet total pressure in pascals. The 0 format rounds it to a whole number, so
            // 101325.4 Pa is written as 101325 [Pa]. It appears as the inlet's Relative Pressure,
            // beside the domain Reference Pressure that is written as 0 Pa further down. Any
            // change to the unit here must also change the [Pa] tag in that line.
            var pIn = _stagPressure.GetConvertedValue("Pa");
            // Mass flow for the whole machine in kg/s. It does not appear in the output directly;
            // only the per-passage share computed next is written.
            double mAll = _massFlow.GetConvertedValue("kg s^-1"); ;
            // The outlet boundary takes the flow of one passage, which is the total divided by
            // _nMain. Example: 2.4 kg/s over 12 gives 0.2, written as 0.20000000 [kg s^-1]. The
            // eight-decimal format keeps small values from collapsing: 0.0004 kg/s would read 0.00
            // with two decimals, but is written here as 0.00040000.
            var mPassage = mAll / _nMain;
            // Rotation speed in rev/min. It is rounded to a whole number and written with a
            // leading minus sign as the domain's Angular Velocity about Coord 0.3. For example,
            // 45000.6 rev/min becomes -45001 [rev min^-1]. The sign lives in the literal text, not
            // in this value.
            double omegainput = _omega.GetConvertedValue("rev min^-1");

            // Accumulates the whole result. Each section below is appended in the order it appears
            // in the returned text: the LIBRARY block first, then the FLOW block with its domain,
            // boundaries, interfaces, initialisation, output and solver control, and finally the
            // COMMAND FILE block.
            string temp = "";

            // Lookup table for the enum-based gases, built anew on every call. Each list holds
            // nine strings in a fixed order that the else branch and the FLUID DEFINITION step
            // read by position. Index 0 is the material name, 1 the description, 2 the group, 3
            // the molar mass, 4 the specific heat, 5 the reference pressure, 6 the reference
            // temperature, 7 the viscosity and 8 the thermal conductivity. A new gas needs all
            // nine strings in this order. A MaterialNameSelection with no entry makes the
            // Dictionary indexer throw KeyNotFoundException.
            Dictionary<MaterialNamesList, List<string>> MaterialNames = new Dictionary<MaterialNamesList, List<string>>()
            {
                { MaterialNamesList.AIR, new List<string>
                {"Air Ideal Gas",
                            "Material Description = Air Ideal Gas (constant Cp)",
                            "Material Group = Air Data, Calorically Perfect Ideal Gases",
                            "Molar Mass = 28.96 [kg kmol^-1]",
                            "Specific Heat Capacity = 1.0044E+03 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 25 [C]",
                            "Dynamic Viscosity = 1.831E-05 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 2.61E-2 [W m^-1 K^-1]"}
                },//end AIR

                { MaterialNamesList.CO2, new List<string>
                {"CO2 Ideal Gas",
                            "Material Description = Carbon Dioxide CO2 Ideal Gas (0 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases",
                            "Molar Mass = 44.01 [kg kmol^-1]",
                            "Specific Heat Capacity = 851 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 0 [C]",
                            "Dynamic Viscosity = 14.9E-06 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 145E-04 [W m^-1 K^-1]"}
                },//end CO2

                { MaterialNamesList.H2, new List<string>
               {"H2 Ideal Gas",
                            "Material Description = Hydrogen H2 Ideal Gas (0 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases",
                            "Molar Mass = 2.016 [kg kmol^-1]",
                            "Specific Heat Capacity = 14300 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 0 [C]",
                            "Dynamic Viscosity = 8.8E-06 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 1.809E-01 [W m^-1 K^-1]"}
                },//end H2

                { MaterialNamesList.CH4, new List<string>
              {"CH4 Ideal Gas",
                            "Material Description = Methane CH4 Ideal Gas (0 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases",
                            "Molar Mass = 16.04 [kg kmol^-1]",
                            "Specific Heat Capacity = 2210 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 0 [C]",
                            "Dynamic Viscosity = 11.1E-06 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 343E-04 [W m^-1 K^-1]"}
                },//end CH4

                { MaterialNamesList.N2, new List<string>
                {"N2 Ideal Gas",
                            "Material Description = Nitrogen N2 Ideal Gas (0 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases",
                            "Molar Mass = 28.01 [kg kmol^-1]",
                            "Specific Heat Capacity = 1040 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 0 [C]",
                            "Dynamic Viscosity = 17.7E-06 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 259E-04 [W m^-1 K^-1]"}
                },//end N2

                { MaterialNamesList.O2, new List<string>
                {"O2 Ideal Gas",
                            "Material Description = Oxygen O2 Ideal Gas (0 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases",
                            "Molar Mass = 32.00 [kg kmol^-1]",
                            "Specific Heat Capacity = 920 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 0 [C]",
                            "Dynamic Viscosity = 19.2E-06 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 266E-04 [W m^-1 K^-1]"}
                },//end O2

                { MaterialNamesList.PH2, new List<string>
                {"PH2 Ideal Gas",
                            "Material Description = Parahydrogen p-H2 Ideal Gas (0 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases",
                            "Molar Mass = 2.016 [kg kmol^-1]",
                            "Specific Heat Capacity = 15063 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 0 [C]",
                            "Dynamic Viscosity = 8.4E-06 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 1.8244E-01 [W m^-1 K^-1]"}
                },//end PH2

                { MaterialNamesList.C3H6, new List<string>
               {"C3H6 Ideal Gas",
                            "Material Description = Propene (Propylene - C3H6) Ideal Gas (0 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases",
                            "Molar Mass = 42.08 [kg kmol^-1]",
                            "Specific Heat Capacity = 1464.1 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 0 [C]",
                            "Dynamic Viscosity = 7.8122E-06 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 1.4673E-02 [W m^-1 K^-1]"}
                },//end C3H6

                { MaterialNamesList.R123, new List<string>
                {"R123 Ideal Gas",
                            "Material Description = R-123 (1,1-Dichloro-2,2,2-Tetrafluoroethane) Ideal Gas (100 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases",
                            "Molar Mass = 152.9 [kg kmol^-1]",
                            "Specific Heat Capacity = 765.17 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 100 [C]",
                            "Dynamic Viscosity = 1.3383E-05 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 1.3548E-02 [W m^-1 K^-1]"}
                },//end R123

         { MaterialNamesList.R125, new List<string>
         {"R125 Ideal Gas",
                            "Material Description = R-125 (Pentafluoroethane) Ideal Gas (0 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases",
                            "Molar Mass = 120.02 [kg kmol^-1]",
                            "Specific Heat Capacity = 760.36 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 0 [C]",
                            "Dynamic Viscosity = 1.1956e-5 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 1.2163e-2 [W m^-1 K^-1]"}
                },//end R125

          { MaterialNamesList.R134a, new List<string>
          {"R134a Ideal Gas",
                            "Material Description = R-134a (1,1,1,2-Tetrafluoroethane) Ideal Gas (0 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases",
                            "Molar Mass = 102.03 [kg kmol^-1]",
                            "Specific Heat Capacity = 815.82 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 0 [C]",
                            "Dynamic Viscosity = 1.0831e-5 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 1.1393e-2 [W m^-1 K^-1]"}
                },//end R134a

        { MaterialNamesList.R141b, new List<string>
        {"R141b Ideal Gas",
                            "Material Description = R-141b (1,1-Dicholoro-1-Fluoroethane) Ideal Gas (100 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases",
                            "Molar Mass = 116.95 [kg kmol^-1]",
                            "Specific Heat Capacity = 870.54 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 100 [C]",
                            "Dynamic Viscosity = 1.163e-5 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 1.5893e-2 [W m^-1 K^-1]"}
                },//end R141b

           { MaterialNamesList.R142b, new List<string>
           {"R142b Ideal Gas",
                            "Material Description = R-142b (1-choloro-1,1-difluoroethane) Ideal Gas (100 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases",
                            "Molar Mass = 100.5 [kg kmol^-1]",
                            "Specific Heat Capacity = 960.05 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 100 [C]",
                            "Dynamic Viscosity = 1.3032e-5 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 1.6795e-2 [W m^-1 K^-1]"}
                },//end R142b

        { MaterialNamesList.R245fa, new List<string>
        {"R245fa Ideal Gas",
                            "Material Description = R-245fa (1,1,1,3,3-pentafluoropropane) Ideal Gas (100 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases",
                            "Molar Mass = 134.05 [kg kmol^-1]",
                            "Specific Heat Capacity = 1004.2 [J kg^-1 K^-1]",
                            "Reference Pressure = 1 [atm]",
                            "Reference Temperature = 100 [C]",
                            "Dynamic Viscosity = 1.3038e-5 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 1.9794e-2 [W m^-1 K^-1]"}
                },//end R245fa

            { MaterialNamesList.WATER, new List<string>
            { "Water Ideal Gas",
                            "Material Description = Water Vapour Ideal Gas (100 C and 1 atm)",
                            "Material Group = Calorically Perfect Ideal Gases, Water Data",
                            "Molar Mass = 18.02 [kg kmol^-1]",
                            "Specific Heat Capacity = 2080.1 [J kg^-1 K^-1]",
                            "Reference Pressure = 1.014 [bar]",
                            "Reference Temperature = 100 [C]",
                            "Dynamic Viscosity = 9.4E-06 [kg m^-1 s^-1]",
                            "Thermal Conductivity = 193E-04 [W m^-1 K^-1]"}
                },
                };// end dictionary

            // Molar mass derived from the specific gas constant: the universal gas constant,
            // 8314.5 J kmol^-1 K^-1, divided by _rGas in J kg^-1 K^-1. For example, _rGas = 287
            // gives about 28.9704, which the 0.00 format writes as 28.97 [kg kmol^-1]. This value
            // and the next two are computed on every call but reach the text only in the
            // User_Defined branch. The enum branch takes its values from the table instead.
            double mw = 8314.5 / _rGas.GetConvertedValue("J kg^-1 K^-1");
            // Constant-pressure specific heat of an ideal gas, cp = R·γ/(γ − 1). Example: R = 287
            // and γ = 1.4 give 287 × 1.4 / 0.4 = 1004.5, which the e4 format writes as 1.0045e+003
            // [J kg^-1 K^-1]. A _gamma of exactly 1 makes the divisor zero. Because the output
            // line declares Constant Pressure, this formula and that keyword go together.
            double spFixd = (_rGas.GetConvertedValue("J kg^-1 K^-1") * _gamma) / (_gamma - 1.0);
            // Dynamic viscosity in Pa s, which is the same unit as the kg m^-1 s^-1 tag in the
            // output line. The e3 format keeps four significant digits, so 1.831E-05 is written as
            // 1.831e-005.
            double viscosity = _mu.GetConvertedValue("Pa s");


            // Opens the LIBRARY block. Its closing END is the first line appended in the section
            // after the material branches. Any further material text must therefore be appended
            // before that point, or it lands inside FLOW instead.
            temp = "\r\n" +
                "LIBRARY:\r\n";
            //User Defined selection

            if (MaterialPropsOption == MaterialPropsType.User_Defined)
            {
                // User-defined gas. Molar mass, specific heat and viscosity come from the three
                // values computed above. The reference state, the thermal conductivity of 2.61E-2
                // and the absorption, scattering and refractive-index settings are fixed text. The
                // name User Defined Ideal Gas written on the MATERIAL line must equal the Material
                // line appended in the FLUID DEFINITION step further down, which repeats the same
                // literal. Renaming one without the other leaves the fluid pointing at a material
                // that does not exist.
                temp = temp +
                        "\r\n" +
                        "  MATERIAL: User Defined Ideal Gas\r\n" +
                        "    Material Description = User Defined Ideal Gas (constant Cp)\r\n" +
                        "    Material Group = Calorically Perfect Ideal Gases\r\n" +
                        "    Option = Pure Substance\r\n" +
                        "    Thermodynamic State = Gas\r\n" +
                        "    PROPERTIES:\r\n" +
                        "      Option = General Material\r\n" +
                        "      EQUATION OF STATE:\r\n" +
                        FormattableString.Invariant($"        Molar Mass = {mw:0.00} [kg kmol^-1]\r\n") +
                        "        Option = Ideal Gas\r\n" +
                        "      END\r\n" +
                        "      SPECIFIC HEAT CAPACITY:\r\n" +
                        "        Option = Value\r\n" +
                        FormattableString.Invariant($"        Specific Heat Capacity = {spFixd:e4} [J kg^-1 K^-1]\r\n") +
                        "        Specific Heat Type = Constant Pressure\r\n" +
                        "      END\r\n" +
                        "      REFERENCE STATE:\r\n" +
                        "        Option = Specified Point\r\n" +
                        "        Reference Pressure = 1 [atm]\r\n" +
                        "        Reference Specific Enthalpy = 0. [J/kg]\r\n" +
                        "        Reference Specific Entropy = 0. [J/kg/K]\r\n" +
                        "        Reference Temperature = 25 [C]\r\n" +
                        "      END\r\n" +
                        "      DYNAMIC VISCOSITY:\r\n" +
                        FormattableString.Invariant($"        Dynamic Viscosity = {viscosity:e3} [kg m^-1 s^-1]\r\n") +
                        "        Option = Value\r\n" +
                        "      END\r\n" +
                        "      THERMAL CONDUCTIVITY:\r\n" +
                        "        Option = Value\r\n" +
                        "        Thermal Conductivity = 2.61E-2 [W m^-1 K^-1]\r\n" +
                        "      END\r\n" +
                        "      ABSORPTION COEFFICIENT:\r\n" +
                        "        Absorption Coefficient = 0.01 [m^-1]\r\n" +
                        "        Option = Value\r\n" +
                        "      END\r\n" +
                        "      SCATTERING COEFFICIENT:\r\n" +
                        "        Option = Value\r\n" +
                        "        Scattering Coefficient = 0.0 [m^-1]\r\n" +
                        "      END\r\n" +
                        "      REFRACTIVE INDEX:\r\n" +
                        "        Option = Value\r\n" +
                        "        Refractive Index = 1.0 [m m^-1]\r\n" +
                        "      END\r\n" +
                        "    END\r\n" +
                        "  END\r\n";

            }
            else
            //enum based selection
            {
                // Enum-based gas. The block layout matches the user-defined branch, but the name,
                // description, group and five property lines are copied verbatim from the table
                // entry for MaterialNameSelection. Each copied line already carries its own
                // keyword, value and unit. For example, N2 places "Molar Mass = 28.01 [kg
                // kmol^-1]" under EQUATION OF STATE and "Reference Temperature = 0 [C]" under
                // REFERENCE STATE. The entry is looked up once per use, so each of the nine
                // indexes must exist in every list.
                temp = temp + "\r\n" +
                        "  MATERIAL: " + MaterialNames[MaterialNameSelection][0] + "\n" +
                        "    " + MaterialNames[MaterialNameSelection][1] + "\n" +
                        "    " + MaterialNames[MaterialNameSelection][2] + "\r\n" +
                        "    Option = Pure Substance\r\n" +
                        "    Thermodynamic State = Gas\r\n" +
                        "    PROPERTIES:\r\n" +
                        "      Option = General Material\r\n" +
                        "      EQUATION OF STATE:\n" +
                        "        " + MaterialNames[MaterialNameSelection][3] + "\r\n" +
                        "        Option = Ideal Gas\r\n" +
                        "      END\r\n" +
                        "      SPECIFIC HEAT CAPACITY:\r\n" +
                        "        Option = Value\n" +
                        "        " + MaterialNames[MaterialNameSelection][4] + "\r\n" +
                        "        Specific Heat Type = Constant Pressure\r\n" +
                        "      END\r\n" +
                        "      REFERENCE STATE:\r\n" +
                        "        Option = Specified Point\n" +
                        "        " + MaterialNames[MaterialNameSelection][5] + "\r\n" +
                        "        Reference Specific Enthalpy = 0. [J/kg]\r\n" +
                        "        Reference Specific Entropy = 0. [J/kg/K]\n" +
                        "        " + MaterialNames[MaterialNameSelection][6] + "\r\n" +
                        "      END\r\n" +
                        "      DYNAMIC VISCOSITY:\n" +
                        "        " + MaterialNames[MaterialNameSelection][7] + "\r\n" +
                        "        Option = Value\r\n" +
                        "      END\r\n" +
                        "      THERMAL CONDUCTIVITY:\r\n" +
                        "        Option = Value\n" +
                        "        " + MaterialNames[MaterialNameSelection][8] + "\r\n" +
                        "      END\r\n" +
                        "      ABSORPTION COEFFICIENT:\r\n" +
                        "        Absorption Coefficient = 0.01 [m^-1]\r\n" +
                        "        Option = Value\r\n" +
                        "      END\r\n" +
                        "      SCATTERING COEFFICIENT:\r\n" +
                        "        Option = Value\r\n" +
                        "        Scattering Coefficient = 0.0 [m^-1]\r\n" +
                        "      END\r\n" +
                        "      REFRACTIVE INDEX:\r\n" +
                        "        Option = Value\r\n" +
                        "        Refractive Index = 1.0 [m m^-1]\r\n" +
                        "      END\r\n" +
                        "    END\r\n" +
                        "  END\r\n";
            }


            //...and the rest
            temp = temp +
                "\r\n" +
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
                "  DOMAIN: R1\r\n" +
                "    Coord Frame = Coord 0\r\n" +
                "    Domain Type = Fluid\r\n" +
                "    Location = Inlet," +
                "Passage Downstream," +
                "Passage Main" + "\r\n";
            //correct handling of blade boundaries based on VistaCCD nSplit variable
            if (_nSplit == _nMain)
            {
                // When _nSplit equals _nMain, the rotating blade wall covers both the Blade 1 and
                // Blade 2 regions. In every other case only Blade 1 is listed. Apart from the
                // Location line, both variants describe the same adiabatic, no-slip, smooth wall.
                // A change to those wall conditions therefore has to be made in both branches to
                // keep them alike. This text follows the DOMAIN R1 header appended just above,
                // whose Location names Inlet, Passage Downstream and Passage Main.
                temp = temp +
                    "\r\n" +
                    "    BOUNDARY: R1 Blade\r\n" +
                    "      Boundary Type = WALL\r\n" +
                    "      Frame Type = Rotating\r\n" +
                    "      Location = Blade 1,Blade 2\r\n" +
                    "\r\n" +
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
            }
            else
            {
                // Taken whenever _nSplit differs from _nMain, whether it is larger or smaller. For
                // example, _nMain = 9 and _nSplit = 0 land here and list Blade 1 alone. The
                // boundary name R1 Blade is the same in both branches, so later text that refers
                // to it does not depend on which branch ran.
                temp = temp +
                    "\r\n" +
                    "    BOUNDARY: R1 Blade\r\n" +
                    "      Boundary Type = WALL\r\n" +
                    "      Frame Type = Rotating\r\n" +
                    "      Location = Blade 1\r\n" +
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
            }

            // Remaining boundaries of domain R1, appended as one expression. The hub outlet wall
            // and the whole shroud wall use Counter Rotating Wall velocity. The inlet takes tIn
            // and pIn with a purely axial flow direction, and the outlet fixes mPassage with a
            // Shift Pressure update. The six periodic boundary names must match the Boundary List
            // lines of the three DOMAIN INTERFACE blocks appended later. R1 Inlet and R1 Outlet
            // are named again under EFFICIENCY OUTPUT. Renaming any of these boundaries means
            // renaming every occurrence.
            temp = temp +
                        "\r\n" +
                        "    BOUNDARY: R1 Hub\r\n" +
                        "      Boundary Type = WALL\r\n" +
                        "      Frame Type = Rotating\r\n" +
                "      Location = INBlock HUB,Passage HUB\r\n" +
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
                        "    BOUNDARY: R1 Hub Outlet\r\n" +
                        "      Boundary Type = WALL\r\n" +
                        "      Frame Type = Rotating\r\n" +
                        "      Location = HUB DOWNSTREAM\r\n" +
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
                        "    BOUNDARY: R1 Inlet\r\n" +
                        "      Boundary Type = INLET\r\n" +
                        "      Frame Type = Stationary\r\n" +
                        "      Location = INBlock INFLOW\r\n" +
                        "      BOUNDARY CONDITIONS:\r\n" +
                        "        FLOW DIRECTION:\r\n" +
                        "          Option = Cylindrical Components\r\n" +
                        "          Unit Vector Axial Component = 1\r\n" +
                        "          Unit Vector Theta Component = 0\r\n" +
                        "          Unit Vector r Component = 0\r\n" +
                        "        END\r\n" +
                        "        FLOW REGIME:\r\n" +
                        "          Option = Subsonic\r\n" +
                        "        END\r\n" +
                        "        HEAT TRANSFER:\r\n" +
                        "          Option = Stationary Frame Total Temperature\r\n" +
                        "          Stationary Frame Total Temperature = " + FormattableString.Invariant($"{tIn:0.00}") + " [K]\r\n" +
                        "        END\r\n" +
                        "        MASS AND MOMENTUM:\r\n" +
                        "          Option = Stationary Frame Total Pressure\r\n" +
                        "          Relative Pressure = " + FormattableString.Invariant($"{pIn:0}") + " [Pa]\r\n" +
                        "        END\r\n" +
                        "        TURBULENCE:\r\n" +
                        "          Option = Medium Intensity and Eddy Viscosity Ratio\r\n" +
                        "        END\r\n" +
                        "      END\r\n" +
                        "    END\r\n" +
                        "    BOUNDARY: R1 Outlet\r\n" +
                        "      Boundary Type = OUTLET\r\n" +
                        "      Frame Type = Stationary\r\n" +
                        "      Location = Passage OUTFLOW\r\n" +
                        "      BOUNDARY CONDITIONS:\r\n" +
                        "        FLOW REGIME:\r\n" +
                        "          Option = Subsonic\r\n" +
                        "        END\r\n" +
                        "        MASS AND MOMENTUM:\r\n" +
                //massflow is passage massflow (for a passage boundary condition)
                        "          Mass Flow Rate = " + FormattableString.Invariant($"{mPassage:0.00000000}") + " [kg s^-1]\r\n" +
                        "          Option = Mass Flow Rate\r\n" +
                        "          MASS FLOW UPDATE:\r\n" +
                        "            Option = Shift Pressure\r\n" +
                        "          END\r\n" +
                        "        END\r\n" +
                        "        PRESSURE AVERAGING:\r\n" +
                        "          Option = None\r\n" +
                        "        END\r\n" +
                        "      END\r\n" +
                        "    END\r\n" +
                        "    BOUNDARY: R1 Shroud\r\n" +
                        "      Boundary Type = WALL\r\n" +
                        "      Coord Frame = Coord 0\r\n" +
                        "      Frame Type = Rotating\r\n" +
                "      Location = INBlock SHROUD,Passage SHROUD,SHROUD DOWNSTREAM\r\n" +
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
                        "    BOUNDARY: R1 to R1 Periodic 1 Side 1\r\n" +
                        "      Boundary Type = INTERFACE\r\n" +
                        "      Location = INBlock PER1\r\n" +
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
                        "    BOUNDARY: R1 to R1 Periodic 1 Side 2\r\n" +
                        "      Boundary Type = INTERFACE\r\n" +
                        "      Location = INBlock PER2\r\n" +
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
                        "    BOUNDARY: R1 to R1 Periodic 2 Side 1\r\n" +
                        "      Boundary Type = INTERFACE\r\n" +
                        "      Location = PER1 1 Passage\r\n" +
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
                        "    BOUNDARY: R1 to R1 Periodic 2 Side 2\r\n" +
                        "      Boundary Type = INTERFACE\r\n" +
                        "      Location = PER2 1 Passage\r\n" +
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
                        "    BOUNDARY: R1 to R1 Periodic 3 Side 1\r\n" +
                        "      Boundary Type = INTERFACE\r\n" +
                        "      Location = PER1 2 Passage\r\n" +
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
                        "    BOUNDARY: R1 to R1 Periodic 3 Side 2\r\n" +
                        "      Boundary Type = INTERFACE\r\n" +
                        "      Location = PER2 2 Passage\r\n" +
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
                        "        Angular Velocity = -" + FormattableString.Invariant($"{omegainput:0}") + " [rev min^-1]\r\n" +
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
            //User Defined selection
            if (MaterialPropsOption == MaterialPropsType.User_Defined)
            {
                // Fluid definition for the user-defined gas. Its name and Material value must
                // equal the MATERIAL name written in the LIBRARY block. The string ends without a
                // line break because the shared tail appended next begins with one.
                temp = temp +
                "\r\n" +
                 "    FLUID DEFINITION: User Defined Ideal Gas\r\n" +
                 "      Material = User Defined Ideal Gas";

            }
            else
            {
                // Enum-based fluid definition. Index 0 of the table entry serves both as the
                // definition name and as the Material reference, so both always equal the MATERIAL
                // line written for the same selection in the LIBRARY block. As in the user-defined
                // branch, no trailing line break is added, because the shared tail supplies it.
                temp = temp +
                "\r\n" +
                "    FLUID DEFINITION: " +
                MaterialNames[MaterialNameSelection][0] +
                 "\r\n" +
                 "      Material = " +
                MaterialNames[MaterialNameSelection][0];
            }
            //end user defined selection

            temp = temp +
            "\r\n" +
            "      Option = Material Library\r\n" +
            "      MORPHOLOGY:\r\n" +
            "        Option = Continuous Fluid\r\n" +
            "      END\r\n" +
            "    END\r\n" +
            "\r\n" +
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
            "        High Speed Model = Off\r\n" +
            "        Option = Automatic\r\n" +
            "      END\r\n" +
            "    END\r\n" +
            "  END\r\n" +
            "  DOMAIN INTERFACE: R1 to R1 Periodic 1\r\n" +
            "    Boundary List1 = R1 to R1 Periodic 1 Side 1\r\n" +
            "    Boundary List2 = R1 to R1 Periodic 1 Side 2\r\n" +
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
            "  DOMAIN INTERFACE: R1 to R1 Periodic 2\r\n" +
            "    Boundary List1 = R1 to R1 Periodic 2 Side 1\r\n" +
            "    Boundary List2 = R1 to R1 Periodic 2 Side 2\r\n" +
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
            "  DOMAIN INTERFACE: R1 to R1 Periodic 3\r\n" +
            "    Boundary List1 = R1 to R1 Periodic 3 Side 1\r\n" +
            "    Boundary List2 = R1 to R1 Periodic 3 Side 2\r\n" +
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
            "    Frame Type = Rotating\r\n" +
            "    Option = Automatic\r\n" +
            "    INITIAL CONDITIONS:\r\n" +
            "      Velocity Type = Cylindrical\r\n" +
            "      CYLINDRICAL VELOCITY COMPONENTS:\r\n" +
            "        Option = Automatic\r\n" +
            "      END\r\n" +
            "      STATIC PRESSURE:\r\n" +
            "        Option = Automatic\r\n" +
            "      END\r\n" +
            "      TEMPERATURE:\r\n" +
            "        Option = Automatic\r\n" +
            "      END\r\n" +
            "      TURBULENCE INITIAL CONDITIONS:\r\n" +
            "        Option = Medium Intensity and Eddy Viscosity Ratio\r\n" +
            "      END\r\n" +
            "    END\r\n" +
            "  END\r\n" +
            "  OUTPUT CONTROL:\r\n" +
            "    MONITOR OBJECTS:\r\n" +
            "      EFFICIENCY OUTPUT:\r\n" +
            "        Inflow Boundary = R1 Inlet\r\n" +
            "        Option = Output To Solver Monitor\r\n" +
            "        Outflow Boundary = R1 Outlet\r\n" +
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
            "      Local Timescale Factor = 50\r\n" +
            "      Maximum Number of Iterations = 100\r\n" +
            "      Minimum Number of Iterations = 1\r\n" +
            "      Timescale Control = Local Timescale Factor\r\n" +
            "    END\r\n" +
            "    CONVERGENCE CRITERIA:\r\n" +
            "      Residual Target = 1.E-4\r\n" +
            "      Residual Type = RMS\r\n" +
            "    END\r\n" +
            "    DYNAMIC MODEL CONTROL:\r\n" +
            "      Global Dynamic Model Control = On\r\n" +
            "    END\r\n" +
            "  END\r\n" +
            "  EXPERT PARAMETERS:\r\n" +
            "    mg solver option = 3\r\n" +
            "  END\r\n" +
            "END\r\n" +
            "COMMAND FILE:\r\n" +
            "  Version = 15.0\r\n" +
            "END\r\n";
            // Returns the assembled text, ending with the COMMAND FILE block. Nothing is stored or
            // written to disk here. Each call rebuilds the whole string, including the material
            // table, from the current field values, so changes to the fields show up on the next
            // call.
            return temp;
        }
    }
}
