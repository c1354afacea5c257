using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Material;
using System.Globalization;

namespace Melmedex.EngineeringData.Commands
{
    [Query(QUERY_NAME)]
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", QUERY_NAME)]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", QUERY_NAME)]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Items Container", QUERY_NAME)]
    public class GetMaterials : IQuery
    {
        public const string QUERY_NAME = "GetMaterials";

        [Parameter(DeprecatedAlias = "EngDataContainer")]
        public DataContainerReference Container;

        [Parameter(
            IsReturnValue = true,
            ReturnValueVariableName = "matlList")]
        public Output<DataReferenceSet> Materials;

        [Parameter(IsOptional = true, Exposure = (ExposureLevel)3)]
        public string Query;


        public void Execute(IQueryContext context)
        {
            // Fails before taking the lock if no output slot was supplied to receive the result.
            if (Materials == null)
                throw new ArgumentNullException();

            // The read lock spans both the library walk and the data object lookups, so the set
            // returned reflects one consistent view of the container.
            using (LockHelper.ContainerReadLock(context, Container))
            {
            EDContainer container = Util.GetEDContainer(context, Container, checkHiddenContainer: false);

                List<DataReference> dataReferences = new List<DataReference>();
                Melmedex.EngineeringData.Material.IMaterialColl materials = container.Library.GetMaterials();

                string[] queries = null;
                string[][] keyValues = null;
                if (!string.IsNullOrEmpty(Query))
                {
                    // A trailing ';' leaves an empty last piece, which fails the two-part check
                    // below, so "ID=5;" is rejected rather than ignored.
                    queries = Query.Trim().Split(';');
                    keyValues = new string[queries.Length][];
                    for (int i = 0; i < queries.Length; i++)
                    {
                        // Each clause must split into exactly two parts, so a value that itself
                        // contains '=' makes the whole query invalid.
                        keyValues[i] = queries[i].Trim().Split('=');

                        if (keyValues[i].Length != 2)
                        {
                            throw new ArgumentException(Locale.InvalideQueryParameter);
                        }
                    }
                }
                for (int i = 0; i < materials.Count; i++)
                {
                    DataReference dataRef = DataModel.Addin.GetMaterialDataReference(materials.Get(i));

                    if (dataRef == null)
                    {
                        throw new KeyNotFoundException(Locale.MaterialIDNotFound);
                    }

                    var dataObj = container.GetDataObject<MaterialDataObject>(dataRef.Name);
                    if (dataObj == null)
                    {
                        throw new Exception(Locale.FailedToRetrieveMaterialDataObject);
                    }
                    // Query is known non-empty here exactly when keyValues was filled above, so
                    // the else branch never sees a null keyValues.
                    if (Query == null || Query == string.Empty)
                    {
                        dataReferences.Add(dataObj.GetDataReference());
                    }
                    else
                    {
                        // Clauses are ANDed: a material is kept only if every clause matches, and
                        // the first mismatch stops checking the rest.
                        bool isFound = true;
                        for (int j = 0; j < keyValues.Length; j++)
                        {
                            string key = keyValues[j][0].Trim();
                            string value = keyValues[j][1].Trim();
                            if (key == "ID")
                            {
                                // The ID value must parse as an unsigned integer in invariant
                                // culture; text such as "abc" or "-1" throws instead of simply not
                                // matching.
                                uint intValue = uint.Parse(value, CultureInfo.InvariantCulture);
                                uint id = (uint) dataObj.GetProperty(key);
                                if (intValue == id)
                                {
                                    continue;
                                }
                                else
                                {
                                    isFound = false;
                                    break;
                                }
                            }
                            else if (key == "DisplayName")
                            {
                                // DisplayName matching is exact and case-sensitive against the
                                // property's string form, after trimming only the query value.
                                string valueInMaterialDataObject = dataObj.GetProperty(key).ToString();
                                if (value == valueInMaterialDataObject)
                                {
                                    continue;
                                }
                                else
                                {
                                    isFound = false;
                                    break;
                                }
                            }
                            else
                            {
                                // Only ID and DisplayName are accepted keys; any other key throws,
                                // but only once a material is being tested, so an empty library
                                // never reports it.
                                throw new ArgumentException(Locale.InvalideQueryParameter);
                            }
                        }
                        if (isFound)
                            dataReferences.Add(dataObj.GetDataReference());
                    }
                }

                // set the Output parameter
                Materials.Set(new DataReferenceSet(dataReferences));
            }
        }
    
        /// <summary>
        /// Invokes the "GetMaterials" query and waits until it completes.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference Container, string Query = null)
        {
            var query = new GetMaterials();
            query.Container = Container;
            query.Query = Query;
            query.Materials = new Output<DataReferenceSet>();
            context.InvokeAsync(query).Wait();
            return query.Materials.Get();
        }
    }
}
