using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities.Locking;


namespace Melmedex.EngineeringData.Commands
{
    #region Queries

    [Query(QUERY_NAME)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialVariable", DATAMETHOD_NAME)]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialVariable", DATAMETHOD_NAME)]
    public class ValidateMaterialVariable : IQuery
    {
        /// <summary>
        /// <para> The material variable to be validated. </para>
        /// </summary>
        [Parameter]
        public DataReference MaterialVariable;
        /// <summary>
        /// <para> The parent material of the variable. </para>
        /// </summary>
        [Parameter]
        public DataReference Material;
        /// <summary>
        /// <para> The parent material property data of the variable. </para>
        /// </summary>
        [Parameter]
        public DataReference MaterialPropertyData;
        /// <summary>
        /// <para>The flag that indicates if the material variable is valid.</para>
        /// </summary>
        [Parameter (IsReturnValue = true)]
        public Output<bool> IsValid;
        /// <summary>
        /// <para> The validation failure message.</para>
        /// </summary>
        [Parameter (IsOptional = true)]
        public Output<string> Message;

        public void Execute(IQueryContext context)
        {
            bool isValid = false;
            String message = String.Empty;
            using (LockHelper.ContainerReadLock(context, this.Material.Container))
            {
                if (Util.TryBind<IDataVariable>(context, this.MaterialVariable) == null)
                {
                    throw new ArgumentNullException();
                }

                if (Util.TryBind<IVariableTable>(context, this.MaterialPropertyData) == null)
                {
                    throw new ArgumentNullException();
                }

                if (Util.TryBind<Melmedex.EngineeringData.Material.IMaterial>(context, this.Material) == null)
                {
                    throw new ArgumentNullException();
                }

                isValid = ValidationUtil.GetValidation(context, MaterialVariable, out message);
            }
            if (Message != null)
            {
                Message.Set(message);
            }
            if (IsValid != null)
            {
                IsValid.Set(isValid);
            }
        }

        public const string QUERY_NAME = "ValidateMaterialVariable";
        public const string DATAMETHOD_NAME = "IsValid";


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, DataReference MaterialVariable, DataReference Material, DataReference MaterialPropertyData, Output<string> Message)
        {
            var c = new ValidateMaterialVariable();
            c.SetMaterialVariable(MaterialVariable);
            c.SetMaterial(Material);
            c.SetMaterialPropertyData(MaterialPropertyData);
            var result = new Output<bool>();
            c.SetIsValid(result);
            c.SetMessage(Message);
            context.InvokeAsync(c);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, DataReference MaterialVariable, DataReference Material, DataReference MaterialPropertyData, Output<string> Message)
        {
            var c = new ValidateMaterialVariable();
            c.SetMaterialVariable(MaterialVariable);
            c.SetMaterial(Material);
            c.SetMaterialPropertyData(MaterialPropertyData);
            var result = new Output<bool>();
            c.SetIsValid(result);
            c.SetMessage(Message);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, c).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference MaterialVariable, DataReference Material, DataReference MaterialPropertyData, Output<string> Message)
        {
            var c = new ValidateMaterialVariable();
            c.SetMaterialVariable(MaterialVariable);
            c.SetMaterial(Material);
            c.SetMaterialPropertyData(MaterialPropertyData);
            var result = new Output<bool>();
            c.SetIsValid(result);
            c.SetMessage(Message);
            context.InvokeAsync(progressMonitor, c);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference MaterialVariable, DataReference Material, DataReference MaterialPropertyData, Output<string> Message)
        {
            var c = new ValidateMaterialVariable();
            c.SetMaterialVariable(MaterialVariable);
            c.SetMaterial(Material);
            c.SetMaterialPropertyData(MaterialPropertyData);
            var result = new Output<bool>();
            c.SetIsValid(result);
            c.SetMessage(Message);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, c).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference MaterialVariable, DataReference Material, DataReference MaterialPropertyData, Output<string> Message)
        {
            var c = new ValidateMaterialVariable();
            c.SetMaterialVariable(MaterialVariable);
            c.SetMaterial(Material);
            c.SetMaterialPropertyData(MaterialPropertyData);
            var result = new Output<bool>();
            c.SetIsValid(result);
            c.SetMessage(Message);
            context.InvokeAsync(invokeConfiguration, c);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference MaterialVariable, DataReference Material, DataReference MaterialPropertyData, Output<string> Message)
        {
            var c = new ValidateMaterialVariable();
            c.SetMaterialVariable(MaterialVariable);
            c.SetMaterial(Material);
            c.SetMaterialPropertyData(MaterialPropertyData);
            var result = new Output<bool>();
            c.SetIsValid(result);
            c.SetMessage(Message);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, c).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(DataReference MaterialVariable, DataReference Material, DataReference MaterialPropertyData, Output<string> Message)
        {
            var c = new ValidateMaterialVariable();
            c.SetMaterialVariable(MaterialVariable);
            c.SetMaterial(Material);
            c.SetMaterialPropertyData(MaterialPropertyData);
            var result = new Output<bool>();
            c.SetIsValid(result);
            c.SetMessage(Message);
            CurrentContext.AsQueryContext.InvokeAsync(c);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(DataReference MaterialVariable, DataReference Material, DataReference MaterialPropertyData, Output<string> Message)
        {
            var c = new ValidateMaterialVariable();
            c.SetMaterialVariable(MaterialVariable);
            c.SetMaterial(Material);
            c.SetMaterialPropertyData(MaterialPropertyData);
            var result = new Output<bool>();
            c.SetIsValid(result);
            c.SetMessage(Message);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, c).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference MaterialVariable, DataReference Material, DataReference MaterialPropertyData, Output<string> Message)
        {
            var c = new ValidateMaterialVariable();
            c.SetMaterialVariable(MaterialVariable);
            c.SetMaterial(Material);
            c.SetMaterialPropertyData(MaterialPropertyData);
            var result = new Output<bool>();
            c.SetIsValid(result);
            c.SetMessage(Message);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, c);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference MaterialVariable, DataReference Material, DataReference MaterialPropertyData, Output<string> Message)
        {
            var c = new ValidateMaterialVariable();
            c.SetMaterialVariable(MaterialVariable);
            c.SetMaterial(Material);
            c.SetMaterialPropertyData(MaterialPropertyData);
            var result = new Output<bool>();
            c.SetIsValid(result);
            c.SetMessage(Message);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, c).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ValidateMaterialVariable Create()
        {
            return new ValidateMaterialVariable();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ValidateMaterialVariable Create(DataReference MaterialVariable, DataReference Material, DataReference MaterialPropertyData)
        {
            var c = new ValidateMaterialVariable();
            c.SetMaterialVariable(MaterialVariable);
            c.SetMaterial(Material);
            c.SetMaterialPropertyData(MaterialPropertyData);
            var result = new Output<bool>();
            c.SetIsValid(result);
            return c;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ValidateMaterialVariable Create(DataReference MaterialVariable, DataReference Material, DataReference MaterialPropertyData, Output<string> Message)
        {
            var c = new ValidateMaterialVariable();
            c.SetMaterialVariable(MaterialVariable);
            c.SetMaterial(Material);
            c.SetMaterialPropertyData(MaterialPropertyData);
            var result = new Output<bool>();
            c.SetIsValid(result);
            c.SetMessage(Message);
            return c;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ValidateMaterialVariable SetMaterialVariable(DataReference new_MaterialVariable)
        {
            MaterialVariable = new_MaterialVariable;
            _arguments_.Add("MaterialVariable");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ValidateMaterialVariable SetMaterial(DataReference new_Material)
        {
            Material = new_Material;
            _arguments_.Add("Material");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ValidateMaterialVariable SetMaterialPropertyData(DataReference new_MaterialPropertyData)
        {
            MaterialPropertyData = new_MaterialPropertyData;
            _arguments_.Add("MaterialPropertyData");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ValidateMaterialVariable SetIsValid(Output<bool> new_IsValid)
        {
            IsValid = new_IsValid;
            _arguments_.Add("IsValid");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ValidateMaterialVariable SetMessage(Output<string> new_Message)
        {
            Message = new_Message;
            _arguments_.Add("Message");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool InvokeAndWait(IQueryContext context)
        {
            if (IsValid == null)
            {
                this.SetIsValid(new Output<bool>());
            }
            context.InvokeAsync(this).Wait();
            return this.IsValid.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<bool> InvokeAsync(IQueryContext context)
        {
            if (IsValid == null)
            {
                this.SetIsValid(new Output<bool>());
            }
            context.InvokeAsync(this);
            return IsValid;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (IsValid == null)
            {
                this.SetIsValid(new Output<bool>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.IsValid.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<bool> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (IsValid == null)
            {
                this.SetIsValid(new Output<bool>());
            }
            context.InvokeAsync(progressMonitor, this);
            return IsValid;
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
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ {
            get {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return @"<summary>
 <para>Validates a material variable data and provides a message in case of invalid data.</para>
 </summary>
 /// <example>
 <para>
 template = GetTemplate(TemplateName=""EngData"")
 system = template.CreateSystem(Position=""Default"")
 container = system.GetContainer(ComponentName=""Engineering Data"")
 structSteel = container.GetMaterial(Name=""Structural Steel"")
 CTEProp = structSteel.GetProperty(Name=""Coefficient of Thermal Expansion"")
 CTEPropData = CTEProperty.GetPropertyData(
    Name=""Coefficient of Thermal Expansion"",
    Definition=""Secant"",
    Behavior=""Isotropic"")
 CTEVariable = CTEPropData.GetVariable(
    Name=""Coefficient of Thermal Expansion"")
 valid = EngData.ValidateMaterialVariable(MaterialVariable=CTEVariable, Material=structSteel, MaterialPropertyData=CTEPropdata)
 </para>
 </example>";
            }
            else if (paramName == "MaterialVariable")
            {
                return @"<para> The material variable to be validated. </para>";
            }
            else if (paramName == "Material")
            {
                return @"<para> The parent material of the variable. </para>";
            }
            else if (paramName == "MaterialPropertyData")
            {
                return @"<para> The parent material property data of the variable. </para>";
            }
            else if (paramName == "IsValid")
            {
                return @"<para>The flag that indicates if the material variable is valid.</para>";
            }
            else if (paramName == "Message")
            {
                return @"<para> The validation failure message.</para>";
            }
            else
            {
                return null;
            }
        }

    }

    #endregion

}
