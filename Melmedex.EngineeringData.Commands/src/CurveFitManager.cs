/*
 * A process-wide singleton that loads curve-fit implementations from an XML configuration file,
 * offers them as fit options for material property data, and builds and tracks the tabular objects
 * that hold each fit's coefficients. Initialize must run first, because it creates the session
 * container and fills the fit map keyed by target and function. CreateCurveFitDataObject builds a
 * coefficient table of placeholder rows, stores it in that container and records it against its
 * source property data. Later calls keep the table's temperature blocks in step with dependent
 * properties, copy fits to duplicated materials, and delete fits along with their sources.
 */
namespace Melmedex.EngineeringData.Commands
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.Collections.Generic;

    using System.Xml;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.Units;

    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.DataModel;
    using Melmedex.EngineeringData.DataProvider;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.UtilsHelper;
    using Melmedex.EngineeringData.Utilities.Locking;

    using IAPIBaseQualifier = Melviren.TabularData.IQualifier;
    using IAPIDatamType = Melviren.TabularData.DatamType;
    using IAPITabularData = Melviren.TabularData.ITabularData;
    using IAPITabularDataWrite = Melviren.TabularData.ITabularDataWrite;
    using IAPIFilterTabularData = Melviren.TabularData.IFilterTabularData;
    using IAPIQualifier = Melviren.TabularData.IQualifier;

    using IAPISheet = Melviren.TabularData.ISheet;
    using IAPISheetInfo = Melviren.TabularData.ISheetInfo;
    using IAPISheetIndexedInfo = Melviren.TabularData.ISheetIndexedInfo;
    using IAPISheetInfoIter = Melviren.TabularData.ISheetInfoIter;
    using IAPIQualifierIter = Melviren.TabularData.IQualifierIter;
    using IAPIVariable = Melviren.TabularData.IVariable;
    using IAPIVariableDataIter = Melviren.TabularData.IVariableDataIter;
    using Melviren.TabularData;

    /// <summary>
    /// Manages CurveFitter objects.
    /// </summary>
    public partial class CurveFitManager
    {
        /// <summary>
        /// Gets the Coefficient Name String. 
        /// </summary>
        public const string COEFFICENT_NAME = "Coefficent Name";

        /// <summary>
        /// Gets the Seed Value String.
        /// </summary>
        public const string SEED_VALUE = "Seed Value";

        /// <summary>
        /// Gets the Seed Unit String.
        /// </summary>
        public const string SEED_UNIT = "Seed Unit";

        /// <summary>
        ///  Gets the Fix Seed String.
        /// </summary>
        public const string FIX_SEED_VALUE = "Fix Seed Value";

        /// <summary>
        ///  Gets the Calculated Value String.
        /// </summary>
        public const string CALCULATED_VALUE = "Calculated Value";

        /// <summary>
        ///  Gets the Calculated Unit String.
        /// </summary>
        public const string CALCULATED_UNIT = "Calculated Unit";

        /// <summary>
        ///  Gets the Residual String
        /// </summary>
        public const string RESIDUAL = "Residual";

        /// <summary>
        ///  Gets the Quantity Type String
        /// </summary>
        public const string QUANTITY_TYPE = "Quantity Type";

        /// <summary>
        /// The one instance of the manager that will automatically be created.
        /// </summary>
        private static CurveFitManager _manager = new CurveFitManager();
        
        /// <summary>
        /// An object on which to lock to ensure thread safety in the singleton.
        /// </summary>
        public static readonly object ClassLock = new object();

        /// <summary>
        /// A list of curve fits available in this manager.
        /// </summary>
        private Dictionary<string, ICurveFit> _curveFits = new Dictionary<string, ICurveFit>();

        /// <summary>
        /// A container that holds all of the CurveFitDataObject instances.
        /// </summary>
        private EDContainer _curveFitContainer;

        /// <summary>
        /// A collection of all CurveFitDataObject's, to keep track of which
        /// PropertyDataObject's each works for. This is so we can cleanup the CurveFitDataObject
        /// when the PropertyDataObject gets deleted.
        /// This is keyed on the proper ContainerReference for the requested PropertyDataObject.
        /// </summary>
        private Dictionary<DataReference, CurveFitRegistry> _curveFitObjects = new Dictionary<DataReference, CurveFitRegistry>();

        /// <summary>
        /// Prevents a default instance of the CurveFitManager class from being created.
        /// </summary>
        private CurveFitManager()
        {
            
        }

        /// <summary>
        /// Gets the singleton instance of the CurveFitManager.
        /// </summary>
        public static CurveFitManager Instance
        {
            // The instance is created by the static field initializer and the private constructor
            // does no work, so every caller shares one manager and its maps; Initialize still has
            // to be called before the container or the fit map is used.
            get
            {
                return CurveFitManager._manager;
            }
        }

        /// <summary>
        /// Gets the container for the curve fit objects.
        /// </summary>
        public EDContainer CurveFitContainer
        {
            // Null until Initialize has run, and Initialize replaces it when the earlier container
            // reference is no longer alive, so a reference read before a re-initialization may
            // point at the old container.
            get
            {
                return this._curveFitContainer;
            }
        }

        /// <summary>
        /// Interrogates the available curve fits to see which of them can fit the
        /// given tabular data (normally, from a stress-strain curve).
        /// </summary>
        /// <param name="commandContext">A command context, for accessing the tree as needed for queries.</param>
        /// <param name="tableDataRef">A data reference to the tabular data to be fit.</param>
        /// <param name="sheetDataRef">The data reference for the target sheet of the tabular data. Can be null for some tabular data objects with only one sheet.</param>
        /// <returns>The enumeration of available fits, in the (Dependencies, Type, Definition) form required by IMaterialProperty.</returns>
        public IEnumerable<CurveFitOption> GetAvailableFits(IProtectedContext commandContext, DataReference tableDataRef, DataReference sheetDataRef)
        {
            // The lock sits inside an iterator, so it is acquired on the first MoveNext and held
            // until the enumeration finishes or the enumerator is disposed; foreach disposes it on
            // break, but a caller that stops early without disposing leaves ClassLock held.
            lock (CurveFitManager.ClassLock)
            {
                foreach (ICurveFit curveFit in this._curveFits.Values)
                {
                    bool canFixSeeds;
                    Melviren.ComponentSystem.IListCpp requiredDependencyTypes;
                    Melviren.ComponentSystem.IListCpp availableFitTypes;
                    Melviren.ComponentSystem.IListCpp availableFitDefinitions;

                    // CanFitData reports, through out parameters, the dependency property types
                    // the fit needs, parallel lists of fit types and definitions, and whether
                    // seeds can be fixed; a fit that returns false contributes no options.
                    if (curveFit.CanFitData(commandContext, tableDataRef, sheetDataRef, out requiredDependencyTypes,
                        out availableFitTypes, out availableFitDefinitions, out canFixSeeds))
                    {
                        // Generate a list of required dependencies with names like "Strain i" "Temperature"
                        // for the purpose of this API
                        List<string> dependenciesList = new List<string>();
                        // Entries that are not strings are dropped, so the dependency list holds
                        // only the string names reported by the fit.
                        foreach (object o in requiredDependencyTypes)
                        {
                            string strO = o as string;
                            if (strO != null)
                            {
                                dependenciesList.Add(strO);
                            }
                        }

                        // Give back a single option for each available type, if it has same number of definitions
                        List<object> typesList = new List<object>();
                        List<object> definitionsList = new List<object>();

                        foreach (object o in availableFitTypes)
                        {
                            typesList.Add(o);
                        }
                        foreach (object o in availableFitDefinitions)
                        {
                            definitionsList.Add(o);
                        }

                        // Types and definitions are paired by position, and if the two counts
                        // differ this fit yields nothing at all. Example: types [T1, T2] with
                        // definitions [D1, D2] yield (T1, D1) and (T2, D2), while two types with
                        // three definitions yield no option.
                        if (typesList.Count == definitionsList.Count)
                        {
                            for (int typeIdx = 0; typeIdx < typesList.Count; typeIdx++)
                            {
                                string type = typesList[typeIdx] as string;
                                string definition = definitionsList[typeIdx] as string;

                                // A pair with a non-string element is skipped while later pairs
                                // still yield; every option from one fit shares the same
                                // dependency list and seed flag.
                                if (type != null && definition != null)
                                {
                                    // Each option carries the fit object itself, which
                                    // CreateCurveFitDataObjectInternals stores in the registry so
                                    // RenewCurveFit and DuplicateCurFits can reuse its type,
                                    // definition and dependencies.
                                    yield return new CurveFitOption(curveFit,
                                                                    dependenciesList, type,
                                                                    definition, canFixSeeds);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds a single CurveFit by name and function.
        /// </summary>
        /// <param name="target">The target system to check.</param>
        /// <param name="function">The function reference to check.</param>
        /// <returns>The CurveFit matching the input, or null if none match.</returns>
        public ICurveFit GetCurveFit(string target, string function)
        {
            lock(CurveFitManager.ClassLock)
            {
                // A null or empty target falls back to MELMEDEX, the same default Initialize gives
                // to CurveFit entries that have no target attribute.
                if(string.IsNullOrEmpty(target))
                {
                    target = "MELMEDEX";
                }

                // Function-specific keys are the target, two colons and the upper-cased function,
                // so matching ignores the function's case but not the target's. Example: a null
                // target with function "ogden" looks up "MELMEDEX::OGDEN". A null function throws
                // here because ToUpper is called on it.
                if(this._curveFits.ContainsKey(target + "::" + function.ToUpper()))
                {
                    return this._curveFits[target + "::" + function.ToUpper()];
                }
                else if(this._curveFits.ContainsKey(target))
                {
                    // Falls back to the fit registered for the whole target, which Initialize
                    // stores under the bare target key when its configuration entry lists no
                    // Function elements.
                    return this._curveFits[target];
                }
                else
                {
                    // Null when neither the function key nor the bare target key exists, so
                    // callers must check the result.
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets a list of all definitions defined for the given target.
        /// </summary>
        /// <param name="target">The target to search for.</param>
        /// <returns>The list of definitions for the given target.</returns>
        public IEnumerable<string> GetFunctions(string target)
        {
            // As in GetAvailableFits, the lock is held for the whole enumeration, not just for
            // this call.
            lock(CurveFitManager.ClassLock)
            {
                if(string.IsNullOrEmpty(target))
                {
                    target = "MELMEDEX";
                }

                foreach (string str in this._curveFits.Keys)
                {
                    // Bare target keys split into a single part and are skipped, so only
                    // function-specific registrations are listed. Names come back upper-cased as
                    // stored, and the target comparison is case-sensitive: "MELMEDEX::OGDEN"
                    // yields OGDEN for target MELMEDEX but nothing for target melmedex.
                    string[] parts = str.Split(new string[] { "::" }, System.StringSplitOptions.RemoveEmptyEntries);
                    if(parts.Length == 2 && parts[0] == target)
                    {
                        yield return parts[1];
                    }
                }
            }
        }

         /// <summary>
        /// Initializes the CurveFitManager from configuration, etc.
        /// </summary>
        public bool Initialize(IFullContext context)
        {
            // Repeated calls reuse a live container and never clear the fit map, so entries from
            // an earlier call stay in place and matching keys are overwritten rather than rebuilt.
            lock(CurveFitManager.ClassLock)
            {
                if(this._curveFitContainer == null || !this._curveFitContainer.ContainerReference.IsAlive)
                {
                    this._curveFitContainer = new EDContainer("ignore:Engineering Data Curve Fit Container");
                    // Each newly made container is registered with the project as a session
                    // container under the EngineeringDataCurveFit name; a container that is still
                    // alive is not registered again.
                    context.Project.AddSessionContainer("EngineeringDataCurveFit", this._curveFitContainer, "EngineeringDataCurveFit", "EngineeringDataCurveFit");
                }

                XmlDocument xmlDoc = new XmlDocument();

                XmlElement root;
                XmlNode curveFitsNode;

                try
                {
                    // The configuration file is looked up in the directory of the executing
                    // assembly, not in the process's working directory.
                    string location = System.IO.Directory.GetParent(System.Reflection.Assembly.GetExecutingAssembly().Location).FullName + System.IO.Path.DirectorySeparatorChar +  "EngineeringData.config";

                    // A missing file, a load error or a wrong root element returns false and
                    // leaves the fit map unchanged, while a valid file without a CurveFits element
                    // returns true.
                    if(!System.IO.File.Exists(location))
                    {
                        return false;
                    }
                    xmlDoc.Load(location);
                }
                catch(Exception)
                {
                    return false;
                }

                root = xmlDoc.DocumentElement;

                if(root == null || root.Name != "EngineeringData")
                {
                    return false;
                }

                curveFitsNode = root.SelectSingleNode("CurveFits");

                if(curveFitsNode == null)
                {
                    return true;
                }

                // Only CurveFit elements whose enabled attribute is exactly "true" are read, and
                // entries without both assembly and class attributes are skipped.
                foreach(XmlNode curveFitNode in curveFitsNode.SelectNodes("CurveFit[@enabled=\"true\"]"))
                {
                    if(curveFitNode.Attributes["assembly"] != null && curveFitNode.Attributes["class"] != null)
                    {
                        // The plug-in assembly path is also taken relative to the executing
                        // assembly's directory. This call sits outside the try block, so an error
                        // while loading the assembly propagates out of Initialize and the
                        // remaining entries are not read.
                        System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFrom(System.IO.Directory.GetParent(System.Reflection.Assembly.GetExecutingAssembly().Location).FullName + System.IO.Path.DirectorySeparatorChar + curveFitNode.Attributes["assembly"].Value);

                        if(asm == null)
                        {
                            continue;
                        }

                        try
                        {
                            // CreateInstance treats the class attribute as a full type name and
                            // needs a public parameterless constructor. An object that is not an
                            // ICurveFit comes back null and is ignored, and any exception is
                            // caught by the empty catch, which skips just this entry.
                            ICurveFit curveFit = asm.CreateInstance(curveFitNode.Attributes["class"].Value) as ICurveFit;

                            if(curveFit != null)
                            {
                                string target = "MELMEDEX";

                                if(curveFitNode.Attributes["target"] != null)
                                {
                                    target = curveFitNode.Attributes["target"].Value;
                                }

                                XmlNodeList functions = curveFitNode.SelectNodes("Function");

                                // One instance serves every Function listed and is stored once per
                                // function under target::FUNCTION. Example: with no target
                                // attribute, functions Ogden and Gent give keys MELMEDEX::OGDEN
                                // and MELMEDEX::GENT, both pointing at the same object.
                                if(functions.Count > 0)
                                {
                                    foreach(XmlNode function in functions)
                                    {
                                        string key = target + "::" + function.InnerText.ToUpper();

                                        // A later entry with the same key replaces the earlier
                                        // one, so the order of entries in the configuration
                                        // decides which fit is kept.
                                        if(this._curveFits.ContainsKey(key))
                                        {
                                            this._curveFits.Remove(key);
                                        }

                                        this._curveFits.Add(key, curveFit);
                                    }
                                }
                                else
                                {
                                    // With no Function children the fit is stored under the bare
                                    // target key, which GetCurveFit uses as a fallback and
                                    // GetFunctions does not list.
                                    if(this._curveFits.ContainsKey(target))
                                    {
                                        this._curveFits.Remove(target);
                                    }

                                    this._curveFits.Add(target, curveFit);
                                }
                            }
                        }
                        catch(Exception)
                        {

                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Gets the registered curve fitter for the given reference.
        /// </summary>
        /// <param name="drItem">The item to search for.</param>
        /// <returns>The registered curve fitter for the given reference.</returns>
        public CurveFitRegistry GetRegisteredCurveFitter(DataReference drItem)
        {
            // Looks up the registry by source property data reference; a reference with no
            // registration returns null once the lock is released.
            lock(CurveFitManager.ClassLock)
            {
                if(this._curveFitObjects.ContainsKey(drItem))
                {
                    return this._curveFitObjects[drItem];
                }
            }            

            return null;
        }

        /// <summary>
        /// Gets the source data from curve fit.
        /// </summary>
        /// <param name="curveFitReference">The curve fit reference.</param>
        /// <returns>The source data from curve fit.</returns>
        public DataReference GetSourceDataFromCurveFit(DataReference curveFitReference)
        {
            lock(CurveFitManager.ClassLock)
            {
                // Reverse lookup by linear scan, from a fit object's reference back to the source
                // property data it was created for; it returns the first matching key, or null
                // when no registration holds that fit.
                foreach (KeyValuePair<DataReference, CurveFitRegistry> kvp in this._curveFitObjects)
                {
                    if (kvp.Value.CurveFittedDataReference == curveFitReference)
                    {
                        return kvp.Key;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the curve fit from curve fit data object.
        /// </summary>
        /// <param name="drCurveFitData">The curveFitData.</param>
        /// <returns>The curve fit from CurveFitData.</returns>
        public DataReference GetCurveFitFromCurveFitData(IQueryContext context, DataReference drCurveFitData)
        {
            lock (CurveFitManager.ClassLock)
            {
                // Each registered fit object's CurveFitData property is read through the project
                // and compared with the given table reference, mapping a coefficient table back to
                // the fit object that owns it. Registrations without a fit reference are skipped,
                // and the result is null when none match.
                foreach (KeyValuePair<DataReference, CurveFitRegistry> kvp in this._curveFitObjects)
                {
                    if (kvp.Value.CurveFittedDataReference != null)
                    {
                        DataReference curveFitData = context.Project.GetProperty(kvp.Value.CurveFittedDataReference, "CurveFitData") as DataReference;
                        if (curveFitData == drCurveFitData)
                        {
                            return kvp.Value.CurveFittedDataReference;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Collects the temperatures at which a dependent property's data is defined, in the
        /// project unit system. An unbound property yields an empty list and a missing project unit
        /// system throws. Values are unique within each property data but may repeat across several
        /// of them, so callers remove duplicates themselves.
        /// </summary>
        private List<double> GetUniqueTemperatures(IProtectedContext cmdContext,DataReference drSourceProperty)
        {
            // Find the unique temperature
            List<double> uniqueTemperature = new List<double>();
            IMaterialProperty srcProperty = cmdContext.Project.TryBind<IMaterialProperty>(drSourceProperty);
            if (srcProperty != null)
            {
                // Get Project Unit System

                DataReference unitReference = null;

                // Locks are suspended only while the unit-system query runs and waits, and the
                // using block restores them afterwards.
                using (LockHelper.SuspendLocks(cmdContext))
                {
                    unitReference = Melmedex.Units.Queries.GetProjectUnitSystemQuery.InvokeAndWait(cmdContext);
                }
                Melmedex.Units.DataModel.UnitSystemEntity unitSystem = cmdContext.Project.TryBind<Melmedex.Units.DataModel.UnitSystemEntity>(unitReference);
                if (unitSystem == null)
                {
                    throw new NullReferenceException("No project unit system specified.");
                }
                string projectUnitSystem = unitSystem.UnitSystemName;

                // Every property data of the property is searched, so a property with several data
                // sets contributes temperatures from each of them.
                foreach (IMaterialPropertyData datum in srcProperty.MaterialPropertyDatas)
                {
                    Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(datum);
                    // Property data without a primary independent variable contributes no
                    // temperatures.
                    if (datum.PrimaryIndependent != null)
                    {
                        // Each entry in the UniqueSet of the table sorted on Temperature
                        // contributes the Temperature datum from its row 0, converted to the
                        // project unit system.
                        ISortedVariableTable sortedVariableTable = datum.GetSortedRowSet("Temperature");
                        if (sortedVariableTable.UniqueSet.Count > 0)
                        {
                            foreach (ISortedVariableTable sortedVariableRow in sortedVariableTable.UniqueSet)
                            {
                                /// There will only be one unique collection because the independent are the only variable in the table
                                IDatum tempDatum = sortedVariableRow.GetDatum(0, "Temperature", projectUnitSystem);
                                uniqueTemperature.Add(tempDatum.Value);
                            }
                        }
                    }
                }
            }
            return uniqueTemperature;
        }

        /// <summary>
        /// Updates the dependents property changes.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="drDependentProp">The dependent propertyref.</param>
        public void UpdateDependentPropChanges(IFullContext context, DataReference drDependentProp)
        {
            // Refreshes every live fit object whose dependent collection contains the changed
            // property. ClassLock is taken only inside GetSourceDataFromCurveFit for each match,
            // not around this loop over the registry.
            foreach (KeyValuePair<DataReference, CurveFitRegistry> kvp in this._curveFitObjects)
            {
                if (kvp.Value.CurveFittedDataReference != null && kvp.Value.CurveFittedDataReference.IsAlive)
                {
                    CurveFitDataObject curveFitObj = context.Project.Bind<CurveFitDataObject>(kvp.Value.CurveFittedDataReference);

                    if (curveFitObj != null  && curveFitObj.DependentPropertyColl.Contains(drDependentProp))
                    {
                        EDContainer container = Instance.CurveFitContainer;

                        DataReference propDataRef = Instance.GetSourceDataFromCurveFit(kvp.Value.CurveFittedDataReference);
                        // The fit container is write-locked because UpdateTemperaturePoints adds
                        // and removes rows in the fit's coefficient table. The source property
                        // data's container is read-locked for the whole update, and the write lock
                        // is always taken before the read lock.
                        using (LockHelper.ContainerWriteLock(context, container.ContainerReference))
                        {
                            using (LockHelper.ContainerReadLock(context, propDataRef.Container))
                            {
                                Instance.UpdateTemperaturePoints(context, kvp.Value.CurveFittedDataReference);
                                CurveFitDataDataObject curveFitDataObj = context.Project.TryBind<CurveFitDataDataObject>(curveFitObj.CurveFitData);
                                // Change signals go out only after the rows are rebuilt, and only
                                // while the coefficient table object still binds, so listeners see
                                // both the new dependent list and the table's new display text.
                                if (curveFitDataObj != null)
                                {
                                    curveFitObj.SignalPropertyChanges("DependentPropertyColl");
                                    curveFitDataObj.SignalPropertyChanges("DisplayText");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the dependent table when the dependent added or deleted.
        /// </summary>
        /// <param name="cmdContext">The command context.</param>
        /// <param name="drCurveFitDataObj">The curvefit data object dataref.</param>
        public void UpdateTemperaturePoints(IProtectedContext cmdContext, DataReference drCurveFitDataObj)
        {
            // Builds the union of all dependents' temperatures using exact double equality, so 20
            // and 20.0000001 count as two temperatures. The TryBind result is used without a null
            // check, so the reference must name a live fit object.
            CurveFitDataObject curveFitDataObj = cmdContext.Project.TryBind<CurveFitDataObject>(drCurveFitDataObj);
            List<double> uniqueTemperature = new List<double>();
            // loop through the each dependent
            // Dependent can be change any time. 
            foreach (DataReference drSourceProperty in curveFitDataObj.DependentPropertyColl)
            {
                List<double> tempList = GetUniqueTemperatures(cmdContext, drSourceProperty);
                foreach(double currentVal in tempList)
                {
                    if (!uniqueTemperature.Contains(currentVal))
                    {
                        uniqueTemperature.Add(currentVal);
                    }
                }
            }

            // Adding runs before deleting because AddTemperaturePoints uses the block of the
            // table's first temperature as its template, and deletion may remove that block.
            // Example: a new table has a single block at the placeholder temperature; with
            // dependents at 20 and 100, copies are added at 20 and 100, and then the placeholder
            // block is deleted because its temperature is not in the list.
            AddTemperaturePoints(cmdContext, drCurveFitDataObj, uniqueTemperature);

            // With an empty list every row is removed, and DeleteTemperaturePoints then writes the
            // placeholder rows again.
            DeleteTemperaturePoints(cmdContext, drCurveFitDataObj, uniqueTemperature);
        }


        /// <summary>
        /// Determines whether [is prony curve fit object updated] [the specified command context].
        /// </summary>
        /// <param name="cmdContext">The command context.</param>
        /// <param name="drCurveFitDataObj">The dr curve fit data object.</param>
        public bool IsPronyCurveFitObjectUpdated(IProtectedContext cmdContext, DataReference drCurveFitDataObj)
        {
            // Returns true as soon as one dependent has no temperatures, and also when there are
            // no dependents at all; otherwise it compares the table's shape with the source data's
            // largest Index i value.
            CurveFitDataObject curveFitDataObj = cmdContext.Project.TryBind<CurveFitDataObject>(drCurveFitDataObj);
            List<double> uniqueTemperature = new List<double>();
            // loop through the each dependent
            // Dependent can be change any time. 
            foreach (DataReference drSourceProperty in curveFitDataObj.DependentPropertyColl)
            {
                List<double> tempList = GetUniqueTemperatures(cmdContext, drSourceProperty);
                if (tempList.Count == 0)
                {
                    return true;
                }
                foreach (double currentVal in tempList)
                {
                    if (!uniqueTemperature.Contains(currentVal))
                    {
                        uniqueTemperature.Add(currentVal);
                    }
                }
            }

            if (uniqueTemperature.Count != 0)
            {
                DataReference propertyData = GetSourceDataFromCurveFit(drCurveFitDataObj);
                IMaterialPropertyData propData = cmdContext.Project.TryBind<IMaterialPropertyData>(propertyData);
                // Scans the whole Index i column of the source data for its largest value. Because
                // lastIndexValue starts at 0, a source with only zero or negative values leaves it
                // at 0.
                IVariableDataIter dependentDataIter = propData.GetVariableByType("Index i").Iterator;
                int lastIndexValue = 0;
                while (dependentDataIter.MoveNext())
                {
                    int currentDependetValue;
                    currentDependetValue = dependentDataIter.GetAsInteger();
                    if (currentDependetValue > lastIndexValue)
                    {
                        lastIndexValue = currentDependetValue;
                    }
                }
                IAPISheetIndexedInfo sheetInfo = TabularDataHelper.GetSheetInfo(cmdContext.Project.TryBind<IAPIFilterTabularData>(curveFitDataObj.CurveFitData), string.Empty, null) as IAPISheetIndexedInfo;
                // Rows per temperature block are the table height divided by the temperature
                // count; the leading row and the Residual row are subtracted and the rest is
                // halved, which matches two coefficient rows per index. Example: a height of 12
                // with two temperatures gives 6, then 6 - 1 - 1 = 4, and 4 / 2 = 2, so the
                // source's largest Index i must be 2. Integer division drops any remainder at each
                // step.
                int lastItem = ((sheetInfo.Height / uniqueTemperature.Count) - 1) - 1;
                lastItem = (lastItem/2); 
                // A mismatch returns false, which reports that the table's block size no longer
                // agrees with the source data's largest Index i.
                if (lastIndexValue != lastItem)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Deletes the unused temperature points.
        /// </summary>
        /// <param name="cmdContext">The command context.</param>
        /// <param name="drCurveFitDataObj">The dr curve fit data object.</param>
        /// <param name="temperatureColl">The temperatures to keep.</param>
        /// <summary>
        /// Adds a block of rows for each temperature of the list the fit table lacks: the rows of the first
        /// temperature's block copied with the new temperature and their calculated values undefined.
        /// </summary>
        private void AddTemperaturePoints(IProtectedContext cmdContext, DataReference drCurveFitDataObj, List<double> temperatureColl)
        {
            // Nothing is added when the sheet cannot be opened for writing or the table has no
            // Temperature values, because there is then no block to copy.
            CurveFitDataObject curveFitDataObj = cmdContext.Project.TryBind<CurveFitDataObject>(drCurveFitDataObj);
            IAPITabularData filterData = cmdContext.Project.TryBind<IAPITabularData>(curveFitDataObj.CurveFitData);
            IAPISheetInfo sheet = TabularDataHelper.GetSheetInfo(filterData, string.Empty, null);
            IAPISheet sheetRows = (filterData as IAPITabularDataWrite).GetSheet(sheet);
            if (sheetRows == null)
            {
                return;
            }
            IAPIVariable temperatureVariable = sheetRows.GetVariable("Temperature");
            List<double> existing = new List<double>();
            IAPIVariableDataIter tempIter = TabularDataHelper.GetVariableDataIter(filterData, sheet, "Temperature", null);
            // Temperatures are read in row order, so existing[row] lines up with the sheet row of
            // the same index.
            while (tempIter.MoveNext())
            {
                existing.Add(tempIter.GetAsDouble());
            }
            if (existing.Count == 0)
            {
                return;
            }
            // The template block is every row whose temperature equals row 0's temperature. Rows
            // are matched by value, not by position, so the block need not be contiguous.
            List<int> firstBlock = new List<int>();
            for (int row = 0; row < existing.Count; row++)
            {
                if (existing[row] == existing[0])
                {
                    firstBlock.Add(row);
                }
            }
            foreach (double temperature in temperatureColl)
            {
                // Temperatures already in the table are skipped, and adding each new one to
                // existing below also skips any repeat later in the list.
                if (existing.Contains(temperature))
                {
                    continue;
                }
                foreach (int sourceRow in firstBlock)
                {
                    // The new row is taken to be the last one, Height minus one. Template rows
                    // keep their indices because rows are only appended.
                    sheetRows.AddRow(-1);
                    int newRow = sheetRows.Height - 1;
                    IAPIVariable calculatedValue = sheetRows.GetVariable(CALCULATED_VALUE);
                    // Descriptive columns are copied from the template row. A column this table
                    // lacks, such as the seed columns on non-seed fits or Index i on non-Prony
                    // fits, comes back null and is skipped, as is a template row beyond the
                    // column's stored values.
                    foreach (string name in new[] { COEFFICENT_NAME, SEED_VALUE, SEED_UNIT, FIX_SEED_VALUE, CALCULATED_UNIT, QUANTITY_TYPE, "Index i" })
                    {
                        IAPIVariable column = sheetRows.GetVariable(name);
                        if (column != null && sourceRow < column.Values.Count)
                        {
                            column.Values[newRow] = column.Values[sourceRow];
                        }
                    }
                    // The new row gets the new temperature, and its Calculated Value is reset to
                    // the literal AddUndefinedRow names UndefinedValue, so copied blocks start
                    // without a fit result.
                    temperatureVariable.SetDoubleData(newRow, temperature);
                    if (calculatedValue != null)
                    {
                        calculatedValue.SetDoubleData(newRow, 7.888609052210118E-31);
                    }
                }
                existing.Add(temperature);
            }
        }

        /// <summary>
        /// Removes every row whose temperature is not in the list. If that empties the table, the
        /// placeholder rows are rebuilt from the source property data by AddUndefinedRow.
        /// </summary>
        private void DeleteTemperaturePoints(IProtectedContext cmdContext, DataReference drCurveFitDataObj, List<double> temperatureColl)
        {

            CurveFitDataObject curveFitDataObj = cmdContext.Project.TryBind<CurveFitDataObject>(drCurveFitDataObj);
            IAPITabularData filterData = cmdContext.Project.TryBind<IAPITabularData>(curveFitDataObj.CurveFitData);
            IAPISheetInfo sheet = TabularDataHelper.GetSheetInfo(filterData, string.Empty, null);
            List<int> rowTobeRemoved = new List<int>();
            IAPIVariableDataIter tempIter = TabularDataHelper.GetVariableDataIter(filterData, sheet, "Temperature", null);
            int indx = -1;
            while (tempIter.MoveNext())
            {
                indx++;
                // Indices are recorded as they will be after earlier removals: each recorded row
                // decrements indx, so removing in ascending order hits the right rows. Example:
                // temperatures [10, 20, 30, 20] keeping {10, 30} record 1 and 2; removing row 1
                // leaves [10, 30, 20], whose row 2 is the second 20.
                if (!temperatureColl.Contains(tempIter.GetAsDouble()))
                {
                    rowTobeRemoved.Add(indx);
                    indx--;
                }
            }
            IAPISheet sheetRows = (filterData as IAPITabularDataWrite).GetSheet(sheet);
            // Removal must keep the list order for the adjusted indices to stay correct.
            foreach (int indexVal in rowTobeRemoved)
            {
                sheetRows.RemoveRow((uint)indexVal);
            }

            // re checking the remove row empty or not
            tempIter = TabularDataHelper.GetVariableDataIter(filterData, sheet, "Temperature", null);
            // The iterator is fetched again because rows were removed; an empty Temperature column
            // means no block was kept.
            if (TabularDataHelper.GetVariableSize(tempIter) == 0)
            {
               DataReference propertyData = GetSourceDataFromCurveFit(drCurveFitDataObj);
               IMaterialPropertyData propData =  cmdContext.Project.TryBind<IMaterialPropertyData>(propertyData);
               // If the source property data cannot be bound, the table is left empty.
               if (propData == null)
               {
                   return;
               }
               AddUndefinedRow(cmdContext, propData, filterData as IAPIFilterTabularData);
            }

        }

        /// <summary>
        /// Creates a new CurveFitDataObject with the given configuration and registers it.
        /// </summary>
        /// <param name="context">The context in which the creation is taking place.</param>
        /// <param name="propertyData">A reference tothe MaterialProperty or MaterialPropertyData for which the fit will be performed.</param>
        /// <param name="type">The type of fit.</param>
        /// <param name="definition">The definition of the fit.</param>
        /// <returns>The newly created fit.</returns>
        public DataReference CreateCurveFitDataObject(IFullContext context, DataReference propertyDataReference, string type, string definition)
        {
            // The lock covers only these two checks; the table and fit object are built after it
            // is released.
            lock(CurveFitManager.ClassLock)
            {
                // If propertyDataReference is null, there is nothing to fit
                if (propertyDataReference == null)
                {
                    return null;
                }

                // If we've already got a CurveFitDataObject for the target data, return that
                if(this._curveFitObjects.ContainsKey(propertyDataReference))
                {
                    // A source that is already registered gets its existing fit back, whatever
                    // type and definition were asked for.
                    return this._curveFitObjects[propertyDataReference].CurveFittedDataReference;
                }
            }

            // Do the creation
            return CreateCurveFitDataObjectInternals(context, propertyDataReference, type, definition).GetDataReference();
        }

        /// <summary>
        /// Creates a new CurveFitDataObject with the given configuration.
        /// </summary>
        /// <param name="context">The context in which the creation is taking place.</param>
        /// <param name="propertyData">A reference tothe MaterialProperty or MaterialPropertyData for which the fit will be performed.</param>
        /// <param name="type">The type of fit.</param>
        /// <param name="definition">The definition of the fit.</param>
        /// <returns>The newly created fit.</returns>
        public CurveFitDataObject CreateCurveFitDataObjectInternals(IFullContext context, DataReference propertyDataReference, string type, string definition)
        {
            CurveFitDataObject curveFitDataObj = null;
            DataReference drPropertyReference = Util.GetOwnerProperty(context, propertyDataReference);
            // Get the option the user selected in the request
            CurveFitOption theFit = null;

            // The owner property is queried for available fits, with the given property data
            // passed as the sheet reference. The first option matching both type and definition is
            // used, and break disposes the iterator, releasing ClassLock. If none matches, theFit
            // stays null and is still stored in the registry below.
            foreach (CurveFitOption option in this.GetAvailableFits(context, drPropertyReference, propertyDataReference))
            {
                if (option.Type == type && option.Definition == definition )
                {
                    theFit = option;
                    break;
                }
            }
            DataReference UnitReference = null;
            // As in GetUniqueTemperatures and AddUndefinedRow, the project unit system is queried
            // with locks suspended; a project without one throws before any table is built or
            // registered.
            using (LockHelper.SuspendLocks(context))
            {
                UnitReference = Melmedex.Units.Queries.GetProjectUnitSystemQuery.InvokeAndWait(context);
            }
            Melmedex.Units.DataModel.UnitSystemEntity unitSystem = context.Project.TryBind<Melmedex.Units.DataModel.UnitSystemEntity>(UnitReference);
            if (unitSystem == null)
            {
                throw new NullReferenceException("No project unit system specified.");
            }
            string projectUnitSystem = unitSystem.UnitSystemName;
            IMaterialProperty propData = context.Project.TryBind<IMaterialProperty>(drPropertyReference);
            IMaterialPropertyData sourcePropData = context.Project.TryBind<IMaterialPropertyData>(propertyDataReference);
            // The coefficient table is a new FilterTabularData named after the source property
            // data, with a single sheet named by its type name.
            FilterTabularData tabularData = new FilterTabularData();
            tabularData.SetName(sourcePropData.Name);
            IAPISheet sheetData;
            // For Chaboche kinematic hardening the sheet gets the source qualifiers except Number
            // of Kinematic Models and source; for Prony, all except Number of Terms; for any other
            // type the source qualifier list is passed unchanged.
            if (IsChabocheKinematicHardening(sourcePropData))
            {
                IQualifierColl qualifierCollection = new QualifierCollClass();
                IQualifierIter theMainSheetQualifier = sourcePropData.QualifierList;
                // Normalized or AbsoluteError is not applicable to Chaboche Kinematic Hardening
                while (theMainSheetQualifier != null && theMainSheetQualifier.MoveNext())
                {
                    var current = theMainSheetQualifier.Current;
                    if (current.Name == "Number of Kinematic Models" ||
                        current.Name == "source")
                    {
                        continue;
                    }
                    // Each kept qualifier is copied by name and qualification into a new
                    // QualifierClass in the new collection.
                    IQualifier qualifier = qualifierCollection.AddNew();
                    (qualifier as QualifierClass).Name = current.Name;
                    (qualifier as QualifierClass).Qualification = current.Qualification;
                }
                sheetData = tabularData.AddSheet(sourcePropData.TypeName, qualifierCollection.Iterator);
            }
            else if (sourcePropData.TypeName == "Prony")
            {
                IQualifierColl qualifierCollection = new QualifierCollClass();
                IQualifierIter theMainSheetQualifier = sourcePropData.QualifierList;
                while (theMainSheetQualifier != null && theMainSheetQualifier.MoveNext())
                {
                    var current = theMainSheetQualifier.Current;
                    if (current.Name == "Number of Terms")
                    {
                        continue;
                    }
                    IQualifier qualifier = qualifierCollection.AddNew();
                    (qualifier as QualifierClass).Name = current.Name;
                    (qualifier as QualifierClass).Qualification = current.Qualification;
                }
                sheetData = tabularData.AddSheet(sourcePropData.TypeName, qualifierCollection.Iterator);
            }
            else
                sheetData = tabularData.AddSheet(sourcePropData.TypeName, sourcePropData.QualifierList);

            // An Error Norm for Fit qualifier is added, offering Normalized Error and Absolute
            // Error with Normalized Error selected, unless the sheet already has one or the data
            // is Chaboche kinematic hardening.
            if (TabularDataHelper.GetQualifier((sheetData as IAPISheetInfo).QualifierList, "Error Norm for Fit") == null && !IsChabocheKinematicHardening(sourcePropData))
            {
                QualifierClass normalizedQualifier = new QualifierClass();
                normalizedQualifier.Name = "Error Norm for Fit";
                normalizedQualifier.QualificationOptions.Add("Normalized Error");
                normalizedQualifier.QualificationOptions.Add("Absolute Error");
                normalizedQualifier.Qualification = "Normalized Error";//DefaultOption in the qualification option
                sheetData.AddQualifier(normalizedQualifier);
            }
            //// create name column
            IAPIVariable coefficientNameVariable = sheetData.AddVariable(CurveFitManager.COEFFICENT_NAME, null);
            (coefficientNameVariable as Melviren.TabularData.Data.Implementation.Variable).DataType = IAPIDatamType.DatamTypeString;
            // Coefficient Name and Temperature are the only columns marked as not dependent.
            coefficientNameVariable.SetDependent(false);

            // create temperature column
            IAPIVariable temperatureVariable = sheetData.AddVariable("Temperature", null);
            (temperatureVariable as Melviren.TabularData.Data.Implementation.Variable).DataType = IAPIDatamType.DatamTypeDouble;
            temperatureVariable.SetDependent(false);

            // Only Prony tables get an integer Index i column, which AddUndefinedRow,
            // AddTemperaturePoints and IsPronyCurveFitObjectUpdated read.
            if (sourcePropData.TypeName == "Prony")
            {
                IAPIVariable iVariable = sheetData.AddVariable("Index i", null);
                (iVariable as Melviren.TabularData.Data.Implementation.Variable).DataType = IAPIDatamType.DatamTypeInteger;
            }

            // Seed columns exist only when IsSeedValueValid holds, and AddUndefinedRow checks the
            // same condition before writing them, so the two places must stay in agreement.
            if (IsSeedValueValid(sourcePropData))
            {
                IAPIVariable seedValueVariable = sheetData.AddVariable(CurveFitManager.SEED_VALUE, null);
                (seedValueVariable as Melviren.TabularData.Data.Implementation.Variable).DataType = IAPIDatamType.DatamTypeDouble;

                IAPIVariable seedUnitVariable = sheetData.AddVariable(CurveFitManager.SEED_UNIT, null);
                (seedUnitVariable as Melviren.TabularData.Data.Implementation.Variable).DataType = IAPIDatamType.DatamTypeString;

                IAPIVariable fixSeedVariable = sheetData.AddVariable(CurveFitManager.FIX_SEED_VALUE, null);
                (fixSeedVariable as Melviren.TabularData.Data.Implementation.Variable).DataType = IAPIDatamType.DatamTypeBool;
            }

            // Calculated Value, Calculated Unit and Quantity Type are added for every fit type.
            IAPIVariable calculatedValueVariable = sheetData.AddVariable(CurveFitManager.CALCULATED_VALUE, null);
            (calculatedValueVariable as Melviren.TabularData.Data.Implementation.Variable).DataType = IAPIDatamType.DatamTypeDouble;
            
            IAPIVariable calculatedUnitVariable = sheetData.AddVariable(CurveFitManager.CALCULATED_UNIT, null);
            (calculatedUnitVariable as Melviren.TabularData.Data.Implementation.Variable).DataType = IAPIDatamType.DatamTypeString;

            IAPIVariable quantityTypeVariable = sheetData.AddVariable(CurveFitManager.QUANTITY_TYPE, null);
            (quantityTypeVariable as Melviren.TabularData.Data.Implementation.Variable).DataType = IAPIDatamType.DatamTypeString;

            // Placeholder rows are written before the table is wrapped in data objects, so the new
            // fit starts with one row per coefficient plus a Residual row.
            AddUndefinedRow(context, sourcePropData, tabularData);

            CurveFitRegistry updatedRegistry = null;
            // The data objects are created and the registry is updated under one lock, so a reader
            // holding ClassLock sees the registration only once its fit object exists.
            lock (CurveFitManager.ClassLock)
            {
                // The table object goes into the curve-fit container first, and the fit object is
                // then created with the table's reference, which ties each fit to its own table.
                CurveFitDataDataObject curveFitData = new CurveFitDataDataObject(tabularData, "FilterDataObject", this._curveFitContainer);

                if (curveFitData != null)
                {
                    curveFitDataObj = new CurveFitDataObject(curveFitData.GetDataReference(), tabularData, this._curveFitContainer);

                    if (curveFitDataObj != null)
                    {
                        // Another caller may have registered the same source after the check in
                        // CreateCurveFitDataObject. In that case the entry is replaced, and the
                        // replaced fit and its charts are deleted below.
                        if(this._curveFitObjects.ContainsKey(propertyDataReference))
                        {
                            updatedRegistry = this._curveFitObjects[propertyDataReference];
                            this._curveFitObjects[propertyDataReference] = new CurveFitRegistry(theFit, curveFitDataObj.GetDataReference());
                        }
                        else
                        {
                            this._curveFitObjects.Add(propertyDataReference, new CurveFitRegistry(theFit, curveFitDataObj.GetDataReference()));
                        }
                    }
                }
            }

            // The replaced fit is deleted only after the lock is released, and its object is
            // prepared and removed from the container only if it still binds; its charts are
            // removed in either case.
            if (updatedRegistry != null)
            {
                Addin.GraphingManager.DeleteChartsForSourceData(context, updatedRegistry.CurveFittedDataReference, false);
                CurveFitDataObject oldFitObj = context.Project.TryBind<CurveFitDataObject>(updatedRegistry.CurveFittedDataReference);
                if (oldFitObj != null)
                {
                    oldFitObj.PrepareForDeletion(this._curveFitContainer);
                    this._curveFitContainer.DeleteDataObject(oldFitObj);
                }
            }

            // A graphable data object is created for every new fit, including one that has just
            // replaced an earlier registration.
            Addin.GraphingManager.CreateGraphableDataObject(context, curveFitDataObj.GetDataReference());

            return curveFitDataObj;
        }

        /// <summary>
        /// Determines whether [is chaboche kinematic hardening] [the specified qualifier].
        /// </summary>
        /// <param name="sheetInfo">The current sheet.</param>
        /// <returns>
        ///   <c>true</c> if [is chaboche kinematic hardening] [the specified sheetInfo]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsChabocheKinematicHardening(IAPISheetInfo sheetInfo)
        {
            // True only for a sheet named Kinematic Hardening whose Definition qualifier is
            // Chaboche; a null sheet or null qualifier list gives false, and name and
            // qualification comparisons are case-sensitive.
            if (sheetInfo != null && sheetInfo.Name == "Kinematic Hardening")
            {
                IAPIQualifierIter qualifierList = sheetInfo.QualifierList;
                while (qualifierList != null && qualifierList.MoveNext())
                {
                    var current = qualifierList.Current;
                    if (current.Name == "Definition" && current.Qualification == "Chaboche")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is prony series] [the specified qualifier].
        /// </summary>
        /// <param name="sheetInfo">The current sheet.</param>
        /// <returns>
        ///   <c>true</c> if [is prony series] [the specified sheetInfo]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPronySeries(IAPISheetInfo sheetInfo)
        {            
            // True only for a sheet named Prony whose Definition is Shear Relaxation or Volumetric
            // Relaxation; other definitions, a missing Definition qualifier or a null sheet give
            // false.
            if(sheetInfo != null &&           
                sheetInfo.Name == "Prony")
            {
                {
                    IAPIQualifierIter qualifierList = sheetInfo.QualifierList;
                    while (qualifierList != null && qualifierList.MoveNext())
                    {
                        var current = qualifierList.Current;
                        if (current.Name == "Definition")
                        {
                            if (current.Qualification == "Shear Relaxation"
                                || current.Qualification == "Volumetric Relaxation")
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is seed value valid] [the specified qualifier].
        /// </summary>
        /// <param name="sheetInfo">The qualifier.</param>
        /// <returns>
        ///   <c>true</c> if [is seed value valid] [the specified qualifier]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSeedValueValid(IAPISheetInfo sheetInfo)
        {
            // The sheet must not be null, since Name is read without a check. Ogden, Gent,
            // Chaboche kinematic hardening and Prony fits get seed columns, and every other type
            // does not.
            if (sheetInfo.Name == "Ogden" ||
                sheetInfo.Name == "Gent"  ||
                IsChabocheKinematicHardening(sheetInfo) ||
                sheetInfo.Name == "Prony")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Adds the undefined row to the filter data.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="sourcePropData">The source property data</param>
        /// <param name="curveFitTabularData">The filter data.</param>
        private void AddUndefinedRow(IProtectedContext context, IMaterialPropertyData sourcePropData, IAPIFilterTabularData curveFitTabularData)
        {
            // Marker written into every numeric cell whose value is not yet known: temperatures,
            // seeds and calculated values. AddTemperaturePoints writes the same literal into
            // copied Calculated Value cells, so the two must match.
            const double UndefinedValue = 7.888609052210118E-31;

            IAPITabularDataWrite iTablularDataWrite = curveFitTabularData as IAPITabularDataWrite;
            IAPISheetInfo sheetInfo = TabularDataHelper.GetSheetInfo(curveFitTabularData, string.Empty, null);
            IAPISheet sheet = iTablularDataWrite.GetSheet(sheetInfo);

            // Index i and the seed columns exist only for the fit types
            // CreateCurveFitDataObjectInternals gave them to, so below they are written only under
            // those same conditions.
            IAPIVariable temperatureVariable = TabularDataHelper.GetVariable(iTablularDataWrite, sheetInfo, "Temperature", null);
            IAPIVariable coeffVariable = TabularDataHelper.GetVariable(iTablularDataWrite, sheetInfo, COEFFICENT_NAME, null);
            IAPIVariable seedValueVariable = TabularDataHelper.GetVariable(iTablularDataWrite, sheetInfo, SEED_VALUE, null);
            IAPIVariable seedUnitVariable = TabularDataHelper.GetVariable(iTablularDataWrite, sheetInfo, SEED_UNIT, null);
            IAPIVariable fixSeedValueVariable = TabularDataHelper.GetVariable(iTablularDataWrite, sheetInfo, FIX_SEED_VALUE, null);
            IAPIVariable calculatedValueVariable = TabularDataHelper.GetVariable(iTablularDataWrite, sheetInfo, CALCULATED_VALUE, null);
            IAPIVariable calculatedUnitVariable = TabularDataHelper.GetVariable(iTablularDataWrite, sheetInfo, CALCULATED_UNIT, null);
            IAPIVariable quantityTypeVariable = TabularDataHelper.GetVariable(iTablularDataWrite, sheetInfo, QUANTITY_TYPE, null);

            IAPIVariable iVariable = TabularDataHelper.GetVariable(iTablularDataWrite, sheetInfo, "Index i", null);
            DataReference UnitReference = null;
            using (LockHelper.SuspendLocks(context))
            {
                UnitReference = Melmedex.Units.Queries.GetProjectUnitSystemQuery.InvokeAndWait(context);
            }
            Melmedex.Units.DataModel.UnitSystemEntity unitSystem = context.Project.TryBind<Melmedex.Units.DataModel.UnitSystemEntity>(UnitReference);
            if (unitSystem == null)
            {
                throw new NullReferenceException("No project unit system specified.");
            }
            string currentUnitSystem = unitSystem.UnitSystemName;
            // Rows are written at a running index starting from 0, so the sheet must be empty on
            // entry. Both callers meet this: one passes a freshly built table, the other calls
            // this only after the Temperature column has been emptied.
            uint rowNum = 0;
            uint index = 0;
            // Prony layout: a leading row for the modulus at time infinity with Index i 0, then,
            // for each distinct Index i value, one row per source variable other than Temperature
            // and Index i, then the Residual row. Example: Index i values 1 and 2 with two other
            // variables give 1 + 2 × 2 + 1 = 6 rows.
            if (sourcePropData.TypeName == "Prony")
            {   
                sheet.AddRow(-1);  
                temperatureVariable.SetDoubleData(index, UndefinedValue);
                // When the definition method is neither Shear Relaxation nor Volumetric
                // Relaxation, the leading row's coefficient name is left unset.
                if(sourcePropData.DefinitionMethod == "Shear Relaxation")
                    coeffVariable.SetStringData(index, "SQRT(Shear Modulus at Time ∞)");
                else if (sourcePropData.DefinitionMethod == "Volumetric Relaxation")
                    coeffVariable.SetStringData(index, "SQRT(Bulk Modulus at Time ∞)");
                iVariable.SetIntegerData(index, 0);
                string cuurentUnit = string.Empty;
                if (IsSeedValueValid(sourcePropData))
                {
                    seedValueVariable.SetDoubleData(index, UndefinedValue);
                    seedUnitVariable.SetStringData(index, cuurentUnit);
                    fixSeedValueVariable.SetBooleanData(index, false);
                }
                calculatedValueVariable.SetDoubleData(index, UndefinedValue);
                calculatedUnitVariable.SetStringData(index, cuurentUnit);
                quantityTypeVariable.SetStringData(index, string.Empty);
                index++;

                // The source property data must have an Index i variable for Prony data, since its
                // iterator is used without a check.
                IAPIVariableDataIter indepColIter = sourcePropData.GetVariableByType("Index i").Iterator; 
                List<int> IndexList = new List<int>();
                // Distinct Index i values are kept in first-seen order, so each value gets a
                // single block however many source rows carry it.
                while (indepColIter.MoveNext())
                {
                    if (!IndexList.Contains(indepColIter.GetAsInteger()))
                    {
                        IndexList.Add(indepColIter.GetAsInteger());
                    }
                }

                foreach (int currIndex in IndexList)
                {
                    foreach (IDataVariable iCoeff in sourcePropData.Variables)
                    {
                        if (iCoeff.TypeName == "Temperature" || iCoeff.TypeName == "Index i")
                        {
                            continue;
                        }
                        else
                        {
                            sheet.AddRow(-1);

                            temperatureVariable.SetDoubleData(index, UndefinedValue);

                            // Relative Moduli(i) is shown as a square-root modulus name that
                            // follows the definition method; every other variable keeps its type
                            // name as the coefficient name.
                            if (iCoeff.TypeName == "Relative Moduli(i)")
                            {
                                if(sourcePropData.DefinitionMethod == "Shear Relaxation")
                                    coeffVariable.SetStringData(index, "SQRT(Shear Modulus(i))");
                                else if(sourcePropData.DefinitionMethod == "Volumetric Relaxation")
                                    coeffVariable.SetStringData(index, "SQRT(Bulk Modulus(i))");
                            }
                            else
                                coeffVariable.SetStringData(index, iCoeff.TypeName);
                            iVariable.SetIntegerData(index, currIndex);
                            cuurentUnit = string.Empty;
                            // Units come from the variable's quantity type in the project unit
                            // system, and a variable without a quantity type gets an empty unit
                            // string.
                            if (!string.IsNullOrEmpty(iCoeff.QuantityType))
                            {
                                cuurentUnit = UnitsManager.GetQuantityUnitForUnitSystem(currentUnitSystem, iCoeff.QuantityType);
                            }
                            if (IsSeedValueValid(sourcePropData))
                            {
                                seedValueVariable.SetDoubleData(index, UndefinedValue);
                                seedUnitVariable.SetStringData(index, cuurentUnit);
                                fixSeedValueVariable.SetBooleanData(index, false);
                            }
                            calculatedValueVariable.SetDoubleData(index, UndefinedValue);
                            calculatedUnitVariable.SetStringData(index, cuurentUnit);                            
                            quantityTypeVariable.SetStringData(index, iCoeff.QuantityType);
                            index++;
                        }
                    }
                }                                
            }
            else
            {
                //Adding row for Dependents and CurveFit Coefficents
               foreach (IDataVariable iCoeff in sourcePropData.Variables)
               {
                   // Non-Prony layout: one row per source variable except Temperature, in the
                   // source's variable order, followed by the Residual row. Example: source
                   // variables Temperature, C1 and C2 give the rows C1, C2 and Residual.
                   if (iCoeff.TypeName == "Temperature")
                   {
                       continue;
                   }
                   else
                   {
                       sheet.AddRow(-1);

                       temperatureVariable.SetDoubleData(index, UndefinedValue);
                       coeffVariable.SetStringData(index, iCoeff.TypeName);
                       string cuurentUnit = string.Empty;
                       if (!string.IsNullOrEmpty(iCoeff.QuantityType))
                       {
                           cuurentUnit = UnitsManager.GetQuantityUnitForUnitSystem(currentUnitSystem, iCoeff.QuantityType);
                       }
                       if (IsSeedValueValid(sourcePropData))
                       {
                           seedValueVariable.SetDoubleData(index, UndefinedValue);
                           seedUnitVariable.SetStringData(index, cuurentUnit);
                           fixSeedValueVariable.SetBooleanData(index, false);
                       }
                       calculatedValueVariable.SetDoubleData(index, UndefinedValue);
                       calculatedUnitVariable.SetStringData(index, cuurentUnit);                       
                       quantityTypeVariable.SetStringData(index, iCoeff.QuantityType);

                       index++;
                   }
               }
            }
            //Adding a row for Residual
            sheet.AddRow(-1);
            // The Residual row ends every layout; it leaves Index i and Quantity Type unset and
            // writes empty units.
            temperatureVariable.SetDoubleData(index, UndefinedValue);
            coeffVariable.SetStringData(index, CurveFitManager.RESIDUAL);
            if (IsSeedValueValid(sourcePropData))
            {
                seedValueVariable.SetDoubleData(index, UndefinedValue);
                seedUnitVariable.SetStringData(index, string.Empty);
                fixSeedValueVariable.SetBooleanData(index, false);
            }
            calculatedValueVariable.SetDoubleData(index ,UndefinedValue);
            calculatedUnitVariable.SetStringData(index, string.Empty);
            index++;
            rowNum++;
        }

        /// <summary>
        /// Duplicates the curve fits from one material to another when a material is
        /// duplicated that had curve fits on its material properties.
        /// </summary>
        /// <param name="context">The context into which the material should be duplicated.</param>
        /// <param name="targetMaterial">The target material into which the curve fits should be added.</param>
        /// <param name="sourceMaterial">The source material which should have had curve fits added.</param>
        public void DuplicateCurFits(IFullContext context, IMaterial targetMaterial, IMaterial sourceMaterial)
        {
            // loop through the source material property
            foreach (IMaterialProperty srcMatProp in sourceMaterial.MaterialProperties)
            {
                // Only property data with a registered fit is copied. The target property and
                // property data are found by the source's type name and qualifiers, and neither
                // lookup result is checked for null.
                foreach (IMaterialPropertyData srcMatPropData in srcMatProp.MaterialPropertyDatas)
                {
                    DataReference srcMatPropDataRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(srcMatPropData.ID);
                    if (this._curveFitObjects.ContainsKey(srcMatPropDataRef))
                    {
                        CurveFitRegistry cuvFitRegObj = this._curveFitObjects[srcMatPropDataRef];
                        CurveFitDataObject curveFitDataObj = context.Project.Bind<CurveFitDataObject>(cuvFitRegObj.CurveFittedDataReference);
                        IMaterialProperty targetMatProp = targetMaterial.GetPropertyByType(srcMatProp.TypeName);
                        IMaterialPropertyData targetMatPropData = targetMatProp.GetMaterialPropertyDataByQualifier(srcMatPropData.TypeName, srcMatPropData.QualifierColl);
                        DataReference targetMatPropDataRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(targetMatPropData.ID);
                        // Get all the parameters from the source data
                        DataReference srcCurveFitRef = CreateCurveFitDataObject(context, targetMatPropDataRef, cuvFitRegObj.Option.Type, cuvFitRegObj.Option.Definition);

                        // When the target data already had a fit, CreateCurveFitDataObject returns
                        // that fit, and its dependent list is then replaced below.
                        if (srcCurveFitRef != null)
                        {
                            CurveFitDataObject CurveFitDataObj = context.Project.Bind<CurveFitDataObject>(srcCurveFitRef);
                            List<DataReference> newDependents = new List<DataReference>();
                            // Dependents are remapped by property type name: each source dependent
                            // becomes the target material's property of the same type.
                            foreach (DataReference dependentDataRef in curveFitDataObj.DependentPropertyColl)
                            {
                                IMaterialProperty dependtMatProp = context.Project.TryBind<IMaterialProperty>(dependentDataRef);
                                DataReference tarMatDependRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(targetMaterial.GetPropertyByType(dependtMatProp.TypeName).ID);
                                newDependents.Add(tarMatDependRef);
                            }
                            // add all the dependents to the newly created curvefit data object
                            CurveFitDataObj.DependentPropertyColl = new DataReferenceSet(newDependents);


                            // Values are written inside a batch update on the target property
                            // data, which ends when the using block disposes it.
                            using (IDisposable batchUpdater = ((EDBaseClass)targetMatPropData).BeginBatchUpdate())
                            {
                                // remove all the rows form the newly created curve fit data object
                                if (targetMatPropData.RowsCount > 0)
                                {
                                    // The target property data's existing rows are removed first,
                                    // so after the copy it holds values taken from the source
                                    // fit's calculated results.
                                    targetMatPropData.RemoveRows(0, (uint)targetMatPropData.RowsCount - 1, false);
                                }
                                // Both coefficient tables are bound as writable tabular data, but
                                // only the target's Error Norm for Fit qualifier is changed here.
                                IAPITabularDataWrite targetfilterData = context.Project.TryBind<IAPITabularDataWrite>(CurveFitDataObj.CurveFitData);
                                IAPITabularDataWrite srcFilterData = context.Project.TryBind<IAPITabularDataWrite>(curveFitDataObj.CurveFitData);
                                uint targetSheetRow = 0;

                                IAPISheetInfoIter srcSheetCollection = srcFilterData.GetSheetInfoIter();
                                IAPISheetInfoIter targetSheetCollection = targetfilterData.GetSheetInfoIter();
                                string errorNormQualifier = string.Empty;
                                // Source and target sheets are matched by name. The target
                                // iterator is not reset between source sheets, so each search
                                // starts after the previous match, and sheets are paired only when
                                // both tables list them in the same order.
                                while (srcSheetCollection.MoveNext())
                                {
                                    IAPISheetInfo srcSheeInfo = srcSheetCollection.Current;

                                    IAPISheetInfo targetSheetInfo = null;
                                    while (targetSheetCollection.MoveNext())
                                    {
                                        if (targetSheetCollection.Current.Name.Equals(srcSheetCollection.Current.Name))
                                        {
                                            targetSheetInfo = targetSheetCollection.Current;
                                            break;
                                        }
                                    }                                    
                                    // The source sheet's Error Norm for Fit selection is copied
                                    // onto the target sheet's qualifier when the two differ, so
                                    // the copied fit keeps the same error setting.
                                    IAPIQualifierIter srcQualifierList = srcSheeInfo.QualifierList;
                                    srcQualifierList.Reset();
                                    while (srcQualifierList.MoveNext())
                                    {
                                        if (srcQualifierList.Current.Name.Equals("Error Norm for Fit"))
                                        {
                                            errorNormQualifier = srcQualifierList.Current.Qualification;
                                            break;
                                        }
                                    }
                                    if (targetSheetInfo != null)
                                    {
                                        IAPIQualifierIter targetQualifierList = targetSheetInfo.QualifierList;
                                        while (targetQualifierList.MoveNext())
                                        {
                                            if (targetQualifierList.Current.Name.Equals("Error Norm for Fit"))
                                            {
                                                if (targetQualifierList.Current.Qualification.Equals(errorNormQualifier))
                                                {
                                                    break;
                                                }
                                                else
                                                {
                                                    ((Melviren.TabularData.Data.Implementation.Qualifier)targetQualifierList.Current).Qualification = errorNormQualifier;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    // The Temperature, Coefficient Name, Calculated Value and
                                    // Calculated Unit iterators of the source table advance
                                    // together, one row per step.
                                    IAPIVariableDataIter srcTempIter = TabularDataHelper.GetVariableDataIter(srcFilterData, srcSheeInfo, "Temperature", null);
                                    IAPIVariableDataIter srcCoeffIter = TabularDataHelper.GetVariableDataIter(srcFilterData, srcSheeInfo, CurveFitManager.COEFFICENT_NAME, null);
                                    IAPIVariableDataIter srcCalcValueIter = TabularDataHelper.GetVariableDataIter(srcFilterData, srcSheeInfo, CurveFitManager.CALCULATED_VALUE, null);
                                    IAPIVariableDataIter srcCalcUnitIter = TabularDataHelper.GetVariableDataIter(srcFilterData, srcSheeInfo, CurveFitManager.CALCULATED_UNIT, null);
                                                                        
                                    IMaterialVariable tarTempVariable = targetMatPropData.GetMaterialVariableByType("Temperature");

                                    // columnCount counts coefficient rows in the current
                                    // temperature block; once Dependents.Count of them have been
                                    // read, the next row is skipped and the target row advances.
                                    // The loop bound counts rows, not iterations, so the end is
                                    // found when MoveNext returns false.
                                    int rowCount = TabularDataHelper.GetVariableSize(srcTempIter);
                                    int columnCount = 1;
                                    for (int i = 0; i < rowCount; i++)
                                    {
                                        if (!srcTempIter.MoveNext())
                                        {
                                            break;
                                        }
                                        srcCoeffIter.MoveNext();
                                        srcCalcValueIter.MoveNext();
                                        srcCalcUnitIter.MoveNext();

                                        string varType = srcCoeffIter.Current as string;
                                        double varValue = Convert.ToDouble(srcCalcValueIter.Current);
                                        string unit = srcCalcUnitIter.Current as string;
                                        // A coefficient name with no matching variable on the
                                        // target writes nothing but still counts toward the block.
                                        IMaterialVariable tarDepntVariable = targetMatPropData.GetMaterialVariableByType(varType);
                                        if (tarDepntVariable != null)
                                        {
                                            double valTemp = Convert.ToDouble(srcTempIter.Current);
                                            // Temperature is written with the unit C, and the
                                            // value with the unit stored in the source's
                                            // Calculated Unit column, both at the current target
                                            // row.
                                            tarTempVariable.SetDatum(targetSheetRow, valTemp, "C", false);
                                            tarDepntVariable.SetDatum(targetSheetRow, varValue, unit, false);
                                        }
                                        // Example: with two dependents and blocks of [C1, C2,
                                        // Residual], row C1 raises columnCount to 2, row C2 meets
                                        // the limit, the extra MoveNext steps over Residual, and
                                        // the next block writes to target row 1.
                                        if (columnCount++ >= srcMatPropData.Dependents.Count)
                                        {
                                            if (!srcTempIter.MoveNext())
                                            {
                                                break;
                                            }
                                            srcCoeffIter.MoveNext();
                                            srcCalcValueIter.MoveNext();
                                            srcCalcUnitIter.MoveNext();
                                            columnCount = 1;
                                            targetSheetRow++;
                                        }                                        
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the curve fit data object.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="drItem">The data reference item.</param>
        public void DeleteCurveFitDataObject(IFullContext context, DataReference drItem)
        {
            // drItem may be a registered source, a fit object, a material or a material property;
            // each case is handled in turn, and the last two recurse into their parts.
            DataReference drCurveFitReference = null; 
            DataReference drCurveFitReference2 = null;

            lock(CurveFitManager.ClassLock)
            {
                // If this is a source data object, remove it
                if(this._curveFitObjects.ContainsKey(drItem))
                {
                    // A source being deleted loses its registration, and its fit is remembered so
                    // it can be deleted after the lock is released.
                    drCurveFitReference = this._curveFitObjects[drItem].CurveFittedDataReference;
                    this._curveFitObjects.Remove(drItem);
                }

                // if it is a curvefit, try to remove that too.
                if(drItem.Type == "CurveFit")
                {
                    // Removal inside the foreach is followed at once by break, because continuing
                    // to enumerate a dictionary after it changes throws.
                    foreach(KeyValuePair<DataReference, CurveFitRegistry> kvp in this._curveFitObjects)
                    {
                        // Note that 'drCurveFitReference' is different from 'drCurveFitReference2'

                        if(kvp.Value.CurveFittedDataReference == drItem)
                        {
                            drCurveFitReference2 = kvp.Value.CurveFittedDataReference;
                            this._curveFitObjects.Remove(kvp.Key);
                            break;
                        }
                    }
                }
            }

            // Remove the registry for curve fit if one was found
            if(drCurveFitReference != null && drCurveFitReference != drItem && drCurveFitReference.Type == "CurveFit")
            {
                // The fit object is deleted only when it differs from drItem and has type
                // CurveFit. Charts drawn from it go first, and then the object is prepared and
                // removed from the container.
                CurveFitDataObject cObj = context.Project.Bind<CurveFitDataObject>(drCurveFitReference);

                // Remove the curve fit data object
                GraphingManager.Instance.DeleteChartsForSourceData(context, drCurveFitReference, true);

                cObj.PrepareForDeletion(this._curveFitContainer);
                this._curveFitContainer.DeleteDataObject(cObj);
            }
            
            // When drItem is itself a fit, the fit found in the registry is deleted the same way;
            // a fit with no registration is not deleted here.
            if(drCurveFitReference2 != null && drItem.Type == "CurveFit")
            {
                CurveFitDataObject cObj = context.Project.Bind<CurveFitDataObject>(drCurveFitReference2);
                
                // Remove the curve fit data object
                GraphingManager.Instance.DeleteChartsForSourceData(context, drCurveFitReference2, true);

                cObj.PrepareForDeletion(this._curveFitContainer);
                this._curveFitContainer.DeleteDataObject(cObj);
            }

            // Deleting a material recurses into each of its properties, and each property recurses
            // into its property data, so every fit registered under the material is removed. The
            // recursion runs without ClassLock held, and each call takes the lock for its own
            // lookup.
            if(drItem.Type == "Material")
            {
                IMaterial mtl = context.Project.Bind<IMaterial>(drItem);

                foreach(IMaterialProperty prop in mtl.MaterialProperties)
                {
                    DataReference drProp = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(prop);

                    DeleteCurveFitDataObject(context, drProp);
                }
            }
            if(drItem.Type == "MaterialProperty")
            {
                IMaterialProperty mtl = context.Project.Bind<IMaterialProperty>(drItem);

                foreach (IMaterialPropertyData prop in mtl.MaterialPropertyDatas)
                {
                    DataReference drProp = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(prop);

                    DeleteCurveFitDataObject(context, drProp);
                }
            }
        }

        /// <summary>
        /// Remove from dependents.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="propertyRef">The property ref.</param>
        public void RemoveFromDependents(IFullContext context, DataReference propertyRef)
        {
            // Every registered fit drops the given property from its dependents and signals the
            // change, whether or not the property was in its list; the fit objects are changed
            // while ClassLock is held.
            lock (CurveFitManager.ClassLock)
            {
                IMaterialProperty matProp = context.Project.TryBind<IMaterialProperty>(propertyRef);
                foreach (CurveFitRegistry dependent in _curveFitObjects.Values)
                {
                    CurveFitDataObject CurveFitDataObj = context.Project.TryBind<CurveFitDataObject>(dependent.CurveFittedDataReference);
                    List<DataReference> dependentList = new List<DataReference>();
                    // A new set is built without the property and assigned, rather than removing
                    // the property from the existing collection.
                    foreach (DataReference prop in CurveFitDataObj.DependentPropertyColl)
                    {
                        if (propertyRef != prop)
                        {
                            dependentList.Add(prop);
                        }
                    }
                    CurveFitDataObj.DependentPropertyColl = new DataReferenceSet(dependentList);
                    CurveFitDataObj.SignalPropertyChanges("DependentPropertyColl");
                }
            }

            return;
        }

        /// <summary>
        /// Resets the manager.
        /// </summary>
        /// <param name="context">The context.</param>
        public void ResetManager(IFullContext context)
        {
            // ClassLock is taken before the container write lock, and Initialize must already have
            // set the container. The registry is cleared along with the container's objects, so no
            // registration is left pointing at a deleted fit.
            lock (CurveFitManager.ClassLock)
            {
                using (LockHelper.ContainerWriteLock(context, this.CurveFitContainer.ContainerReference))
                {
                    // The objects are gathered into a new list first, so deletion works from a
                    // fixed snapshot of the container's contents.
                    this._curveFitContainer.DeleteDataObjects(new List<DataObject>(this._curveFitContainer.GetAllDataObjects()));
                    this._curveFitObjects.Clear();
                }
                this._curveFitContainer._isPopulated = false;
            }
        }
        /// <summary>
        /// Determines whether [has curve fit for item] [the specified item].
        /// </summary>
        /// <param name="item">The current item.</param>
        /// <returns><c>true</c> if [has curve fit for item] [the specified item]; otherwise, <c>false</c>.</returns>
        public bool HasCurveFitForItem(DataReference item)
        {
            // Scans the keys with the == operator instead of using a dictionary lookup, and does
            // so without taking ClassLock.
            foreach (var kvp in this._curveFitObjects)
            {
                if (kvp.Key == item)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Renews the curve fit.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="materialReference">The material reference.</param>
        /// <param name="materialPropertyOrPropertyDataReference">The property data or property reference.</param>
        public void RenewCurveFit(IFullContext context, DataReference materialReference, DataReference materialPropertyOrPropertyDataReference)
        {
            // The reference must already be registered, because the indexer throws
            // KeyNotFoundException otherwise. Since it is registered,
            // CreateCurveFitDataObjectInternals replaces the entry and deletes the old fit and its
            // charts, so the fit is rebuilt with the same type and definition and fresh
            // placeholder rows.
            CurveFitRegistry curveFitRegistry = this._curveFitObjects[materialPropertyOrPropertyDataReference];
            DataReference drTempCurveFit = CreateCurveFitDataObjectInternals(context, materialPropertyOrPropertyDataReference, curveFitRegistry.Option.Type, curveFitRegistry.Option.Definition).GetDataReference();
            if (drTempCurveFit != null)
            {
                // create a list to hold the dependents names
                List<DataReference> drTemperatureDependentPropList = new List<DataReference>();
                // Each dependency name in the stored option is looked up as a property type on the
                // material, and missing properties are skipped. The read lock on the new fit's
                // container is taken separately for each name, and only while the new fit object
                // still binds.
                foreach (string dependentTypeName in curveFitRegistry.Option.Dependencies)
                {
                    if (context.Project.TryBind<CurveFitDataObject>(drTempCurveFit) != null)
                    {
                        using (LockHelper.ContainerReadLock(context, drTempCurveFit.Container))
                        {
                            IMaterial material = context.Project.TryBind<IMaterial>(materialReference);
                            if (material != null)
                            {
                                IMaterialProperty srcProp = material.GetPropertyByType(dependentTypeName);
                                if( srcProp != null)
                                {
                                    DataReference drSrcPropRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(srcProp);
                                    if (drSrcPropRef != null)
                                    {
                                        drTemperatureDependentPropList.Add(drSrcPropRef);
                                    }
                                }
                            }
                        }
                    }
                    
                }
                // With locks suspended, one synchronous test-data command runs for each property
                // found, adding that property's data to the new fit.
                using (LockHelper.SuspendLocks(context))
                {
                    foreach (DataReference drSourceProp in drTemperatureDependentPropList)
                    {
                        EngineeringData.Commands.CurveFitting.AddCurveFittingTestDataInvoker.InvokeAndWait(context, drTempCurveFit, drSourceProp);
                    }
                }                
            }
        }
    }
}
