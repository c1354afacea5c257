using System.Collections.Generic;
using Melmedex.UI;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>Job 14: the chart plug-in the configuration names charts each property data table; GetChartData gives its curves.</summary>
    public class ChartTests
    {
        const string Steel = "steel = GetMaterial(Container=container, Name='Structural Steel')\n" +
            "chart = lambda p, t: GetChartDataQuery(SourceData=GetMaterialPropertyData(MaterialProperty=GetMaterialProperty(Material=steel, Name=p), Name=t))\n";

        [Fact]
        public void PropertyDataIsChartedInTheDisplayedUnits()
        {
            EngineeringDataHost.Run(EngineeringDataHost.Prologue + Steel +
                "c = chart('Density', 'Density')\n" +
                "assert list(c) == ['Density'] and list(c['Density']['Temperature']) == ['22'] and list(c['Density']['Density']) == ['7850'], c\n" +
                "c = chart('Isotropic Elasticity', 'Elasticity')\n" +
                "assert sorted(c) == ['Bulk Modulus', \"Poisson's Ratio\", 'Shear Modulus', \"Young's Modulus\"], c\n" +
                "# a property asked for directly is charted through its one table\n" +
                "assert GetChartDataQuery(SourceData=GetMaterialProperty(Material=steel, Name='Density'))['Density']['Density'][0] == '7850'\n");
            // values shown in the project's units: a new cell's charts are in tonne, mm, degree C
            OptionsHelper.UseProjectUnit = true;
            try
            {
                EngineeringDataHost.Run(
                    "SetEntityProperty(Entity=GetProjectUnitSystem(), PropertyName='UnitSystemName', Value='Metric (tonne,mm,s,\u00b0C,mA,N,mV)')\n" +
                    EngineeringDataHost.Prologue + Steel +
                    "assert float(chart('Density', 'Density')['Density']['Density'][0]) == 7.85e-9\n" +
                    "assert list(chart('Isotropic Elasticity', 'Elasticity')[\"Young's Modulus\"][\"Young's Modulus\"]) == ['200000']\n");
            }
            finally
            {
                OptionsHelper.UseProjectUnit = false;
                EngineeringDataHost.Invoke("SetEntityProperty", new Dictionary<string, object> {
                    { "Entity", EngineeringDataHost.Invoke("GetProjectUnitSystem", new Dictionary<string, object>()) }, { "PropertyName", "UnitSystemName" }, { "Value", "SI" } });
            }
        }
    }
}
