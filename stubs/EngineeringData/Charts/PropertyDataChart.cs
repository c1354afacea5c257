// Engineering Data stand-in: the chart plug-in that EngineeringData.config names in GraphGenerators. It charts a property
// data table: one x-y chart per table, one curve per dependent variable against the table's primary independent variable.
// The curves read a copy of the table in the graph container whose columns each hold one unit: the unit of the project's
// display unit system when values are shown in project units, else the column's own unit; rows without an x value are left out.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Data;
using Util = Melmedex.EngineeringData.Core.Util;
using DataModelAddin = Melmedex.EngineeringData.DataModel.Addin;

namespace Melmedex.EngineeringData.Charts
{
    public class PropertyDataChart : IChartPlugin
    {
        /// <summary>The charts need no chart-data classes from the factory.</summary>
        public void SetGraphDataFactory(GraphDataFactory factory) { }

        static IMaterialPropertyData Table(IQueryContext context, DataReference source)
        {
            return source != null && source.Type == "MaterialPropertyData" ? context.Project.TryBind<IMaterialPropertyData>(source) : null;
        }

        public bool CanChart(IQueryContext readContext, DataReference drSourceData)
        {
            var table = Table(readContext, drSourceData);
            return table != null && table.PrimaryIndependent != null && table.Dependents.Count > 0;
        }

        /// <summary>One chart per table, made again whenever the charts of the table are regenerated.</summary>
        public List<SourceKey> GetSourceKeys(IQueryContext readContext, DataReference drSourceData)
        {
            return new List<SourceKey> { new SourceKey(drSourceData, true) };
        }

        /// <summary>A table is charted with what it holds, complete or not.</summary>
        public GraphValidationType GetValidationType(IFullContext context, SourceKey sourceKey) { return GraphValidationType.eNone; }

        public void UpdateChart(IFullContext context, SourceKey sourceKey)
        {
            GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);
            IMaterialPropertyData source = Table(context, sourceKey.SourceData);
            if (registry == null || source == null || source.PrimaryIndependent == null)
                return;

            var property = new MaterialPropertyClass(source.TypeName);
            var table = (IMaterialPropertyData)source.Clone();
            property.MaterialPropertyDatas.Add(table);
            IDataVariable x = table.GetVariableByType(source.PrimaryIndependent.TypeName);
            string unitSystem = Commands.Util.GetDisplayUnitSystem(context);
            var units = new Dictionary<IDataVariable, string>();
            foreach (IDataVariable v in table.Variables)
                units[v] = ConvertColumn(v, unitSystem);
            for (int row = table.RowsCount - 1; row >= 0; row--)
                if (!x.IsDatumValid(row))
                    table.RemoveRows((uint)row, (uint)row, false);
            GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey, property);

            var container = GraphingManager.Instance.GraphContainer;
            ChartXY chart = registry.Chart == null ? null : context.Project.TryBind<ChartXY>(registry.Chart);
            if (chart == null)
            {
                chart = new ChartXY(source.TypeName, container);
                chart.XAxis = new AxisContinuous("X", container).GetDataReference();
                chart.YAxis = new AxisContinuous("Y", container).GetDataReference();
                registry.SetChart(context, chart.GetDataReference());
            }
            chart.Title = registry.Title = source.TypeName;
            registry.xAxisLabel = context.Project.Bind<AxisContinuous>(chart.XAxis).Label = Label(x, units[x]);
            List<IDataVariable> dependents = table.Dependents.Cast<IDataVariable>().ToList();
            registry.yAxisLabel = context.Project.Bind<AxisContinuous>(chart.YAxis).Label = string.Join(", ", dependents.Select(y => Label(y, units[y])));

            DataReference drX = DataModelAddin.GetVariableDataReference(x);
            foreach (IDataVariable y in dependents)
            {
                DataReference curve = registry.GetAssociatedChartCurve(y.TypeName);
                if (curve == null || !curve.IsAlive)
                {
                    registry.RemoveAssociatedChartCurve(y.TypeName);
                    curve = new VariableXY(y.TypeName, container) { Label = y.TypeName }.GetDataReference();
                    chart.Variables.Add(curve);
                    registry.AddAssociatedChartCurve(y.TypeName, curve);
                }
                registry.SetCurveXYVariables(context, curve, drX, DataModelAddin.GetVariableDataReference(y));
            }
            // curves of variables the table no longer has
            foreach (var pair in registry.GetAssociatedChartCurves().Where(p => dependents.All(y => y.TypeName != p.Key)))
            {
                registry.RemoveAssociatedChartCurve(pair.Key);
                RemoveVariableFromChart.InvokeAndWait(context, pair.Value);
            }
        }

        /// <summary>Converts every value of the column into its charted unit; gives that unit.</summary>
        static string ConvertColumn(IDataVariable v, string unitSystem)
        {
            string unit = string.IsNullOrEmpty(unitSystem) || string.IsNullOrEmpty(v.QuantityType)
                ? v.DefaultUnits : Util.UnitsManagerWrapper.GetQuantityUnitForUnitSystem(unitSystem, v.QuantityType);
            if (string.IsNullOrEmpty(unit))
                unit = v.DatumColl.Cast<IDatum>().Where(d => d != null).Select(d => d.Unit).FirstOrDefault() ?? string.Empty;
            for (int row = 0; row < v.DatumColl.Count; row++)
            {
                IDatum d = v.DatumColl.Get(row);
                if (d != null && !Util.IsUndefinedValue(d.Value) && d.Unit != unit)
                    v.SetDatum(row, d.GetConvertedDatum(unit, v.QuantityType).Value, unit, false);
            }
            v.DefaultUnits = unit;
            return unit;
        }

        static string Label(IDataVariable v, string unit)
        {
            return string.IsNullOrEmpty(unit) ? v.TypeName : v.TypeName + " [" + unit + "]";
        }
    }
}
