using Melmedex.Graphics.Data;
using Melmedex.Graphics.Commands;
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Reflection;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Units;
using Melmedex.Core.Events;

using Melviren.TabularData;
using Melmedex.Graphics;
using Melmedex.UI;

using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.UtilsHelper;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataModel;
using S = Melmedex.EngineeringData.DataModel;
using EDUtil = Melmedex.EngineeringData.Core.Util;

namespace Melmedex.EngineeringData.Commands
{
    public class GraphingManager
    {
        private List<IChartPlugin> _graphGenerators;

        private EDContainer _graphContainer;

        private Dictionary<SourceKey, GraphGeneratorRegistry> _chartedObjects = new Dictionary<SourceKey, GraphGeneratorRegistry>();
        private Dictionary<DataReference, List<SourceKey>> _sourceDataToKeys = new Dictionary<DataReference, List<SourceKey>>();
        private Dictionary<MaterialPropertyKey, List<MaterialPropertyKey>> _chartPropertyDependencyDict
                = new Dictionary<MaterialPropertyKey, List<MaterialPropertyKey>>();

        internal static Dictionary<string, string> _persistedIds = new Dictionary<string, string>();
        private static GraphingManager _manager = new GraphingManager();
        public static readonly object ClassLock = new object();

        private GraphingManager()
        {
        }

        public static GraphingManager Instance
        {
            get
            {
                return _manager;
            }
        }

        public EDContainer GraphContainer
        {
            get
            {
                return _graphContainer;
            }
        }

        public IEnumerable<IChartPlugin> GraphGenerators
        {
            get
            {
                lock (ClassLock)
                    return new List<IChartPlugin>(_graphGenerators);
            }
        }

        // Returns the data referneces of the charts for the data present in the _chartedObjects Dictionary
        public IEnumerable<DataReference> Charts
        {
            get
            {
                lock (ClassLock)
                {
                    List<DataReference> ChartObjs = new List<DataReference>();
                    foreach (GraphGeneratorRegistry ggr in _chartedObjects.Values)
                    {
                        if (ggr != null && ggr.Chart != null)
                            ChartObjs.Add(ggr.Chart);
                    }
                    return ChartObjs;
                }
            }
        }
        //================================================
        /// <summary>
        /// Used to get the source keys for a specific data type.
        /// Performance of GlobalXYDataManager shows that this api is especially costly and can degrade the if not used carefully
        /// </summary>
        /// <param name="readContext"></param>
        /// <param name="drSourceData"></param>
        /// <param name="retrieveFreshKeys"> This variable specifies whether or not we need to go to the actual asking to procure new keys or use the ones previously saved</param>
        /// <returns></returns>
        public List<SourceKey> GetSourceKeysForSourceData(IQueryContext readContext, DataReference drSourceData, bool retrieveFreshKeys)
        {
            List<SourceKey> sourceKeys = new List<SourceKey>();
            if (drSourceData != null)
            {
                // Fresh retrieval asks only the first plugin that accepts the data and neither
                // reads nor updates the cache or _chartedObjects.
                if (retrieveFreshKeys == true)
                {
                    foreach (IChartPlugin chartPlugin in GraphGenerators)
                    {
                        if (chartPlugin.CanChart(readContext, drSourceData))
                        {
                            sourceKeys = chartPlugin.GetSourceKeys(readContext, drSourceData);
                            break;
                        }
                    }
                }
                else
                {
                    lock (ClassLock)
                    {
                        // With cached lookup, source data never registered yields an empty list
                        // rather than null, so callers can iterate without checks.
                        if (_sourceDataToKeys.ContainsKey(drSourceData))
                        {
                            foreach (SourceKey sk in _sourceDataToKeys[drSourceData])
                            {
                                if (_chartedObjects.ContainsKey(sk))
                                    sourceKeys.Add(sk);
                            }
                            // Replaces the stored list with only the keys still present in
                            // _chartedObjects, so keys whose charts were deleted elsewhere are
                            // pruned from this cache on each cached read.
                            _sourceDataToKeys[drSourceData] = sourceKeys;
                        }
                    }
                }
            }
            return sourceKeys;
        }

        /// <summary>
        /// Creates a MaterialPropertyDataObject for the MatliaProperty on a Material.
        /// </summary>
        /// <remarks>
        /// Duplicate calls to this method only generate a single MaterialPropertyDataObject.
        /// </remarks>
        /// <param name="context">The execution context to use for creating the object(s)</param>
        /// <param name="mat">The material for which to generate the MaterialPropertyDataObject</param>
        internal void CreateGraphableDataObject(IFullContext context, IMaterial mat)
        {
            foreach (IMaterialProperty mp in mat.MaterialProperties)
            {
                foreach (IMaterialPropertyData mpd in mp.MaterialPropertyDatas)
                {
                    DataReference drMPD = DataModel.Addin.GetPropertyDataDataReference(mpd.ID);
                    Addin.GraphingManager.CreateGraphableDataObject(context, drMPD);
                }
            }
        }

        /// <summary>
        /// Deletes all charts created for sourcedata inside the material's material properties.
        /// </summary>
        /// <param name="context">The execution context to use for creating the object(s)</param>
        /// <param name="mat">The material for which to generate the MaterialPropertyDataObject</param>
        internal void DeleteChartsForMaterial(IFullContext context, IMaterial mat)
        {
            foreach (IMaterialProperty mp in mat.MaterialProperties)
            {
                foreach (IMaterialPropertyData mpd in mp.MaterialPropertyDatas)
                {
                    DataReference drMPD = DataModel.Addin.GetPropertyDataDataReference(mpd.ID);
                    if (drMPD != null)
                    {
                        DeleteChartsForSourceData(context, drMPD, true);
                    }
                }
                DataReference drMP = DataModel.Addin.GetPropertyDataReference(mp.ID);
                if (drMP != null)
                    DeleteChartsForSourceData(context, drMP, true);
            }
        }

        /// <summary>
        /// Creates a chart capable graphable data objects for the given source data while also inserting them in _chartedObjects.
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <param name="drSourceData">Data reference to the source data.</param>
        public void CreateGraphableDataObject(IFullContext context, DataReference drSourceData)
        {
            if (drSourceData == null)
                return;

            List<SourceKey> sourceKeys = GenerateSourceChartRelationship(context, drSourceData);
            foreach (SourceKey sourceKey in sourceKeys)
            {
                CreateChart(context, sourceKey);
            }
        }

        /// <summary>
        /// Finds the graph generator capable of preparing graphData for the argument drSource.
        /// </summary>
        /// <param name="graphGen"> the out ref to the first graphGen that is capable to preparing data for the drSourceData.</param>
        /// <param name="sourcekeys"> the out ref to the list of sourcekeys for the drSourceData after the may ask the user for a range.</param>
        /// <param name="context"> Execution context for performing the required engineering data commands</param>
        /// <param name="drSourceData"> the Melmedex.Core.DataModel.DataReference of data that needs to be prepared for charting</param>
        private void FindFirstChartable(out IChartPlugin graphGen, out List<SourceKey> sourcekeys, IFullContext context, DataReference drSourceData)
        {
            graphGen = null;
            sourcekeys = null;
            foreach (IChartPlugin igg in GraphGenerators)
            {
                if (igg.CanChart(context, drSourceData))
                {
                    graphGen = igg;
                    sourcekeys = igg.GetSourceKeys(context, drSourceData);
                    return;
                }
            }
        }

        /// <summary>
        /// This method establishes a unique SourceKey, GraphGeneratorRegistry relationship to make it possible for a piece of data to belong uniquely to a single chart.
        /// </summary>
        /// <param name="context"> Execution context for performing the required engineering data commands</param>
        /// <param name="drSourceData"> the Melmedex.Core.DataModel.DataReference of data that needs to be prepared for charting</param>
        private List<SourceKey> GenerateSourceChartRelationship(IFullContext context, DataReference drSourceData)
        {
            List<SourceKey> newlyGeneratedKeys = new List<SourceKey>();
            IChartPlugin chartPlugin;
            List<SourceKey> sourcekeys;
            FindFirstChartable(out chartPlugin, out sourcekeys, context, drSourceData);

            if (chartPlugin == null)
                return newlyGeneratedKeys;
            lock (GraphingManager.ClassLock)
            {
                // The cache entry for this source data keeps the keys it already owned and adds the
                // newly added keys; keys already charted through other source data are not
                // recorded here, so this data does not own them.
                List<SourceKey> ownedKeys = new List<SourceKey>();
                List<SourceKey> previousKeys;
                if (_sourceDataToKeys.TryGetValue(drSourceData, out previousKeys) && previousKeys != null)
                    ownedKeys.AddRange(previousKeys);
                _sourceDataToKeys[drSourceData] = ownedKeys;
                //SourceKeys relating the source data are obtained from the chartPlugin capable of chartng the data
                //we leave out the case where multiple chart plugins can chart the same properties (same Data Reference).
                foreach (SourceKey sourcekey in sourcekeys)
                {
                    GraphGeneratorRegistry ggr = null;
                    // A key already present in _chartedObjects keeps its existing registry and
                    // plugin, so a key belongs to one chart only and repeated calls create no
                    // second chart.
                    if (!_chartedObjects.TryGetValue(sourcekey, out ggr))
                    {
                        newlyGeneratedKeys.Add(sourcekey);
                        if (!ownedKeys.Contains(sourcekey))
                            ownedKeys.Add(sourcekey);
                        // The chart reference starts empty and the chartable data reference starts
                        // null until CreateChart fills them in.
                        ggr = new GraphGeneratorRegistry(chartPlugin, null);
                        _chartedObjects.Add(sourcekey, ggr);
                    }
                }
            }
            return newlyGeneratedKeys;
        }

        /// <summary>
        /// This method is performing the following tasks:
        ///
        /// 1. Get a plugin capable of charting data of type drSourceData
        /// 2. Get the inverted list (result set of all keys) from the plugin.
        /// 3. Update _chartedObjects database for the newly generated keys
        /// 4. Determine which keys are no longer present in the recently generated set of keys (output of step 2),
        ///    then delete the chart data from the container and remove the charts and remove the source key - graph generator registry link
        /// </summary>
        /// <param name="context">Execution context for performing the required engineering data commands</param>
        /// <param name="drSourceData">the Melmedex.Core.DataModel.DataReference of data that needs to be prepared for charting</param>
        public void RefreshSourceKeys(IFullContext context, DataReference drSourceData)
        {
            List<SourceKey> newlyGeneratedKeys = new List<SourceKey>();
            //actually delegated the process of determine the sourcekeys to the user/plugin
            List<SourceKey> oldSourceKeys = GetSourceKeysForSourceData(context, drSourceData, false);
            
            // there are chances that the drSourceData is not alive anymore
            if (!drSourceData.IsAlive)//safeguarding against Removed Bending Test Data object
                return;

            IChartPlugin chartPlugin;
            List<SourceKey> sourcekeys;
            FindFirstChartable(out chartPlugin, out sourcekeys, context, drSourceData);

            if (chartPlugin == null)
                return;
            lock (GraphingManager.ClassLock)
            {
                // Unlike GenerateSourceChartRelationship, the cache receives the full key set from
                // the plugin, including keys that were already charted.
                _sourceDataToKeys[drSourceData] = sourcekeys;
                //SourceKeys relating the source data are obtained from the chartPlugin capable of chartng the data
                //we leave out the case where multiple chart plugins can chart the same properties (same Data Reference).
                foreach (SourceKey sourcekey in sourcekeys)
                {
                    // A key is new only if it was neither owned by this source data before nor
                    // charted by other data; existing charts are kept rather than recreated.
                    if (!oldSourceKeys.Contains(sourcekey) && !_chartedObjects.ContainsKey(sourcekey))
                    {
                        newlyGeneratedKeys.Add(sourcekey);
                        GraphGeneratorRegistry ggr = new GraphGeneratorRegistry(chartPlugin, null);
                        _chartedObjects.Add(sourcekey, ggr);
                    }

                    // Whatever remains in oldSourceKeys after this loop is exactly the set of keys
                    // the plugin no longer reports, for example old {A,B,C} and new {B,C,D} leaves
                    // {A} to delete and {D} to create.
                    if (oldSourceKeys.Contains(sourcekey))
                        oldSourceKeys.Remove(sourcekey);
                }
            }
            // Deletion and creation run outside ClassLock, because they issue commands on the
            // project and reenter this manager, which takes the lock itself.
            foreach (SourceKey sourceKey in oldSourceKeys)
            {
                DeleteChartForSourceKey(context, sourceKey, true);
            }
            foreach (SourceKey sourceKey in newlyGeneratedKeys)
            {
                CreateChart(context, sourceKey);
            }
        }

        /// <summary>
        /// Creates a graph for a given source key
        ///
        /// Performs the necessary steps for generating a chart
        /// It first checks for if the data already exitst in the graphContainer,
        /// If it does then just create a chart,
        /// If not, then extract data from the source data and create a data structure that's compatible for charting
        /// and create a chart against it.
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <param name="sourceKey">Source key to the  source data.</param>
        private void CreateChart(IFullContext context, SourceKey sourceKey)
        {
            CreateGraphCommand.DoCreateGraph(context, sourceKey);
        }

        public void UpdateChartRanges(IFullContext context, DataReference chartReference)
        {
        }

        public void UpdateChartCurveLabels(IFullContext context, DataReference chartReference)
        {
            SourceKey sourceKey = null;
            GraphGeneratorRegistry registry = GetRegistryByChart(chartReference, out sourceKey);

            string projectUnitSystem = Util.GetDisplayUnitSystem(context);

            // With no display unit system set, the filter quantity is shown in its own unit;
            // otherwise, below, it is converted to the unit system first.
            if (string.IsNullOrEmpty(projectUnitSystem))
            {
                foreach (KeyValuePair<string, DataReference> ccRef in registry.GetAssociatedChartCurves())
                {
                    VariableXY vXY = context.Project.TryBind<VariableXY>(ccRef.Value);

                    // Square brackets mark a label held in modifiable form; they are stripped
                    // before splitting, so "[Stress : 20 C]" is handled as "Stress : 20 C".
                    if (vXY.Label.StartsWith("[") && vXY.Label.EndsWith("]"))//remove enclosing square brackets
                        vXY.Label = vXY.Label.Substring(1, vXY.Label.Length - 2);

                    // Labels are split on " : "; the first token is the curve name and any further
                    // token is the unique filter value that gets rewritten.
                    string[] tokens = vXY.Label.Split(new string[] { " : " }, StringSplitOptions.RemoveEmptyEntries);

                    // we need only update label if we have any unique constraints
                    if (tokens.Length > 1)
                    {
                        Quantity uniqueFilter = registry.GetCurveUniqueFilter(ccRef.Value);
                        if (uniqueFilter != null && uniqueFilter is Quantity)
                        {
                            //unit is in modifiable form restore back to correct
                            string localizedUnitText1 = Locale.LocalizeString(tokens[0]);
                            vXY.Label = string.Format("{0} : {1}", localizedUnitText1, OptionsHelper.GetDisplayString(uniqueFilter));
                        }
                    }

                }
                return;
            }

            string unitSystemText = projectUnitSystem;
            foreach (KeyValuePair<string, DataReference> ccRef in registry.GetAssociatedChartCurves())
            {
                VariableXY vXY = context.Project.TryBind<VariableXY>(ccRef.Value);

                if (vXY.Label.StartsWith("[") && vXY.Label.EndsWith("]"))//remove enclosing square brackets
                    vXY.Label = vXY.Label.Substring(1, vXY.Label.Length - 2);

                string[] tokens = vXY.Label.Split(new string[] { " : " }, StringSplitOptions.RemoveEmptyEntries);

                // we need only update label if we have any unique constraints
                if (tokens.Length > 1)
                {
                    Quantity uniqueFilter = registry.GetCurveUniqueFilter(ccRef.Value);
                    if (uniqueFilter != null && uniqueFilter is Quantity)
                    {
                        ReadOnlyCollection<string> quantityNames = UnitsManager.GetQuantityNamesForUnit(uniqueFilter.Unit);
                        // The quantity is converted as a whole, not just relabelled with a new
                        // unit, so for example 20 C becomes 68 F rather than 20 F. The first
                        // quantity name matching the unit is taken as its quantity type.
                        Quantity autoConvertedQuantity = uniqueFilter.ConvertToUnitSystem(unitSystemText, quantityNames[0]);//modifying just the unit is insufficient, need to converted the modified quantity
                        //unit is in modifiable form restore back to correct
                        string localizedUnitText1 = Locale.LocalizeString(tokens[0]);
                        vXY.Label = string.Format("{0} : {1}", localizedUnitText1, OptionsHelper.GetDisplayString(autoConvertedQuantity));
                    }
                }

            }
        }
        /// <summary>
        /// Remove the chartable data object for the given source key.
        /// </summary>
        /// <param name="context">Execution context.</param>
        /// <param name="sourceKey">source key.</param>
        public void RemoveChartedDataObject(IFullContext context, SourceKey sourceKey)
        {
            if (context == null || sourceKey == null)
            {
                return;
            }

            GraphGeneratorRegistry gr = GetRegistry(sourceKey);
            // Nothing is deleted when the chart plots the source data directly, because that
            // object lives in the project and not in the graph container.
            if (gr.ChartableDataReference != null && gr.ChartableDataReference != sourceKey.SourceData)
            {
                MaterialPropertyDataObject mpdo = context.Project.Bind<MaterialPropertyDataObject>(gr.ChartableDataReference);
                if (mpdo != null)
                {
                    // PrepareForDeletion runs before the object is deleted from the graph
                    // container.
                    mpdo.PrepareForDeletion(GraphContainer);
                }
                GraphContainer.DeleteDataObject(mpdo);
                // Clearing the reference afterwards means a second call for the same key deletes
                // nothing.
                gr.ChartableDataReference = null;
            }
        }

        public DataReference UpdateGraphableDataObject(IFullContext context, SourceKey sourceKey, IMaterialProperty chartedProperty)
        {
            // Only the argument checks are done under the lock; the rebuild below runs outside it
            // and takes the lock again inside GetRegistry.
            lock (ClassLock)
            {
                if (sourceKey == null)
                    return null;
                if (chartedProperty == null || context == null || !_chartedObjects.ContainsKey(sourceKey))
                    return null;
            }

            // Any earlier copy in the graph container is removed first, so each source key owns at
            // most one chartable data object.
            RemoveChartedDataObject(context, sourceKey);

            GraphGeneratorRegistry gr = GetRegistry(sourceKey);

            if (chartedProperty != null)
            {
                //create a complete copy of the material property within the graph container
                MaterialPropertyDataObject mpdo = new MaterialPropertyDataObject(chartedProperty, Addin.GraphContainer);
                gr.ChartableDataReference = mpdo.GetDataReference();
            }
            else
            {
                gr.ChartableDataReference = null;
            }
            //suppress the adapter for all the materialproperty, materialpropertydata and variable under the hood
            if (gr.ChartableDataReference != null)
            {
                // The copy's data objects are told not to signal modifications, so changes to the
                // charted copy do not raise modification events as if the material data had
                // changed.
                SuppressAdaptedObjectModificationEvent(context, gr.ChartableDataReference);
            }
            return gr.ChartableDataReference;
        }

        /// <summary>
        /// Suppresses Event for material property,propertydata and variable set in the graphing container
        /// </summary>
        /// <param name="context"></param>
        /// <param name="drItem"></param>
        public void SuppressAdaptedObjectModificationEvent(IQueryContext context, DataReference drItem)
        {
            MaterialPropertyDataObject mpdo = ((IExecutionContext)context).Project.Bind<MaterialPropertyDataObject>(drItem);
            if (mpdo != null)
            {
                mpdo.SignalAdaptedObjectModification = false;
                // Suppression covers every level under the property: each property data and each
                // variable within it.
                foreach (IVariableTable ivt in mpdo.AdaptedObject.MaterialPropertyDatas)
                {
                    DataReference mpddDataReference = DataModel.Addin.GetPropertyDataDataReference(ivt.ID);
                    MaterialPropertyDataDataObject mpdDataObject = ((IExecutionContext)context).Project.Bind<MaterialPropertyDataDataObject>(mpddDataReference);
                    mpdDataObject.SignalAdaptedObjectModification = false;

                    foreach (IDataVariable idv in mpdDataObject.AdaptedObject.Variables)
                    {
                        DataReference drVariable = DataModel.Addin.GetVariableDataReference(idv);
                        MaterialVariableDataObject mvdo = ((IExecutionContext)context).Project.Bind<MaterialVariableDataObject>(drVariable);
                        mvdo.SignalAdaptedObjectModification = false;
                    }
                }
            }
            else
            {
                MaterialPropertyDataDataObject mpdDataObject = ((IExecutionContext)context).Project.Bind<MaterialPropertyDataDataObject>(drItem);

                if (mpdDataObject != null)
                {
                    mpdDataObject.SignalAdaptedObjectModification = false;
                    foreach (IDataVariable idv in mpdDataObject.AdaptedObject.Variables)
                    {
                        DataReference drVariable = DataModel.Addin.GetVariableDataReference(idv);
                        MaterialVariableDataObject mvdo = ((IExecutionContext)context).Project.Bind<MaterialVariableDataObject>(drVariable);
                        mvdo.SignalAdaptedObjectModification = false;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the special graph registry for a given source key
        /// </summary>
        /// <param name="sourceKey"></param>
        /// <returns></returns>
        public GraphGeneratorRegistry GetRegistry(SourceKey sourceKey)
        {
            lock (ClassLock)
            {
                GraphGeneratorRegistry ggr;
                if (null != sourceKey && _chartedObjects.TryGetValue(sourceKey, out ggr))
                {
                    return ggr;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the source key for a graph data reference.
        /// </summary>
        /// <remarks>
        /// As the chart using the argument graphData may not be present in the _chartedObjects database,
        /// the same control may not return a valid sourcekey object.
        /// </remarks>
        /// <param name="graphDataReference">Reference to the GraphData</param>
        /// <returns>SourceKey of the graph data.</returns>
        public SourceKey GetSourceKeyFromGraphData(DataReference graphDataReference)
        {
            lock (ClassLock)
            {
                foreach (KeyValuePair<SourceKey, GraphGeneratorRegistry> kpair in _chartedObjects)
                {
                    // Linear search over all registries; it returns null when no chart uses this
                    // chartable data, which callers must handle.
                    if (kpair.Value.ChartableDataReference == graphDataReference)
                        return kpair.Key;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the graph registry for a given graph curve.
        /// </summary>
        /// <param name="drChart">Data reference to the graph curve</param>
        /// <param name="sourceKey">Out value contaiing the SourceKey object for the chart</param>
        /// <returns>Graph generator registry for the graph curve</returns>
        public GraphGeneratorRegistry GetRegistryByChart(DataReference drChart, out SourceKey sourceKey)
        {
            lock (ClassLock)
            {
                sourceKey = null;
                foreach (KeyValuePair<SourceKey, GraphGeneratorRegistry> kpair in _chartedObjects)
                {
                    // Matches on the chart reference rather than the chartable data; the first
                    // registry found wins, and null with a null sourceKey means the chart is not
                    // managed here.
                    if (drChart == kpair.Value.Chart)
                    {
                        sourceKey = kpair.Key;
                        return kpair.Value;
                    }
                }
                return null;
            }
        }

        public List<MaterialPropertyKey> GetDependentChartKeys(IFullContext context, DataReference drData)
        {
            List<MaterialPropertyKey> dependentChartKeys = new List<MaterialPropertyKey>();
            MaterialPropertyKey key = null;
            // Only material properties and material property data have dependency keys; any other
            // type returns an empty list.
            if (drData.Type == "MaterialProperty")
                key = new MaterialPropertyKey(context.Project.TryBind<IMaterialProperty>(drData));
            else if (drData.Type == "MaterialPropertyData")
                key = new MaterialPropertyKey(context.Project.TryBind<IMaterialPropertyData>(drData));
            if (key != null)
            {
                dependentChartKeys = Instance.GetDependentProperties(key);
            }
            return dependentChartKeys;
        }

        public void RegenerateChartsForDependents(IFullContext context, DataReference drData, DataReference drOwnerMaterial, List<MaterialPropertyKey> dependentChartKeys)
        {
            // A removed data object skips its own regeneration but, with an owner material given,
            // its dependent charts are still regenerated.
            if (drData.IsAlive)
            {
                // Regenerate all charts for this property.
                List<SourceKey> sourceKeys = Instance.GetSourceKeysForSourceData(context, drData, false);
                foreach (SourceKey sourceKey in sourceKeys)
                {
                    // Only keys that ask for data regeneration are rebuilt; other charts stay as
                    // they are.
                    if (sourceKey.RequiresRegenerationOfData)
                        CreateGraphCommand.DoCreateGraph(context, sourceKey);
                }
                // Dependents are looked up only when the caller passed none, so recursive calls
                // with null compute their own list.
                if (dependentChartKeys == null)
                    dependentChartKeys = GetDependentChartKeys(context, drData);
            }
            if (drOwnerMaterial != null)
            {
                IMaterial ownerMaterial = context.Project.TryBind<IMaterial>(drOwnerMaterial);
                foreach (MaterialPropertyKey mpk in dependentChartKeys)
                {
                    // Each dependent key is resolved back to the owning material's property and
                    // the data matching its qualifiers; missing ones are skipped without error.
                    IMaterialProperty matProp = ownerMaterial.GetPropertyByType(mpk.TypeName);
                    if (matProp != null)
                    {
                        IMaterialPropertyData matPropData = (IMaterialPropertyData)matProp.GetMaterialPropertyDataByQualifier(mpk.TypeName, QualifierCollHelper.CreateQualifierColl(mpk.QualifierColl));
                        if (matPropData != null)
                        {
                            DataReference drMatProp = DataModel.Addin.GetPropertyDataReference(matProp);
                            if (drMatProp == null)
                                throw new Exception("Could not find data reference for material property : " + matProp);
                            // Recursion regenerates the dependent property's own charts and,
                            // through it, that property's own dependents.
                            RegenerateChartsForDependents(context, drMatProp, drOwnerMaterial, null);

                            DataReference drMatPropData = DataModel.Addin.GetPropertyDataDataReference(matPropData);
                            if (drMatPropData == null)
                                throw new Exception("Could not find data reference for material property data: " + matPropData);

                            // A curve-fitted copy of the dependent data has its own charts, which
                            // are regenerated without an owner material so recursion stops there.
                            CurveFitRegistry regmatprop = CurveFitManager.Instance.GetRegisteredCurveFitter(drMatPropData);
                            if (regmatprop != null && regmatprop.CurveFittedDataReference != null)
                                RegenerateChartsForDependents(context, regmatprop.CurveFittedDataReference, null, null);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delete all charts for the given source data.
        ///
        /// For each source key relating to the source data, the graph generator registry for that
        /// key is removed from the charted object list, and the charted data object removed from the container.
        /// </summary>
        /// <param name="context">Execution context</param>
        /// <param name="drSourceData">Data reference to the source data that is to be deleted.</param>
        /// <param name="deleteChart">flag indicating whether to delete charts associated with the sourcedata also</param>
        public void DeleteChartsForSourceData(IFullContext context, DataReference drSourceData, bool deleteChart)
        {
            List<SourceKey> sourceKeys = GetSourceKeysForSourceData(context, drSourceData, false);
            
            foreach (SourceKey sourceKey in sourceKeys)
            {
                DeleteChartForSourceKey(context, sourceKey, deleteChart);
            }
        }

        public void DeleteChartForSourceKey(IFullContext context, SourceKey sourceKey, bool deleteChart)
        {
            GraphGeneratorRegistry ggr = null;
            DataReference gpd;
            // Registry lookup and removal happen under one lock so no other thread sees a key
            // whose registry is half removed.
            lock (ClassLock)
            {
                ggr = GetRegistry(sourceKey);
                gpd = ggr.ChartableDataReference;
                _chartedObjects.Remove(sourceKey);
            }

            //Delete graphData -charted data object
            if (gpd != sourceKey.SourceData && gpd != null)
            {
                // Prepare for deletion
                if(gpd.Type == "MaterialProperty")
                {
                    MaterialPropertyDataObject mpdo = context.Project.Bind<MaterialPropertyDataObject>(gpd);
                    mpdo.PrepareForDeletion(GraphContainer);
                    GraphContainer.DeleteDataObject(mpdo);
                }
                else if (gpd.Type == "MaterialPropertyData")
                {
                    MaterialPropertyDataDataObject mpddo = context.Project.Bind<MaterialPropertyDataDataObject>(gpd);
                    mpddo.PrepareForDeletion(GraphContainer);
                    GraphContainer.DeleteDataObject(mpddo);
                }
            }

            //Delete corresponding chart
            if (deleteChart)
            {
                //delete graph only if specified
                using (LockHelper.SuspendLocks(context))
                {
                    ggr.RemoveChart(context);
                }
            }
        }
        /// <summary>
        /// Initialize the internal components of the graphing manager
        /// </summary>
        /// <returns>True if the initialization was successful, false otherwise</returns>
        internal bool InitializeGraphingComponents(IFullContext context)
        {
            lock (ClassLock)
            {
                // The container is rebuilt when missing or when the project that held it has gone,
                // such as after opening another project.
                if (_graphContainer == null || !_graphContainer.ContainerReference.IsAlive)
                {
                    _graphContainer = new EDContainer("ignore:Engineering Data Generated Chart Data Container");
                    context.Project.AddSessionContainer("EngineeringDataGeneratedChartData", _graphContainer, "EngineeringDataGeneratedChartData", "EngineeringDataGeneratedChartData");
                }
                // Plugins are reloaded on every call, so a configuration change takes effect on
                // the next initialization.
                _graphGenerators = new List<IChartPlugin>();
                XmlNode graphGeneratorsNode = Preference.Instance.ConfigureRoot.SelectSingleNode("GraphGenerators");
                // Without a GraphGenerators section no plugin is loaded and charting stays
                // inactive for the session.
                if (graphGeneratorsNode == null)
                    return false;

                // Only entries marked enabled are loaded, and each needs both assembly and class
                // attributes or it is skipped.
                XmlNodeList xnList = graphGeneratorsNode.SelectNodes("GraphGenerator[@enabled=\"true\"]");
                foreach (XmlNode xn in xnList)
                {
                    if (xn.Attributes["assembly"] != null && xn.Attributes["class"] != null)
                    {
                        // The assembly path may be relative and is resolved first; a missing file
                        // is skipped without error.
                        String configFilePath = EDUtil.CheckAbsoluteFilePath(xn.Attributes["assembly"].Value);
                        if (File.Exists(configFilePath))
                        {
                            Assembly graphGeneratorAssembly = Assembly.LoadFrom(configFilePath);
                            if (graphGeneratorAssembly != null)
                            {
                                // make sure the assembly is loaded
                                graphGeneratorAssembly = AppDomain.CurrentDomain.Load(graphGeneratorAssembly.FullName);
                                String graphGeneratorClassName = string.Empty;
                                try
                                {
                                    IChartPlugin graphGenerator = null;
                                    graphGeneratorClassName = xn.Attributes["class"].Value;
                                    graphGenerator = graphGeneratorAssembly.CreateInstance(graphGeneratorClassName) as IChartPlugin;
                                    graphGenerator.SetGraphDataFactory(GraphDataFactory.NewGraphDataFactory(graphGeneratorAssembly, graphGenerator));
                                    if (graphGenerator != null)
                                    {
                                        _graphGenerators.Add(graphGenerator);
                                    }
                                }
                                catch (Exception)
                                {
                                    // Any failure creating one plugin stops initialization with an
                                    // exception naming the class.
                                    throw new Exception("Could not create IGraphGenerator of Type : " + graphGeneratorClassName);
                                }
                            }
                        }
                    }
                }
                return true;//initialization of the graph Generation plugins succeeded
            }
        }

        internal void SaveChartLinks(IStorageObjectWriter projectStorage, PersistenceContext context, DataContainerReference container)
        {
        }

        internal void LoadChartLinks(IStorageObjectReader projectStorage, PersistenceContext context)
        {
        }
        /// <summary>
        /// When loading a project, not resetting the manager can cause the user to see the previous project's charts
        /// </summary>
        public void ResetManager(IFullContext context)
        {
            // Nothing to reset until the graph components have been initialized once.
            if (_graphContainer == null)
                return;
            lock (ClassLock)
            {
                using (LockHelper.ContainerWriteLock(context, Instance.GraphContainer.ContainerReference))
                {
                    // All chart data copies are removed from the graph container before their
                    // charts are deleted.
                    _graphContainer.DeleteDataObjects(new List<DataObject>(_graphContainer.GetAllDataObjects()));
                    foreach (KeyValuePair<SourceKey, GraphGeneratorRegistry> registry in _chartedObjects)
                    {
                        if (registry.Value != null && registry.Value.Chart != null)
                        {
                            // Once one chart's container is gone, the remaining charts belong to a
                            // closed project, so the loop stops.
                            if (!registry.Value.Chart.Container.IsAlive)
                                break;
                            if (registry.Value.Chart.IsAlive)
                                DeleteChart.InvokeAndWait(registry.Value.Chart);
                        }
                    }
                    if (_chartedObjects != null)
                        _chartedObjects.Clear();
                    if (_sourceDataToKeys != null)
                        _sourceDataToKeys.Clear();
                    if (_persistedIds != null)
                        _persistedIds.Clear();
                }
                // Marks the container as empty so it is populated again on next use.
                _graphContainer._isPopulated = false;
            }
        }

        /// <summary>
        /// This method populates the depedency keys for the properties that build/drive/affect the plotted data
        /// This setup has been done because of "the mixed mode model" we are trying to achieve (as the "true" mixed mode property is the one having slaves and other having masters)
        /// e.g. pressure as a function of temperature (when pressure is free & diameter is a slave variable)
        /// </summary>
        /// <param name="chartDataType"></param>
        internal void LoadDependenciesForChartData(Type chartDataType, MaterialPropertyKey chartPropKey)
        {
            // Inherited attributes count, so a chart data type also takes its base type's
            // dependencies.
            object[] arr = chartDataType.GetCustomAttributes(typeof(DependsOnPropertyAttribute), true);
            if (arr.Length == 0)
                return;

            foreach (DependsOnPropertyAttribute dependencyAttribute in arr)
            {
                if (!_chartPropertyDependencyDict.ContainsKey(dependencyAttribute.Key))
                    _chartPropertyDependencyDict.Add(dependencyAttribute.Key, new List<MaterialPropertyKey>());
                // Each chart key is listed once per dependency key, even when the same type is
                // loaded more than once.
                if (!_chartPropertyDependencyDict[dependencyAttribute.Key].Contains(chartPropKey))
                    _chartPropertyDependencyDict[dependencyAttribute.Key].Add(chartPropKey);
            }
        }

        //call this API to get dependent charts (whose curve is populated with data from this manager through its data service) e.g. moodys,cb_pressure_temperature
        /// <summary>
        /// This method returns the charts that are dependent on the property that is changed : this is needed to update the charts on the slaveproperties like temperature for cb_pressure_temperature
        /// when mechanical changes the source and free variables (resulting in creation of project variables in the engineering data)
        /// </summary>
        /// <param name="mpKey"></param>
        /// <returns></returns>
        public List<MaterialPropertyKey> GetDependentProperties(MaterialPropertyKey mpKey)
        {
            foreach(MaterialPropertyKey key in _chartPropertyDependencyDict.Keys)
            {
                // Matching ignores qualification options, and only the first matching entry's list
                // is returned, as a copy the caller may change.
                if (key.EqualsWithoutQualificationOption(mpKey))
                    return new List<MaterialPropertyKey>(_chartPropertyDependencyDict[key]);
            }
            return new List<MaterialPropertyKey>();
        }

        internal IChartPlugin GetChartPluginByType(Type type)
        {
            lock (ClassLock)
            {
                foreach (IChartPlugin chartPlugin in GraphGenerators)
                {
                    if (chartPlugin.GetType() == type)
                        return chartPlugin;
                }
                return null;
            }
        }

        private void PadRange(AxisContinuous axis, double min, double max, double paddingPercent, out double paddedMin, out double paddedMax)
        {
            // On a log axis, zero bounds become 1 and the bounds are taken as base-10 logarithms,
            // so min 10 and max 1000 pad as 1 and 3.
            if (axis.Logarithmic)
            {
                if (min == 0) min = 1;
                if (max == 0) max = 1;
                max = Math.Log10(max);
                min = Math.Log10(min);

            }
            // Padding is proportional to each bound: min 100, max 200, 5% gives 95 and 210; with a
            // negative min, such as -100, the result is -95, so the range shrinks.
            double lower_padding_value = min * paddingPercent;
            double upper_padding_value = max * paddingPercent;

            paddedMin = min - lower_padding_value;
            paddedMax = max + upper_padding_value;
        }

        private void DetermineChartedVariablesMinMax(IFullContext context, GraphGeneratorRegistry registry, ChartXY chartXY,
            out double minY, out double maxY, out double minX, out double maxX, out string yUnit, out string xUnit)
        {
            // Bounds start inverted so the first value seen sets both; if no value is read they
            // stay inverted.
            minX = double.MaxValue; maxX = double.MinValue; minY = double.MaxValue; maxY = double.MinValue;
            xUnit = string.Empty; yUnit = string.Empty;
            string projectSystemType = string.Empty;
            string projectUnitSystem = Util.GetDisplayUnitSystem(context);
            foreach (var curve in chartXY.Variables)
            {
                // Curves not flagged for update are removed from the registry and from the chart,
                // and take no part in the range.
                if (!registry.IsCurveFlaggedForUpdate(curve))
                {
                    registry.RemoveAssociatedChartCurve(curve);
                    using(LockHelper.SuspendLocks(context))
                        RemoveVariableFromChart.InvokeAndWait(context, curve);
                    continue;
                }
                VariableXY variableXY = context.Project.TryBind<VariableXY>(curve);
                if (variableXY != null)
                {
                    if (variableXY.XData != null && variableXY.XData.IsAlive)
                        GetVariableMinMax(context, variableXY.XData, projectSystemType, ref minX, ref maxX, ref xUnit);
                    if (variableXY.YData != null && variableXY.YData.IsAlive)
                        GetVariableMinMax(context, variableXY.YData, projectSystemType, ref minY, ref maxY, ref yUnit);
                }
            }
        }

        /// <summary>
        /// A non-empty unit system converts values into that system's unit for the variable's
        /// quantity type; otherwise values are read in the variable's own unit.
        /// </summary>
        private void GetVariableMinMax(IFullContext context, DataReference drVariable, string projectUnitSystem, ref double min, ref double max, ref string unit)
        {
            IVariableDataIter varDataIter = context.Project.TryBind<IVariableDataIter>(drVariable);
            IVariableInfo varInfo = context.Project.TryBind<IVariableInfo>(drVariable);

            while (varDataIter.MoveNext())
            {
                Quantity current = varDataIter.Current as Quantity;
                double convertedValue;
                if (!string.IsNullOrEmpty(projectUnitSystem) && UnitsManager.IsValidQuantityName(varInfo.QuantityType))
                {
                    string projectUnitCompatibleUnit = UnitsManager.GetQuantityUnitForUnitSystem(projectUnitSystem, varInfo.QuantityType);
                    convertedValue = current.GetConvertedValue(projectUnitCompatibleUnit);
                    // The unit is set only by the first variable read, so later variables on the
                    // same axis are assumed to share it.
                    if (string.IsNullOrEmpty(unit))
                        unit = projectUnitCompatibleUnit;
                }
                else
                {
                    convertedValue = current.GetConvertedValue(varInfo.Unit);
                    if (string.IsNullOrEmpty(unit))
                        unit = varInfo.Unit;
                }

                if (convertedValue < min)   min = convertedValue;
                if (convertedValue > max)   max = convertedValue;
            }
            // Minor UX Ask - if the range computed is still undefined fix some automatic range,
            // can refine this logic later to harmonize it with the chart x, y min max
            if (min == max && EDUtil.IsUndefinedValue(min))
            {
                min = -1;
                max = 1;
            }
        }
    }
}
