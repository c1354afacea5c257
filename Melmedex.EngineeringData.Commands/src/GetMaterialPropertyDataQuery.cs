using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <para>Returns a property data of the specified material property.</para>
    /// <para>The property data returned is based on specified optional parameters "Definition" and "Behavior".</para>
    ///  </summary>
    ///  <example>
    ///  <para>The following example creates new Engineering Data system and queries Coefficient of Thermal Expansion property data of 
    ///  the default material Structural Steel.</para>
    ///  <code>
    /// ENGDTemplate = GetTemplate(TemplateName="EngData")
    /// ENGDSystem = ENGDTemplate.CreateSystem(Position="Default")
    /// <para> 
    /// ENGDContainer = ENGDSystem.GetContainer(ComponentName="Engineering Data")
    /// StructSteel = ENGDContainer.GetMaterial(Name="Structural Steel")
    /// </para> 
    /// <para> 
    /// #Get material property
    /// CTEProperty = StructSteel.GetProperty(Name="Coefficient of Thermal Expansion")
    /// </para> 
    /// <para>
    /// # Get material property data 
    /// CTEPropData = CTEProperty.GetPropertyData(
    ///    Name="Coefficient of Thermal Expansion",
    ///    Definition="Secant",
    ///    Behavior="Isotropic")
    ///
    /// RefTempPropData = CTEProperty.GetPropertyData(
    ///    Name="Reference Temperature",
    ///    Definition="Secant",
    ///    Behavior="Isotropic")
    /// 
    /// </para>
    /// </code>
    /// </example>
    [DataEntityMethodForJournalingAttribute("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialProperty", "GetPropertyData")]
    [DataEntityMethodForJournalingAttribute("ignore:Engineering Data Favorite Library", "MaterialProperty", "GetPropertyData")]
    [DataEntityMethodForJournalingAttribute("ignore:Engineering Data Favorite Items Container", "MaterialProperty", "GetPropertyData")]
    [Query(Name = QUERY_NAME, Exposure=ExposureLevel.Programmatic)]
    public class GetMaterialPropertyDataQuery : IQuery
    {

        public const string QUERY_NAME = "GetMaterialPropertyData";
        public const string DATAMETHOD_NAME = "GetPropertyData";

        #region //------  Input arguments ------
        /// <summary>
        /// <para> The parent material property.</para>
        /// </summary>
        [Parameter]
        public DataReference MaterialProperty;

        /// <summary>
        /// <para>The material property data type name.</para>
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// <para>The optional string to specify the material property data definition.</para> 
        /// <para>Some material properties are defined in different ways, e.g., Thermal Expansion can be defined as 
        /// Secant Coefficient of Thermal Expansion and Instantaneous Coefficient of Thermal Expansion.</para>
        /// <para><see cref="Engineering Data :: 0 //  // Material Data // Material Property Support for the Mechanical Application // Special Considerations">Thermal Expansion</see></para>
        /// </summary>
        [Parameter(IsOptional = true, Default = null, DeprecatedAlias = "DefinitionMethod")]
        public string Definition;

        /// <summary>
        /// <para>The optional string to specify the material property data behavior. </para>
        /// <para>Behavior of some material properties can be specified in different ways, e.g., Elasticity can be specified 
        /// as Isotropic, Orthotropic or Anisotropic.</para>
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public string Behavior;

        /// <summary>
        /// <para>The optional dictionary of a qualifier name and it's corresponding value.</para>
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public Dictionary<string, string> Qualifiers;

        #endregion


        #region ------ Output argument, if any ------
        /// <summary>
        /// <para>The material property data that matches specified type name, definition and behavior.</para>
        /// </summary>
        [Parameter(IsReturnValue = true, EntityType = "MaterialPropertyData")]
        public Output<DataReference> MaterialPropertyData;

        #endregion

        /// <summary>
        /// Execute of the Query
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IQueryContext context)
        {
            if (MaterialProperty == null)
                throw new ArgumentException("MaterialProperty can not be null");

            if (String.IsNullOrEmpty(Name))
                throw new ArgumentNullException("Name can not be null");

            IMaterialProperty theMatProp = null;
            using (var read = LockHelper.ContainerReadLock(context, MaterialProperty.Container))
                theMatProp = context.Project.TryBind<IMaterialProperty>(MaterialProperty);
            if (theMatProp == null)
                throw new ArgumentException("MaterialProperty must be of type MaterialProperty");

            Dictionary<string, string> qualifiers = QualifierCollHelper.ActiveQualifierColl(MaterialClass.QualifierConsolidation(theMatProp, Definition, Behavior, QualifierCollHelper.CreateQualifierColl(Qualifiers, true)).Iterator);
            qualifiers = QualifierCollHelper.ActiveQualifierColl(qualifiers);

            DataReference returnRef = null;
            using (var read = LockHelper.ContainerReadLock(context, MaterialProperty.Container))
            {
                var sheet = Melviren.TabularData.Utils.GetSheetByQualifiers(theMatProp, Name, qualifiers);

                if (sheet != null)
                {
                    returnRef = EngineeringData.DataModel.Addin.GetPropertyDataDataReference(sheet as IVariableTable);
                    MaterialPropertyData.Set(returnRef);
                }
            }
            if (returnRef == null)
                throw new Exception(Locale.MaterialPropertyDataNotFound(Name));
        }

        #region ------ Auto-generated method ------

        /// <summary>
        /// Invokes the query without waiting for the execution to complete
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(
            IQueryContext context, DataReference MaterialProperty, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers            )
        {
            var query = new GetMaterialPropertyDataQuery();
            query.SetMaterialProperty(MaterialProperty);
            query.SetName(Name);
            query.SetDefinition(Definition);
            query.SetBehavior(Behavior);
            query.SetQualifiers(Qualifiers);


            var output = new Output<DataReference>();
            query.SetMaterialPropertyData(output);

            context.InvokeAsync(query);
            return output;
        }
        /// <summary>
        /// Invokes $name$ and wait for the execution to complete
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(
            IQueryContext context, DataReference MaterialProperty, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers            )
        {
            var query = new GetMaterialPropertyDataQuery();
            query.SetMaterialProperty(MaterialProperty);
            query.SetName(Name);
            query.SetDefinition(Definition);
            query.SetBehavior(Behavior);
            query.SetQualifiers(Qualifiers);


            var output = new Output<DataReference>();
            query.SetMaterialPropertyData(output);

            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;

            context.InvokeAsync(config, query).Wait();

            return output.Get();
        }

        /// <summary>
        /// Invokes the query without waiting for the execution to complete
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(
            IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference MaterialProperty, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers            )
        {
            var query = new GetMaterialPropertyDataQuery();
            query.SetMaterialProperty(MaterialProperty);
            query.SetName(Name);
            query.SetDefinition(Definition);
            query.SetBehavior(Behavior);
            query.SetQualifiers(Qualifiers);


            var output = new Output<DataReference>();
            query.SetMaterialPropertyData(output);

            context.InvokeAsync(progressMonitor, query);
            return output;
        }
        /// <summary>
        /// Invokes $name$ and wait for the execution to complete
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(
            IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference MaterialProperty, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers            )
        {
            var query = new GetMaterialPropertyDataQuery();
            query.SetMaterialProperty(MaterialProperty);
            query.SetName(Name);
            query.SetDefinition(Definition);
            query.SetBehavior(Behavior);
            query.SetQualifiers(Qualifiers);


            var output = new Output<DataReference>();
            query.SetMaterialPropertyData(output);

            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;

            context.InvokeAsync(config, query).Wait();

            return output.Get();
        }

        /// <summary>
        /// Invokes the query without waiting for the execution to complete
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(
            IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference MaterialProperty, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers            )
        {
            var query = new GetMaterialPropertyDataQuery();
            query.SetMaterialProperty(MaterialProperty);
            query.SetName(Name);
            query.SetDefinition(Definition);
            query.SetBehavior(Behavior);
            query.SetQualifiers(Qualifiers);


            var output = new Output<DataReference>();
            query.SetMaterialPropertyData(output);

            context.InvokeAsync(invokeConfiguration, query);
            return output;
        }
        /// <summary>
        /// Invokes $name$ and wait for the execution to complete
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(
            IQueryContext context,           InvokeConfiguration invokeConfiguration, DataReference MaterialProperty, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers            )
        {
            var query = new GetMaterialPropertyDataQuery();
            query.SetMaterialProperty(MaterialProperty);
            query.SetName(Name);
            query.SetDefinition(Definition);
            query.SetBehavior(Behavior);
            query.SetQualifiers(Qualifiers);


            var output = new Output<DataReference>();
            query.SetMaterialPropertyData(output);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, query).Wait();

            return output.Get();
        }

        /// <summary>
        /// Invokes the query without waiting for the execution to complete
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(
            DataReference MaterialProperty, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers            )
        {
            var query = new GetMaterialPropertyDataQuery();
            query.SetMaterialProperty(MaterialProperty);
            query.SetName(Name);
            query.SetDefinition(Definition);
            query.SetBehavior(Behavior);
            query.SetQualifiers(Qualifiers);


            var output = new Output<DataReference>();
            query.SetMaterialPropertyData(output);

            CurrentContext.AsQueryContext.InvokeAsync(query);
            return output;
        }
        /// <summary>
        /// Invokes $name$ and wait for the execution to complete
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(
            DataReference MaterialProperty, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers            )
        {
            var query = new GetMaterialPropertyDataQuery();
            query.SetMaterialProperty(MaterialProperty);
            query.SetName(Name);
            query.SetDefinition(Definition);
            query.SetBehavior(Behavior);
            query.SetQualifiers(Qualifiers);


            var output = new Output<DataReference>();
            query.SetMaterialPropertyData(output);

            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;

            CurrentContext.AsQueryContext.InvokeAsync(config, query).Wait();

            return output.Get();
        }

        /// <summary>
        /// Invokes the query without waiting for the execution to complete
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(
                           InvokeConfiguration invokeConfiguration, DataReference MaterialProperty, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers            )
        {
            var query = new GetMaterialPropertyDataQuery();
            query.SetMaterialProperty(MaterialProperty);
            query.SetName(Name);
            query.SetDefinition(Definition);
            query.SetBehavior(Behavior);
            query.SetQualifiers(Qualifiers);


            var output = new Output<DataReference>();
            query.SetMaterialPropertyData(output);

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return output;
        }
        /// <summary>
        /// Invokes $name$ and wait for the execution to complete
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(
                           InvokeConfiguration invokeConfiguration, DataReference MaterialProperty, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers            )
        {
            var query = new GetMaterialPropertyDataQuery();
            query.SetMaterialProperty(MaterialProperty);
            query.SetName(Name);
            query.SetDefinition(Definition);
            query.SetBehavior(Behavior);
            query.SetQualifiers(Qualifiers);


            var output = new Output<DataReference>();
            query.SetMaterialPropertyData(output);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();

            return output.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMaterialPropertyDataQuery Create()
        {
            return new GetMaterialPropertyDataQuery();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMaterialPropertyDataQuery Create(DataReference MaterialProperty, string Name)
        {
            var query = new GetMaterialPropertyDataQuery();
            query.SetMaterialProperty(MaterialProperty);
            query.SetName(Name);
            
            var output = new Output<DataReference>();
            query.SetMaterialPropertyData(output);

            return query;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                       public static GetMaterialPropertyDataQuery Create(DataReference MaterialProperty, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers            )
        {
            var query = new GetMaterialPropertyDataQuery();
            query.SetMaterialProperty(MaterialProperty);
            query.SetName(Name);
            query.SetDefinition(Definition);
            query.SetBehavior(Behavior);
            query.SetQualifiers(Qualifiers);


            var output = new Output<DataReference>();
            query.SetMaterialPropertyData(output);

            return query;
        }

        // Argument modifier methods

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaterialPropertyDataQuery SetMaterialProperty(DataReference new_MaterialProperty)
        {
            MaterialProperty = new_MaterialProperty;
            _arguments_.Add("MaterialProperty");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaterialPropertyDataQuery SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaterialPropertyDataQuery SetDefinition(string new_Definition)
        {
            Definition = new_Definition;
            _arguments_.Add("Definition");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaterialPropertyDataQuery SetBehavior(string new_Behavior)
        {
            Behavior = new_Behavior;
            _arguments_.Add("Behavior");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaterialPropertyDataQuery SetQualifiers(Dictionary<string, string> new_Qualifiers)
        {
            Qualifiers = new_Qualifiers;
            _arguments_.Add("Qualifiers");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaterialPropertyDataQuery SetMaterialPropertyData(Output<DataReference> new_MaterialPropertyData)
        {
            MaterialPropertyData = new_MaterialPropertyData;
            _arguments_.Add("MaterialPropertyData");
            return this;
        }



        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (MaterialPropertyData == null)
            {
                SetMaterialPropertyData(new Output<DataReference>());
            }
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync((Melmedex.Core.Commands.IQuery)this).Wait();
            return MaterialPropertyData.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (MaterialPropertyData == null)
            {
                SetMaterialPropertyData(new Output<DataReference>());
            }
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync((Melmedex.Core.Commands.IQuery)this);
            return MaterialPropertyData;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
              public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (MaterialPropertyData == null)
            {
                SetMaterialPropertyData(new Output<DataReference>());
            }
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(progressMonitor, (Melmedex.Core.Commands.IQuery)this).Wait();
            return MaterialPropertyData.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
              public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (MaterialPropertyData == null)
            {
                SetMaterialPropertyData(new Output<DataReference>());
            }
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(progressMonitor, (Melmedex.Core.Commands.IQuery)this);
            return MaterialPropertyData;
        }

        /// <summary>
        /// Collection of specified arguments
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return
@"<summary>
<para>Returns a property data of the specified material property.</para>
<para>The property data returned is based on specified optional parameters ""Definition"" and ""Behavior"".</para>
 </summary>
 <example>
 <para>The following example creates new Engineering Data system and queries Coefficient of Thermal Expansion property data of 
 the default material Structural Steel.</para>
 <code>
 ENGDTemplate = GetTemplate(TemplateName=""EngData"")
 ENGDSystem = ENGDTemplate.CreateSystem(Position=""Default"")
 <para> 
 ENGDContainer = ENGDSystem.GetContainer(ComponentName=""Engineering Data"")
 StructSteel = ENGDContainer.GetMaterial(Name=""Structural Steel"")
 </para> 
 <para> 
 #Get material property
 CTEProperty = StructSteel.GetProperty(Name=""Coefficient of Thermal Expansion"")
 </para> 
 <para>
 # Get material property data 
 CTEPropData = CTEProperty.GetPropertyData(
    Name=""Coefficient of Thermal Expansion"",
    Definition=""Secant"",
    Behavior=""Isotropic"")

 RefTempPropData = CTEProperty.GetPropertyData(
    Name=""Reference Temperature"",
    Definition=""Secant"",
    Behavior=""Isotropic"")
 
 </para>
 </code>
 </example>";
            if (paramName == "MaterialProperty")
                return 
@"<para> The parent material property.</para>";
            if (paramName == "Name")
                return 
@"<para>The material property data type name.</para>";
            if (paramName == "Definition")
                return 
@"<para>The optional string to specify the material property data definition.</para> 
 <para>Some material properties are defined in different ways, e.g., Thermal Expansion can be defined as 
 Secant Coefficient of Thermal Expansion and Instantaneous Coefficient of Thermal Expansion.</para>
 <para><see cref=""Engineering Data :: 0 //  // Material Data // Material Property Support for the Mechanical Application // Special Considerations"">Thermal Expansion</see></para>";
            if (paramName == "Behavior")
                return 
@"<para>The optional string to specify the material property data behavior. </para>
 <para>Behavior of some material properties can be specified in different ways, e.g., Elasticity can be specified 
 as Isotropic, Orthotropic or Anisotropic.</para>";
            if (paramName == "Qualifiers")
                return 
@"<para>The optional dictionary of a qualifier name and it's corresponding value.</para>";
            if (paramName == "MaterialPropertyData")
                return 
@"<para>The material property data that matches specified type name, definition and behavior.</para>";
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        #endregion
    }
}
