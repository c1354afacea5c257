using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>Job 13: hyperelastic models fitted to uniaxial test data by the curve-fit plug-in the config names.</summary>
    public class CurveFitTests
    {
        static object Invoke(string name, params object[] args)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i < args.Length; i += 2) d[(string)args[i]] = args[i + 1];
            return EngineeringDataHost.Invoke(name, d);
        }

        /// <summary>The calculated value of each row of the fit's table, by coefficient name.</summary>
        static Dictionary<string, double> Fitted(DataReference curveFit)
        {
            var project = EngineeringDataHost.App.Project;
            var table = project.TryBind<ITabularDataWrite>(project.TryBind<CurveFitDataObject>(curveFit).CurveFitData);
            var iter = table.GetSheetInfoIter(); iter.MoveNext();
            ISheet sheet = table.GetSheet(iter.Current);
            var result = new Dictionary<string, double>();
            for (int r = 0; r < sheet.Height; r++)
                result[(string)sheet.GetVariable("Coefficent Name").Values[r]] = Convert.ToDouble(sheet.GetVariable("Calculated Value").Values[r]);
            return result;
        }

        [Fact]
        public void ModelsAreFittedToTestDataCopiedAndRemoved()
        {
            var container = EngineeringDataHost.NewEngineeringDataContainer();
            // the fit container is a session container of the project the add-in first initialized in; an earlier
            // test may have opened another project since, so let the manager make it again in this one
            CurveFitManager.Instance.Initialize(EngineeringDataHost.App.RootContext);
            var rubber = Invoke("CreateMaterial", "EngDataContainer", container, "Name", "Rubber");
            var test = (DataReference)Invoke("CreateMaterialProperty", "Material", rubber, "Name", "Uniaxial Test Data");
            var testData = EngineeringDataHost.App.Project.TryBind<IMaterialPropertyData>((DataReference)Invoke("GetMaterialPropertyData", "MaterialProperty", test, "Name", "Uniaxial Test Data"));
            // stress of a Neo-Hookean solid with mu = 1 MPa, plus a C01 term of 0.2 MPa that only Mooney-Rivlin can follow
            double[] strains = { 0.1, 0.2, 0.4, 0.6, 0.8, 1.0 };
            for (int i = 0; i < strains.Length; i++)
            {
                double l = 1 + strains[i], b = 2 * (l - 1 / (l * l));
                testData.GetVariableByType("Temperature").SetDatum(i, 22, "C", false);
                testData.GetVariableByType("Strain").SetDatum(i, strains[i], "m m^-1", false);
                testData.GetVariableByType("Stress").SetDatum(i, b * (0.5e6 + 0.2e6 / l), "Pa", false);
            }
            foreach (string model in new[] { "Mooney-Rivlin", "Neo-Hookean" })
            {
                var property = (DataReference)Invoke("CreateMaterialProperty", "Material", rubber, "Name", model);
                var data = (DataReference)Invoke("GetMaterialPropertyData", "MaterialProperty", property, "Name", model);
                var fit = (DataReference)Invoke("CreateCurveFitting", "MaterialPropertyData", data, "Type", model, "Definition", "");
                Assert.Equal(fit, Invoke("GetCurveFitQuery", "MaterialPropertyData", data));
                Invoke("AddCurveFittingTestData", "CurveFitting", fit, "TestData", test);
                Invoke("SolveCurveFitting", "CurveFitting", fit);
                if (model == "Mooney-Rivlin")
                {
                    var c = Fitted(fit);
                    Assert.Equal(0.5e6, c["Material Constant C10"], 0);
                    Assert.Equal(0.2e6, c["Material Constant C01"], 0);
                    Assert.True(c["Residual"] < 1e-12, c["Residual"].ToString());
                    Invoke("CopyCurveFittingCoefficients", "CurveFitting", fit, "Destination", data);
                    var target = EngineeringDataHost.App.Project.TryBind<IMaterialPropertyData>(data);
                    Assert.Equal(0.2e6, target.GetVariableByType("Material Constant C01").GetDatum(0, false).Value, 0);
                    // fits stay registered with the add-in for the session: delete it so later tests do not meet it
                    Invoke("DeleteCurveFitting", "CurveFitting", fit);
                }
                else
                {
                    // one coefficient cannot follow the C01 term: a mean modulus and a real error are left
                    var c = Fitted(fit);
                    Assert.InRange(c["Initial Shear Modulus Mu"], 1.0e6, 1.4e6);
                    Assert.True(c["Residual"] > 1e-4, c["Residual"].ToString());
                    Invoke("RemoveCurveFittingTestData", "CurveFitting", fit, "TestData", test);
                    Invoke("DeleteCurveFitting", "CurveFitting", fit);
                    Assert.Null(Invoke("GetCurveFitQuery", "MaterialPropertyData", data));
                }
            }
        }
    }
}
