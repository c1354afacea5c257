using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using System.Collections.Generic;
/// <summary>
/// The Melmedex.EngineeringData.Commands namespace contains Commands used for the Engineering Data Core module.
/// </summary>
namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// This enum is used to determine how the cached Graph's validation indicator should be displayed
    /// </summary>
    public enum GraphValidationType
    {
        /// <summary>
        /// use when an error has occurred
        /// </summary>
        eUnknown,
        /// <summary>
        /// no issue should be displayed.
        /// </summary>
        eNone,
        /// <summary>
        /// a property is not correctly defined.
        /// </summary>
        eProperty,
        /// <summary>
        /// A variable or property was not correctly defined.
        /// </summary>
        eVariable
    };

    /// <summary>
    /// Allows plugins to chart source data by way of SourceKeys.
    /// </summary>
    public interface IChartPlugin
    {
        /// <summary>
        /// This method returns true if the plugin can chart the provided source data.
        /// </summary>
        /// <param name="readContext">current query context</param>
        /// <param name="drSourceData">reference to the source data</param>
        /// <returns>true if the source data can be charted</returns>
        bool CanChart(IQueryContext readContext, DataReference drSourceData);

        /// <summary>
        /// This method returns the SourceKeys that are valid for the provided source data.
        /// </summary>
        /// <param name="readContext">current query context</param>
        /// <param name="drSourceData">reference to the source data</param>
        /// <returns>a list of SourceKeys</returns>
        List<SourceKey> GetSourceKeys(IQueryContext readContext, DataReference drSourceData);

        /// <summary>
        /// This method updates the chart for the provided SourceKey.
        /// </summary>
        /// <param name="context">current call context</param>
        /// <param name="sourceKey">the SourceKey object</param>
        void UpdateChart(IFullContext context, SourceKey sourceKey);

        /// <summary>
        /// This method returns the validation type for the provided SourceKey.
        /// </summary>
        /// <param name="context">the current context</param>
        /// <param name="sourceKey">the source chart selected by the user</param>
        /// <returns>a <see cref="GraphValidationType"/> appropriate for the source provided. </returns>
        GraphValidationType GetValidationType(IFullContext context, SourceKey sourceKey);

        /// <summary>
        /// This method sets the factory the plugin uses to create graph data.
        /// </summary>
        /// <param name="factory">the graph data factory</param>
        void SetGraphDataFactory(GraphDataFactory factory);
    }

    /// <summary>
    /// Allows for non-Core plugins to chart the GeneratedChartData. This interface is used by the last generation of plug-in charting code.
    /// </summary>
    public interface IGraphData
    {
        /// <summary>
        /// This method will create a cached TabularData object to be used by charting
        /// </summary>
        /// <param name="currentTable">a tabular data object</param>
        /// <param name="currentSheet">the sheet in that tabular data that should  be charted</param>
        /// <returns>a chartable TabularData object ready for caching</returns>
        ITabularData CreateGraphTabularData(ITabularData currentTable, ISheetInfo currentSheet);


        /// <summary>
        /// This method will create a cached TabularData object to be used by charting
        /// </summary>
        /// <param name="context">the full context</param>
        /// <param name="curveFitDataObject">the CurveFitDataObject that is the source of the data</param>
        /// <returns>a chartable TabularData object ready for caching</returns>
        ITabularData CreateGraphTabularData(IFullContext context, CurveFitDataObject curveFitDataObject);

        /// <summary>
        /// This method will update an existing Cached TableData object with the provided tableData appending new data where needed
        /// </summary>
        /// <param name="context">the current full context</param>
        /// <param name="currentTable">the current chartabledata from the source</param>
        /// <param name="chartedTable">the cached chartable data</param>
        /// <param name="existingChartReference">the datareference to the exiting chart data</param>
        /// <returns>the chartable data</returns>
        ITabularData UpdateGraphData(IFullContext context, ITabularData currentTable, ITabularData chartedTable, DataReference existingChartReference);

        /// <summary>
        /// This method will update an existing Cached TableData object with the provided tableData appending new data where needed
        /// </summary>
        /// <param name="context">the current full context</param>
        /// <param name="currentTable">the current chartabledata from the source</param>
        /// <param name="chartedTable">the cached chartable data</param>
        /// <param name="existingChartReference">the datareference to the exiting chart data</param>
        /// <returns>the chartable data</returns>
        ITabularData UpdateGraphData(IFullContext context, IVariableTable currentTable, ITabularData chartedTable, DataReference existingChartReference);

        /// <summary>
        /// This method will update an existing Cached TableData object with the provided tableData appending new data where needed
        /// </summary>
        /// <param name="context">the current full context</param>
        /// <param name="curveFitDataObject">the CurveFitDataObject that is the source of the data</param>
        /// <param name="chartedTable">the cached chartable data</param>
        /// <param name="existingChartReference">the datareference to the exiting chart data</param>
        /// <returns>the chartable data</returns>
        ITabularData UpdateGraphData(IFullContext context, CurveFitDataObject curveFitDataObject, ITabularData chartedTable, DataReference existingChartReference);

        /// <summary>
        /// This method will provide a list of VariableStyle objects that are derived from the data source.  This allows plug-ins to create a visual context and UI presentation that are specific to the source data.  For example, LinearElastic where you have a stress v. strain table.
        /// </summary>
        /// <param name="context">the full contex</param>
        /// <param name="source">the source of plugin creation</param>
        /// <param name="chartedTable">optional table data to allow for style generation.</param>
        /// <returns>a list of graph style objects</returns>
        List<VariableStyle> GetVariableStyles(IFullContext context, DataReference source, ITabularData chartedTable);


        /// <summary>
        /// This method will update the chart reference with asource and its generated graph data.
        /// The source may contain multiple graphable components.  For example, stress v. strain and stress v. temperature.
        /// The reference will contain the source, sheet where the data resides, and the range for the x- and y-axis data, for use by the plugin.
        /// </summary>
        /// <param name="context">current call context</param>
        /// <param name="source">source datafile create</param>
        /// <param name="chartedTable">chartable tabular data create</param>
        /// <param name="existingChartReference">chart reference</param>
        /// <returns>DataReference</returns>
        DataReference UpdateChartReference(IFullContext context, ITabularData source, ITabularData chartedTable, DataReference existingChartReference);


        /// <summary>
        /// This method will update the chart reference with asource and its generated graph data.
        /// The source may contain multiple graphable components.  For example, stress v. strain and stress v. temperature.
        /// The reference will contain the source, sheet where the data resides, and the range for the x- and y-axis data, for use by the plugin.
        /// </summary>
        /// <param name="context">current call context</param>
        /// <param name="source">source datafile create</param>
        /// <param name="chartedTable">chartable tabular data create</param>
        /// <param name="existingChartReference">chart reference</param>
        /// <returns>DataReference</returns>
        DataReference UpdateChartReference(IFullContext context, IVariableTable source, ITabularData chartedTable, DataReference existingChartReference);

        /// <summary>
        /// This method will update the chart reference with asource and its generated graph data.
        /// The reference will contain the source, sheet where the data resides, and the range for the x- and y-axis data, for use by the plugin.
        /// </summary>
        /// <param name="context">current call context</param>
        /// <param name="source">the CurveFitDataObject that is the source of the data</param>
        /// <param name="chartedTable">chartable tabular data create</param>
        /// <param name="existingChartReference">chart reference</param>
        /// <returns>DataReference</returns>
        DataReference UpdateChartReference(IFullContext context, CurveFitDataObject source, ITabularData chartedTable, DataReference existingChartReference);

        /// <summary>
        /// This method returns the validation type of an NL_Model.  This tells EDA whether it should flag a particular NL_Model as invalid 
        /// </summary>
        /// <param name="context">the current context</param>
        /// <param name="source">the source chart selected by the user</param>
        /// <returns>a <see cref="GraphValidationType"/> appropriate for the model provided. </returns>
        GraphValidationType GetValidationType(IFullContext context, DataReference source);
        
    }

    /// <summary>
    /// Allows for non-Core plugins to chart or fit the GeneratedChartData. This interface used to replace IGraphData.
    /// </summary>
    public interface IGraphData2
    {
        /// <summary>
        /// This method will take a SourceKey and update the cached data appropriately. For example, it would take a SourceKey with the index 
        /// for the parameter plot rows and add the appropriate columns.
        /// </summary>
        /// <param name="readContext">current call context</param>
        /// <param name="sourceKey">the SourceKey object</param>
        /// <returns>a chartable TabularData object ready for caching</returns>
        ITabularData UpdateGraphData(IFullContext readContext, SourceKey sourceKey);

        /// <summary>
        /// Allows for some NL best-practices in data management (i.e. data you might care about when something changes).  The plugins would determine
        /// the source keys, rather than having them precoded into the source. The thought is that you would base this off reading a query of the graph data 
        /// object, to determined the source keys you care about. You could also use the queries to determine what type of chart it is (in terms of combining/appending keys).
        /// </summary>
        /// <param name="readContext">the current context (wouldn't necessarily require the write context)</param>
        /// <param name="drSourceData">source data possibly belonging to the input source (i.e. iso data, talbe data). This data is the query source for determining the valid source stringkeys</param>
        /// <returns>a list of SourceKeys that are valid for this particular chart. For example, a iso TableDataObject might have to return multiple unique SourceKeys; whereas cp and density return only one SourceKey.</returns>
        List<SourceKey> GetSourceKeys(IQueryContext readContext, DataReference drSourceData);

        /// <summary>
        /// Allows for UpdateChartReference to be called for each single source key
        /// </summary>
        /// <param name="context">current call context</param>
        /// <param name="sourceKey">the SourceKey object</param>
        /// <returns>DataReference</returns>
        DataReference UpdateChartReference(IFullContext context, SourceKey sourceKey);

        /// <summary>
        /// This method gets the variable styles for the plot, taking the chart reference as a DataReference.
        /// </summary>
        /// <param name="context">the context for the plugin</param>
        /// <param name="chartedDataRef">chartreference to a cached chart</param>
        /// <returns>List of VariableStyles</returns>
        List<VariableStyle> GetVariableStyles(IFullContext context, DataReference chartedDataRef);

        /// <summary>
        /// This method returns the validation type of an NL_Model.  This tells EDA whether it should flag a particular NL_Model as invalid 
        /// </summary>
        /// <param name="context">the current context</param>
        /// <param name="sourceKey">the source chart selected by the user</param>
        /// <returns>a <see cref="GraphValidationType"/> appropriate for the model provided. </returns>
        GraphValidationType GetValidationType(IFullContext context, SourceKey sourceKey);
    }

    /// <summary>
    /// This interface allows for plugins to create curve fits from arbitrary sources. At this time 
    /// it only supports TableDataObjects as sources (i.e. no profiles), but this could be expanded if needed.
    /// 
    /// In terms of the plugin itself, you can think of the source being similar to an NL_Model, which has a 
    /// X and Y value. Making this, hang on, a 2d array. The Source could be a 3D array (meaning you'd have multiple sources), 
    /// and then inputs to the curve fit would be a 4d array (i.e. source index, variable index, data index). 
    /// For example, an equation may take descriptors (i.e. other properties) as inputs to the equation.
    /// </summary>
    public interface ICurveFit
    {
        /// <summary>
        /// This method adds a fitted function for later data retrieval
        /// </summary>
        /// <param name="inputData">tabular data that must be converted to SI</param>
        /// <param name="functionName">name of the fitted function</param>
        void AddFunction(ISheetInfo inputData, string functionName);

        /// <summary>
        /// This method retrieves the fitted data.
        /// </summary>
        /// <param name="functionName">name of the fitted function to use</param>
        /// <param name="unitSystem">the unit system to use for the returned data</param>
        /// <param name="curveFitTabularData">the tabular data to return, in the specified unit system</param>
        /// <param name="curveFitSheetInfo">the sheet information to return, for charting</param>
        /// <param name="experimentalData">the experimental data used to generated the curve fit; this may be passed as-is to the consumers</param>
        void GetFittedData(string functionName, string unitSystem, ITabularData curveFitTabularData,
                           ISheetInfo curveFitSheetInfo, List<ISheetInfo> experimentalData);

        /// <summary>
        /// This method retrieves the residual of the curve fit.
        /// </summary>
        /// <param name="functionName">name of the function</param>
        /// <param name="residual">the value to retrieve</param>
        void GetResidual(string functionName, ref double residual);

        /// <summary>
        /// This method returns true if the provided reference source can be fitted.
        /// </summary>
        /// <param name="commandContext">a process check-in command context</param>
        /// <param name="tableDataRef">the assumed reference, which can be changed if needed</param>
        /// <param name="sheetDataRef">reference to the sheet design point, or null</param>
        /// <param name="dependencies">a list of illustration dependencies on the input</param>
        /// <param name="types">a list of illustration types that the input represents</param>
        /// <param name="definitions">a list of input syntax to use in the illustration</param>
        /// <param name="canFixSeeds">a boolean that represents if reseeding works</param>
        bool CanFitData(IProtectedContext commandContext, DataReference tableDataRef, DataReference sheetDataRef,
            out IListCpp dependencies, out IListCpp types, out IListCpp definitions, out bool canFixSeeds);

        /// <summary>
        /// This method returns the chartable data for the input data and the desired temperature.
        /// </summary>
        /// <param name="functionName">the name of the function that has been fitted</param>
        /// <param name="unitSystem">the unit system to use to provide the chartable data</param>
        /// <param name="chartableData">the chartable data</param>
        /// <param name="minXRange">the minimum X range</param>
        /// <param name="maxXRange">the maximum X range</param>
        /// <param name="minYRange">the minimum Y range</param>
        /// <param name="maxYRange">the maximum Y range</param>
        void GetChartableData(string functionName, string unitSystem, ISheetInfo inputData, Quantity temperature, ITabularData chartableData,
                              double minXRange, double maxXRange, double minYRange, double maxYRange);

        /// <summary>
        /// This method returns the chartable data for fitted data and the desired temperature.
        /// </summary>
        /// <param name="functionName">the name of the function that has been fitted</param>
        /// <param name="curveFitTabularData">the chartable data from the curve fit plugin</param>
        /// <param name="curveFitSheetInfo">the sheet information for the curve fit</param>
        /// <param name="unitSystem">the unit system to use to provide the chartable data</param>
        /// <param name="temperature">the temperature to use to generate the chart data</param>
        /// <param name="chartableData">the chartable data for charting</param>
        /// <param name="minXRange">the minimum X range</param>
        /// <param name="maxXRange">the maximum X range</param>
        /// <param name="minYRange">the minimum Y range</param>
        /// <param name="maxYRange">the maximum Y range</param>
        void GetChartableData(string functionName, string unitSystem, ITabularData curveFitTabularData,
                              ISheetInfo curveFitSheetInfo, Quantity temperature, ITabularData chartableData,
                              double minXRange, double maxXRange, double minYRange, double maxYRange);

        /// <summary>
        /// This method returns the chartable data for parameter plots.
        /// </summary>
        /// <param name="functionName">the name of the function that has been fitted</param>
        /// <param name="unitSystem">the unit system to use to provide the chartable data</param>
        /// <param name="inputData">input data for the given curve fit function</param>
        /// <param name="row">the parameter plot row indexes to use to generate the chart data</param>
        /// <param name="chartableData">the chartable data for charting</param>
        void GetChartableData(string functionName, string unitSystem, ISheetInfo inputData,
                              ISortedVariableTable row, ITabularData chartableData,
                              double minXRange, double maxXRange, double minYRange, double maxYRange);
    }

    /// <summary>
    /// Classifies the context of the LibraryRecord within the LibraryRecordsContainer
    /// </summary>
    public enum LibraryRecordType
    {
        /// <summary>
        /// root library, unable to be modified
        /// </summary>
        Root = 0,

        /// <summary>
        /// user library, which is modifiable
        /// </summary>
        User = 1
    };

    /// <summary>
    /// Custom LibraryLevel enumeration, to distinguish the disposition of a material by simulation workflow type
    /// Represents library stratification
    /// </summary>
    public enum LibraryLevel
    {
        /// <summary>
        /// Undefined
        /// </summary>
        Undefined = -1,

        /// <summary>
        /// Deleted (e.g. retired)
        /// </summary>
        Deleted = 0,

        /// <summary>
        /// Normal (e.g. 'main')
        /// </summary>
        Normal = 1,

        /// <summary>
        /// Engineer Defined
        /// </summary>
        DPMDefined = 2,

        /// <summary>
        /// Elemental Materials library (moved into product for Mechanical)
        /// </summary>
        CAD = 3,

        /// <summary>
        /// Licensed, typically available by MatWeb (TPM)
        /// </summary>
        Licensed = 4,
    };
}
