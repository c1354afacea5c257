// Engineering Data data-model stand-in: curve fits (the fit of a property from test data) and their coefficient tables.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>The tabular data of a curve fit (coefficients, seeds, calculated values).</summary>
    [DataEntity("CurveFitData")]
    public class CurveFitDataDataObject : DataObject
    {
        public CurveFitDataDataObject() { }
        public CurveFitDataDataObject(ITabularDataWrite tabularData, string name, DataObjectContainer container) : base(name, container) { TabularData = tabularData; }
        public ITabularDataWrite TabularData { get; private set; }
        public override object GetAdaptedObject() { return TabularData; }
        [Spec(IsPersistent = false)] public DataReference CurveFitData => GetDataReference();
        [Spec] public DataReferenceSet DependentPropertyColl { get; set; } = new DataReferenceSet();
        public void SignalPropertyChanges(params string[] names) { }
    }

    /// <summary>A curve fit: its coefficient table, the properties it feeds and the unit system it was solved in.</summary>
    [DataEntity("CurveFit")]
    public class CurveFitDataObject : DataObject
    {
        public CurveFitDataObject() { }
        public CurveFitDataObject(DataReference curveFitData, ITabularDataWrite tabularData, DataObjectContainer container) : base(null, container)
        {
            CurveFitData = curveFitData;
            TabularData = tabularData;
        }
        public ITabularDataWrite TabularData { get; private set; }
        [Spec] public DataReference CurveFitData { get; set; }
        [Spec] public DataReferenceSet DependentPropertyColl { get; set; } = new DataReferenceSet();
        [Spec] public DataReferenceSet TestData { get; set; } = new DataReferenceSet();
        [Spec] public string UnitSystemWhenSolved { get; set; }
        public void SignalPropertyChanges(params string[] names) { }
        public void PrepareForDeletion(DataObjectContainer container) { }
    }
}
