// Engineering Data stand-in: the hyperelastic curve-fit plug-in. Fits uniaxial test data (engineering strain and stress)
// by least squares: Neo-Hookean, Mooney-Rivlin, Polynomial (first order) and Yeoh (third order) are linear in their
// coefficients; Ogden (one term) searches its exponent and solves the modulus linearly for each trial.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Util = Melmedex.EngineeringData.Core.Util;
using Melmedex.EngineeringData.Material;
using Melviren.ComponentSystem;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.CurveFits
{
    public class HyperelasticCurveFit : ICurveFit
    {
        const string TestData = "Uniaxial Test Data";
        // Engineering stress per unit coefficient as a function of the stretch, for the models linear in their coefficients.
        static double B(double l) { return 2 * (l - 1 / (l * l)); }
        static double I1(double l) { return l * l + 2 / l - 3; }
        static readonly Dictionary<string, Func<double, double>[]> Linear = new Dictionary<string, Func<double, double>[]>
        {
            { "Neo-Hookean", new Func<double, double>[] { l => B(l) / 2 } },
            { "Mooney-Rivlin", new Func<double, double>[] { B, l => B(l) / l } },
            { "Polynomial", new Func<double, double>[] { B, l => B(l) / l } },
            { "Yeoh", new Func<double, double>[] { B, l => 2 * B(l) * I1(l), l => 3 * B(l) * I1(l) * I1(l) } },
        };
        readonly Dictionary<string, double> _residuals = new Dictionary<string, double>();

        public bool CanFitData(IProtectedContext commandContext, DataReference tableDataRef, DataReference sheetDataRef,
            out IListCpp dependencies, out IListCpp types, out IListCpp definitions, out bool canFixSeeds)
        {
            IMaterialPropertyData data = commandContext.Project.TryBind<IMaterialPropertyData>(sheetDataRef);
            dependencies = new ListCpp<string> { TestData };
            types = new ListCpp<string>(data == null ? new string[0] : new[] { data.Name });
            definitions = new ListCpp<string>(data == null ? new string[0] : new[] { data.DefinitionMethod ?? string.Empty });
            canFixSeeds = false;
            return data != null && (Linear.ContainsKey(data.TypeName) || data.TypeName == "Ogden");
        }

        public void AddFunction(ISheetInfo inputData, string functionName) { }

        public void GetFittedData(string functionName, string unitSystem, ITabularData curveFitTabularData,
                                  ISheetInfo curveFitSheetInfo, List<ISheetInfo> experimentalData)
        {
            ISheet sheet = (curveFitTabularData as ITabularDataWrite).GetSheet(curveFitSheetInfo);
            IVariable names = sheet.GetVariable(CurveFitManager.COEFFICENT_NAME), temps = sheet.GetVariable("Temperature"), values = sheet.GetVariable(CurveFitManager.CALCULATED_VALUE);
            IQualifier norm = TabularDataHelper.GetQualifier(curveFitSheetInfo.QualifierList, "Error Norm for Fit");
            bool normalized = norm == null || norm.Qualification != "Absolute Error";
            // (temperature, stretch, stress) of every test point
            var points = new List<double[]>();
            foreach (IVariableTable table in experimentalData.OfType<IVariableTable>().Where(t => t.TypeName == TestData))
            {
                IDataVariable t = table.GetVariableByType("Temperature"), e = table.GetVariableByType("Strain"), s = table.GetVariableByType("Stress");
                for (uint row = 0; row < table.RowsCount; row++)
                {
                    IDatum strain = e.GetConvertedDatum(row, unitSystem, false), stress = s.GetConvertedDatum(row, unitSystem, false), temp = t?.GetConvertedDatum(row, unitSystem, false);
                    if (strain != null && stress != null && !Util.IsUndefinedValue(strain.Value) && !Util.IsUndefinedValue(stress.Value))
                        points.Add(new[] { temp == null || Util.IsUndefinedValue(temp.Value) ? double.NaN : temp.Value, 1 + strain.Value, stress.Value });
                }
            }
            double total = 0;
            // one block of coefficient rows and a residual row per temperature of the fit table
            foreach (var block in Enumerable.Range(0, sheet.Height).GroupBy(r => Convert.ToDouble(temps.Values[r])))
            {
                var atT = points.Where(p => Math.Abs(p[0] - block.Key) < 1e-9).ToList();
                if (atT.Count == 0) atT = points;
                double residual;
                double[] c = Fit(curveFitSheetInfo.Name, atT, normalized, out residual);
                if (c == null) continue;
                int k = 0;
                foreach (int row in block)
                {
                    string name = Convert.ToString(names.Values[row]);
                    if (name == CurveFitManager.RESIDUAL) values.SetDoubleData(row, residual);
                    else values.SetDoubleData(row, name.Contains("D1") || k >= c.Length ? 0.0 : c[k++]);
                }
                total += residual;
            }
            _residuals[functionName ?? string.Empty] = total;
        }

        public void GetResidual(string functionName, ref double residual)
        {
            _residuals.TryGetValue(functionName ?? string.Empty, out residual);
        }

        /// <summary>The coefficients in the order of the model's coefficient rows, and the error norm of the fit.</summary>
        static double[] Fit(string model, List<double[]> points, bool normalized, out double residual)
        {
            residual = 0;
            if (points.Count == 0) return null;
            Func<double, double>[] basis;
            if (Linear.TryGetValue(model, out basis)) return LeastSquares(basis, points, normalized, out residual);
            if (model != "Ogden") return null;
            // one-term Ogden: stress = mu (2/a) (l^(a-1) - l^(-a/2-1)); scan the exponent, then narrow the step around the best one
            double best = double.MaxValue, bestA = 2, step = 0.5;
            double[] bestC = null;
            for (int pass = 0; pass < 6; pass++, step /= 10)
            {
                double from = pass == 0 ? -20 : bestA - 10 * step, to = pass == 0 ? 20 : bestA + 10 * step;
                for (double a = from; a <= to; a += step)
                {
                    if (Math.Abs(a) < 1e-9) continue;
                    double alpha = a, r;
                    double[] c = LeastSquares(new Func<double, double>[] { l => 2 / alpha * (Math.Pow(l, alpha - 1) - Math.Pow(l, -alpha / 2 - 1)) }, points, normalized, out r);
                    if (c != null && r < best) { best = r; bestA = a; bestC = c; }
                }
            }
            residual = best;
            return bestC == null ? null : new[] { bestC[0], bestA };
        }

        /// <summary>Linear least squares through the normal equations; rows are scaled by 1/stress for the normalized error.</summary>
        static double[] LeastSquares(Func<double, double>[] basis, List<double[]> points, bool normalized, out double residual)
        {
            int n = basis.Length;
            var a = new double[n, n + 1];
            foreach (double[] p in points)
            {
                double w = normalized && p[2] != 0 ? 1 / p[2] : 1;
                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < n; j++) a[i, j] += basis[i](p[1]) * basis[j](p[1]) * w * w;
                    a[i, n] += basis[i](p[1]) * p[2] * w * w;
                }
            }
            for (int col = 0; col < n; col++)
            {
                int pivot = Enumerable.Range(col, n - col).OrderByDescending(r => Math.Abs(a[r, col])).First();
                if (Math.Abs(a[pivot, col]) < 1e-300) { residual = double.MaxValue; return null; }
                for (int j = 0; j <= n; j++) { double tmp = a[col, j]; a[col, j] = a[pivot, j]; a[pivot, j] = tmp; }
                for (int r = 0; r < n; r++)
                {
                    if (r == col) continue;
                    double f = a[r, col] / a[col, col];
                    for (int j = col; j <= n; j++) a[r, j] -= f * a[col, j];
                }
            }
            double[] c = Enumerable.Range(0, n).Select(i => a[i, n] / a[i, i]).ToArray();
            residual = points.Sum(p =>
            {
                double fit = basis.Select((b, i) => c[i] * b(p[1])).Sum(), d = fit - p[2];
                return normalized && p[2] != 0 ? d * d / (p[2] * p[2]) : d * d;
            });
            return c;
        }

        // Charting the fitted curve is the chart plug-in's work; nothing is charted here.
        public void GetChartableData(string functionName, string unitSystem, ISheetInfo inputData, Quantity temperature, ITabularData chartableData,
                                     double minXRange, double maxXRange, double minYRange, double maxYRange) { }

        public void GetChartableData(string functionName, string unitSystem, ITabularData curveFitTabularData, ISheetInfo curveFitSheetInfo, Quantity temperature,
                                     ITabularData chartableData, double minXRange, double maxXRange, double minYRange, double maxYRange) { }

        public void GetChartableData(string functionName, string unitSystem, ISheetInfo inputData, ISortedVariableTable row, ITabularData chartableData,
                                     double minXRange, double maxXRange, double minYRange, double maxYRange) { }
    }
}
