using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Graphics;
using Melviren.TabularData;
using Melmedex.EngineeringData.UtilsHelper;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Commands
{
    [CommandAttribute("CreateMaterialProperty", Exposure = ExposureLevel.Macro)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "CreateProperty")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "Material", "CreateProperty")]
    public class CreateMaterialProperty : ICommand, IUndoRedo
    {
        private bool isNewProperty = true;

        /// <summary>
        /// The material in which new material property will be added.
        /// </summary>
        [Parameter]
        public DataReference Material;

        /// <summary>
        /// The new material property name.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// The optional string to identify the way in which new material property will be defined.
        /// <para>Some material properties are defined in different ways, e.g., Thermal Expansion can be defined as 
        /// Secant Coefficient of Thermal Expansion and Instantaneous Coefficient of Thermal Expansion.</para>
        /// <para><see cref="d64b8e5f-6608-4bd9-a991-8e9609516f48">Thermal Expansion</see></para>
        /// </summary>
        [Parameter(IsOptional = true, Default = "")]
        public string Definition;

        /// <summary>
        /// The optional string to identify the way in which a new material property will behave.
        /// <para>Behavior of some material properties can be specified in different ways, e.g., Elasticity can be specified 
        /// as Isotropic, Orthotropic or Anisotropic.</para>
        /// </summary>
        [Parameter(IsOptional = true, Default = "")]
        public string Behavior;

        /// <summary>
        /// The optional dictionary of a qualifier name and it's corresponding value.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public Dictionary<string, string> Qualifiers;

        /// <summary>
        /// The optional dictionary of custom data. A non-null dictionary designates the material property as custom
        /// and not located in the Engineering Data Metadata. 
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public Dictionary<string, string> CustomData = null;

        /// <summary>
        /// Created material properly.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true, DeprecatedAlias = "IncludedProperty", ReturnValueVariableName = "matlProp")]
        public Output<DataReference> MaterialProperty;

        private DataReference undoPropertyRef;

        private IMaterialProperty undoProperty;

        /// <summary>
        /// <para>Includes a physical quantity or the constitutive relation for the physical response of a material.  
        /// A property can be visualized as one or more tables of data made up of one or more dependent and independent variables.</para> 
        /// <para>The material property is created based on the specified optional parameters "Definition" and "Behavior".</para> 
        /// <para><seealso cref="0 //  // Material Data // Mutually Exclusive Properties">Mutually Exclusive Properties</seealso></para>
        /// </summary>
        /// 
        /// <example>
        /// <para>The following example creates a new Engineering Data system and adds Coefficient of Thermal Expansion and 
        /// Elasticity material properties to the default material Structural Steel.</para>
        /// <para>Coefficient of Thermal Expansion is created using Secant definition and Orthotropic behavior.
        /// Elasticity is created using Orthotropic behavior.</para>
        /// <code>
        /// ENGDTemplate = GetTemplate(TemplateName="EngData")
        /// ENGDSystem = ENGDTemplate.CreateSystem(Position="Default")
        /// <para> 
        /// ENGDContainer = ENGDSystem.GetContainer(ComponentName="Engineering Data")
        /// StructSteel = ENGDContainer.GetMaterial(Name="Structural Steel")
        /// </para> 
        /// <para> 
        /// # Create material properties 
        /// CTEProperty = StructSteel.CreateProperty(
        ///    Name="Coefficient of Thermal Expansion",
        ///    Definition="Secant",
        ///    Behavior="Orthotropic")
        /// 
        /// OrthoElasProperty = StructSteel.CreateProperty(
        ///    Name="Elasticity",
        ///    Behavior="Orthotropic")
        /// </para> 
        /// </code>
        /// </example>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
            
              return @"<summary>
 <para>Includes a physical quantity or the constitutive relation for the physical response of a material.  
 A property can be visualized as one or more tables of data made up of one or more dependent and independent variables.</para> 
 <para>The material property is created based on the specified optional parameters ""Definition"" and ""Behavior"".</para> 
 <para><seealso cref=""Engineering Data :: 0 //  // Material Data // Mutually Exclusive Properties"">Mutually Exclusive Properties</seealso></para>
 </summary>
 
 <example>
 <para>The following example creates a new Engineering Data system and adds Coefficient of Thermal Expansion and 
 Elasticity material properties to the default material Structural Steel.</para>
 <para>Coefficient of Thermal Expansion is created using Secant definition and Orthotropic behavior.
 Elasticity is created using Orthotropic behavior.</para>
 <code>
 ENGDTemplate = GetTemplate(TemplateName=""EngData"")
 ENGDSystem = ENGDTemplate.CreateSystem(Position=""Default"")
 <para> 
 ENGDContainer = ENGDSystem.GetContainer(ComponentName=""Engineering Data"")
 StructSteel = ENGDContainer.GetMaterial(Name=""Structural Steel"")
 </para> 
 <para> 
 # Create material properties 
 CTEProperty = StructSteel.CreateProperty(
    Name=""Coefficient of Thermal Expansion"",
    Definition=""Secant"",
    Behavior=""Orthotropic"")
 
 OrthoElasProperty = StructSteel.CreateProperty(
    Name=""Elasticity"",
    Behavior=""Orthotropic"")
 </para> 
 </code>
 </example>";
            
            }
            
            
            if (paramName == "Material")
            {
              return "<para>The material in which new material property will be added.</para>";
            }
            
            if (paramName == "Name")
            {
              return "<para>The new material property name.</para>";
            }
            
            if (paramName == "Definition")
            {
              return @"<para>The optional string to identify the way in which new material property will be defined.</para> 
 <para>Some material properties are defined in different ways, e.g., Thermal Expansion can be defined as 
 Secant Coefficient of Thermal Expansion and Instantaneous Coefficient of Thermal Expansion.</para>
 <para><see cref=""Engineering Data :: 0 //  // Material Data // Material Property Support for the Mechanical Application // Special Considerations"">Thermal Expansion</see></para>";
            
            }
            
            if (paramName == "Behavior")
            {
              return @"<para>The optional string to identify the way in which a new material property will behave.</para>
 <para>Behavior of some material properties can be specified in different ways, e.g., Elasticity can be specified 
 as Isotropic, Orthotropic or Anisotropic.</para>";
            
            }
            
            if (paramName == "Qualifiers")
            {
              return "<para>The optional dictionary of a qualifier name and it's corresponding value.</para>";
            }
            
            if (paramName == "CustomData")
            {
              return @"<para>The optional dictionary of custom data. A non-null dictionary designates the material property as custom
 and not located in the Engineering Data Metadata. </para>";
            }
            
            if (paramName == "MaterialProperty")
            {
              return "<para>Created material properly.</para>";
            }
            else {
                return null;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null) {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateMaterialProperty Create()
        {
            return new CreateMaterialProperty();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateMaterialProperty Create(DataReference Material, string Name)
        {
            CreateMaterialProperty command = new CreateMaterialProperty();
            command.SetMaterial(Material);
            command.SetName(Name);
            return command;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateMaterialProperty Create(DataReference Material, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers, Dictionary<string, string> CustomData)
        {
            CreateMaterialProperty command = new CreateMaterialProperty();
            command.SetMaterial(Material);
            command.SetName(Name);
            command.SetDefinition(Definition);
            command.SetBehavior(Behavior);
            command.SetQualifiers(Qualifiers);
            command.SetCustomData(CustomData);
            Output<DataReference> MaterialProperty = new Output<DataReference>();
            command.SetMaterialProperty(MaterialProperty);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateMaterialProperty SetMaterial(DataReference new_Material)
        {
            Material = new_Material;
           _arguments_.Add("Material");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateMaterialProperty SetName(string new_Name)
        {
            Name = new_Name;
           _arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateMaterialProperty SetDefinition(string new_Definition)
        {
            Definition = new_Definition;
           _arguments_.Add("Definition");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateMaterialProperty SetBehavior(string new_Behavior)
        {
            Behavior = new_Behavior;
           _arguments_.Add("Behavior");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateMaterialProperty SetQualifiers(Dictionary<string, string> new_Qualifiers)
        {
            Qualifiers = new_Qualifiers;
           _arguments_.Add("Qualifiers");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateMaterialProperty SetCustomData(Dictionary<string, string> new_CustomData)
        {
            CustomData = new_CustomData;
           _arguments_.Add("CustomData");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateMaterialProperty SetMaterialProperty(Output<DataReference> new_MaterialProperty)
        {
            MaterialProperty = new_MaterialProperty;
           _arguments_.Add("MaterialProperty");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProtectedContext context)
        {
            if (this.MaterialProperty == null) {
                this.SetMaterialProperty(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return MaterialProperty.Get();
           
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProtectedContext context)
        {
            if (this.MaterialProperty == null) {
                this.SetMaterialProperty(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(this);
            return MaterialProperty;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (this.MaterialProperty == null) {
                this.SetMaterialProperty(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return MaterialProperty.Get();
           
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (this.MaterialProperty == null) {
                this.SetMaterialProperty(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return MaterialProperty;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Material, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers, Dictionary<string, string> CustomData)
        {
            CreateMaterialProperty command = new CreateMaterialProperty();
            command.SetMaterial(Material);
            command.SetName(Name);
            command.SetDefinition(Definition);
            command.SetBehavior(Behavior);
            command.SetQualifiers(Qualifiers);
            command.SetCustomData(CustomData);
            Output<DataReference> MaterialProperty = new Output<DataReference>();
            command.SetMaterialProperty(MaterialProperty);
            context.InvokeAsync(command);
            return MaterialProperty;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Material, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers, Dictionary<string, string> CustomData)
        {
            CreateMaterialProperty command = new CreateMaterialProperty();
            command.SetMaterial(Material);
            command.SetName(Name);
            command.SetDefinition(Definition);
            command.SetBehavior(Behavior);
            command.SetQualifiers(Qualifiers);
            command.SetCustomData(CustomData);
            Output<DataReference> MaterialProperty = new Output<DataReference>();
            command.SetMaterialProperty(MaterialProperty);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return MaterialProperty.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Material, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers, Dictionary<string, string> CustomData)
        {
            CreateMaterialProperty command = new CreateMaterialProperty();
            command.SetMaterial(Material);
            command.SetName(Name);
            command.SetDefinition(Definition);
            command.SetBehavior(Behavior);
            command.SetQualifiers(Qualifiers);
            command.SetCustomData(CustomData);
            Output<DataReference> MaterialProperty = new Output<DataReference>();
            command.SetMaterialProperty(MaterialProperty);
            context.InvokeAsync(progressMonitor, command);
            return MaterialProperty;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Material, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers, Dictionary<string, string> CustomData)
        {
            CreateMaterialProperty command = new CreateMaterialProperty();
            command.SetMaterial(Material);
            command.SetName(Name);
            command.SetDefinition(Definition);
            command.SetBehavior(Behavior);
            command.SetQualifiers(Qualifiers);
            command.SetCustomData(CustomData);
            Output<DataReference> MaterialProperty = new Output<DataReference>();
            command.SetMaterialProperty(MaterialProperty);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return MaterialProperty.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataReference Material, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers, Dictionary<string, string> CustomData)
        {
            CreateMaterialProperty command = new CreateMaterialProperty();
            command.SetMaterial(Material);
            command.SetName(Name);
            command.SetDefinition(Definition);
            command.SetBehavior(Behavior);
            command.SetQualifiers(Qualifiers);
            command.SetCustomData(CustomData);
            Output<DataReference> MaterialProperty = new Output<DataReference>();
            command.SetMaterialProperty(MaterialProperty);
            context.InvokeAsync(invokeConfiguration, command);
            return MaterialProperty;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataReference Material, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers, Dictionary<string, string> CustomData)
        {
            CreateMaterialProperty command = new CreateMaterialProperty();
            command.SetMaterial(Material);
            command.SetName(Name);
            command.SetDefinition(Definition);
            command.SetBehavior(Behavior);
            command.SetQualifiers(Qualifiers);
            command.SetCustomData(CustomData);
            Output<DataReference> MaterialProperty = new Output<DataReference>();
            command.SetMaterialProperty(MaterialProperty);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return MaterialProperty.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataReference Material, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers, Dictionary<string, string> CustomData)
        {
            CreateMaterialProperty command = new CreateMaterialProperty();
            command.SetMaterial(Material);
            command.SetName(Name);
            command.SetDefinition(Definition);
            command.SetBehavior(Behavior);
            command.SetQualifiers(Qualifiers);
            command.SetCustomData(CustomData);
            Output<DataReference> MaterialProperty = new Output<DataReference>();
            command.SetMaterialProperty(MaterialProperty);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return MaterialProperty;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataReference Material, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers, Dictionary<string, string> CustomData)
        {
            CreateMaterialProperty command = new CreateMaterialProperty();
            command.SetMaterial(Material);
            command.SetName(Name);
            command.SetDefinition(Definition);
            command.SetBehavior(Behavior);
            command.SetQualifiers(Qualifiers);
            command.SetCustomData(CustomData);
            Output<DataReference> MaterialProperty = new Output<DataReference>();
            command.SetMaterialProperty(MaterialProperty);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return MaterialProperty.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataReference Material, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers, Dictionary<string, string> CustomData)
        {
            CreateMaterialProperty command = new CreateMaterialProperty();
            command.SetMaterial(Material);
            command.SetName(Name);
            command.SetDefinition(Definition);
            command.SetBehavior(Behavior);
            command.SetQualifiers(Qualifiers);
            command.SetCustomData(CustomData);
            Output<DataReference> MaterialProperty = new Output<DataReference>();
            command.SetMaterialProperty(MaterialProperty);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return MaterialProperty;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataReference Material, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers, Dictionary<string, string> CustomData)
        {
            CreateMaterialProperty command = new CreateMaterialProperty();
            command.SetMaterial(Material);
            command.SetName(Name);
            command.SetDefinition(Definition);
            command.SetBehavior(Behavior);
            command.SetQualifiers(Qualifiers);
            command.SetCustomData(CustomData);
            Output<DataReference> MaterialProperty = new Output<DataReference>();
            command.SetMaterialProperty(MaterialProperty);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return MaterialProperty.Get();
        }
        /// <summary>
        /// Implement the logic to create a Material Property for given Material.
        /// </summary>
        /// <param name="context">
        /// The context in which this command is being executed.
        /// </param>
        public void Execute(IFullContext context)
        {
            if (!Addin.hasInitialized)
            {
                return;
            }

            if (this.Material == null)
            {
                throw new System.ArgumentNullException();
            }

            if (Addin.masterMaterial == null)
            {
                throw new System.ArgumentNullException(Locale.NoMasterMaterial);
            }

            using (LockingHelper.ContainerWriteLockAndGC(context, this.Material.Container))
            {
                IMaterial material = Util.TryBind<IMaterial>(context, this.Material);
                if (material == null)
                {
                    throw new System.ArgumentNullException();
                }

                if (Util.IsEntitySuppressedForEditing(context, this.Material))
                {
                    return;
                }

                isNewProperty = material.MaterialProperties.GetByType(this.Name) == null;
                if (!isNewProperty)
                {
                    undoProperty = new MaterialPropertyClass();
                    undoProperty.Clone(material.MaterialProperties.GetByType(this.Name));
                }

                if (this.Qualifiers == null)
                {
                    this.undoPropertyRef = DoCreateMaterialProperty(context, this.Material, this.Name, this.Definition, this.Behavior, CustomData);
                }
                else
                {
                    this.undoPropertyRef = DoCreateMaterialProperty(context, this.Material, this.Name, this.Qualifiers, CustomData);
                }

                if (this.MaterialProperty != null)
                {
                    this.MaterialProperty.Set(this.undoPropertyRef);
                }
            }
        }

        internal static DataReference DoCreateMaterialProperty(
            IFullContext context, 
            DataReference materialRef,
            string propertyName, 
            string definitionMethod, 
            string behavior, 
            Dictionary<string, string> customData = null)
        {
            EDContainer edContainer = Util.GetEDContainer(context.Project, materialRef.Container, checkHiddenContainer: false);
            if (edContainer == null)
            {
                return null;
            }

            IQualifierColl qualifierColl = QualifierCollHelper.CreateQualifierColl(definitionMethod, behavior);
            Dictionary<string, string> qualifierCollKeyList = QualifierCollHelper.ActiveQualifierColl(qualifierColl.Iterator);

            return DoCreateMaterialProperty(context, materialRef, propertyName, qualifierCollKeyList, customData);
        }

        internal static DataReference DoCreateMaterialProperty(
            IFullContext context, 
            DataReference materialRef,
            string propertyName, 
            Dictionary<string, string> qualifierColl,
            Dictionary<string, string> customData = null)
        {
            EDContainer edContainer = Util.GetEDContainer(context.Project, materialRef.Container, checkHiddenContainer: false);
            if (edContainer == null)
            {
                return null;
            }

            IQualifierColl qualifierList = QualifierCollHelper.CreateQualifierColl(qualifierColl, true);
            string propertyDefinition = string.Empty;
            if (qualifierColl.ContainsKey("Definition"))
                propertyDefinition = qualifierColl["Definition"];
            string behavior = string.Empty;
            if (qualifierColl.ContainsKey("Behavior"))
                behavior = qualifierColl["Behavior"];

            MaterialDataObject materialDataObject = Util.TryBind<MaterialDataObject>(context, materialRef);
            IMaterial material = materialDataObject.AdaptedObject;
            IMaterialProperty materialProperty = material.MaterialProperties.GetByType(propertyName);
            bool isNew = materialProperty == null;
            if (isNew)
            {
                bool useDefinitionMethodInName = true;
                if (Preference.Instance.UseDefinitionMethodInName)
                {
                    useDefinitionMethodInName = false;
                }

                if (customData != null)
                {
                    materialProperty = material.MaterialProperties.AddNew();
                    materialProperty.TypeName = propertyName;
                    materialProperty.QualifierColl = qualifierList ?? new QualifierCollClass();
                }
                else
                {
                    materialProperty = material.IncludeProperty2(Addin.masterMaterial, propertyName, qualifierList, useDefinitionMethodInName) ?? throw new Exception(Locale.FailedToIncludeProperty(propertyName));
                }

                List<IMaterialPropertyData> redundantPropertyDataColl = new List<IMaterialPropertyData>();
                foreach (IMaterialPropertyData item in materialProperty.MaterialPropertyDatas)
                {
                    if (!FeatureHelper.IsEnabled(item))
                    {
                        redundantPropertyDataColl.Add(item);
                    }
                }

                foreach (IMaterialPropertyData item in redundantPropertyDataColl)
                {
                    materialProperty.MaterialPropertyDatas.Remove(item);
                }

                foreach (IMaterialPropertyData item in materialProperty.MaterialPropertyDatas)
                {
                    FieldVariableHelper.SyncPropertyData(item, materialRef);
                }
            }
            else
            {
                if (qualifierList != null && qualifierList.Count > 0)
                {
                    bool found = false;

                    var master = Addin.MasterMaterial.GetPropertyByType(materialProperty.TypeName);

                    bool match = false;
                    var excludedPropertyList = new List<IMaterialPropertyData>();
                    foreach (IMaterialPropertyData item in master.MaterialPropertyDatas)
                    {
                        if (!FeatureHelper.IsEnabled(item))
                        {
                            continue;
                        }
                        match = false;
                        IQualifierIter iter = qualifierList.Iterator;
                        while (iter.MoveNext())
                        {
                            var curPair = iter.Current;
                            string name = curPair.Name;
                            string val = curPair.Qualification;
                            IQualifier qualifier = item.QualifierColl.GetByName(name);
                            if (qualifier == null)
                            {
                                match = false;
                                break;
                            }

                            if (qualifier.Qualification == val)
                            {
                                if (name == "Definition")
                                {
                                    propertyDefinition = val;
                                }

                                if (name == "Behavior")
                                {
                                    behavior = val;
                                }

                                match = true;
                                continue;
                            }
                            else
                            {
                                match = false;

                                if (!int.TryParse(val, out int temp))
                                {
                                    break;
                                }

                                // An integer value matches an int qualification
                                if (qualifier.Qualification == "int")
                                {
                                    match = true;
                                    continue;
                                }

                                break;
                            }
                        }

                        if (match)
                        {
                            if (item.MinOccurrences != 0 || item.InitialOccurrences != 0)
                            {
                                found = true;

                                var compositeParentRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(materialProperty);
                                CreateMaterialPropertyData.DoCreateMaterialPropertyData(context, item, compositeParentRef);
                            }
                            else
                            {
                                excludedPropertyList.Add(item);
                            }
                        }
                    }

                    if (!found)
                    {
                        if (excludedPropertyList.Count > 0)
                        {
                            var compositeParentRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(materialProperty);

                            foreach (var item in excludedPropertyList)
                            {
                                CreateMaterialPropertyData.DoCreateMaterialPropertyData(context, item, compositeParentRef);
                            }
                        }
                        else 
                        {
                            throw new Exception(Locale.FailedToIncludeProperty(propertyName));
                        }
                    }
                }
                else
                {
                    foreach (IMaterialPropertyData item in Addin.MasterMaterial.GetPropertyByType(materialProperty.TypeName).MaterialPropertyDatas)
                    {
                        if (item.QualifierColl == null || item.QualifierColl.Count == 0 || new QualifierCollClass().EqualsWithoutOptions(item.QualifierColl, true))
                        {
                            ISheetInfo sheetInfo = null;
                            try
                            {
                                sheetInfo = Melviren.TabularData.Utils.GetSheetByQualifiers((ITabularData)materialProperty, item.TypeName, null);
                            }
                            catch
                            {
                            }
                            if (sheetInfo == null || sheetInfo.QualifierList != null && sheetInfo.QualifierList.MoveNext())
                            {
                                var compositeParentRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(materialProperty);
                                CreateMaterialPropertyData.DoCreateMaterialPropertyData(context, item, compositeParentRef);
                            }
                        }
                    }
                }
            }

            if (materialProperty == null)
            {
                throw new Exception(Locale.FailedToIncludeProperty(propertyName));
            }

            DataReference materialPropertyRef = null;

            if (isNew)
            {
                materialPropertyRef = new MaterialPropertyDataObject(materialProperty, edContainer).GetDataReference();
                Melmedex.EngineeringData.DataModel.Addin.AddParentRelation(materialPropertyRef, materialRef);
            }
            else 
            {
                materialPropertyRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(materialProperty.ID);
            }

            if (isNew)
            {
                if (materialDataObject.Suppressed)
                {
                    using (LockHelper.SuspendLocks(context))
                    {
                        SetSuppressionInvoker.InvokeAndWait(context, materialPropertyRef, true);
                    }
                }

                foreach (IMaterialPropertyData item in materialProperty.MaterialPropertyDatas)
                {
                    DataReference propertyDataDataRef = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(item);
                    Core.VariableTable.ReplaceNumericFormat(item);

                    Addin.GraphingManager.CreateGraphableDataObject(context, propertyDataDataRef);
                }
            }

            IsotropicElasticityHookesLaw.SetTypeSpec(context, materialPropertyRef);

            Util.IncludeDependencies(context, material, materialProperty, propertyDefinition, behavior);
            Util.SuppressMutuallyExclusive(context, material.MaterialProperties, materialProperty);

            // Upon creation of a material property any resident material property
            // with a dependency needs to be updated to account for property type
            // variables that are in the table of values
            Melmedex.EngineeringData.Utilities.DependencyManager.ResetDependency(material, null);

            DataReference ownerMaterialRef = Util.GetOwnerMaterial(context, materialPropertyRef);

            GraphingManager.Instance.RegenerateChartsForDependents(context, materialPropertyRef, ownerMaterialRef, null);
            
            materialDataObject.RefreshPropertyValues();

            // Set the current unit for each property data variable to the user unit preference
            foreach (IMaterialPropertyData item in materialProperty.MaterialPropertyDatas)
            {
                foreach(IMaterialVariable materialVariable in item.Variables)
                {
                    if (Core.Util.UnitsManagerWrapper.IsValidQuantityName(materialVariable.QuantityType))
                    {
                        materialVariable.DefaultUnits = Core.Util.UnitsManagerWrapper.GetUserUnitForQuantity(materialVariable.QuantityType);
                    }
                }
            }

            return materialPropertyRef;
        }

        /// <summary>
        /// Re-create the material property.
        /// </summary>
        /// <param name="context">
        /// The context in which this command is being executed.
        /// </param>
        public void Redo(IFullContext context)
        {
            using (LockingHelper.ContainerWriteLockAndGC(context, this.Material.Container))
            {
                if (this.Qualifiers == null)
                {
                    this.undoPropertyRef = DoCreateMaterialProperty(context, this.Material, this.Name, this.Definition, this.Behavior, CustomData);
                }
                else
                {
                    this.undoPropertyRef = DoCreateMaterialProperty(context, this.Material, this.Name, this.Qualifiers, CustomData);
                }
            }
        }

        /// <summary>
        /// Reverse Execute logic.
        /// </summary>
        /// <param name="context">
        /// The context in which this command is being executed.
        /// </param>
        public void Undo(IFullContext context)
        {
            using (LockingHelper.ContainerWriteLockAndGC(context, this.Material.Container))
            {
                if (isNewProperty)
                {
                    DeleteMaterialProperty.DoExcludeMaterialProperty(context, this.undoPropertyRef, null);
                    return;
                }

                IMaterial material = Util.TryBind<IMaterial>(context, this.Material);
                material.MaterialProperties.GetByType(this.Name).Clone(undoProperty);
            }
        }
    }
}
