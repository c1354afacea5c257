/*
 * Builds a registry of chart data classes from an assembly and creates instances of them on
 * request. NewGraphDataFactory loads the assembly once: it scans every type that implements
 * IGraphData2 for ImportGraphDataAttribute entries, turns each entry into a GraphDataMetaData, and
 * keys it by a MaterialPropertyKey built from type name, definition method, behavior and qualifier
 * collection. CreateGraphData then instantiates the registered class for a key through reflection.
 * The forward queries report entries that hand off to another chart plugin, which GraphingManager
 * finds by type. Loading and creation share one private lock object.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.UtilsHelper;
using System.Reflection;
using Melmedex.EngineeringData.Commands.Attributes;

namespace Melmedex.EngineeringData.Commands
{
    public class GraphDataFactory
    {
        private readonly IChartPlugin _parentGenerator;
        /// <summary>
        /// Guards _graphDataDict during loading and in CreateGraphData. HasGenerator,
        /// HasForwardedGenerator and GetForwardedChartPlugin read the dictionary without taking it.
        /// </summary>
        readonly Object _classLock = new Object();

        /// <summary>
        /// Instances come only from NewGraphDataFactory, which loads the assembly before returning.
        /// </summary>
        private GraphDataFactory(IChartPlugin parentGenerator)
        {
            this._parentGenerator = parentGenerator;
        }

        public IChartPlugin ParentGenerator
        {
            get { return this._parentGenerator; }
        }

        #region Creation of GraphDataFactory
        public static GraphDataFactory NewGraphDataFactory(Assembly assembly, IChartPlugin parentGenerator)
        {
            GraphDataFactory gDF = new GraphDataFactory(parentGenerator);
            gDF.LoadAssembly(assembly);
            return gDF;
        }
        #endregion Creation of GraphDataFactory

        #region Public API
        /// <summary>
        /// Create a GraphData object that needs to be passed into a generator. 
        /// </summary>
        /// <param name="mpKey"></param>
        public IGraphData2 CreateGraphData(Melmedex.EngineeringData.UtilsHelper.MaterialPropertyKey mpKey) 
        {
            // Returns a new instance on each call. A null result means the key is not registered
            // or CreateInstance failed.
            lock (this._classLock)
            {
                if (this._graphDataDict.ContainsKey(mpKey))
                {
                    return this._graphDataDict[mpKey].CreateInstance();
                }
            }
           
            return null;
        }

        public bool HasGenerator(MaterialPropertyKey key)
        {
            if(key == null)
            {
                return false;
            }
            // Equality of keys is decided by MaterialPropertyKeyComparer, the comparer the
            // dictionary was built with.
            return _graphDataDict.ContainsKey(key);
        }

        public bool HasForwardedGenerator(MaterialPropertyKey key)
        {
            if (key == null)
            {
                return false;
            }
            GraphDataMetaData gdMD;
            return _graphDataDict.TryGetValue(key, out gdMD) && gdMD.UseForward;
        }
        public IChartPlugin GetForwardedChartPlugin(MaterialPropertyKey key)
        {
            if (key == null)
            {
                return null;
            }

            if (!HasForwardedGenerator(key))
            {
                return null;
            }
            // The target plugin is looked up by type on every call. The forward check above
            // ensures the key is present.
            return GraphingManager.Instance.GetChartPluginByType(this._graphDataDict[key].ForwardToGeneratorType);
        }

        #endregion Public API

        #region Criteria
        /// <summary>
        /// Filled only during loading, and each key appears at most once because a duplicate
        /// throws.
        /// </summary>
        private Dictionary<MaterialPropertyKey, GraphDataMetaData> _graphDataDict = 
            new Dictionary<MaterialPropertyKey, GraphDataMetaData>(new MaterialPropertyKeyComparer());
        #endregion Criteria

        #region Load
        private void LoadAssembly(String assemblyFilePath)
        {
            lock (this._classLock)
            {
                Assembly assembly = null;
                try
                {
                        // Any load failure ends the call quietly and leaves the dictionary
                        // unchanged.
                        assembly = Assembly.LoadFrom(assemblyFilePath);
                }
                catch (Exception)
                {
                    return;
                }

                // This is to avoid double loading.
                assembly = AppDomain.CurrentDomain.Load(assembly.FullName);

                // The nested call takes the same lock again, which a C# lock allows on the same
                // thread.
                LoadAssembly(assembly);
            }
        }

        private void LoadAssembly(Assembly assembly)
        {
            lock (this._classLock)
            {
                Type[] types = null;

                try 
                {
                    // When some types fail to load, e.Types still holds the ones that loaded, with
                    // null in place of each failure. The null skip below handles those entries.
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }

                if (types == null)
                {
                    return;
                }

                foreach (Type type in types)
                {
                    if (type == null)
                    {
                        continue;
                    }
                    // The interface is found by its full name. The interface type itself is
                    // skipped next.
                    if (type.GetInterface(typeof(IGraphData2).ToString()) != null)
                    {
                        if (type == typeof(IGraphData2))
                        {
                            continue;
                        }

                        foreach (GraphDataMetaData gdMD in CreateGraphDataMetaData(type))
                        {
                            if (gdMD == null)
                            {
                                continue;
                            }
                            MaterialPropertyKey mpKey = 
                                new MaterialPropertyKey(gdMD.TypeName, gdMD.DefinitionMethod, gdMD.Behavior, gdMD.QualifierColl);


                            if (_graphDataDict.ContainsKey(mpKey))
                            {
                                // A second attribute or class for the same key stops the load with
                                // an exception. Keys already added stay in the dictionary.
                                throw new Exception("Duplicate GraphData for " + gdMD.TypeName + " " + gdMD.Behavior + " " + gdMD.DefinitionMethod);
                            }

                            // Dependencies are loaded before the entry is added, so an exception
                            // there leaves this key unregistered.
                            GraphingManager.Instance.LoadDependenciesForChartData(type, mpKey);
                            
                            this._graphDataDict.Add(mpKey, gdMD);
                        }
                    }
                }
            }
        }

        #endregion Load

        #region Create GraphDataMetaData

        struct AttributeValues
        {
            public ImportGraphDataAttribute Attribute;
            public IList<ImportGraphDataAttribute> InnerAttributes;
        }

        /// <summary>
        /// Yields one entry for each ImportGraphDataAttribute declared on the type itself, not
        /// inherited ones. Because this is an iterator, its checks run only as the caller
        /// enumerates.
        /// </summary>
        private IEnumerable<GraphDataMetaData> CreateGraphDataMetaData(Type graphDataType)
        {
            object[] customAttributes = graphDataType.GetCustomAttributes(typeof(ImportGraphDataAttribute), false);
            if (customAttributes.Length == 0)
            {
                yield break;
            }

            foreach (object customAttribute in customAttributes)
            {
                ImportGraphDataAttribute igDA = customAttribute as ImportGraphDataAttribute;
                // An empty TypeName throws during enumeration, after earlier attributes on the
                // same type have already been yielded and registered.
                if (String.IsNullOrEmpty(igDA.TypeName))
                {
                    throw new Exception("Invalid TypeName on ImportGraphDataAttribute for Type : " + graphDataType.ToString());
                }


                // UseForward selects the constructor that also records the target plugin type.
                if (igDA.UseForward)
                {
                    yield return new GraphDataMetaData(igDA.TypeName, igDA.DefinitionMethod, igDA.Behavior,
                        igDA.QualifierColl, graphDataType, igDA.ForwardToGeneratorType);
                }
                else
                {
                    yield return new GraphDataMetaData(igDA.TypeName, igDA.DefinitionMethod, igDA.Behavior,
                        igDA.QualifierColl, graphDataType);
                }
            }
        }

        #endregion Create GraphDataMetaData

        /// <summary>
        /// Read-only record of one attribute's settings, together with the class to instantiate.
        /// </summary>
        internal class GraphDataMetaData
        {
            readonly internal String TypeName = String.Empty;
            readonly internal String DefinitionMethod = String.Empty;
            readonly internal String Behavior = String.Empty;
            readonly internal String QualifierColl = String.Empty;
            readonly internal Type ClassType;

            readonly internal Type ForwardToGeneratorType;
            readonly internal Boolean UseForward = false;


            internal GraphDataMetaData(String typeName, String definitionMethod, String behavior, String qualifierColl, Type classType)
            {
                this.TypeName = typeName;
                // DefinitionMethod and Behavior become empty when null. TypeName and QualifierColl
                // are stored as given.
                this.DefinitionMethod = definitionMethod == null ? String.Empty : definitionMethod;
                this.Behavior = behavior == null ? String.Empty : behavior;
                this.ClassType = classType;
                this.QualifierColl = qualifierColl;
            }

            internal GraphDataMetaData(String typeName, String definitionMethod, String behavior, String qualifierColl, Type classType, Type forwardToGeneratorType)
                : this(typeName, definitionMethod, behavior, qualifierColl, classType)
            {
                this.UseForward = true;
                this.ForwardToGeneratorType = forwardToGeneratorType;
            }
            /// <summary>
            /// Calls the public parameterless constructor of ClassType. Any exception, including
            /// one thrown by that constructor, yields null.
            /// </summary>
            internal IGraphData2 CreateInstance()
            {
                try
                {
                    return (this.ClassType.InvokeMember(null,
                        BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, null, null,
                        null) as IGraphData2);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }

}
