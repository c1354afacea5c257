/*
 * Reads numeric values, and optionally their units, from the variable table that thisObject refers
 * to, as a query run through an IQueryContext. Execute holds a read lock on the table's container
 * for the whole read. Under that lock it resolves rowIndex to one row or the whole table, resolves
 * variableOutputs to variables with optional unit overrides, and fills both output lists row by
 * row. The static InvokeAsync and InvokeAndWait overloads and the Create factories build an
 * instance through the chained Set methods, each of which also records the argument's name, and
 * most of them attach a new values output before handing the query to a context.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using System.Globalization;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Commands;
using ProgressMonitoring = Melmedex.Core.ProgressMonitoring;
namespace Melmedex.EngineeringData.Commands
{
	[QueryAttribute("GetValues", Exposure = ExposureLevel.Public)]
	public class GetValues : IQuery
	{
	/// <summary>
	/// Required reference to the table to read. Execute throws ArgumentNullException when it is
	/// null, and ArgumentException when it does not bind to an IVariableTable.
	/// </summary>
	[Parameter(IsOptional = false, IsReturnValue = false)]
	public DataReference thisObject;

	/// <summary>
	/// Null or empty reads every row, and "*" does too. A string that
	/// Util.IsRowIndexSpecifiedByValue accepts is looked up with Util.FindRow. Any other string is
	/// parsed as an integer row number.
	/// </summary>
	[Parameter(IsOptional = true, IsReturnValue = false)]
	public string rowIndex;

	/// <summary>
	/// Passed to GetDatum on every read. Execute forces it to false when rowIndex is null or empty.
	/// </summary>
	[Parameter(IsOptional = true, IsReturnValue = false, Default = false)]
	public bool useSortedIndex;

	/// <summary>
	/// Semicolon-separated requests, each split by Util.ParseVariableUnitPair into a name and an
	/// optional unit. Null or blank selects every variable of the table, with no conversion.
	/// </summary>
	[Parameter(IsOptional = true, IsReturnValue = false)]
	public string variableOutputs;

	/// <summary>
	/// When non-null, receives one unit string for each entry of values, at the same index.
	/// </summary>
	[Parameter(IsOptional = true, IsReturnValue = false)]
	public Output<List<string>> unitList;

	/// <summary>
	/// When non-null, receives the flat list of values. If both this and unitList are null, Execute
	/// reads nothing.
	/// </summary>
	[Parameter(IsOptional = true, IsReturnValue = true)]
	public Output<List<double>> values;
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
	public bool _IsArgListProcessed_;
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
	private List<string> _argumentsList_;



		/// <summary>
		/// Outputs are ordered row by row and, within a row, in variable order. With 3 rows and 2
		/// variables, the value for row r and variable v sits at index (r - minRowIndex) * 2 + v.
		/// </summary>
		public void Execute(IQueryContext context)
		{

			// Until the add-in has initialized, the query returns at once and neither output is
			// set.
			if (Addin.hasInitialized == false)
			{
				return;
			}
            
			if (thisObject == null)
			{
				throw new ArgumentNullException();
			}

            // The container read lock covers every read below, and the using block releases it
            // even when an exception is thrown.
            using (LockHelper.ContainerReadLock(context, thisObject.Container))
            {
                var jObject = Util.TryBind<IVariableTable>(context, thisObject);
		        if (jObject == null)
		        {
			        throw new ArgumentException();
		        }

			    if (unitList != null || values != null)
			    {
				    // Process rowIndex
				    int minRowIndex = 0;
				    // For an empty table this is -1. With no rowIndex the row loop then does not
				    // run and both outputs get empty lists, but with rowIndex "*" the range check
				    // below throws because 0 > -1.
				    int maxRowIndex = jObject.RowsCount - 1;
				    if (rowIndex != null && rowIndex != string.Empty)
				    {
				        rowIndex = rowIndex.Trim();
				        // On this path min and max are both set to the matched row. With 10 rows
				        // and a match at row 4, only row 4 is read.
				        if (Util.IsRowIndexSpecifiedByValue(rowIndex))
				        {
				            minRowIndex = Util.FindRow(jObject, rowIndex);
				            maxRowIndex = minRowIndex;
				        }
				        else
				        {
				            // "*" keeps the full range from 0 to RowsCount - 1.
				            if (rowIndex != "*" && rowIndex != string.Empty)
				            {
				                // int.Parse throws FormatException for text such as "abc". "-1"
				                // parses but fails the check below. A number at or above RowsCount
				                // is not checked here and reaches GetDatum as is.
				                minRowIndex = int.Parse(rowIndex, CultureInfo.InvariantCulture);
				                maxRowIndex = minRowIndex;
				            }
				        }

				        // Only a negative row (from FindRow or int.Parse) or "*" on an empty table
				        // can fail this test, because the other paths set max equal to min.
				        if (minRowIndex < 0 || minRowIndex > maxRowIndex)
				        {
				            throw new ArgumentException(Locale.FailedToFindRow(rowIndex));
				        }
				    }
				    else
				    {
				        // The flag is cleared whenever every row is read, so sorted indexing
				        // applies only to a chosen row.
				        useSortedIndex = false;
				    }

				    // Each local list exists only when its output was supplied, and every later
				    // Add is guarded by the same null test.
				    List<double> localValues = null;
				    if (values != null)
				    {
					    localValues = new List<double>();
				    }

				    List<string> localUnitList = null;
				    if (unitList != null)
				    {
					    localUnitList = new List<string>();
				    }

				    // Process variableOutputs
				    List<IDataVariable> variables = new List<IDataVariable>();
				    // Maps each requested name to its override unit, which is null when no unit
				    // was given. It stays empty when all variables are read, so no conversion
				    // happens in that case.
				    Dictionary<string, string> unitOverrideDict = new Dictionary<string, string>();

				    if (variableOutputs == null || variableOutputs.Trim() == string.Empty)
				    {
					    foreach (IDataVariable dataVariable in jObject.Variables)
					    {
						    variables.Add(dataVariable);
					    }
				    }
				    else
				    {
					    // The order of the requests sets the order of the outputs within each row.
					    string[] variablesRequested = variableOutputs.Split(new char[] { ';' });
					    for (int i = 0; i < variablesRequested.Length; i++)
					    {
						    string variableRequested = variablesRequested[i];
						    string overrideUnitString = null;
						    string requestedVariableName = Util.ParseVariableUnitPair(variableRequested, out overrideUnitString);

						    // validate the feature name
						    IDataVariable dataVariable = jObject.GetVariableByType(requestedVariableName);
						    if (dataVariable != null)
						    {
							    variables.Add(dataVariable);

							    // Dictionary.Add throws ArgumentException when two requests yield
							    // the same name, such as "A;A".
							    unitOverrideDict.Add(requestedVariableName, overrideUnitString);
						    }
						    else
						    {
							    // An unknown name aborts the whole query before any value is read.
							    throw new ArgumentException(Locale.InvalidVariableName(requestedVariableName));
						    }
					    }

				    }

				    // For each row
				    bool getSortedIndex = useSortedIndex;

				    // Rows form the outer loop and variables the inner one.
				    for (int row = minRowIndex; row <= maxRowIndex; row++)
				    {
					    // For each attribute, 
					    foreach (IDataVariable dataVariable in variables)
					    {
						    // row is cast to uint. The range check above keeps it non-negative.
						    IDatum dataValue = dataVariable.GetDatum((uint)row, getSortedIndex);
						    if (dataValue != null)
						    {

							    string overrideUnitString = string.Empty;
							    // The lookup key is the variable's TypeName. A variable with no
							    // entry, or with a null or empty unit, takes the unconverted
							    // branch.
							    if (unitOverrideDict.ContainsKey(dataVariable.TypeName))
							    {
								    overrideUnitString = unitOverrideDict[dataVariable.TypeName];
							    }

							    if (!string.IsNullOrEmpty(overrideUnitString))
							    {
								    if (values != null)
								    {
                                        // The datum is converted to the override unit using the
                                        // variable's QuantityType. The unit list then gets the
                                        // trimmed override string rather than the datum's own
                                        // unit.
                                        double overriddenValue = dataValue.GetConvertedDatum(overrideUnitString, dataVariable.QuantityType).Value;
									    localValues.Add(overriddenValue);
								    }

								    if (unitList != null)
								    {
									    localUnitList.Add(overrideUnitString.Trim());
								    }

							    }
							    else
							    {
								    if (values != null) {
                                        // Without an override, the stored value and the datum's
                                        // trimmed unit are used unchanged.
                                        localValues.Add(dataValue.Value);
                                    }

			                        if (unitList != null)
                                        {
                                            localUnitList.Add(dataValue.Unit.Trim());
                                        }

							    }
						    }
						    else
						    {
							    // A missing datum still adds 0.0 and an empty unit, so both lists
							    // keep the same length and stay aligned by index with the other
							    // cells.
							    if (values != null ) {  
								    localValues.Add(0.0);
							    }

							    if (unitList != null)
							    {
								    localUnitList.Add(string.Empty);
							    }
						    }
					    }
				    }
				    // Outputs are set only after both loops finish, so an exception partway
				    // through leaves them unset.
				    if (values != null)
				    {
					    values.Set(localValues);
				    }
				    if (unitList != null)
				    {
					    unitList.Set(localUnitList);
				    }
			    }
            }
		}
		#region Generated Code
		
/// <summary>
/// Builds a query from the arguments, attaches a new values output and starts it on context without
/// waiting. The caller reads the result from the returned Output.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static Output<List<double>> InvokeAsync(IQueryContext context, global::Melmedex.Core.DataModel.DataReference thisObject, string rowIndex, bool useSortedIndex, string variableOutputs, Output<List<string>> unitList) {
GetValues localQuery = new GetValues();
		localQuery.SetthisObject(thisObject);
		localQuery.SetrowIndex(rowIndex);
		localQuery.SetuseSortedIndex(useSortedIndex);
		localQuery.SetvariableOutputs(variableOutputs);
		localQuery.SetunitList(unitList);
Output<List<double>> output = new Output<List<double>>();
localQuery.Setvalues(output);
context.InvokeAsync(localQuery);
return output;
}

/// <summary>
/// Same setup, but marks the invocation as waited for, blocks until it completes and returns the
/// value list.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static List<double> InvokeAndWait(IQueryContext context, global::Melmedex.Core.DataModel.DataReference thisObject, string rowIndex, bool useSortedIndex, string variableOutputs, Output<List<string>> unitList) {
GetValues localQuery = new GetValues();
		localQuery.SetthisObject(thisObject);
		localQuery.SetrowIndex(rowIndex);
		localQuery.SetuseSortedIndex(useSortedIndex);
		localQuery.SetvariableOutputs(variableOutputs);
		localQuery.SetunitList(unitList);
Output<List<double>> output = new Output<List<double>>();
localQuery.Setvalues(output);
InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
invokeConfiguration.WillBeWaitedFor = true;
context.InvokeAsync(invokeConfiguration, localQuery).Wait();
return output.Get();
}

/// <summary>
/// Passes the progress monitor straight to the context and does not wait.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static Output<List<double>> InvokeAsync(IQueryContext context, ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.DataReference thisObject, string rowIndex, bool useSortedIndex, string variableOutputs, Output<List<string>> unitList) {
GetValues localQuery = new GetValues();
		localQuery.SetthisObject(thisObject);
		localQuery.SetrowIndex(rowIndex);
		localQuery.SetuseSortedIndex(useSortedIndex);
		localQuery.SetvariableOutputs(variableOutputs);
		localQuery.SetunitList(unitList);
Output<List<double>> output = new Output<List<double>>();
localQuery.Setvalues(output);
context.InvokeAsync(progressMonitor, localQuery);
return output;
}

/// <summary>
/// Puts the progress monitor on a new InvokeConfiguration together with WillBeWaitedFor.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static List<double> InvokeAndWait(IQueryContext context, ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.DataReference thisObject, string rowIndex, bool useSortedIndex, string variableOutputs, Output<List<string>> unitList) {
GetValues localQuery = new GetValues();
		localQuery.SetthisObject(thisObject);
		localQuery.SetrowIndex(rowIndex);
		localQuery.SetuseSortedIndex(useSortedIndex);
		localQuery.SetvariableOutputs(variableOutputs);
		localQuery.SetunitList(unitList);
Output<List<double>> output = new Output<List<double>>();
localQuery.Setvalues(output);
InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
invokeConfiguration.WillBeWaitedFor = true;
invokeConfiguration.ProgressMonitor = progressMonitor;
context.InvokeAsync(invokeConfiguration, localQuery).Wait();
return output.Get();
}

/// <summary>
/// Uses the caller's configuration object as given.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static Output<List<double>> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.DataReference thisObject, string rowIndex, bool useSortedIndex, string variableOutputs, Output<List<string>> unitList) {
GetValues localQuery = new GetValues();
		localQuery.SetthisObject(thisObject);
		localQuery.SetrowIndex(rowIndex);
		localQuery.SetuseSortedIndex(useSortedIndex);
		localQuery.SetvariableOutputs(variableOutputs);
		localQuery.SetunitList(unitList);
Output<List<double>> output = new Output<List<double>>();
localQuery.Setvalues(output);
context.InvokeAsync(invokeConfiguration, localQuery);
return output;
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static List<double> InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.DataReference thisObject, string rowIndex, bool useSortedIndex, string variableOutputs, Output<List<string>> unitList) {
GetValues localQuery = new GetValues();
		localQuery.SetthisObject(thisObject);
		localQuery.SetrowIndex(rowIndex);
		localQuery.SetuseSortedIndex(useSortedIndex);
		localQuery.SetvariableOutputs(variableOutputs);
		localQuery.SetunitList(unitList);
Output<List<double>> output = new Output<List<double>>();
localQuery.Setvalues(output);
// The configuration is cloned before WillBeWaitedFor is set, so the caller's object is left
// unchanged.
invokeConfiguration = invokeConfiguration.Clone();
invokeConfiguration.WillBeWaitedFor = true;
context.InvokeAsync(invokeConfiguration, localQuery).Wait();
return output.Get();
}

/// <summary>
/// Overloads without a context argument run on CurrentContext.AsQueryContext.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static Output<List<double>> InvokeAsync(global::Melmedex.Core.DataModel.DataReference thisObject, string rowIndex, bool useSortedIndex, string variableOutputs, Output<List<string>> unitList) {
GetValues localQuery = new GetValues();
		localQuery.SetthisObject(thisObject);
		localQuery.SetrowIndex(rowIndex);
		localQuery.SetuseSortedIndex(useSortedIndex);
		localQuery.SetvariableOutputs(variableOutputs);
		localQuery.SetunitList(unitList);
Output<List<double>> output = new Output<List<double>>();
localQuery.Setvalues(output);
CurrentContext.AsQueryContext.InvokeAsync(localQuery);
return output;
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static List<double> InvokeAndWait(global::Melmedex.Core.DataModel.DataReference thisObject, string rowIndex, bool useSortedIndex, string variableOutputs, Output<List<string>> unitList) {
GetValues localQuery = new GetValues();
		localQuery.SetthisObject(thisObject);
		localQuery.SetrowIndex(rowIndex);
		localQuery.SetuseSortedIndex(useSortedIndex);
		localQuery.SetvariableOutputs(variableOutputs);
		localQuery.SetunitList(unitList);
Output<List<double>> output = new Output<List<double>>();
localQuery.Setvalues(output);
InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
invokeConfiguration.WillBeWaitedFor = true;
CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, localQuery).Wait();
return output.Get();
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static Output<List<double>> InvokeAsync(InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.DataReference thisObject, string rowIndex, bool useSortedIndex, string variableOutputs, Output<List<string>> unitList) {
GetValues localQuery = new GetValues();
		localQuery.SetthisObject(thisObject);
		localQuery.SetrowIndex(rowIndex);
		localQuery.SetuseSortedIndex(useSortedIndex);
		localQuery.SetvariableOutputs(variableOutputs);
		localQuery.SetunitList(unitList);
Output<List<double>> output = new Output<List<double>>();
localQuery.Setvalues(output);
CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, localQuery);
return output;
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static List<double> InvokeAndWait(InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.DataReference thisObject, string rowIndex, bool useSortedIndex, string variableOutputs, Output<List<string>> unitList) {
GetValues localQuery = new GetValues();
		localQuery.SetthisObject(thisObject);
		localQuery.SetrowIndex(rowIndex);
		localQuery.SetuseSortedIndex(useSortedIndex);
		localQuery.SetvariableOutputs(variableOutputs);
		localQuery.SetunitList(unitList);
Output<List<double>> output = new Output<List<double>>();
localQuery.Setvalues(output);
// Cloned for the same reason as in the context overload, before the flag is set.
invokeConfiguration = invokeConfiguration.Clone();
invokeConfiguration.WillBeWaitedFor = true;
CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, localQuery).Wait();
return output.Get();
}

/// <summary>
/// Returns a query with no arguments recorded and no outputs attached.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static GetValues Create()
{
return new GetValues();
}

/// <summary>
/// Only thisObject is set. values stays null until Setvalues or one of the instance Invoke methods
/// supplies it.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static GetValues Create(global::Melmedex.Core.DataModel.DataReference thisObject)
{
GetValues localQuery = new GetValues();
		localQuery.SetthisObject(thisObject);
return localQuery;
}

/// <summary>
/// Sets every input and attaches a new values output, ready for the instance Invoke methods.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static GetValues Create(global::Melmedex.Core.DataModel.DataReference thisObject, string rowIndex, bool useSortedIndex, string variableOutputs, Output<List<string>> unitList)
{
GetValues localQuery = new GetValues();
		localQuery.SetthisObject(thisObject);
		localQuery.SetrowIndex(rowIndex);
		localQuery.SetuseSortedIndex(useSortedIndex);
		localQuery.SetvariableOutputs(variableOutputs);
		localQuery.SetunitList(unitList);
Output<List<double>> output = new Output<List<double>>();
localQuery.Setvalues(output);
return localQuery;
}

/// <summary>
/// Each Set method stores the value, appends the parameter name to the list of specified arguments
/// and returns this for chaining. Calling one twice appends the name twice.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public GetValues SetthisObject(global::Melmedex.Core.DataModel.DataReference new_thisObject)
{
thisObject = new_thisObject;
_arguments_.Add("thisObject");
return this;
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public GetValues SetrowIndex(string new_rowIndex)
{
rowIndex = new_rowIndex;
_arguments_.Add("rowIndex");
return this;
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public GetValues SetuseSortedIndex(bool new_useSortedIndex)
{
useSortedIndex = new_useSortedIndex;
_arguments_.Add("useSortedIndex");
return this;
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public GetValues SetvariableOutputs(string new_variableOutputs)
{
variableOutputs = new_variableOutputs;
_arguments_.Add("variableOutputs");
return this;
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public GetValues SetunitList(Output<List<string>> new_unitList)
{
unitList = new_unitList;
_arguments_.Add("unitList");
return this;
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public GetValues Setvalues(Output<List<double>> new_values)
{
values = new_values;
_arguments_.Add("values");
return this;
}

/// <summary>
/// Attaches a values output if none is set, so the method can return a list after waiting.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public List<double> InvokeAndWait(IQueryContext context) {
if (values == null) {
Setvalues(new Output<List<double>>());
}

context.InvokeAsync(this).Wait();
return values.Get();
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public Output<List<double>> InvokeAsync(IQueryContext context) {
if (values == null) {
Setvalues(new Output<List<double>>());
}

context.InvokeAsync(this);
return values;
}

/// <summary>
/// The progress-monitor variants follow the same pattern, with the monitor passed to the context.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public List<double> InvokeAndWait(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context) {
if (values == null) {
Setvalues(new Output<List<double>>());
}

context.InvokeAsync(progressMonitor, this).Wait();
return values.Get();
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public Output<List<double>> InvokeAsync(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context) {
if (values == null) {
Setvalues(new Output<List<double>>());
}

context.InvokeAsync(progressMonitor, this);
return values;
}

/// <summary>
/// Exposes the names recorded by the Set methods. The getter returns null when no Set method has
/// run, and the setter copies the given sequence into a new list.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public IEnumerable<string> _SpecifiedArguments_ {
get {
return _argumentsList_;
}
set {
_argumentsList_ = new List<string>(value);
}
}

/// <summary>
/// Returns the description text for a parameter name, or null for any other name.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static string _GetDocumentation_(string paramName) {
if (paramName == "thisObject") {
return "Material propertyData to which data is added.";
}
if (paramName == "rowIndex") {
return "A string of all column names used to locate a data row, in the form of \"Column name: value [unit]; Column name: value [unit]��\"; or the string to identify rows whose values will be changed. Only a single row is accepted. This parameter is optional. If rowIndices is not used, values are appended to the end of thisObject propertyData.";
}
if (paramName == "useSortedIndex") {
return "Specify if the values used in rowIndex refer to rows under current sort criteria, or refer to rows in their original input order. " + "\r\n" + " This is an optional value and only valid when rowIndex is used. By default, it is false.";
}
if (paramName == "variableOutputs") {
return "A string of all column names to be output, in the form of \"Column name: [unit]; Column name: [unit]��\". This parameter is optional. If not used, that means all variables in thisObject, in the same order as they appear in thisObject.Variables propertyData. [Unit] is optional. When [Unit] is specified, values in the variable are converted to this unit.";
}
if (paramName == "unitList") {
return "A list (DataReferenceSet?) of unit strings, each of which is associated with a returned value at the same index. If units are specified for each variable in variableOutputs, it is not necessary to use this parameter.";
}
if (paramName == "values") {
return "Returned values.";
}
return null;
}

/// <summary>
/// Creates the list on first use, so the Set methods can append without a null check.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
private List<string> _arguments_ {
get {
if (_argumentsList_ == null) {
_argumentsList_ = new List<string>();
}
return _argumentsList_;
}
}

		#endregion Generated Code

	}
}	
#pragma warning restore 1591
