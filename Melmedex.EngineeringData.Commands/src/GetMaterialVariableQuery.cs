using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Returns a material variable of a given name 
    /// from a material property data.
    /// </summary>
    /// <example> 
    /// <para>The following example creates new Engineering Data system and queries 
    /// Coefficient of Thermal Expansion property data of 
    /// the default material Structural Steel.</para>
    /// <code>
    /// ENGDTemplate = GetTemplate(TemplateName="EngData")
    /// ENGDSystem = ENGDTemplate.CreateSystem(Position="Default")
    /// <para> 
    /// ENGDContainer = ENGDSystem.GetContainer(ComponentName="Engineering Data")
    /// StructSteel = ENGDContainer.GetMaterial(Name="Structural Steel")
    /// </para> 
    /// <para> 
    /// # Get material 
    /// CTEProperty = StructSteel.GetProperty(Name="Coefficient of Thermal Expansion")
    /// </para> 
    /// <para>
    /// # Get material property data 
    /// CTEPropData = CTEProperty.GetPropertyData(
    ///    Name="Coefficient of Thermal Expansion",
    ///    Definition="Secant",
    ///    Behavior="Isotropic")
    /// </para>
    /// <para>
    /// # Get material variable 
    /// CTEVariable = CTEPropData.GetVariable(
    ///    Name="Coefficient of Thermal Expansion")
    /// </para>
    /// </code>
    /// </example>
    [QueryAttribute(GetMaterialVariableQuery.QUERY_NAME, Exposure = default(ExposureLevel))]
    [Melmedex.Core.DataModel.DataEntityMethodForJournalingAttribute("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialPropertyData", "GetVariable")]
    [Melmedex.Core.DataModel.DataEntityMethodForJournalingAttribute("ignore:Engineering Data Favorite Library", "MaterialPropertyData", "GetVariable")]
    [Melmedex.Core.DataModel.DataEntityMethodForJournalingAttribute("ignore:Engineering Data Favorite Items Container", "MaterialPropertyData", "GetVariable")]
    public class GetMaterialVariableQuery : IQuery
    {
        public const string QUERY_NAME = "GetMaterialVariable";
        
        /// <summary>
        /// The parent material property data.
        /// </summary>
        [Parameter]
        public DataReference MaterialPropertyData;
        
        /// <summary>
        /// The name of the variable.
        /// </summary>
        [Parameter]
        public string Name;
        
        /// <summary>
        /// The requested variable.
        /// </summary>
        [Parameter(IsReturnValue = true, EntityType = "MaterialVariable")]
        public Output<DataReference> MaterialVariable;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public GetMaterialVariableQuery()
        {
        }
        
        /// <summary>
        /// Processes logic specified in <see cref="Execute"/>. 
        /// </summary>
        public void Execute(IQueryContext context)
        {
            if(MaterialPropertyData == null)
            {
                throw new ArgumentException("MaterialPropertyData can not be null");
            }

            if(string.IsNullOrEmpty(Name))
            {
                throw new ArgumentNullException("Name can not be null");
            }

            DataReference variableDataRef = null;
            
            using(EngineeringData.Utilities.Locking.LockHelper.ContainerReadLock(context, MaterialPropertyData.Container))
            {
                IMaterialPropertyData matPropData = context.Project.TryBind<IMaterialPropertyData>(MaterialPropertyData);

                IMaterialVariable variable = matPropData.GetMaterialVariableByType(Name);

                if (variable != null)
                {
                    variableDataRef = DataModel.Addin.GetVariableDataReference(variable); 
                    MaterialVariable.Set(variableDataRef);
                }
            }

            if (variableDataRef == null)
            {                            
                throw new Exception(Locale.MaterialVariableNotFound(this.Name));
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference MaterialPropertyData, string Name)
        {
            Output<DataReference> result;
            GetMaterialVariableQuery query = Create(MaterialPropertyData, Name, out result);
            context.InvokeAsync(query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataReference MaterialPropertyData, string Name)
        {
            Output<DataReference> result;
            GetMaterialVariableQuery query = Create(MaterialPropertyData, Name, out result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference MaterialPropertyData, string Name)
        {
            Output<DataReference> result;
            GetMaterialVariableQuery query = Create(MaterialPropertyData, Name, out result);
            context.InvokeAsync(progressMonitor, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference MaterialPropertyData, string Name)
        {
            Output<DataReference> result;
            GetMaterialVariableQuery query = Create(MaterialPropertyData, Name, out result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference MaterialPropertyData, string Name)
        {
            Output<DataReference> result;
            GetMaterialVariableQuery query = Create(MaterialPropertyData, Name, out result);
            context.InvokeAsync(invokeConfiguration, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference MaterialPropertyData, string Name)
        {
            Output<DataReference> result;
            GetMaterialVariableQuery query = Create(MaterialPropertyData, Name, out result);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataReference MaterialPropertyData, string Name)
        {
            return InvokeAsync(CurrentContext.AsQueryContext, MaterialPropertyData, Name);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataReference MaterialPropertyData, string Name)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, MaterialPropertyData, Name);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference MaterialPropertyData, string Name)
        {
            return InvokeAsync(CurrentContext.AsQueryContext, invokeConfiguration, MaterialPropertyData, Name);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference MaterialPropertyData, string Name)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, invokeConfiguration, MaterialPropertyData, Name);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMaterialVariableQuery Create()
        {
            return new GetMaterialVariableQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMaterialVariableQuery Create(DataReference MaterialPropertyData, string Name)
        {
            Output<DataReference> result;
            return Create(MaterialPropertyData, Name, out result);
        }

        private static GetMaterialVariableQuery Create(DataReference materialPropertyData, string name, out Output<DataReference> result)
        {
            GetMaterialVariableQuery query = new GetMaterialVariableQuery();
            query.SetMaterialPropertyData(materialPropertyData);
            query.SetName(name);
            result = new Output<DataReference>();
            query.SetMaterialVariable(result);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaterialVariableQuery SetMaterialPropertyData(DataReference new_MaterialPropertyData)
        {
            MaterialPropertyData = new_MaterialPropertyData;
            _arguments_.Add("MaterialPropertyData");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaterialVariableQuery SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaterialVariableQuery SetMaterialVariable(Output<DataReference> new_MaterialVariable)
        {
            MaterialVariable = new_MaterialVariable;
            _arguments_.Add("MaterialVariable");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(this).Wait();
            return MaterialVariable.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(this);
            return MaterialVariable;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(progressMonitor, this).Wait();
            return MaterialVariable.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(progressMonitor, this);
            return MaterialVariable;
        }

        private void EnsureOutput()
        {
            if (MaterialVariable == null)
            {
                SetMaterialVariable(new Output<DataReference>());
            }
        }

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
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n<para>Returns a material variable of a given name from a material property data.</para>\r\n </summary>\r\n <example>\r\n <para>The following example creates new Engineering Data system and queries Coefficient of Thermal Expansion property data of \r\n the default material Structural Steel.</para>\r\n <code>\r\n ENGDTemplate = GetTemplate(TemplateName=\"EngData\")\r\n ENGDSystem = ENGDTemplate.CreateSystem(Position=\"Default\")\r\n <para> \r\n ENGDContainer = ENGDSystem.GetContainer(ComponentName=\"Engineering Data\")\r\n StructSteel = ENGDContainer.GetMaterial(Name=\"Structural Steel\")\r\n </para> \r\n <para> \r\n # Get material \r\n CTEProperty = StructSteel.GetProperty(Name=\"Coefficient of Thermal Expansion\")\r\n </para> \r\n <para>\r\n # Get material property data \r\n CTEPropData = CTEProperty.GetPropertyData(\r\n    Name=\"Coefficient of Thermal Expansion\",\r\n    Definition=\"Secant\",\r\n    Behavior=\"Isotropic\")\r\n </para>\r\n <para>\r\n # Get material variable \r\n CTEVariable = CTEPropData.GetVariable(\r\n    Name=\"Coefficient of Thermal Expansion\")\r\n </para>\r\n </code>\r\n </example>";
            }
            if (paramName == "MaterialPropertyData")
            {
                return "<para>The parent material property data.</para>";
            }
            if (paramName == "Name")
            {
                return "<para>The name of the variable.</para>";
            }
            if (paramName == "MaterialVariable")
            {
                return "<para>The requested variable.</para>";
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
