/*
 * Charts are read back through GetChartDataQuery as nested dictionaries, curve name then column
 * name, with values as strings. The first test drives everything from journals on Structural
 * Steel, once in stored units and once in the project unit system. The second builds a density
 * table through the data model in mixed units and checks the conversion and the dropped row.
 */
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.UI;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>The chart plug-in the configuration names charts each property data table; GetChartData gives its curves.</summary>
    public class ChartTests
    {
        /// <summary>
        /// Needs the container variable the Prologue defines before it; chart(p, t) charts the data
        /// table t of property p of steel.
        /// </summary>
        const string Steel = "steel = GetMaterial(Container=container, Name='Structural Steel')\n" +
            "chart = lambda p, t: GetChartDataQuery(SourceData=GetMaterialPropertyData(MaterialProperty=GetMaterialProperty(Material=steel, Name=p), Name=t))\n";

        [Fact]
        public void PropertyDataIsChartedInTheDisplayedUnits()
        {
            EngineeringDataHost.Run(EngineeringDataHost.Prologue + Steel +
                "c = chart('Density', 'Density')\n" +
                "assert list(c) == ['Density'] and list(c['Density']['Temperature']) == ['22'] and list(c['Density']['Density']) == ['7850'], c\n" +
                "c = chart('Elasticity', 'Elasticity')\n" +
                "assert sorted(c) == ['Bulk Modulus', \"Poisson's Ratio\", 'Shear Modulus', \"Young's Modulus\"], c\n" +
                "# a property asked for directly is charted through its one table\n" +
                "assert GetChartDataQuery(SourceData=GetMaterialProperty(Material=steel, Name='Density'))['Density']['Density'][0] == '7850'\n" +
                "# a duplicated property is charted as a property\n" +
                "copy = DuplicateMaterialProperty(MaterialProperty=GetMaterialProperty(Material=steel, Name='Elasticity'), TargetMaterial=CreateMaterial(EngDataContainer=container, Name='Chart Copy'))\n" +
                "assert GetChartDataQuery(SourceData=copy)[\"Young's Modulus\"][\"Young's Modulus\"][0] == '200000000000'\n");
            // values shown in the project's units: a new cell's charts are in tonne, mm, degree C
            OptionsHelper.UseProjectUnit = true;
            // UseProjectUnit and the project unit system outlast this test, so finally puts both
            // back to stored units and SI even when a journal assert fails.
            try
            {
                // The unit system is set before the Prologue so the new cell takes it: 7850 kg/m^3
                // is 7.85e-3 t over 1e9 mm^3, giving 7.85e-9, and 200e9 Pa is 200000 N/mm^2.
                EngineeringDataHost.Run(
                    "SetEntityProperty(Entity=GetProjectUnitSystem(), PropertyName='UnitSystemName', Value='Metric (tonne,mm,s,\u00b0C,mA,N,mV)')\n" +
                    EngineeringDataHost.Prologue + Steel +
                    "assert float(chart('Density', 'Density')['Density']['Density'][0]) == 7.85e-9\n" +
                    "assert list(chart('Elasticity', 'Elasticity')[\"Young's Modulus\"][\"Young's Modulus\"]) == ['200000']\n");
            }
            finally
            {
                OptionsHelper.UseProjectUnit = false;
                EngineeringDataHost.Invoke("SetEntityProperty", new Dictionary<string, object> {
                    { "Entity", EngineeringDataHost.Invoke("GetProjectUnitSystem", new Dictionary<string, object>()) }, { "PropertyName", "UnitSystemName" }, { "Value", "SI" } });
            }
        }
        static object Invoke(string name, params object[] args)
        {
            var d = new Dictionary<string, object>();
            // Arguments alternate name and value; an odd count makes the last name read past the
            // end and throw.
            for (int i = 0; i < args.Length; i += 2) d[(string)args[i]] = args[i + 1];
            return EngineeringDataHost.Invoke(name, d);
        }

        [Fact]
        public void EachColumnIsChartedInOneUnitAndRowsWithoutXAreLeftOut()
        {
            var material = Invoke("CreateMaterial", "EngDataContainer", EngineeringDataHost.NewEngineeringDataContainer(), "Name", "Chart Alloy");
            var data = (DataReference)Invoke("GetMaterialPropertyData", "MaterialProperty", Invoke("CreateMaterialProperty", "Material", material, "Name", "Density"), "Name", "Density");
            var table = EngineeringDataHost.App.Project.TryBind<IMaterialPropertyData>(data);
            IDataVariable t = table.GetVariableByType("Temperature"), rho = table.GetVariableByType("Density");
            t.SetDatum(0, 20, "C", false); rho.SetDatum(0, 7800, "kg m^-3", false);
            // Row 1 mixes units: 86 F is 30 C, which is 303.15 K, and 7.79 g/cm^3 is 7790 kg/m^3.
            // Row 2 has a density but no temperature and is the row left out.
            t.SetDatum(1, 86, "F", false); rho.SetDatum(1, 7.79, "g cm^-3", false);
            rho.SetDatum(2, 7700, "kg m^-3", false);
            // Rebuilds the charts from the table just edited, so the query below sees the new
            // rows.
            GraphingManager.Instance.RegenerateChartsForDependents(EngineeringDataHost.App.RootContext, data, null, null);
            var curve = (Dictionary<string, List<object>>)((Dictionary<string, object>)Invoke("GetChartDataQuery", "SourceData", data))["Density"];
            Assert.Equal(new object[] { "293.15", "303.15" }, curve["Temperature"]); // the column's unit, K
            Assert.Equal(new object[] { "7800", "7790" }, curve["Density"]);
        }
    }
}
