/*
 * Creates an "Engineering Data" container in the project, runs one-time add-in initialization, and
 * then fills the container with the favorite default materials. Execute adds the container, calls
 * ExecuteInitialize, and then, holding a write lock on the container, reads each default material
 * through nested commands, sets the default solid material and reports the container reference.
 * ExecuteInitialize starts data providers, the library, graphing, curve-fit and favorites only
 * while Addin.hasInitialized is false. On every call it also runs LoadMetaData. LoadMetaData
 * merges the enabled MatML metadata files into the shared Addin.masterMaterial under ClassLock,
 * using that field as a run-once flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using Melviren.ComponentSystem;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Commands.Deportment;


namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Loads the engineering data library from disk
    /// </summary>
    [Command("InitializeEngineeringDataLibrary", Exposure=ExposureLevel.Basic)]
    public class InitializeEngineeringDataLibrary : ICommand
    {
        /// <summary>
        /// Static and shared by every instance of the command. When true, default materials are
        /// skipped even if LoadDefaultResource is true.
        /// </summary>
        internal static bool PauseLoadingDefaultResuorce = false;
        /// <summary>
        /// Serializes LoadMetaData so that only one caller builds Addin.masterMaterial.
        /// </summary>
        public static readonly object ClassLock = new object();

        /// <summary>
        /// When false, the container is created and registered but no default materials are read
        /// into it.
        /// </summary>
        [Parameter(IsOptional=true, Default=true)]
        public bool LoadDefaultResource = true;

        /// <summary>
        /// A null or empty value is replaced by the fixed name before the container is added.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// Receives the new container's reference only when the caller bound this output.
        /// </summary>
        [Parameter]
        public Output<DataContainerReference> CreatedContainer;


        public void Execute(IFullContext context)
        {
            EDContainer myContainer = new EDContainer("Melmedex.EngineeringData.Commands.Addin:Engineering Data");

            //If myContainer is null, something is wrong with the constructor
            if (myContainer == null)
            {
                throw new ArgumentException(Locale.FailedtoInitializeEDContainer);
            }

            // If they didn't specify a name, generate one.
            if (String.IsNullOrEmpty(Name))
            {
                // Don't localize. External applications look for this.
                Name = "Engineering Data"; 

            }

            // The container is registered with the project before initialization and locking, so
            // the nested material reads below can target containerReference.
            DataContainerReference containerReference = context.Project.AddContainer(myContainer, Name, myContainer.Key);

            // Runs before any material is read. If it throws, the container stays added to the
            // project but holds no materials.
            ExecuteInitialize(context);
            

            // Holds a write lock on the new container for all loading and the output assignment;
            // the nested commands run with locks suspended.
            using (LockHelper.ContainerWriteLock(context, myContainer.ContainerReference))
            {
                DataTransferDataObject transferobject = new DataTransferDataObject("Engineering Data",myContainer);
                
                if (LoadDefaultResource && !PauseLoadingDefaultResuorce)
                {
                    ItemRecord activeRecord;

                    // Other code that locks FavoriteManager.ClassLock is held off while the
                    // default material list is walked.
                    lock (FavoriteManager.ClassLock)
                    {
                        foreach (ItemRecord record in Addin.Favorite.DefaultMaterials)
                        {
                            // Records whose Source equals the empty string are skipped; only those
                            // naming a provider are read.
                            if (record.Source != string.Empty) //should load resources from different providers.
                            {
                                // A failure on one material is traced and swallowed, so the
                                // remaining defaults still load.
                                try
                                {
                                    using (LockHelper.SuspendLocks(context))
                                    {
                                        // DataProviderManager splits the source string into unique
                                        // ID, company and provider name, and the material is read
                                        // into containerReference. START and END traces bracket
                                        // each read.
                                        TraceWrapper.WriteLine(string.Format("InitializeEngineeringDataLibrary ReadMaterial: START, material={0}", record.Name));
                                        //note add the source.
                                        ReadMaterialInvoker.InvokeAndWait(context, containerReference, record.Name, DataProviderManager.GetUniqueIDFromDataSourceStr(record.Source), DataProviderManager.GetCompanyFromSourceString(record.Source), DataProviderManager.GetProviderNameFromSourceString(record.Source));
                                        TraceWrapper.WriteLine(string.Format("InitializeEngineeringDataLibrary ReadMaterial : END, material={0}", record.Name));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    TraceWrapper.WriteLine(string.Format("InitializeEngineeringDataLibrary ReadMaterial : Exception, material={0}, exception={1}", record.Name, ex));
                                }                                
                            }                            
                        }
                    }
                    // The record is fetched even when no default solid is set; it is used only
                    // inside the branch below.
                    activeRecord = Addin.Favorite.GetDefaultSolidItem(EngineeringDataType.Solid);
                    if (!string.IsNullOrEmpty(myContainer.DefaultSolidMaterial))
                    {
                        // The material named by the localized record name is looked up in this
                        // container and marked as the model's default solid. If either step
                        // throws, the container's DefaultSolidMaterial is cleared instead.
                        try
                        {
                            using (LockHelper.SuspendLocks(context))
                            {
                                DataReference selectedMaterialReference = GetMaterialQuery.InvokeAndWait(context, myContainer.ContainerReference, Locale.LocalizeString(activeRecord.Name));
                                SetAsDefaultSolidForModelInvoker.InvokeAndWait(context, selectedMaterialReference, true);
                            }
                        }
                        catch (Exception) // if not found in the model, we remove that item from EDM ContainerReference request.
                        {
                            myContainer.DefaultSolidMaterial = "";
                        }
                    }

                    // Raised only when default loading ran, after all reads and the default solid
                    // step.
                    myContainer.SignalUpdated();
                }
                if (CreatedContainer != null)
                {
                    // Uses the container's own ContainerReference, not the value returned by
                    // AddContainer.
                    CreatedContainer.Set(myContainer.ContainerReference);
                }
            }            
        }

        /// <summary>
        /// This is the code responsible for initializing the Fluids DB along
        /// with Thermal Material DBs from a protected context. This is seperate from the command
        /// just to highlight what Fluids DB and Thermal DB is doing when. In the future this may or 
        /// may not need to be undone if we remove the blocking calls
        /// </summary>
        /// <param name="context"></param>
        public static void ExecuteInitialize(IFullContext context)
        {
            // Traces the wall-clock time of the call as hour:minute:second:millisecond.
            TraceWrapper.WriteLine("InitializeEngDataLibrary:ExecuteInitialize - " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond);
            // The heavy setup runs while the static flag is false. The flag is set only at the
            // end, so a throw anywhere leaves it false and the next call repeats the setup.
            if(!Addin.hasInitialized)
            {
                //Sys Coupling hangs on load due to city hall blocking web query
                string language = "en-us";
                // If the preference query throws, the "en-us" default is kept.
                try
                {
                    language = Melmedex.Core.Preference.Queries.GetPreferredLanguageQuery.InvokeAndWait(context);
                }
                catch(Exception)
                {
                    //Do Nothing set language to our default.
                }
                //DataProviderManager initialization is a heavyweight, which can involve network access.
                DataProviderManager.Initialize(language, true);

                // Each of these managers is set up after DataProviderManager. A throw stops the
                // rest and leaves hasInitialized false.
                LibraryManager.Instance.Initialize();
                GraphingManager.Instance.InitializeGraphingComponents(context);
                CurveFitManager.Instance.Initialize(context);
                FavoriteManager.Instance.Initialize(context);
                
            }
            // Called on every invocation, even after initialization, because LoadMetaData guards
            // itself with Addin.masterMaterial.
            LoadMetaData();

            // Set only after LoadMetaData returns without throwing.
            Addin.hasInitialized = true;
        }

        public static void LoadMetaData()
        {
            lock (ClassLock)
            {
                // masterMaterial doubles as the run-once flag. It is assigned before any file is
                // read and cleared again if the load throws, so a later call retries the load,
                // and metadata is never merged twice.
                if (Addin.masterMaterial == null) // avoid redo LoadMetaData(), to avoid duplicated properties.
                    Addin.masterMaterial = new MaterialClass();
                else
                    return;
                try
                {

                // Maps type names to glossary text. It is passed by ref to every file load, so
                // entries gather across all files read.
                Dictionary<string, string> MetaDataGlossary = new Dictionary<string, string>();
                List<string> namelist = new List<string>();
                // Without a MetaData node in the configuration, no files are read, but
                // DeportmentManager still loads.
                XmlNode MetaDataNode = Melmedex.EngineeringData.Core.Preference.Instance.ConfigureRoot.SelectSingleNode("MetaData");
                if (MetaDataNode != null)
                {
                    // Walks the enabled MetaFile entries; entries with no filename attribute are
                    // skipped silently.
                    foreach (XmlNode node in Melmedex.EngineeringData.Core.Util.GetEnabledFiles("MetaFile", MetaDataNode))
                    {
                        if (node.Attributes["filename"] != null) // get the metadata file path
                        {
                            // The path goes through CheckAbsoluteFilePath and then
                            // CheckRelativeFilePath against the platform-separated
                            // "../../Metadata", giving "..\..\Metadata" on Windows.
                            string strPath = Melmedex.EngineeringData.Core.Util.CheckAbsoluteFilePath(node.Attributes["filename"].Value);
                            string Separate = System.IO.Path.DirectorySeparatorChar.ToString();
                            strPath = Melmedex.EngineeringData.Core.Util.CheckRelativeFilePath(strPath, ".." + Separate + ".." + Separate + "Metadata");
                            if (File.Exists(strPath))
                            {
                                // Each file is read into a fresh MaterialClass and then merged
                                // into the master, so one file's tables are compared against those
                                // already merged.
                                MaterialClass newMaterial = new MaterialClass();
                                MatMLReaderWriter.MatMLXmlTextReader MatMLXmlTextReader = new MatMLReaderWriter.MatMLXmlTextReader();
                                MatMLXmlTextReader.LoadMetaFile(strPath, newMaterial, "MELMEDEX Engineering Data Property Definition", ref MetaDataGlossary);
                                foreach (IMaterialProperty property in newMaterial.MaterialProperties)
                                {
                                    // User-material properties are registered as custom models for
                                    // every file read, before and regardless of the merge outcome.
                                    if (Utility.IsPropertyUserMat(property))
                                    {
                                        CustomModelRegistry.Instance().AddCustomModel(property, true);
                                    }


                                    // Properties are matched by Name. An unmatched property is
                                    // added whole; a matched one only gains the tables it lacks.
                                    IMaterialProperty masterProp = Addin.masterMaterial.MaterialProperties.GetByType(property.Name);
                                    if (masterProp == null)
                                    {
                                        Addin.masterMaterial.MaterialProperties.Add(property);
                                    }
                                    else
                                    {
                                        foreach (IVariableTable prop in property.MaterialPropertyDatas)
                                        {
                                            bool add = true;
                                            // A table counts as a duplicate when its type name and
                                            // its qualifier collection both match an existing
                                            // table. For example, if Density already holds table T
                                            // with qualifiers {A}, a later file's T {A} is dropped
                                            // and its T {B} is added.
                                            foreach (IVariableTable myProp in masterProp.MaterialPropertyDatas)
                                            {
                                                if (VariableTable.IsSameTypeName(prop, myProp) && ((QualifierCollClass)prop.QualifierColl).Equals2(myProp.QualifierColl))
                                                {
                                                    add = false;
                                                    break;
                                                }
                                            }
                                            if (add)
                                            {
                                                masterProp.MaterialPropertyDatas.Add(prop);
                                            }
                                        }
                                    }
                                }
                                // Runs after each file over the whole master, so glossary text
                                // from a later file also reaches properties merged from earlier
                                // files.
                                foreach (IMaterialProperty pt in Addin.masterMaterial.MaterialProperties)
                                {
                                    if (MetaDataGlossary.ContainsKey(pt.TypeName))
                                    {
                                        // Text is appended, not replaced. The Contains check keeps
                                        // the same entry from being appended again on later
                                        // passes.
                                        if (!pt.Glossary.Contains(MetaDataGlossary[pt.TypeName]))
                                        {
                                            pt.Glossary += MetaDataGlossary[pt.TypeName];
                                        }
                                    }
                                    foreach (IVariableTable pd in pt.MaterialPropertyDatas)
                                    {
                                        if (MetaDataGlossary.ContainsKey(pd.TypeName))
                                        {
                                            if (!pd.Glossary.Contains(MetaDataGlossary[pd.TypeName]))
                                            {
                                                pd.Glossary += MetaDataGlossary[pd.TypeName];
                                            }
                                        }
                                        foreach (IMaterialVariable var in pd.Variables)
                                        {
                                            if (MetaDataGlossary.ContainsKey(var.TypeName))
                                            {
                                                if (!var.Glossary.Contains(MetaDataGlossary[var.TypeName]))
                                                {
                                                    var.Glossary += MetaDataGlossary[var.TypeName];
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // An enabled metadata file that is missing aborts the remaining
                                // files. masterMaterial is then cleared, so a later call retries
                                // the load.
                                throw new System.IO.FileNotFoundException(strPath);
                            }
                        }
                    }
                }
                // Runs inside the try, so a failure here also clears masterMaterial.
                DeportmentManager.Instance.Load();
                }
                catch
                {
                    // Resetting the flag lets a later call retry the whole load. The bare throw
                    // rethrows the original exception with its stack.
                    Addin.masterMaterial = null;
                    throw;
                }
            }
        }

    }
}
