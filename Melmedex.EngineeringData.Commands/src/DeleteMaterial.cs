#pragma warning disable 1591

namespace Melmedex.EngineeringData.Commands
{
    using Core = Melmedex.Core;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.EngineeringData;
    using Melmedex.EngineeringData.DataModel;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.DataProvider;
    
    
    [CommandAttribute("DeleteMaterial", Exposure = ExposureLevel.DataExchange)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "Delete")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "Material", "Delete")]
    public class DeleteMaterial : ICommand, ICommandBase, IUndoRedo
    {
        [Parameter]
        public DataReference Material;
        
        IMaterial undoMat;
        bool isSuppressed;
        DataContainerReference undoContainer;
        List<Core.DataModel.DataObjects.DataObject> undoDataObjs;
        List<DataReference> undoReferences;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            if (!Addin.hasInitialized)
                return;

            if (Material == null)
            {
                throw new ArgumentNullException();
            }
            using (LockingHelper.ContainerWriteLockAndGC(context, Material.Container))
            {
                IMaterial dataitem = Util.TryBind<IMaterial>(context, Material);
                if (dataitem == null)
                {
                    throw new ArgumentNullException();
                }

                if (undoMat == null)
                {
                    this.undoMat = dataitem;
                    this.undoContainer = Material.Container;
                    undoDataObjs = new List<Core.DataModel.DataObjects.DataObject>();
                    undoReferences = new List<DataReference>();
                    MaterialDataObject mdo = context.Project.Bind<MaterialDataObject>(Material);
                    undoDataObjs.Add(mdo);
                    undoDataObjs.AddRange(Util.GetChildDataObjects(context, mdo));
                    foreach (var item in undoDataObjs)
                    {
                        undoReferences.Add(item.GetDataReference());
                    }
                                      
                    isSuppressed = Util.IsEntitySuppressed(context, Material, false);                    
                }

                DoDeleteMaterial(context, Material);
            }                   
        }

        internal static void DoDeleteMaterial(IFullContext context, DataReference materialReference)
        {
            IMaterial dataitem = Util.TryBind<IMaterial>(context, materialReference);
            EDContainer edContainer = Util.GetEDContainer(context.Project, materialReference.Container, false);
            if (edContainer != null)
            {
                // flag external models that reference the material being deleted
                var transferMapContainers = edContainer.GetDataObjectsByType<TransferMapDataManager>();
                if (transferMapContainers != null)
                {
                    foreach (TransferMapDataManager transferMapDataManager in transferMapContainers)
                    {
                        foreach (Dictionary<ExternalModelDataObject,List<DataReference>> dict in transferMapDataManager.MaterialMap.Values)
                        {
                            foreach (KeyValuePair<ExternalModelDataObject,List<DataReference>> extModelToMatsPair in dict)
                            {
                                if (extModelToMatsPair.Value.Contains(materialReference))
                                {
                                    extModelToMatsPair.Key.HasChanged = true;
                                    break;
                                }
                            }
                        }
                    }
                }


                MaterialDataObject cde = edContainer.GetDataObject<MaterialDataObject>(materialReference.DataIdentifier.Name);
                if (cde != null)
                {
                    Addin.GraphingManager.DeleteChartsForMaterial(context, dataitem);
                    CurveFitManager.Instance.DeleteCurveFitDataObject(context, materialReference);
                    DeleteMaterialParameters(context, materialReference);
                    cde.PrepareForDeletion(edContainer);
                    edContainer.DeleteDataObject(cde);

                    try
                    {
                        // clear default material if it's the material being deleted
                        if (Util.IsProjectEDContainer(context, materialReference.Container)) // only for project version -- bug 685125
                        {
                            if (edContainer.DefaultSolidMaterial == dataitem.DataTransferID)
                            {
                                edContainer.DefaultSolidMaterial = "";
                            }

                            if (edContainer.DefaultFluidMaterial == dataitem.DataTransferID)
                            {
                                edContainer.DefaultFluidMaterial = "";
                            }
                        }

                        edContainer.Library.GetMaterials().Remove(dataitem);              
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(Locale.FailedToDeleteMaterial(Message.Format(dataitem.DisplayName)), ex);
                    }
                }
            }
        }

        public static void DeleteMaterialParameters(IProtectedContext context, DataReference materialReference)
        {
            IMaterial m;
            try
            {
                m = Util.TryBind<IMaterial>(context, materialReference);
            }
            catch (Exception ex)
            {
                throw new Exception(Locale.FailedToFindInContainer("Material"), ex);
            }
            foreach (IMaterialProperty prop in m.MaterialProperties)
            {
                DataReference pdr = DataModel.Addin.GetPropertyDataReference(prop.ID);
                DeleteMaterialProperty.DeleteMaterialPropertyParameters(context, pdr);
            }
        }

        public void Redo(IFullContext context)
        {
            using (LockingHelper.ContainerWriteLockAndGC(context, Material.Container))
            {
                DoDeleteMaterial(context, Material);
            }
        }

        public void Undo(IFullContext context)
        {
            EDContainer edContainer = Util.GetEDContainer(context.Project, undoContainer, false);
            using (LockingHelper.ContainerWriteLockAndGC(context, undoContainer))
            {
                edContainer.Library.GetMaterials().Add(undoMat);
                for (int i = 0; i < undoDataObjs.Count; i++)
                {
                    edContainer.UndoDeleteDataObject(undoDataObjs[i], undoReferences[i]);
                    DataModel.Addin.AddDataReference(undoDataObjs[i]);
                }
                this.Material = undoReferences[0];

                if (isSuppressed)
                {
                    SetSuppression.DoSuppression(context, Material, true);
                }

                Addin.GraphingManager.CreateGraphableDataObject(context, undoMat);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Material)
        {
            DeleteMaterial command = Create(Material);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Material)
        {
            DeleteMaterial command = Create(Material);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Material)
        {
            DeleteMaterial command = Create(Material);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Material)
        {
            DeleteMaterial command = Create(Material);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Material)
        {
            DeleteMaterial command = Create(Material);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Material)
        {
            DeleteMaterial command = Create(Material);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Material)
        {
            DeleteMaterial command = Create(Material);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Material)
        {
            DeleteMaterial command = Create(Material);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Material)
        {
            DeleteMaterial command = Create(Material);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Material)
        {
            DeleteMaterial command = Create(Material);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteMaterial Create()
        {
            return new DeleteMaterial();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteMaterial Create(DataReference Material)
        {
            DeleteMaterial command = new DeleteMaterial();
            command.SetMaterial(Material);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteMaterial SetMaterial(DataReference new_Material)
        {
            this.Material = new_Material;
            _arguments_.Add("Material");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n <para>Deletes the material.</para>\r\n </summary>";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
#pragma warning restore 1591
