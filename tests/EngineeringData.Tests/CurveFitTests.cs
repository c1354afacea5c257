/*
 * Journals and direct command calls exercise material curve fitting. A delimited file is imported
 * as uniaxial test data and linked to a response function. Ogden, Mooney-Rivlin and Neo-Hookean
 * fits are solved against synthetic uniaxial data whose exact coefficients are known. TestData
 * builds that data from a closed-form stress, SolvedFit creates the model property, attaches the
 * test data and solves, and Fitted reads the solved coefficients back by name. Each fit is deleted
 * once read, since fits outlive a test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>Hyperelastic models fitted to uniaxial test data by the curve-fit plug-in the config names; test data
    /// imported from a delimited file and given to a response function.</summary>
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
            // The fit object holds a reference to its coefficient table, which is bound in a
            // second step. Only the first sheet is read, and a repeated coefficient name keeps its
            // last value.
            var table = project.TryBind<ITabularDataWrite>(project.TryBind<CurveFitDataObject>(curveFit).CurveFitData);
            var iter = table.GetSheetInfoIter(); iter.MoveNext();
            ISheet sheet = table.GetSheet(iter.Current);
            var result = new Dictionary<string, double>();
            for (int r = 0; r < sheet.Height; r++)
                result[(string)sheet.GetVariable("Coefficent Name").Values[r]] = Convert.ToDouble(sheet.GetVariable("Calculated Value").Values[r]);
            return result;
        }

        /// <summary>A material with uniaxial test data whose stress the given function gives for each stretch.</summary>
        static DataReference TestData(object container, string name, Func<double, double> stress, out DataReference material)
        {
            material = (DataReference)Invoke("CreateMaterial", "EngDataContainer", container, "Name", name);
            var test = (DataReference)Invoke("CreateMaterialProperty", "Material", material, "Name", "Uniaxial Test Data");
            var data = EngineeringDataHost.App.Project.TryBind<IMaterialPropertyData>((DataReference)Invoke("GetMaterialPropertyData", "MaterialProperty", test, "Name", "Uniaxial Test Data"));
            // These are engineering strains. The stress function is given the stretch 1 + strain,
            // so 0.1 becomes 1.1, and every row sits at 22 C.
            double[] strains = { 0.1, 0.2, 0.4, 0.6, 0.8, 1.0 };
            for (int i = 0; i < strains.Length; i++)
            {
                data.GetVariableByType("Temperature").SetDatum(i, 22, "C", false);
                data.GetVariableByType("Strain").SetDatum(i, strains[i], "m m^-1", false);
                data.GetVariableByType("Stress").SetDatum(i, stress(1 + strains[i]), "Pa", false);
            }
            return test;
        }

        /// <summary>
        /// Order matters: the model property and its data table exist before the fit is created on
        /// that table, and test data is attached before solving. The data table is handed out so
        /// callers can query the fit through it or copy coefficients into it.
        /// </summary>
        static DataReference SolvedFit(DataReference material, DataReference test, string model, out DataReference data)
        {
            var property = (DataReference)Invoke("CreateMaterialProperty", "Material", material, "Name", model);
            data = (DataReference)Invoke("GetMaterialPropertyData", "MaterialProperty", property, "Name", model);
            var fit = (DataReference)Invoke("CreateCurveFitting", "MaterialPropertyData", data, "Type", model, "Definition", "");
            Invoke("AddCurveFittingTestData", "CurveFitting", fit, "TestData", test);
            Invoke("SolveCurveFitting", "CurveFitting", fit);
            return fit;
        }

        [Fact]
        public void TestDataIsImportedFromADelimitedFileAndGivenToAResponseFunction()
        {
            var file = Path.Combine(EngineeringDataHost.NewDirectory("ed-delimited"), "uniaxial.csv");
            // The journal writes the file itself; its header carries units in brackets, and the
            // imported stress values keep MPa rather than being converted.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "with open(r'" + file + "', 'w') as f: f.write('Strain [m m^-1],Stress [MPa]\\n0.1,0.5\\n0.2,0.9\\n')\n" +
                "rubber = CreateMaterial(EngDataContainer=container, Name='Delimited Rubber')\n" +
                "test = CreateMaterialProperty(Material=rubber, Name='Uniaxial Test Data')\n" +
                "data = GetMaterialPropertyData(MaterialProperty=test, Name='Uniaxial Test Data')\n" +
                "dp = CreateDataProvider(MaterialPropertyData=data, Format='Delimited Text')\n" +
                "SetEntityProperty(Entity=dp, PropertyName='FileName', Value=r'" + file + "')\n" +
                "ImportDelimitedText(DelimitedText=dp)\n" +
                "column = lambda n: list(GetEntityProperty(Entity=GetMaterialVariable(MaterialPropertyData=data, Name=n), PropertyName='AdaptedObject').DatumColl)\n" +
                "assert [(d.Value, d.Unit) for d in column('Stress')] == [(0.5, 'MPa'), (0.9, 'MPa')], column('Stress')\n" +
                "response = CreateMaterialProperty(Material=rubber, Name='Response Function')\n" +
                "AddResponseTestData(ResponseFunction=response, TestData=test)\n" +
                "# uniaxial test data brings the volumetric part with it\n" +
                "assert list(GetValues(thisObject=GetMaterialPropertyData(MaterialProperty=response, Name='Experimental Data'))) == [1, 0, 0, 1, 0]\n");
        }

        [Fact]
        public void OgdenExponentIsFound()
        {
            var container = EngineeringDataHost.NewEngineeringDataContainer();
            DataReference material, data;
            // Uniaxial one-term Ogden stress is 2*mu/alpha*(l^(alpha-1) - l^(-alpha/2-1)). With
            // alpha 3 and mu 0.4 MPa this is the function here, so the fit must return A1 = 3 and
            // MU1 = 0.4e6.
            var test = TestData(container, "Ogden Rubber", l => 2 * 0.4e6 / 3 * (Math.Pow(l, 2) - Math.Pow(l, -2.5)), out material);
            var fit = SolvedFit(material, test, "Ogden", out data);
            var c = Fitted(fit);
            // The fit is deleted before the asserts, so a failed check still leaves no fit
            // registered.
            Invoke("DeleteCurveFitting", "CurveFitting", fit);
            Assert.Equal(3.0, c["Material Constant A1"], 3);
            Assert.InRange(c["Material Constant MU1"], 0.399e6, 0.401e6);
        }

        [Fact]
        public void ModelsAreFittedToTestDataCopiedAndRemoved()
        {
            var container = EngineeringDataHost.NewEngineeringDataContainer();
            // stress of a Neo-Hookean solid with mu = 1 MPa, plus a C01 term of 0.2 MPa that only Mooney-Rivlin can follow
            DataReference rubber;
            // Mooney-Rivlin uniaxial stress is 2*(l - l^-2)*(C10 + C01/l). Here C10 is 0.5e6 and
            // C01 is 0.2e6, the values the Mooney-Rivlin fit must find.
            var test = TestData(container, "Rubber", l => 2 * (l - 1 / (l * l)) * (0.5e6 + 0.2e6 / l), out rubber);
            foreach (string model in new[] { "Mooney-Rivlin", "Neo-Hookean" })
            {
                DataReference data;
                var fit = SolvedFit(rubber, test, model, out data);
                // The query finds the fit from the data table it was created on.
                Assert.Equal(fit, Invoke("GetCurveFitQuery", "MaterialPropertyData", data));
                if (model == "Mooney-Rivlin")
                {
                    var c = Fitted(fit);
                    Assert.Equal(0.5e6, c["Material Constant C10"], 0);
                    Assert.Equal(0.2e6, c["Material Constant C01"], 0);
                    Assert.True(c["Residual"] < 1e-12, c["Residual"].ToString());
                    // Copies the solved coefficients into the model's data table, where they
                    // appear in row 0.
                    Invoke("CopyCurveFittingCoefficients", "CurveFitting", fit, "Destination", data);
                    var target = EngineeringDataHost.App.Project.TryBind<IMaterialPropertyData>(data);
                    Assert.Equal(0.2e6, target.GetVariableByType("Material Constant C01").GetDatum(0, false).Value, 0);
                    // the coefficient carries the project unit system's unit of its quantity (Stress), so asked for in MPa it comes in MPa
                    Assert.Equal(0.2, ((List<double>)Invoke("GetValues", "thisObject", data, "variableOutputs", "Material Constant C01: [MPa]"))[0], 6);
                    // fits stay registered with the add-in for the session: delete it so later tests do not meet it
                    Invoke("DeleteCurveFitting", "CurveFitting", fit);
                }
                else
                {
                    // one coefficient cannot follow the C01 term: a mean modulus and a real error are left
                    var c = Fitted(fit);
                    // The data's effective shear modulus 2*(C10 + C01/l) falls from about 1.36e6
                    // at l = 1.1 to 1.2e6 at l = 2, so a best single modulus lies in this range.
                    Assert.InRange(c["Initial Shear Modulus Mu"], 1.0e6, 1.4e6);
                    Assert.True(c["Residual"] > 1e-4, c["Residual"].ToString());
                    // Test data is detached before the fit is deleted; afterwards the query on the
                    // data table finds no fit and returns null.
                    Invoke("RemoveCurveFittingTestData", "CurveFitting", fit, "TestData", test);
                    Invoke("DeleteCurveFitting", "CurveFitting", fit);
                    Assert.Null(Invoke("GetCurveFitQuery", "MaterialPropertyData", data));
                }
            }
        }
    }
}
