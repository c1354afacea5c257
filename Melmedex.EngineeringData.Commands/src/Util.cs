using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataModel;
using Melmedex.Core.Events;

namespace Melmedex.EngineeringData.Commands
{
	/// <remarks>The following functions are utility functions to facilitate Material Commands.
	/// No STL or CLI types should be visible in any of the funciton signatures.
	/// </remarks>
    public sealed class Util
    {
 		/// <summary>
		/// Private constructor so no instances can be created
		/// </summary>
		private Util()
		{
        }

		///  <summary>
		/// This function creates all SourceKeys
		///  </summary>
		///  <param name="propertyData"> The CLR property data object that we will create all source keys for.</param>
		/// <returns>List of source keys</returns>
		 public static List<SourceKey> GetAllSourceKeys(IMaterialPropertyData propertyData)
		 {
			 // The reference is taken before the null check below, so a null propertyData reaches
			 // the cast and the lookup before that check can return an empty list.
			 DataReference propertyDataReference = EngineeringData.DataModel.Addin.GetPropertyDataDataReference((Melmedex.EngineeringData.Core.IVariableTable)propertyData);

			// is assumed:
			// we have only one independent variable
			// don't want to deal with the complexities of multiple independent variables.

			List<SourceKey> sKeyList = new List<SourceKey>(); 

			if ((propertyData == null) || (propertyData.PrimaryIndependent == null))
				return sKeyList;

			// get the primary independent variable
			IDataVariable primaryIndependent = propertyData.PrimaryIndependent;
			IVariableColl independents = propertyData.Independents;

			//For prony series, primary independent is temperature but we have to strip that out for found all rows to work
			if ("Prony" == propertyData.TypeName)
			{
			    // For "Prony" the first independent replaces the primary one and is taken out of
			    // the independents collection, so it is not added twice to each key's columns;
			    // this removal changes the property data's own collection.
			    primaryIndependent = independents.Get(0);
				independents.Remove(primaryIndependent);
			}

			// Get a sorted set for use in the For Each loop below
			// this will give us a set of all the unique values of the primary independent
			// the for each loop then will create a set of every known source for each point
			// we then dump
			ISortedVariableTable sortedVariableTablePI = propertyData.GetSortedRowSet(primaryIndependent.TypeName);

			// Builds the secondary sort key from the remaining independents joined by "::"; for
			// "A" and "B" the loop gives "::A::B" and the leading two characters are then dropped,
			// leaving "A::B".
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			foreach (IDataVariable idataParm in independents)
			{
				sb.Append("::" + idataParm.TypeName);
			}
			// With no remaining independents the builder is empty and OrderBy becomes an empty
			// string.
			if (sb.Length > 2)
				sb.Remove(0, 2);

			// now go through each unique value
			foreach (ISortedVariableTable sortedPI in sortedVariableTablePI.UniqueSet)
			{
				// we have to use this function to get the correct unit for the PI
				IDatum datumValue = sortedPI.GetDatum(0, primaryIndependent.TypeName, string.Empty);
				// order by all other unspecified independents
				sortedPI.OrderBy = sb.ToString();
				
				// Each unique combination of the other independents under one primary value
				// becomes one source key, so keys count distinct rows, not raw rows.
				foreach (ISortedVariableTable sortedAll in sortedPI.UniqueSet)
				{
					// One dictionary per key; Add throws on a duplicate reference, so the primary
					// independent must not also appear in the independents being looped over.
					Dictionary<DataReference, Melmedex.Core.Units.Quantity> columns = new Dictionary<DataReference, Melmedex.Core.Units.Quantity>();

					// get primary independent data since we have to go through data initators
					columns.Add(EngineeringData.DataModel.Addin.GetVariableDataReference(primaryIndependent), new Melmedex.Core.Units.Quantity(datumValue.Value, datumValue.Unit));

					foreach (IDataVariable independent in independents)
					{
						// Row 0 of each unique subset is enough because every row in the subset
						// shares the same value for these variables.
						IDatum datum = sortedAll.GetDatum(0, independent.TypeName, string.Empty);
						columns.Add(EngineeringData.DataModel.Addin.GetVariableDataReference(independent), new Melmedex.Core.Units.Quantity(datum.Value, datum.Unit));
					}

					SourceKey sKey = new SourceKey(propertyDataReference, true, columns);
					sKeyList.Add(sKey);
				}
			}

			// A table with no rows still yields one key, built from the property data reference
			// alone, so callers never get an empty list.
			if (0 == sKeyList.Count)
			{
				sKeyList.Add(new SourceKey(propertyDataReference, true));
			}
			
			return sKeyList;
		 }
		
		/// <summary>
		/// Adds the color to the material.
		/// </summary>
		/// <param name="context">Context information</param>
		/// <param name="mat">Material object</param>
		/// <param name="setColor">flag value</param>
		public static void AddColorToMaterial(IFullContext context, IMaterial mat, bool setColor = true)
		{
			// Only a material with no "Appearance" property gets one; an existing appearance and
			// its color are left untouched.
			if (mat.GetPropertyByType("Appearance") == null)
			{
				CreateMaterialProperty.DoCreateMaterialProperty(context, EngineeringData.DataModel.Addin.GetMaterialDataReference(mat), "Appearance", new Dictionary<string, string>());
				// With setColor false the color is set to null rather than taken from the rotating
				// color handler, so no color from the sequence is used up.
				Material.Utility.SetColor (mat, setColor ? MaterialColorHandler.Instance().NextColor() : null);
			}
		}

		/// <summary>Tells whether the specified container is an Engineering Data one in the project.</summary>
		/// <param name="context">The context to use for information query.</param>
		/// <param name="container">Reference to the container of interest.</param>
		/// <returns>true if the specified container is an Engineering Data one in the project; false otherwise.</returns>
		public static bool IsProjectEDContainer(IQueryContext context, DataContainerReference container)
		{
			// Only the project container type qualifies here; the favorite library and hidden
			// chart or curve fit containers return false.
			return context.Project.HasContainer(container) && context.Project.GetContainerType(container).Equals("Melmedex.EngineeringData.Commands.Addin:Engineering Data");
		}

		/// <summary>Tells whether the specified container is an Engineering Data Favorites one in the project.</summary>
		/// <param name="context">The context to use for information query.</param>
		/// <param name="container">Reference to the container of interest.</param>
		/// <returns>true if the specified container is an Engineering Data Favorites one in the project; false otherwise.</returns>
		public static bool IsFavoriteEDContainer(IQueryContext context, DataContainerReference container)
		{
			return context.Project.HasContainer(container) && context.Project.GetContainerType(container).Equals("ignore:Engineering Data Favorite Items Container");
		}

		/// <summary>Tells whether the specified container is an Engineering Data one in the project.</summary>
		/// <param name="context">The context to use for information query.</param>
		/// <param name="container">Reference to the container of interest.</param>
		/// <returns>true if the specified container is an Engineering Data one in the project; false otherwise.</returns>
		public static bool IsVisibleEDContainer(IQueryContext context, DataContainerReference container)
		{
			// Unlike IsEDContainer, the hidden chart data and curve fit container types are not
			// counted as visible.
			if (context.Project.HasContainer(container))
			{
				string containerType = context.Project.GetContainerType(container);
				return containerType.Equals("Melmedex.EngineeringData.Commands.Addin:Engineering Data") || 
					containerType.Equals("ignore:Engineering Data Favorite Library") || 
					containerType.Equals("ignore:Engineering Data Favorite Items Container");
			}
			return false;
		}

		/// <summary>Checks whether the given container being Engineering Data container(one of following) or not:
		/// project Engineering Data container, hidden and Favorites Library container, or hidden chart data container.</summary>
		/// <param name="context">The context to use for information query.</param>
		/// <param name="container">Reference to the container of interest.</param>
		/// <returns>true if the specified container is an valid Engineering Data container. false otherwise.</returns>
		public static bool IsEDContainer(IQueryContext context, DataContainerReference container)
		{
			if (context.Project.HasContainer(container))
			{
				return IsEDContainer(context.Project.GetContainerType(container));
			}
			return false;
		}

		/// <summary>Checks whether the given container being Engineering Data container(one of following) or not:
		/// project Engineering Data container, hidden and Favorites Library container, or hidden chart data container.</summary>
		/// <param name="containerType">The type of container</param>
		/// <returns>true if the specified container type is an valid Engineering Data container type. false otherwise.</returns>
		public static bool IsEDContainer(string containerType)
		{
			// The comparison is exact and case-sensitive, and a null containerType throws rather
			// than returning false.
			return containerType.Equals("Melmedex.EngineeringData.Commands.Addin:Engineering Data") || 
				   containerType.Equals("ignore:Engineering Data Favorite Library") || 
				   containerType.Equals("ignore:Engineering Data Generated Chart Data Container") || 
				   containerType.Equals("ignore:Engineering Data Curve Fit Container") ||
				   containerType.Equals("ignore:Engineering Data Favorite Items Container");
		}
 
		/// <summary>Tells whether the specified event is a standard event and the container reference is for an Engineering Data container in the project.
		/// NOTE: events could be raised for containers deleted (through Delete command invocation) after the delete action.</summary>
		/// <param name="eventInfo">The event object.</param>
		/// <param name="standardDataEvent">The standard event if the event passes.</param>
		/// <param name="RequiredAlive"> if TRUE, the container must be alive</param>
		/// <returns>true if the specified passes checks on whether it is a standard event for an Engineering Data container in the project; false otherwise.</returns>
		public static bool IsStandardEventForEDContainer(Melmedex.Core.Events.IEvent eventInfo, out StandardDataEvent standardDataEvent, bool RequiredAlive = true)
		{
			// The out parameter is cleared first so every false return leaves it null.
			standardDataEvent = null;
			StandardDataEvent stdEvent = eventInfo as StandardDataEvent;
			if (stdEvent == null)
			{
				return false;
			}

			DataContainerReference container = eventInfo.GetData("Container") as DataContainerReference;
			if (container == null || !container.IsAlive)
			{
				// A dead or missing container is accepted only when the caller allows it and the
				// event data still identifies an Engineering Data container type.
				if (RequiredAlive || !IsStandardEventForDeletedEDContainer(eventInfo))
				{
					return false;
				}
			}
			else
			{
				// A live container is judged by the type held on the reference itself, without
				// asking the project whether it still has it.
				if (!IsEDContainer(container.Type))
				{
					return false;
				}
			}
		    standardDataEvent = stdEvent;
			return true;
		}

		/// <summary>Tells whether the specified container was an Engineering Data container in the project.
		/// NOTE: events could be raised for containers deleted (through Delete command invocation) after the delete action.</summary>
		/// <param name="eventInfo">The event object.</param>
		/// <returns>true if the specified passes checks on whether it was a standard event for an Engineering Data container in the project; false otherwise.</returns>
		private static bool IsStandardEventForDeletedEDContainer(Melmedex.Core.Events.IEvent eventInfo)
		{
			// After a delete, the event's "Container" data is expected as a
			// ProtectedContainerAccessor, which can still report the container type.
			ProtectedContainerAccessor deletedContainerRef = eventInfo.GetData("Container") as ProtectedContainerAccessor;
			if (deletedContainerRef == null)
			{
				return false;
			}

			// now get the type
			if (!IsEDContainer(deletedContainerRef.GetContainerType()))
			{
				return false;
			}

			return true;
		}

		/// <summary>Tells whether the specified event is a standard event and the container reference is for a Graphics container in the project. 
		/// NOTE: events could be raised for containers deleted (through Delete command invocation) after the delete action.</summary>
		/// <param name="eventInfo">The event object.</param>
		/// <param name="standardDataEvent">The standard event if the event passes.</param>
		/// <returns>true if the specified passes checks on whether it is a standard event for an Graphics container in the project; false otherwise.</returns>
		public static bool IsStandardEventForGraphicsContainer(Melmedex.Core.Events.IEvent eventInfo, out StandardDataEvent standardDataEvent)
		{
			standardDataEvent = null;
			StandardDataEvent stdEvent = eventInfo as StandardDataEvent;
			if (stdEvent == null)
			{
				return false;
			}
			// Project-level events pass without any container check.
			if (stdEvent.Source == "Project")
			{
				standardDataEvent = stdEvent;
				return true;
			}

			DataContainerReference container = eventInfo.GetData("Container") as DataContainerReference;
			if (container == null || !container.IsAlive)
			{
					return false;
			}

			// now get the type
			if ("graphics" != container.Type)
			{
				return false;
			}

			standardDataEvent = stdEvent;
			return true;
		}

		/// <summary> Checks to see if the data reference is for a Engineering Data data object. </summary> 
		/// <param name="dataRef"> The reference to the data object to check. </param> 
		/// <returns> true if the object is an Engineering Data object. </returns> 
		public static bool IsEDDataObject(DataReference dataRef)
		{
			// The container check comes first, so a material-type reference in a non-Engineering
			// Data container returns false.
			if (!IsEDContainer(dataRef.Container.Type))
			{
				return false;
            }
			if(dataRef.Type == "Material")
            {
                return true;
            }
            if(dataRef.Type == "MaterialProperty")
            {
                return true;
            }
            if(dataRef.Type == "MaterialPropertyData")
            {
                return true;
            }
            if(dataRef.Type == "MaterialVariable")
            {
                return true;
            }
            if(dataRef.Type == "FieldVariableDataObject")
            {
                return true;
            }
			return false;
		}

		/// <summary>Gets the EDContainer of the container reference for Project Engineering Data or the Favorites Library container, or the hidden chart data, or the curve fit container</summary>
		/// <param name="project">The project.</param>
		/// <param name="container">Reference to the container of interest.</param>
		/// <param name="checkHiddenContainer">Bool to also check the hidden containers for chart data and curve fit containers.</param>
		/// <returns>The EDContainer object if it is the container of interest.</returns>
		public static EDContainer GetEDContainer(Project project, DataContainerReference container, bool checkHiddenContainer = false)
		{
			// This overload matches the IQueryContext one below; changes to container types or
			// object names belong in both.
			string containerType = project.GetContainerType(container);
			if (containerType == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
			{
				return project.GetContainerObject(container, "MaterialKey") as EDContainer;
			}
			else if (containerType == "ignore:Engineering Data Favorite Library")
			{
				return project.GetContainerObject(container, "EngineeringDataLibrary") as EDContainer;
			}
			else if (containerType == "ignore:Engineering Data Favorite Items Container")
			{
				return project.GetContainerObject(container, "EngineeringDataFavoriteItems") as EDContainer;
			}
			// The hidden curve fit and chart data containers are only resolved on request;
			// otherwise they return null like unknown types.
			if(checkHiddenContainer)
			{
				if (containerType == "ignore:Engineering Data Curve Fit Container")
				{
					return project.GetContainerObject(container, "EngineeringDataCurveFit") as EDContainer;
				}
				if (containerType == "ignore:Engineering Data Generated Chart Data Container") 
				{
					return project.GetContainerObject(container, "EngineeringDataGeneratedChartData") as EDContainer;
				}
            }
			return null;
		}

        /// <summary>Gets the EDContainer of the container reference for Project Engineering Data or the Favorites Library container, or the hidden chart data container.</summary>
		/// <param name="context">The context to use for information query.</param>
		/// <param name="container">Reference to the container of interest.</param>
		/// <param name="checkHiddenContainer">Bool to also check the hidden containers for chart data and curve fit containers.</param>
		/// <returns>The EDContainer object if it is the container of interest.</returns>
		public static EDContainer GetEDContainer(IQueryContext context, DataContainerReference container, bool checkHiddenContainer = false)
		{
			string containerType = context.Project.GetContainerType(container);
			if (containerType == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
			{
				return context.Project.GetContainerObject(container, "MaterialKey") as EDContainer;
			}
			else if (containerType == "ignore:Engineering Data Favorite Library")
			{
				return context.Project.GetContainerObject(container, "EngineeringDataLibrary") as EDContainer;
			}
            else if (containerType == "ignore:Engineering Data Favorite Items Container")
			{
				return context.Project.GetContainerObject(container, "EngineeringDataFavoriteItems") as EDContainer;
			}
			if (checkHiddenContainer)
			{
				if (containerType == "ignore:Engineering Data Curve Fit Container")
				{
					return context.Project.GetContainerObject(container, "EngineeringDataCurveFit") as EDContainer;
				}
				if (containerType == "ignore:Engineering Data Generated Chart Data Container")
				{
					return context.Project.GetContainerObject(container, "EngineeringDataGeneratedChartData") as EDContainer;
				}
            }
			return null;
		}

		/// <summary>Determins whether the given indices is defined as indices value or indices string headers value pairs.</summary>
		/// <param name="rowIndex">The specification of indices.</param>
		/// <returns>The boolean value indicating whether the indices are specified with headers and values.</returns>
		internal static bool IsRowIndexSpecifiedByValue(string rowIndex)
		{
			// Any colon means the spec names variables with values, such as "Temperature:20[C]";
			// otherwise it is read as comma-separated row numbers.
			return rowIndex.Contains(":");
		}

		/// <summary>
		/// Finds the row index specified by the indices value pairs.
		/// </summary>
		/// <param name="propertyData">Variable table object to be searched.</param>
		/// <param name="indices">The indices specification.</param>
		/// <returns>The corresponding index value.</returns>
		internal static int FindRow(IVariableTable propertyData, string indices)
		{
			// A null indices string passes this check and fails later in the parser instead.
			if (null == propertyData || indices == string.Empty)
			{
				throw new System.ArgumentNullException();
			}

            Dictionary<string, double> indexValueDict = null;
            Dictionary<string, string> indexUnitDict = null;

            // ParseIndices never returns false; a malformed spec throws from the parser before
            // this exception can be reached.
            if (!ParseIndices(indices, out indexValueDict, out indexUnitDict))
				throw new System.ArgumentException(Locale.InvalidIndices);

			Dictionary<string, int> indexVarDict = new Dictionary<string, int> ();

			IVariableColl varColl = propertyData.Variables;
			for (int iVar = 0; iVar < varColl.Count; iVar++ )
			{
				IDataVariable var = varColl.Get (iVar);
				string typeName = var.TypeName;
				if (indexValueDict.ContainsKey (typeName))
				{
					indexVarDict.Add (typeName, iVar);
				}
				// An entry given without a unit falls back to the variable's default unit, so
				// plain values are read in that unit.
				if (indexUnitDict.ContainsKey (typeName) && indexUnitDict [typeName] == string.Empty)
					indexUnitDict [typeName] = var.DefaultUnits;
			}

			// Each named variable must match a column; a misspelled name leaves the counts unequal
			// and is rejected before any row is scanned.
			if (indexVarDict.Count != indexValueDict.Count)
			{
				throw new System.ArgumentException (Locale.InvalidIndices + "- " + Locale.VariableNameNotFound);
			}

			//Get row meeting the indices
			for (int iRow = 0; iRow < propertyData.RowsCount; iRow++)
			{
				IDatumColl row = propertyData.GetRow ((uint)iRow, false);
				// Starts false so a spec that names no variables never matches a row.
				bool allEqualInRow = false;
				foreach (string variableName in indexVarDict.Keys)
				{
                    // The cell is converted into the requested unit before comparing, so "20[C]"
                    // can match a column stored in other units; DBL_Equal gives a tolerant
                    // comparison.
                    allEqualInRow = Core.Util.DBL_Equal(row.Get(indexVarDict[variableName]).GetConvertedDatum(indexUnitDict[variableName],null).Value, indexValueDict[variableName]);
					if (!allEqualInRow)
						break;
				}
				// The first matching row wins; later rows with the same values are never returned.
				if (allEqualInRow)
					return iRow;
			}

			//Failed to find a row matching specification 
			return -1;
		}

		/// <summary>
		/// Finds a set of indices meeting the given specification, with the given property data.
		/// </summary>
		/// <param name="rowIndex">The indices specification.</param>
		/// <param name="propertyData">Variable table object to be searched.</param>
		/// <returns>A set of corresponding indices.</returns>
		internal static List<int> FindRow(string rowIndex, IVariableTable propertyData)
		{
			List<int> ret = new List<int>();
			if (null == rowIndex || System.String.Empty == rowIndex)
				return ret;

			if (IsRowIndexSpecifiedByValue (rowIndex))
			{
				// Every failure inside, including unit and parse errors, comes out as one
				// FailedToFindRow ArgumentException, and the original exception is dropped.
				try
				{
					int itemp = FindRow (propertyData, rowIndex.Trim ());
					if(itemp >= 0)
						ret.Add (itemp);
					else
						throw new System.ArgumentException(Locale.FailedToFindRow (rowIndex));
				}catch (System.Exception)
				{
					throw new System.ArgumentException (Locale.FailedToFindRow (rowIndex));
				}
			}
			else
			{
				int rowCount = propertyData.RowsCount;
				// For example "0,2" gives rows 0 and 2; each entry must parse as an integer in the
				// range 0 to RowsCount - 1, and duplicates are kept.
				string[] comps = rowIndex.Split(',');
				foreach (string item in comps)
				{
					int index = System.Int32.Parse(item, System.Globalization.CultureInfo.InvariantCulture);
					if (index < 0 || index >= rowCount)
						throw new System.ArgumentException(Locale.RowNotFound(index.ToString()));

					ret.Add(index);
				}
			}
			return ret;
		}

		/// <summary>
		/// Parses a set of indices with the format of space seperated tokens, each token being a set of indices values.
		/// </summary>
		/// <param name="indices">The specification of indices tokens.</param>
		/// <param name="indexValueDict">The parsed indices value dictionary, with key being indices headers, and value being a value specified.</param>
		/// <param name="indexUnitDict">The parsed indices unit dictionary, with key being indices headers, and value being a unit specified.</param>
		/// <returns> a boolean result indicating success of parsing </returns>
		internal static bool ParseIndices(string indices, out Dictionary<string, double> indexValueDict, out Dictionary<string, string> indexUnitDict)
		{
			List<double> dList = null;
			List<string> uList = null;
			indexValueDict = new Dictionary<string, double> ();
			indexUnitDict = new Dictionary<string, string> ();
			// Entries are separated by ';', for example "Temperature:20[C];Pressure:1[MPa]"; each
			// entry must carry exactly one value.
			string[] strs = indices.Split (';');
			foreach (string item in strs)
			{
				string typeName = ParseVariablesValue (item, out dList, out uList);
				if (dList.Count != 1 || uList.Count != 1)
					throw new System.FormatException (Locale.InvalidIndicesWithMultipleValue);
				// Naming a variable twice makes Add throw ArgumentException.
				indexValueDict.Add (typeName, dList [0]);
				indexUnitDict.Add (typeName, uList [0]);
			}
			return true;
		}

		/// <summary>
		/// Parses variable value/unit specification.
		/// The specification could be given with unit in brackets, or without it. 
		/// </summary>
		/// <param name="param">Input string of the specification.</param>
		/// <param name="values">Returned double value.</param>
		/// <param name="units">Returned string unit.</param>
		/// <returns>The variable type name.</returns>
		internal static string ParseVariablesValue(string param, out List<double> values, out List<string> units)
		{
			values = new List<double>();
			units = new List<string>();
			if (param == string.Empty || param.Trim() == string.Empty)
			{
				return string.Empty;
			}

			param = param.Trim();
			// Everything before the first ':' is the variable name; with no ':' the name is empty
			// and the whole string is read as values.
			int semiColonIdx = param.IndexOf(":");
			string variableType = string.Empty;
			if (semiColonIdx >= 0)
			{
				variableType = param.Substring(0, semiColonIdx).Trim();
			}

			// With no colon the index is -1, so Substring(0) keeps the whole string.
			string[] vals = param.Substring(semiColonIdx + 1).Split(',');
			foreach (string item in vals)
			{
				string temp = item.Trim();
				// The last '[' marks the unit, so "20[C]" gives value 20 and unit "C"; a bracket
				// at position 0 means there is no number and falls to the plain parse, which then
				// throws.
				int bracketIdx = temp.LastIndexOf("[");
				double val = 0;
				if (bracketIdx > 0)
				{
					if (temp[temp.Length - 1] != ']')
					{
						throw new System.FormatException(Locale.UnmatchedBracketPair(temp));
					}
					units.Add(temp.Substring(bracketIdx + 1, temp.Length - bracketIdx - 2).Trim());
					// Numbers use the invariant culture, so '.' is the decimal separator whatever
					// the user's locale.
					val = System.Double.Parse(temp.Substring(0, bracketIdx), System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					units.Add(string.Empty);
					val = System.Double.Parse(temp, System.Globalization.CultureInfo.InvariantCulture);
				}
				values.Add(val);
			}
			return variableType;
		}

		/// <summary>
		/// Parses variable/unit specification,
		/// The specification should be given with unit in the brackets.
		/// </summary>
		/// <param name="param">Input string of the specification.</param>
		/// <param name="unit">Returned string unit.</param>
		/// <returns>The variable type name.</returns>
		internal static string ParseVariableUnitPair(string param, out string unit)
		{
			unit = string.Empty;
			if (param == string.Empty || param.Trim() == string.Empty)
			{
				return string.Empty;
			}

			param = param.Trim();
			int semiColonIdx = param.IndexOf(":");
			// Without a colon the whole trimmed string is the name and the unit stays empty; a
			// trailing colon also leaves the unit empty.
			string variableType = param;
			if (semiColonIdx >= 0)
			{
				variableType = param.Substring(0, semiColonIdx).Trim();
				if (semiColonIdx != (param.Length - 1))
				{
					unit = param.Substring(semiColonIdx + 1).Trim();
					// The unit must be fully enclosed, for example "Temperature: [C]" gives unit
					// "C".
					if (unit[0] != '[' || unit[unit.Length - 1] != ']')
					{
						throw new System.FormatException(Locale.UnitNotInBracket);
					}
					unit = unit.Substring(1, unit.Length - 2).Trim();
				}
			}
			return variableType;
		}

		/// <summary>
		/// Generic suppress function that handles suppress for different types, such as materials and material properties.
		/// </summary>
		/// <typeparam name="T">The type of data object</typeparam>
		/// <param name="context">The context to use for information query.</param>
		/// <param name="container">The data container of the data object type.</param>
		/// <param name="type">The type of data object.</param>
		/// <param name="names">The list of data object names.</param>
		internal static void SuppressObjects<T>(IFullContext context, DataObjectContainer container, 
                                                                    string type, IList<string> names) where T : DataObject
		{
			if (null != names && names.Count > 0)
			{
				// Callers' name lists are used up: each matched name is removed, and the loop
				// stops once the list is empty.
				IList<DataReference> drs = context.Project.GetDataReferencesByType(container.ContainerReference, type);

				foreach (DataReference dr in drs)
				{
					if (names.Contains(dr.DataIdentifier.Name))
					{
						SetSuppression.DoSuppression(context, dr, true);
						names.Remove(dr.DataIdentifier.Name);
						if (names.Count == 0)
						{
							break;
						}
					}
					else if (names.Contains(dr.DataIdentifier.ToString()))
					{
						SetSuppression.DoSuppression(context, dr, true);
						// If we suppress baseName(qualifier), delete baseName(qualifier) from names and do not remove non-qualified base names similar to baseName because user has already suppressed them
						names.Remove(dr.DataIdentifier.ToString());
						if (names.Count == 0)
						{
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Generic function that produces a string list of entities (materials or material properties, etc) in the specified container, 
		/// which are suppressed by the user. The list of suppressed entities
		/// can then be passed to the suppress command to cause the suppress command to suppress those entities by default.
		/// </summary>
		/// <param name="context">Context object</param>
		/// <param name="container">Container object</param>
		/// <param name="type">String type</param>
		/// <returns>an IList of suppressed entities</returns>
        internal static IList<string> GetSuppressedList(IFullContext context, DataContainerReference container, string type)
		{
			// Entries use the full identifier string, which is the form SuppressObjects accepts
			// for qualified names.
			List<string> ret = new List<string>();
			IList<DataReference> drs = context.Project.GetDataReferencesByType(container, type);
			foreach (DataReference dr in drs)
			{
				// Only the entity's own flag counts here; suppression inherited from an owner is
				// not included.
				if (IsEntitySuppressed(context, dr, false))
				{
					ret.Add(dr.DataIdentifier.ToString());
				}
			}

			return ret;
		}

		/// <summary>
		/// Retrieves child data objects that corresponds to a MaterialDataObject
		/// </summary>
		/// <param name="context">Context object</param>
		/// <param name="materialDataObj">The material data object</param>
		/// <returns>List of DataObject</returns>
		internal static List<DataObject> GetChildDataObjects(IQueryContext context, EngineeringData.DataModel.MaterialDataObject materialDataObj)
		{
			List<DataObject> ret = new List<DataObject>();
			foreach (IMaterialProperty matlProp in materialDataObj.AdaptedObject.MaterialProperties)
			{
				DataReference drMatlProp = EngineeringData.DataModel.Addin.GetPropertyDataReference(matlProp.ID);
				MaterialPropertyDataObject matlPropDataObj = context.Project.Bind<MaterialPropertyDataObject>(drMatlProp);
				ret.Add(matlPropDataObj);
				// The list is ordered depth first: each property is followed by its data tables
				// and their variables.
				ret.AddRange(GetChildDataObjects(context, matlPropDataObj));
			}
			return ret;
		}

		/// <summary>
		/// Retrieves child data objects that corresponds to a MaterialPropertyDataObject
		/// </summary>
		/// <param name="context">Context object</param>
		/// <param name="propDataObj">The material property data object</param>
		/// <returns>List of DataObject</returns>
		internal static List<DataObject> GetChildDataObjects(IQueryContext context, MaterialPropertyDataObject propDataObj)
		{
			List<DataObject> ret = new List<DataObject>();
			foreach (IVariableTable propData in propDataObj.AdaptedObject.MaterialPropertyDatas)
			{
				DataReference drMatlPropData = EngineeringData.DataModel.Addin.GetPropertyDataDataReference(propData.ID);
				EngineeringData.DataModel.VariableTableDataObject matlPropDataDataObj = context.Project.Bind<VariableTableDataObject>(drMatlPropData);
				ret.Add(matlPropDataDataObj);
				ret.AddRange(GetChildDataObjects(context, matlPropDataDataObj));
			}
			return ret;
		}

		/// <summary>
		/// Retrieves child data objects that corresponds to a PropertyDataDataObject
		/// </summary>
		/// <param name="context">Context object</param>
		/// <param name="propDataDataObj">The property data object</param>
		/// <returns>List of DataObject</returns>
		internal static List<DataObject> GetChildDataObjects(IQueryContext context, VariableTableDataObject propDataDataObj)
		{
			List<DataObject> ret = new List<DataObject>();
			foreach (IDataVariable varObj in propDataDataObj.AdaptedObject.Variables)
			{
				DataReference drVar = EngineeringData.DataModel.Addin.GetVariableDataReference (varObj);
				VariableDataObject varDataObj = context.Project.Bind<VariableDataObject>(drVar);
				ret.Add(varDataObj);
			}
			return ret;
		}

		/// <summary>
		/// Find material property data by its name and qualifiers and definition and behavior
		/// </summary>
		/// <param name="material">Parent material object</param>
		/// <param name="propName">Name of the property (e.g. Isotropic Elasticity)</param>
		/// <param name="dataName">Name of the data (e.g. Isotropic Elasticity)</param>
		/// <param name="definition">Definition method (e.g. Direct)</param>
		/// <param name="behavior">Behavior info (e.g. Isotropic)</param>
		/// <returns>Material property data object</returns>
		public static IMaterialPropertyData GetPropertyData(IMaterial material, string propName, string dataName, string definition, string behavior)
		{
			IMaterialProperty prop = material.MaterialProperties.GetByType(propName);
			if (null == prop)
			{
				throw new System.ArgumentException("Specified property cannot be found.");
			}
			IMaterialPropertyData propertyData = prop.GetMaterialPropertyDataByType(dataName, definition, behavior);
			if (null == propertyData)
			{
				throw new System.ArgumentException("Specified property data cannot be found.");
			}
			return propertyData;
		}

		/// <summary>
		/// Find material property data by its data name, qualifiers
		/// </summary>
		/// <param name="material">Parent material object</param>
		/// <param name="propName">Name of the property (e.g. Isotropic Elasticity)</param>
		/// <param name="dataName">Name of the data (e.g. Isotropic Elasticity)</param>
		/// <param name="qualifierColl">Qualifier list</param>
		/// <returns>Material property data object</returns>
		public static IMaterialPropertyData GetPropertyData(IMaterial material, string propName, string dataName, IQualifierColl qualifierColl)
		{
			IMaterialProperty prop = material.MaterialProperties.GetByType(propName);
			if (null == prop)
			{
				throw new System.ArgumentException("Specified property cannot be found.");
			}
            IMaterialPropertyData propertyData = (prop.MaterialPropertyDatas as MaterialPropertyDataCollClass).GetByQualifier(dataName, qualifierColl, true) as IMaterialPropertyData;

			if (null == propertyData)
				throw new System.ArgumentException("Specified property data cannot be found.");

			return propertyData;
		}

		/// <summary>
		/// Get master data by a parameterized material property data
		/// </summary>
		/// <param name="drPropertyData"> DataReference to property data</param>
		/// <returns>Material property data in master library</returns>
		public static IMaterialPropertyData GetMasterPropertyData(DataReference drPropertyData)
		{
			DataReference drProp = EngineeringData.DataModel.Addin.GetParentRelation(drPropertyData);
			IMaterialProperty prop = Addin.MasterMaterial.MaterialProperties.GetByType(drProp.BaseName);
			if (null == prop)
			{
				throw new System.ArgumentException("Specified property cannot be found.");
			}

			// If the binding fails, propData is null and the next line throws a
			// NullReferenceException instead of the ArgumentException used elsewhere.
			IMaterialPropertyData propData = TryBind<IMaterialPropertyData>(CurrentContext.AsQueryContext, drPropertyData);
			IMaterialPropertyData propertyData = (prop.MaterialPropertyDatas as MaterialPropertyDataCollClass).GetByQualifier(propData.Name, propData.QualifierColl, false) as IMaterialPropertyData;

			if (null == propertyData)
			{
				throw new System.ArgumentException("Specified property data cannot be found.");
			}
			return propertyData;
		}

		/// <summary>
		/// Get variable based on parameterized property data
		/// </summary>
		/// <param name="material">Material object</param>
		/// <param name="drPropertyData">DataReference to the property data that contains the variable</param>
		/// <param name="variableName">Name of the variable</param>
		/// <param name="qualifierColl">Qualifier list of the variable</param>
		/// <returns>Variable object</returns>
		public static IDataVariable GetVariable(IMaterial material, DataReference drPropertyData, string variableName, IQualifierColl qualifierColl)
		{
			DataReference drProp = EngineeringData.DataModel.Addin.GetParentRelation(drPropertyData);
			IMaterialProperty prop = material.MaterialProperties.GetByType(drProp.BaseName);
			if (null == prop)
			{
				throw new System.ArgumentException("Required property cannot be found.");
			}

			IMaterialPropertyData propData = TryBind<IMaterialPropertyData>(CurrentContext.AsQueryContext, drPropertyData);
			if (null == propData)
			{
				throw new System.ArgumentException("Required property data cannot be found.");
			}

			QualifierCollClass qualifierColl1 = propData.QualifierColl as QualifierCollClass;
			// The lookup uses the reference's base name and qualifiers taken from the bound data,
			// so the result comes from the given material rather than the bound table.
			IMaterialPropertyData propertyData = (prop.MaterialPropertyDatas as MaterialPropertyDataCollClass).GetByQualifier(drPropertyData.BaseName, qualifierColl1, false, false) as IMaterialPropertyData;
			if (null == propertyData)
			{
				throw new System.ArgumentException("Required property data cannot be found.");
			}

			IDataVariable variable = (propertyData.Variables as VariableColl).GetByType (variableName, qualifierColl);
			if (null == variable)
			{
				throw new System.ArgumentException("Required variable cannot be found.");
			}
			return variable;
		}

        /// <summary>
        /// Gets the owner for the property data of particular material.
        /// </summary>
        /// <param name="context">The context to use for information query.</param>
        /// <param name="containerRef">The data reference for the data container.</param>
        /// <param name="propertyDataID">The unique ID for the property data.</param>
        /// <returns>The data reference for the owner object for the specified property data.</returns>
        public static DataReference GetOwnerProperty(IQueryContext context, DataContainerReference containerRef, uint propertyDataID)
        {
            // The context and container arguments are not used; the owner comes only from the ID's
            // parent relation.
            return EngineeringData.DataModel.Addin.GetParentRelation(EngineeringData.DataModel.Addin.GetPropertyDataDataReference(propertyDataID));
        }

        /// <summary>
        /// Gets the owner property for the given entity data reference.
        /// </summary>
        /// <param name="context">The context to use for information query.</param>
        /// <param name="dataRef">The data reference for an entity object (either a property or a property instance).</param>
        /// <returns>The data reference to an owner property for the given entity, null if the data reference is invalid.</returns>
        public static DataReference GetOwnerProperty(IQueryContext context, DataReference dataRef)
        {
            DataReference ownerPropertyDataRef = null;
            // References outside the visible Engineering Data containers, including hidden chart
            // and curve fit ones, give null.
            if (dataRef != null && IsVisibleEDContainer(context, dataRef.Container)) 
            {
                if (dataRef.Type == "MaterialProperty") 
                {
                    return dataRef;
                }
                if (dataRef.Type == "MaterialPropertyData") 
                {
                    return EngineeringData.DataModel.Addin.GetParentRelation(dataRef);
                }
            }
            return ownerPropertyDataRef;
        }

        /// <summary>
        /// Gets the owner for the variable data of particular material properties.
        /// </summary>
        /// <param name="context">The context to use for information query.</param>
        /// <param name="containerRef">The data reference for the data container.</param>
        /// <param name="variableID">The unique ID for the variable data.</param>
        /// <returns>The data reference for the owner object for the specified variable data.</returns>
        public static DataReference GetOwnerPropertyData(IQueryContext context, DataContainerReference containerRef, uint variableID)
        {
            return EngineeringData.DataModel.Addin.GetParentRelation(EngineeringData.DataModel.Addin.GetVariableDataReference(variableID));
        }

        /// <summary>
        /// Gets the owner material for the property of particular material.
        /// </summary>
        /// <param name="context">The context to use for information query.</param>
        /// <param name="containerRef">The data reference for the data container.</param>
        /// <param name="propertyID">The unique ID for the property data.</param>
        /// <returns>The data reference for the owner object for the specified property data.</returns>
        public static DataReference GetOwnerMaterial(IQueryContext context, DataContainerReference containerRef, uint propertyID)
        {
            return EngineeringData.DataModel.Addin.GetParentRelation(EngineeringData.DataModel.Addin.GetPropertyDataReference(propertyID));
        }

        /// <summary>
        /// Gets the owner material for the given entity data reference.
        /// </summary>
        /// <param name="context">The context to use for information query.</param>
        /// <param name="dataRef">The data reference for an entity object (either a material, a material property, or property data instance).</param>
        /// <returns>The data reference to an owner material for the given entity, null if the data reference is invalid.</returns>
        public static DataReference GetOwnerMaterial(IQueryContext context, DataReference dataRef)
        {
            DataReference ownerMaterialDataRef = null;
            if (dataRef != null && IsVisibleEDContainer(context, dataRef.Container)) 
            {
                if (dataRef.Type == "Material") 
                {
                    return dataRef;
                }
                if (dataRef.Type == "MaterialPropertyData") 
                {
                    // Property data sits two levels below the material: data to property to
                    // material.
                    return EngineeringData.DataModel.Addin.GetParentRelation(EngineeringData.DataModel.Addin.GetParentRelation(dataRef));
                }
                if (dataRef.Type == "MaterialProperty") 
                {
                    return EngineeringData.DataModel.Addin.GetParentRelation(dataRef);
                }
            }
            return ownerMaterialDataRef;
        }

		/// <summary>
		/// Try to bind to an entity, and return the entity, null or throw an exception.
		/// </summary>
		/// <typeparam name="T">The type of object bound to.</typeparam>
		/// <param name="context">The context to use for information query.</param>
		/// <param name="dataRef">The data reference for the object of interest.</param>
		/// <returns>The object of the desired type.  This could be null if the object is invalid.</returns>
		public static T TryBind<T>(IQueryContext context, DataReference dataRef) where T : class
		{
			// Checking Implements first turns a type mismatch into null instead of leaving it to
			// the project's TryBind.
			if (!context.Project.Implements<T>(dataRef))
			{
				return null;
			}
			return context.Project.TryBind<T>(dataRef);
		}

        /// <summary>
        /// Before a UI allows editing a particular entity, it can check whether the entity has been suppressed by another entity.
        /// </summary>
        /// <param name="context">The context to use for information query.</param>
        /// <param name="entity">The data reference for the material object of interest.</param>
        /// <returns>A boolean to show entity is editable or not.</returns>
        public static bool IsEntitySuppressedForEditing(IQueryContext context, DataReference entity)
        {
            // Always false for now: no entity is reported as locked by another.
            return false;
        }

		/// <summary>
		/// Check whether a property data has a specific qualifier
		/// </summary>
		/// <param name="propertyData">The property data object</param>
		/// <param name="qualifierName">The qualifier name</param>
		/// <returns>True if property data has the specific qualifier</returns>
		public static bool PropertyDataHasQualifier(IMaterialPropertyData propertyData, string qualifierName)
		{
			bool hasQualifier = false;
			if (propertyData == null)
			{
				return hasQualifier;
			}
			
			if (propertyData.GetQualifierByName(qualifierName) != null)
				return true;

			return false;
		}

		/// <summary>
		/// Check whether a property data has a specific qualifier
		/// </summary>
		/// <param name="matlPropKey">The property data mkey</param>
		/// <param name="qualifierName">The qualifier name</param>
		/// <returns>True if property data has a specific qualifier</returns>
		public static bool PropertyDataHasQualifier(Melmedex.EngineeringData.UtilsHelper.MaterialPropertyKey matlPropKey, string qualifierName)
		{
			if (PropertyDataGetQualifierByName (matlPropKey, qualifierName) != null)
				return true;
			
			return false;
		}
		
		/// <summary>
		/// Get qualifier by name from a property data
		/// </summary>
		/// <param name="matlPropKey">The property data mkey</param>
		/// <param name="qualifierName">The qualifier name</param>
		/// <returns>Qualifier</returns>
		public static Melviren.TabularData.IQualifier PropertyDataGetQualifierByName(Melmedex.EngineeringData.UtilsHelper.MaterialPropertyKey matlPropKey, string qualifierName)
		{
			if (matlPropKey == null)
			{
				return null;
			}

			IMaterialProperty matlProp = Addin.MasterMaterial.GetPropertyByType (matlPropKey.TypeName);
			if (null == matlProp)
			{
				Core.DebugAssertHelper.Assert (false, string.Format ("The Master Material doesn't have the requested item, {0}", matlPropKey.TypeName));
				return null;
			}

			IMaterialPropertyData matlPropData = matlProp.GetMaterialPropertyDataByQualifier (matlPropKey.TypeName, Core.QualifierCollHelper.CreateQualifierColl (matlPropKey.QualifierColl));
			// When the key's qualifiers match no table, the first table with the same definition
			// method and behavior is used.
			if (null == matlPropData && matlProp.MaterialPropertyDatas.Count >= 1)
			{
				//A different set of qualifiers is found, try find again with definition and behavior
				//This whould be OK to match with definition anbd bheahvior
				foreach (IMaterialPropertyData temp in matlProp.MaterialPropertyDatas)
				{
					if (temp.DefinitionMethod == matlPropKey.DefinitionMethod && temp.Behavior == matlPropKey.Behavior)
					{
						matlPropData = temp;
						break;
					}
				}
			}

			if (null == matlPropData)
				return null;

			return matlPropData.GetQualifierByName (qualifierName);
		}

        /// <summary>
        /// Determines whether the given entity is suppressed or not.
        /// </summary>
        /// <param name="context">The context to use for information query.</param>
        /// <param name="entity">The data reference of the entity (could be one of: material, material property, or material property data).</param>
        /// <param name="checkOwner">bool that tells whether to get the suppress value of the owner in the case of a material property data.</param>
        /// <returns>true if the entity is suppressed; false otherwise.</returns>
        public static bool IsEntitySuppressed(IQueryContext context, DataReference entity, bool checkOwner = false)
        {
			// These checks throw NullReferenceException after writing the call stack, not
			// ArgumentException.
			if (entity == null)
			{
				Melmedex.EngineeringData.Core.StackFrameHelper.Instance().Write ();
				throw new System.NullReferenceException ("IsEntitySuppressed was called with a null entity");
			}
			if (!entity.IsAlive)
			{
				Melmedex.EngineeringData.Core.StackFrameHelper.Instance().Write ();
				throw new System.NullReferenceException ("IsEntitySuppressed was called with a dead entity");
			}

            switch (entity.Type)
            {
                case "Material":
                    MaterialDataObject matlDataObj = context.Project.Bind<MaterialDataObject>(entity);
                    return matlDataObj.Suppressed;
                case "MaterialProperty":
                    MaterialPropertyDataObject propDataObj = context.Project.Bind<MaterialPropertyDataObject>(entity);
                    if (propDataObj.Suppressed)
                    {
                        return true;
                    }
                    // With checkOwner, an unsuppressed property takes its owner material's state;
                    // the recursion goes up the chain property data, property, material.
                    if (checkOwner)
                    {
                        // check the owner material as well
                        DataReference ownerMatlDataRef = GetOwnerMaterial(context, entity.Container, propDataObj.AdaptedObject.ID);
                        if (ownerMatlDataRef != null)
                        {
                            return IsEntitySuppressed(context, ownerMatlDataRef, checkOwner);
                        }
                    }
                    return propDataObj.Suppressed;
                case "MaterialPropertyData":
                    EngineeringData.DataModel.MaterialPropertyDataDataObject propDataDataObj = context.Project.Bind<EngineeringData.DataModel.MaterialPropertyDataDataObject>(entity);
                    if (propDataDataObj.Suppressed)
                    {
                        return true;
                    }
                    if (checkOwner)
                    {
                        // check the owner property and material as well
                        DataReference ownerPropDataRef = GetOwnerProperty(context, entity.Container, propDataDataObj.AdaptedObject.ID);
                        if (ownerPropDataRef != null)
                        {
                            return IsEntitySuppressed(context, ownerPropDataRef, checkOwner);
                        }
                    }
                    return propDataDataObj.Suppressed;
            }

			return false;
        }

		/// <summary>
		/// Suppresses a specific material object
		/// </summary>
		/// <param name="context">The current context</param>
		/// <param name="entity">The data reference for the object</param>
		/// <param name="toSuppress">Bool flag for suppression</param>
        public static void SuppressEntity(IProtectedContext context, DataReference entity, bool toSuppress)
		{
			// Only suppression removes parameters; unsuppressing does nothing here and does not
			// restore them.
			if (toSuppress)
			{
				switch (entity.Type)
				{
					case "Material":
						DeleteMaterial.DeleteMaterialParameters(context, entity);
						break;
					case "MaterialProperty":
						DeleteMaterialProperty.DeleteMaterialPropertyParameters(context, entity);
						break;
					case "MaterialPropertyData":
						DeleteMaterialPropertyData.DeletePropertyDataParameters(context, entity);
						break;
				}
			}
		}

		/// <summary>
		/// Gets a string of source. It guarantees it have either local path or remote path, if parameters aren't empty.
		/// If source is null and company,name isn't empty, it create-able serious exception. 
		/// Given source have higher priority to company,name. If source have correct local or remote path string, return it. If source is correct and company,name isn't empty, we believe source is disk. So create remote path.
		/// If source haven't correct path string(local or remote), first priority. If company and name aren't empty, check name first, create remote or OL, or throw exception: name unknow.
		/// If they all empty create ann obsolete local path.
		/// </summary>
		/// <param name="source">given source string, should be the open attributes's m_DataSource.</param>
		/// <param name="company">given company string, should be the open attributes's m_Company.</param>
		/// <param name="providerName">given provider name string, should be the open attributes's m_ProviderName.</param>
		/// <returns>A valid link or local path.</returns>
		public static string GetDataSourceStringFromCommandParameters(string source, string company, string providerName)
		{
			// The checks run in order and the first failure throws. The "MELMEDEX" and "Disk"
			// checks are already covered by the two checks before them.
			if (string.IsNullOrEmpty(source))
			{
				throw (new System.ArgumentNullException("Source can not be null"));
			}
			else if (string.IsNullOrEmpty(company) && !string.IsNullOrEmpty(providerName))
			{
				throw (new System.ArgumentNullException("If ProviderName is specified, Company can not be null."));
			}
			else if (!string.IsNullOrEmpty(company) && string.IsNullOrEmpty(providerName))
			{
				throw (new System.ArgumentNullException("If Company is specified, ProviderName can not be null."));
			}
			else if (company == "MELMEDEX" && string.IsNullOrEmpty(providerName))
			{
				throw (new System.ArgumentException("If Company is specified, ProviderName must be specified as well."));
			}
			else if (providerName == "Disk" && string.IsNullOrEmpty(company))
			{
				throw (new System.ArgumentException("If ProviderName is specified, Company must be specified as well."));
			}

			// With a named provider, a source that is already a valid path is kept; otherwise the
			// company, provider name and source are combined into a source string.
			if (!string.IsNullOrEmpty(company) && !string.IsNullOrEmpty(providerName))//Named provider
			{
                if (DataProvider.DataProviderManager.IsValidDataSourcePath(source))
				{
					EngineeringData.DataProvider.DataProviderManager.DiskUtil.CheckAndAddToDiskProvider(source);
					return source;
				}
                string dataSource = DataProvider.DataProviderManager.CreateSourceString(company, providerName, source);
				EngineeringData.DataProvider.DataProviderManager.DiskUtil.CheckAndAddToDiskProvider(dataSource);
				return dataSource;
			}
			else if (EngineeringData.DataProvider.DataProviderManager.IsValidDataSourcePath(source))//remote path or local path
			{
				EngineeringData.DataProvider.DataProviderManager.DiskUtil.CheckAndAddToDiskProvider(source);
				return source;
			}

			// A source that is not a valid path is turned into a local-file source string.
			return EngineeringData.DataProvider.DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(source, true);
		}
		
        /// <summary>
		/// Checks if a variable is a field variable
		/// </summary>
		/// <param name="variable">The data variable</param>
		/// <returns>True if the variable is a field variable</returns>
		public static bool IsFieldVariable(IDataVariable variable)
		{
			return (variable.GetQualifierByName("Field Variable") != null);
		}

        /// <summary>
        /// Parameterize on a property
        /// </summary>
        /// <param name="context">Context object</param>
        /// <param name="variablename">Name of the variable being parameterized</param>
        /// <param name="variablepropertystring">Property string of the parameterized variable, such as "ParameterValue" / "Lower Limit" / "Upper Limit"</param>
        /// <param name="propertyDataObject">Property data object reference</param>
        /// <param name="remove">Whether to remove parameter property</param>
        public static void ParameterizeVariable(IProtectedContext context, string variablename, string variablepropertystring, DataReference propertyDataObject, bool remove)
        {
            if (propertyDataObject == null)
            {
                throw new System.ArgumentNullException(Locale.ParameterIsNull("propertyDataObject"));
            }
            // A reference that does not bind to property data gets the same null-parameter error
            // as a null reference.
            IMaterialPropertyData propData = TryBind<IMaterialPropertyData>(context, propertyDataObject);
            if (propData == null)
            {
                throw new System.ArgumentNullException(Locale.ParameterIsNull("propertyDataObject"));
            }

            IMaterialVariable variableInfo = Melviren.TabularData.Utils.GetVariableInfoByName(
                propData.Variables.Iterator, variablename) as IMaterialVariable;
            if (null == variableInfo)
            {
                throw new System.ArgumentException(Locale.InvalidVariableName(variablename));
            }
            if (variablepropertystring == null)
            {
                throw new System.ArgumentException(Locale.InvalideParameterizedItem);
            }

            DataReference variableRef = EngineeringData.DataModel.Addin.GetVariableDataReference((IDataVariable)variableInfo);
            if (variableRef == null)
            {
                throw new System.Collections.Generic.KeyNotFoundException(Locale.VariableIDNotFound);
            }

            DoParameterize(context, propertyDataObject, variableRef, variablepropertystring, remove);
        }

		/// <summary>
		/// Do parameterize. 
		/// Create new parameter from material database variable property. 
		/// If the property already have parameter attached - create new one and remove old one.
		/// </summary>
		/// <param name="context">The current context</param>
		/// <param name="propDataRef">Data reference to the property data</param>
		/// <param name="variableRef">Data reference to the variable</param>
		/// <param name="propertystring">Name of the variable property being parameterized</param>
		/// <param name="remove">Whether to remove parameter property</param>
		public static void DoParameterize(IProtectedContext context, 
			DataReference propDataRef, 
			DataReference variableRef, 
			string propertystring,
            bool remove)
        {
            //Check parameter exists.
            bool bParameterized = false;
            // Locks are suspended only for the query; the result decides between removal and
            // creation.
            using (Utilities.Locking.LockHelper.SuspendLocks(context))
            {
                bParameterized = ParameterManager.Queries.IsEntityPropertyParameterizedQuery.InvokeAndWait(context, variableRef, propertystring);
            }

            //Remove parameter if already parameterized
            if (remove)
            {
                IDataVariable variable = TryBind<IDataVariable>(context, variableRef);
                // Asking to remove a parameter that does not exist is an error, not a no-op.
                if (bParameterized)
                {
					//We suspend a lock here because there's no need to end up re-evaluating stuff after each parameter command.
                    using (Utilities.Locking.LockHelper.SuspendLocks(context))
                    {
						// Get reference of paramter
                        DataReferenceSet parameterDrs = ParameterManager.Queries.GetParametersForEntityPropertyQuery.InvokeAndWait(context, variableRef, propertystring);
                        // Disassociate
                        ParameterManager.Commands.DisassociateParameterCommand.InvokeAndWait(context, parameterDrs[0], variableRef, propertystring);
                        // Delete parameter
                        ParameterManager.Commands.DeleteParameterCommand.InvokeAndWait(context, parameterDrs[0]);
                        // Removing a "ParameterValue" parameter also sets a nonzero offset back to
                        // 0, keeping the offset's unit when there is one.
                        if (propertystring == "ParameterValue" && !Melmedex.EngineeringData.Core.Util.DBL_Equal(0, variable.Offset.Value))
                        {
                            if (null != variable.Offset.Unit)
                            {
                                SetEntityPropertyCommand.InvokeAndWait(context, variableRef, "Offset", "0.0 [" + variable.Offset.Unit + "]");
                            }
                            else
                            {
                                SetEntityPropertyCommand.InvokeAndWait(context, variableRef, "Offset", "0.0");
                            }
                        }
                    }
                }
                else
                {
                    throw new System.Exception(Locale.FailedToParameterize(variable.TypeName, propertystring));
                }
            }
            else if (!bParameterized)
			{
	            //Create new parameter if not parameterized
				IDataVariable variable = TryBind<IDataVariable>(context, variableRef);
				string pname;
                // Parameter names are the variable's type name, with "_" and the property name
                // added for any property other than "ParameterValue".
                if (propertystring == "ParameterValue")
                    pname = Melmedex.Core.Locale.Message.Format(variable.TypeName);
                else
                    pname = Melmedex.Core.Locale.Message.Format(variable.TypeName) + "_" + Melmedex.Core.Locale.Message.Format(propertystring);
                DataReference drparameter = null;
                //We suspend a lock here because there's no need to end up re-evaluating stuff after each parameter command.
                using (Utilities.Locking.LockHelper.SuspendLocks(context))
                {
            	    drparameter = ParameterManager.Commands.CreateParameterCommand.InvokeAndWait(context, variableRef, propertystring, null, false, null, pname);
                }

				// Only value and offset parameters get their quantity type copied from the
				// variable, so they carry the variable's units.
				if(propertystring == "ParameterValue" || propertystring == "Offset")
				{
					using(Utilities.Locking.LockHelper.SuspendLocks(context))
	                {
						SetEntityPropertyCommand.InvokeAndWait(context, drparameter, "ValueQuantityName", variable.QuantityType);//set quantity name by the full enum of it.
					}
				}
			}
		}

		/// <summary>
		/// Retrieves the containerConnectionDataObject
		/// </summary>
		/// <param name="context">Context object</param>
		/// <param name="DataContainer">ContainerConnections container</param>
		public static EngineeringData.DataModel.ContainerConnectionsDataObject GetContainerConnectionsDataObject(IQueryContext context, DataObjectContainer DataContainer)
		{
			EngineeringData.DataModel.ContainerConnectionsDataObject cCdoRet = null;

			//For every container connection data object
			foreach (EngineeringData.DataModel.ContainerConnectionsDataObject cCdo in
					  DataContainer.GetDataObjectsByType<EngineeringData.DataModel.ContainerConnectionsDataObject>())
			{
				//Assign to our return variable
				cCdoRet = cCdo;
				// Only the first connections object is used; others in the container are ignored.
				break;// since I want a singleton
			}
			return cCdoRet;
		}

		/// <summary>
		/// Retrieves the containerConnectionDataObject
		/// </summary>
		/// <param name="context">Context object</param>
		/// <param name="DataContainer">ContainerConnections container</param>
		public static EngineeringData.DataModel.ContainerConnectionsDataObject GetContainerConnectionsDataObject(IFullContext context, DataObjectContainer DataContainer)
		{
			EngineeringData.DataModel.ContainerConnectionsDataObject cCdoRet = null;

			//For every container connection data object
			foreach (EngineeringData.DataModel.ContainerConnectionsDataObject cCdo in
					  DataContainer.GetDataObjectsByType<EngineeringData.DataModel.ContainerConnectionsDataObject>())
			{
				//Assign to our return variable
				cCdoRet = cCdo;
				break;// since I want a singleton
			}

			// Unlike the query-context overload, this one creates a "Connections" object when none
			// exists, so its result is never null.
			if (cCdoRet == null)
			{
				cCdoRet = new EngineeringData.DataModel.ContainerConnectionsDataObject("Connections", DataContainer);
			}
			return cCdoRet;
		}

		/// <summary>
		/// Processes the include dependency list
		/// </summary>
		/// <param name="context">The context information</param>
		/// <param name="material">The containing object</param>
		/// <param name="matlProperty">The material property being created</param>
		/// <param name="definitionMethod">The definition method being created</param>
		/// <param name="behavior">The behavior being created</param>
		public static void IncludeDependencies(IFullContext context, IMaterial material, IMaterialProperty matlProperty, 
                                                             string definitionMethod, string behavior)
		{
			DataReference drMaterial = EngineeringData.DataModel.Addin.GetMaterialDataReference(material);
			if (drMaterial == null)
			{
				Core.DebugAssertHelper.Assert (false, "The include dependencies isn't in a container yet");
				return;    // we aren't in a container yet(when we are stand alone, the filter information is invalid)
			}

			Utilities.FilterDataColl filters = Utilities.FilterInformation.GetContainerFilter(drMaterial.Container);
			if (filters == null)
			{
				return;     // when the property is empty(no materials have included it yet, so no filters exist)
			}

			Melmedex.EngineeringData.UtilsHelper.MaterialPropertyKey key = new Melmedex.EngineeringData.UtilsHelper.MaterialPropertyKey(matlProperty.TypeName, definitionMethod, behavior, "");
			foreach (KeyValuePair<Utilities.FilterInformation.FilterData, Utilities.FilterInformation.FilterData> filter in filters)
			{
				// Filters with empty physics, solver and analysis bring in no dependencies.
				if (filter.Key.Physics == string.Empty && filter.Key.Solver == string.Empty && filter.Key.Analysis == string.Empty)
				{
					continue;
				}

				foreach (Melmedex.EngineeringData.UtilsHelper.MaterialPropertyKey dependency in Utilities.DependencyManager.GetDependencyProperties(key, filter.Key.Solver))
				{
					// A dependency is created only when the material lacks it and the container
					// filters support it with the given qualifiers.
					if (null == material.GetPropertyByType(dependency.TypeName) &&
						Utilities.FilterInformation.IsSupportedMaterialProperty(filters, material, dependency.TypeName,
							Core.QualifierCollHelper.CreateQualifierColl(dependency.DefinitionMethod, dependency.Behavior, dependency.QualifierColl)))
					{
						DataReference drProperty = CreateMaterialProperty.DoCreateMaterialProperty(context, drMaterial, 
                                                                dependency.TypeName, dependency.DefinitionMethod, dependency.Behavior);

						foreach (string dependencyFieldData in dependency.FieldVariableColl)
						{
							// Each listed field variable is copied from the master material's
							// matching table into the newly created table.
							MaterialPropertyClass prop = context.Project.TryBind<IMaterialProperty>(drProperty) as MaterialPropertyClass;
							IMaterialPropertyData matlPropData = prop.GetMaterialPropertyDataByType(dependency.TypeName, 
                                                                       					  dependency.DefinitionMethod, dependency.Behavior);
							DataReference propDataRef = EngineeringData.DataModel.Addin.GetPropertyDataDataReference((Melmedex.EngineeringData.Core.IVariableTable)matlPropData);
							IDataVariable variable = GetVariable(Addin.masterMaterial, propDataRef, dependencyFieldData, null);

							CreatePropertyDataVariable.DoCreatePropertyDataVariable(context, propDataRef, variable);
						}
					}
				}
			}
		}

		/// <summary>
		/// Processes the include dependency list for data
		/// </summary>
		/// <param name="context">The context information</param>
		/// <param name="prop">The material property being created</param>
		/// <param name="propData">The material property data being created</param>
		public static void IncludeDataDependencies(IFullContext context, MaterialPropertyClass prop, IVariableTable propData)
		{
			System.Collections.Generic.List<IMaterialPropertyData> missingTables = new System.Collections.Generic.List<IMaterialPropertyData>();
			// figure out what missing tables exist that we need, and make the list
			switch (((Melviren.TabularData.ITabularData)prop).Name)
			{
				case "Drucker-Prager":
					{
						switch (propData.TypeName)
						{
							case "Softening":
								// Drucker-Prager Softening needs a Dilatancy table, and Dilatancy
								// needs a linear Softening table; missing tables come from the
								// master material.
								if (null == prop.GetMaterialPropertyDataByType("Dilatancy", string.Empty, string.Empty))
									missingTables.Add(GetPropertyData(Addin.masterMaterial, "Drucker-Prager", "Dilatancy", string.Empty, string.Empty));
								break;
							case "Dilatancy":
								{
									QualifierCollClass qualSoftening = new QualifierCollClass();
									qualSoftening.Add(new QualifierClass { Name = "Definition" });
									qualSoftening.Add(new QualifierClass { Name = "Behavior" });
									qualSoftening.Add(new QualifierClass { Name = "Table", Qualification = "Linear" });
									if (null == prop.GetMaterialPropertyDataByQualifierWithoutOptions("Softening", qualSoftening))
									{
										// The lookup matches without "Active Table", but the table
										// fetched from the master must also have "Active Table"
										// set to "Linear".
										qualSoftening.Add(new QualifierClass { Name = "Active Table", Qualification = "Linear" });
										missingTables.Add(GetPropertyData(Addin.masterMaterial, "Drucker-Prager", "Softening", qualSoftening));
									}
								}
								break;
						}
					}
					break;
				case "Jointed Rock":
					switch (propData.TypeName)
					{
						case "Tension Rankine Yield Surface":
							if (null == prop.GetMaterialPropertyDataByType("Yield Surface", string.Empty, string.Empty))
								missingTables.Add(GetPropertyData(Addin.masterMaterial, "Jointed Rock", "Yield Surface", string.Empty, string.Empty));
							break;
					}
					break;
			}

			DataReference drProp = EngineeringData.DataModel.Addin.GetPropertyDataReference((IMaterialProperty)prop);
			// The list is built first but nothing is created while the property is not in a live
			// container.
			if (null == drProp || !drProp.IsAlive)
				return;    // we aren't in a container yet(when we are in EDBUtil, prop is not alive)

			foreach (IMaterialPropertyData tabletoadd in missingTables)
			{
				CreateMaterialPropertyData.DoCreateMaterialPropertyData(context, tabletoadd, drProp);
			}
		}

		/// <summary>
		/// Remove dependent data tables
		/// </summary>
		/// <param name="context">The context information</param>
		/// <param name="drProp">The material property being deleted from</param>
		/// <param name="propData">The material property data being deleted</param>
		public static void RemoveDataDependencies(IFullContext context, DataReference drProp, IVariableTable propData)
		{
			System.Collections.Generic.List<IMaterialPropertyData> dependentTables = new System.Collections.Generic.List<IMaterialPropertyData>();
			IMaterialProperty prop = context.Project.TryBind<IMaterialProperty>(drProp);
			// figure out what missing tables exist that we need, and make the list
			switch (prop.TypeName)
			{
				case "Drucker-Prager":
					{
						// if deleting Drucker-Prager Dilatancy: delete Drucker-Prager Softening
						// if deleting Drucker-Prager Softening: delete Drucker-Prager Dilatancy
						string tableToDelete = null;
						// Drucker-Prager Dilatancy and Softening are removed together: deleting
						// one deletes every table of the other type.
						if (propData.TypeName == "Dilatancy")
						{
							tableToDelete = "Softening";
						}
						else if (propData.TypeName == "Softening")
						{
							tableToDelete = "Dilatancy";
						}
						if (!string.IsNullOrEmpty(tableToDelete))
						{
							foreach (IMaterialPropertyData data in prop.MaterialPropertyDatas)
							{
								if (data.TypeName == tableToDelete)
								{
									dependentTables.Add(data);
								}
							}
						}
					}
					break;
			}
			

			foreach (IMaterialPropertyData tabletodelete in dependentTables)
			{
				DataReference drPropData = EngineeringData.DataModel.Addin.GetPropertyDataDataReference((Melmedex.EngineeringData.Core.IVariableTable)tabletodelete);
				DeleteMaterialPropertyData.DoDeletePropertyData(context, drPropData, drProp);
			}
		}

		/// <summary>
		/// Suppresses the mutually exclusive properties
		/// </summary>
		/// <param name="context">The context to use for information query.</param>
		/// <param name="matlPropertyColl">The material property collection object</param>
		/// <param name="matlProperty">The material property object</param>
		public static void SuppressMutuallyExclusive(IFullContext context, IMaterialPropertyColl matlPropertyColl, IMaterialProperty matlProperty)
		{
			DataReference drMatlProp = EngineeringData.DataModel.Addin.GetPropertyDataReference(matlProperty);
			if (null == drMatlProp)
			{
				return;
			}

			// Suppressed properties do not suppress others.
			if (context.Project.Bind<MaterialPropertyDataObject>(drMatlProp).Suppressed)
			{
				return;
			}
			Utilities.FilterDataColl filters = Utilities.FilterInformation.GetContainerFilter(drMatlProp.Container);

			if (filters == null)
			{
				return;     // when the property is empty(no materials have included it yet, so no filters exist)
			}

			foreach (KeyValuePair<Utilities.FilterInformation.FilterData, Utilities.FilterInformation.FilterData> filter in filters)
			{
				foreach (Melmedex.EngineeringData.UtilsHelper.MaterialPropertyKey exclusion in Utilities.DependencyManager.GetMutualExclusions(matlProperty, filter.Key.Solver))
				{
                    // validate object exists in current container
                    IMaterialProperty exclusionProp = matlPropertyColl.GetByType(exclusion.TypeName);
                    if (exclusionProp != null)
					{
						bool ToBeSuppressed = true;
						// An exclusion with a behavior or definition method only applies to a
						// property whose values match; blank values match any.
						if (!string.IsNullOrEmpty (exclusion.Behavior) && exclusionProp.Behavior != exclusion.Behavior ||
						    !string.IsNullOrEmpty (exclusion.DefinitionMethod) && exclusionProp.DefinitionMethod != exclusion.DefinitionMethod)
							ToBeSuppressed = false;

						if (ToBeSuppressed)
						{
							DataReference drExclusionProp = EngineeringData.DataModel.Addin.GetPropertyDataReference(exclusionProp.ID);
							SetSuppression.DoSuppression(context, drExclusionProp, true);
						}
					}
				}
			}

			IMaterialPropertyData defaultPropData = null;
			foreach (IMaterialPropertyData propData in matlProperty.MaterialPropertyDatas)
			{
				// When several tables match, the last one counts as the default.
				if (propData.DefinitionMethod == matlProperty.DefinitionMethod &&
					propData.Behavior == matlProperty.Behavior)
				{
					defaultPropData = propData;
				}
			}

			// Other tables are suppressed unless the default table's mutual exceptions list their
			// definition and behavior; with only one table nothing is done.
			if (null != defaultPropData && matlProperty.MaterialPropertyDatas.Count > 1)
			{
				// we should leave the default table unsuppressed
				foreach (IMaterialPropertyData propData in matlProperty.MaterialPropertyDatas)
				{
					if (propData.DefinitionMethod != matlProperty.DefinitionMethod ||
						propData.Behavior != matlProperty.Behavior)
					{
						bool ToBeSuppressed = true;
						foreach (Melmedex.EngineeringData.UtilsHelper.MaterialPropertyKey exception in Utilities.DependencyManager.GetMutualExceptions(defaultPropData, string.Empty))
						{
							// check to see if our definition method,behavior match with tables who neverr get suppressed(based on the default datam of course)
							if (exception.DefinitionMethod == propData.DefinitionMethod &&
								exception.Behavior == propData.Behavior)
							{
								ToBeSuppressed = false;
								break;
							}
						}
						if (ToBeSuppressed)
						{
							DataReference drPropData = EngineeringData.DataModel.Addin.GetPropertyDataDataReference(propData.ID);
							if (!context.Project.Bind<MaterialPropertyDataDataObject>(drPropData).Suppressed)
							{
								SetSuppression.DoSuppression(context, drPropData, true);
							}
						}
					}
				}
			}

			// Tabular Data Active Methods
			foreach (IMaterialPropertyData propData in matlProperty.MaterialPropertyDatas)
			{
				Melviren.TabularData.IQualifier ActiveTableQual = propData.GetQualifierByName("Active Table");
				if (null != ActiveTableQual)
				{
					//Page 1 (unsuppressed based on definition)
					//Active Tables (unsuppressed based on definition and active tables)
					if (propData.GetQualifierActiveOptionByName("Table") != ActiveTableQual.Qualification)
					{
                        // If active table is not active and we are not sup definition method and behavior...suppress
                        DataReference drPropData = EngineeringData.DataModel.Addin.GetPropertyDataDataReference(propData.ID);
                        if (!context.Project.Bind<MaterialPropertyDataDataObject>(drPropData).Suppressed)
                        {
                            SetSuppression.DoSuppression(context, drPropData, true);
                        }
					}
				}
			}
		}

		/// <summary>
		/// Checks if the property data name given is experimental
		/// </summary>
		/// <param name="typeName">Type in the form of a string to be checked</param>
		/// <returns>True if the property data is an experimental property data</returns>
		public static bool IsExperimentalData(string typeName)
		{
			if (typeName == "Uniaxial Test Data" ||
				typeName == "Biaxial Test Data" ||
				typeName == "Volumetric Test Data" ||
				typeName == "Shear Test Data" ||
				typeName == "Simple Shear Test Data" ||
				typeName == "Uniaxial Compression Test Data" ||
				typeName == "Uniaxial Tension Test Data" ||
				typeName == "Uniaxial Plastic Strain Test Data" ||
				typeName == "Shear Data - Viscoelastic" ||
				typeName == "Bulk Data - Viscoelastic")
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the name of the sheet in the property data, and the qualifiers.
		/// </summary>
		/// <param name="context">The context information</param>
		/// <param name="propData">IVariableTable object</param>
		/// <param name="drTabularData">data reference to ITabularData object</param>
		/// <param name="sheetQualifiers">Holder for a dictionary of sheet qualifiers of the tabular data object</param>
		/// <returns>The sheet name</returns>
		public static string GetSheetNameAndQualifiers(IProtectedContext context, IVariableTable propData, DataReference drTabularData, out System.Collections.Generic.Dictionary<string, string> sheetQualifiers)
		{
			string sheetName = string.Empty;
			sheetQualifiers = null;
			// With an empty name and null qualifiers the lookup asks for a default sheet; only
			// when that fails are the name and qualifiers taken from propData.
			if (null == Melviren.TabularData.Utils.GetSheetByQualifiers(context.Project.Bind<Melviren.TabularData.ITabularData>(drTabularData), sheetName, sheetQualifiers))
			{
				// if the sheet name and qualifiers don't exist, we want to add live connections to our qualified data(or we use the current name if the name is empty)
				sheetName = propData.Name;
				Melviren.TabularData.IQualifierIter qIt = propData.QualifierList;  // even if only the Name qualifier exists, this foreach will be entered once
				while (qIt.MoveNext())
				{
					if (null == sheetQualifiers)
					{
						sheetQualifiers = new System.Collections.Generic.Dictionary<string, string>();
					}
					// Add throws if two qualifiers share a name.
					sheetQualifiers.Add (qIt.Current.Name, qIt.Current.Qualification);
				}
			}
			return sheetName;
		}

		/// <summary>
		/// Obtains the display unit system from the project unit system or engineering data preferences.
		/// </summary>
		/// <param name="context">The context information</param>
		/// <returns>Unit system name</returns>
		public static string GetDisplayUnitSystem(IQueryContext context)
		{
			string unitSystemName = string.Empty;

            try
            {
                using(Utilities.Locking.LockHelper.SuspendLocks(context))
                {
                    // Without the project-unit option the result is an empty string.
                    if (Melmedex.UI.OptionsHelper.UseProjectUnit)
                    {
                        DataReference unitSysDataRef = null;
                        unitSysDataRef = Melmedex.Units.Queries.GetProjectUnitSystemQuery.InvokeAndWait(context);
                        if (unitSysDataRef != null)
                        {
                            using (Utilities.Locking.LockHelper.ContainerReadLock(context, unitSysDataRef.Container))
                            {
                                Melmedex.Units.DataModel.UnitSystemEntity unitSystemEntity = null;
                                unitSystemEntity = context.Project.Bind<Melmedex.Units.DataModel.UnitSystemEntity>(unitSysDataRef);
                                if (unitSystemEntity != null)
                                {
                                    unitSystemName = unitSystemEntity.UnitSystemName;
                                }
                            }
                        }
                    }
                }
            }
            catch(System.Exception)
            {
				//if this returns a bad value, go ahead and show the message(user will never know about the failure)
            }

			return unitSystemName;
		}

		/// <summary>
		/// Sets the active table for a property based on the definition and behavior
		/// </summary>
		/// <param name="context">The current context</param>
		/// <param name="prop">IMaterialProperty to have active tables set</param>
		/// <param name="typeName">Type name of the property that the data belongs to</param>
		/// <param name="newMethod">New qualification term of the active table</param>
		public static void SetActiveTable(IProtectedContext context, IMaterialProperty prop, string typeName, string newMethod)
		{
			foreach (IMaterialPropertyData propData in prop.MaterialPropertyDatas)
			{
				EngineeringData.Core.QualifierClass active = propData.GetQualifierByName("Active Table") as EngineeringData.Core.QualifierClass;
				Melviren.TabularData.IQualifier notactive = propData.GetQualifierByName("Table");
				// Only tables with both "Active Table" and "Table" qualifiers change; every such
				// table is set to newMethod, and typeName is not used.
				if (null != active && null != notactive)
				{
					active.Qualification = newMethod;
					DataReference drPropData = EngineeringData.DataModel.Addin.GetPropertyDataDataReference((Melmedex.EngineeringData.Core.IVariableTable)propData);
					using (LockingHelper.SuspendContainerLockAndGC(context,drPropData.Container))
					{
						// A table is suppressed when its own "Table" value differs from the new
						// method, and unsuppressed when it matches.
						SetSuppressionInvoker.InvokeAndWait(context, drPropData, notactive.Qualification != newMethod);
					}
				}
			}
		}

		/// <summary>Strips a trailing numbering part written in the append format (e.g. " #"); the removed number goes to numbering.</summary>
		public static string GetTrimmedString(string name, string appendFormat, out string numbering)
		{
			return Melmedex.EngineeringData.Core.Util.GetTrimmedString(name, appendFormat, out numbering);
		}

		/// <summary>Resolves a path relative to the given folder below the install root.</summary>
		public static string CheckRelativeFilePath(string path, string relativeDir)
		{
			return Melmedex.EngineeringData.Core.Util.CheckRelativeFilePath(path, relativeDir);
		}

		/// <summary>Near-equality of two doubles.</summary>
		public static bool DBL_Equal(double a, double b)
		{
			return a == b || System.Math.Abs(a - b) <= 1e-12 * System.Math.Max(System.Math.Abs(a), System.Math.Abs(b));
		}
    }
}
