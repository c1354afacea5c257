using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Library;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.UtilsHelper;
using Microsoft.Win32;
using Melmedex.EngineeringData.Utilities.Locking;
using System.Linq;
using System.CodeDom.Compiler;
using DM = Melmedex.Core.DataModel;
using Prj = Melmedex.Core.DataModel.ProjectSystem;
using EDAutomation = Melmedex.Core.Commands;
using EDCore = Melmedex.EngineeringData.Core;
using EDState = Melmedex.EngineeringData.State;
using EDData = Melmedex.EngineeringData.DataModel;
using EDLib = Melmedex.EngineeringData.Library;

namespace Melmedex.EngineeringData.Commands
{
    using Core = Melmedex.Core;
    /// <summary>
    /// <para>Validates a material property data and provides a message in case of invalid data.</para>
    /// </summary>
    [Query("ValidateMaterialPropertyData", Exposure = ExposureLevel.Public)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialPropertyData", "IsValid")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialPropertyData", "IsValid")]
    public class ValidateMaterialPropertyData : IQuery
    {

        /// <summary>
        /// <para>The material property data to be validated. </para>
        /// </summary>
        [Parameter]
        public DataReference MaterialPropertyData;

        /// <summary>
        /// <para> The parent material of the material property data. </para>
        /// </summary>
        [Parameter]
        public DataReference Material;

        /// <summary>
        /// <para>The flag that indicates if the material property data is valid.</para>
        /// </summary>
        [Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<bool> IsValid;

        /// <summary>
        /// <para> The validation failure message.</para>
        /// </summary>
        [Parameter(IsOptional = true)]
        public Output<string> Message;

        /// <summary>
        /// Takes the container read lock before binding and validating, so both lookups and the
        /// validation read the data under one lock.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            using (LockHelper.ContainerReadLock(context, this.MaterialPropertyData.Container))
            {
                // Both references must resolve, to a variable table and to a material, or the
                // query throws before validating; the thrown exception carries no parameter name.
                if (Util.TryBind<IVariableTable>(context, MaterialPropertyData) == null)
                {
                    throw new ArgumentNullException();
                }
                if (Util.TryBind<IMaterial>(context, Material) == null)
                {
                    throw new ArgumentNullException();
                }


                bool valid = false;
                string message = string.Empty;
                // The initial values are overwritten here; the message comes only from the out
                // parameter of the validation call.
                valid = ValidationUtil.GetValidation(context, MaterialPropertyData, out message);
                // Both outputs are optional, so each is set only when the caller supplied it;
                // validation runs even if neither was requested.
                if (Message != null)
                {
                    Message.Set(message);
                }

                if (IsValid != null)
                {
                    IsValid.Set(valid);
                }
            }
        }
    }
}

namespace Melmedex.EngineeringData.Commands
{
    using Core = Melmedex.Core;
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ValidateMaterialPropertyDataInvoker
    {
        /// <summary>
        /// Invokes the "ValidateMaterialPropertyData" command asynchronously.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="MaterialPropertyData">material property data object</param>
        /// <param name="Material">material container</param>
        /// <param name="Message">error message to be displayed if the data is not valid</param>
        /// <returns>An output from the command.</returns>
        public static EDAutomation.Output<System.Boolean> InvokeAsync(EDAutomation.IQueryContext context, Core.DataModel.DataReference MaterialPropertyData, Core.DataModel.DataReference Material, EDAutomation.Output<System.String> Message)
        {
            ValidateMaterialPropertyDataInvoker invoker = new ValidateMaterialPropertyDataInvoker();
            invoker.SetMaterialPropertyData(MaterialPropertyData);
            invoker.SetMaterial(Material);
            EDAutomation.Output<System.Boolean> _IsValid_output = new EDAutomation.Output<System.Boolean>();
            invoker.SetIsValid(_IsValid_output);
            invoker.SetMessage(Message);
            context.InvokeAsync(Name, invoker._args);
            return _IsValid_output;
        }

        /// <summary>
        /// Invokes the "ValidateMaterialPropertyData" command and waits until it completes.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="MaterialPropertyData">material property data object</param>
        /// <param name="Material">material container</param>
        /// <param name="Message">error message to be displayed if the data is not valid</param>
        /// <returns>The value of the command output.</returns>
        public static System.Boolean InvokeAndWait(EDAutomation.IQueryContext context, Core.DataModel.DataReference MaterialPropertyData, Core.DataModel.DataReference Material, EDAutomation.Output<System.String> Message)
        {
            ValidateMaterialPropertyDataInvoker invoker = new ValidateMaterialPropertyDataInvoker();
            invoker.SetMaterialPropertyData(MaterialPropertyData);
            invoker.SetMaterial(Material);
            EDAutomation.Output<System.Boolean> _IsValid_output = new EDAutomation.Output<System.Boolean>();
            invoker.SetIsValid(_IsValid_output);
            invoker.SetMessage(Message);
            context.InvokeAsync(Name, invoker._args).Wait();
            return _IsValid_output.Get();
        }

        public static ValidateMaterialPropertyDataInvoker Create()
        {
            return new ValidateMaterialPropertyDataInvoker();
        }

        public ValidateMaterialPropertyDataInvoker SetMaterialPropertyData(Core.DataModel.DataReference MaterialPropertyData)
        {
            _args["MaterialPropertyData"] = MaterialPropertyData;
            return this;
        }

        public ValidateMaterialPropertyDataInvoker SetMaterial(Core.DataModel.DataReference Material)
        {
            _args["Material"] = Material;
            return this;
        }

        public ValidateMaterialPropertyDataInvoker SetIsValid(EDAutomation.Output<System.Boolean> IsValid)
        {
            _args["IsValid"] = IsValid;
            return this;
        }

        public ValidateMaterialPropertyDataInvoker SetMessage(EDAutomation.Output<System.String> Message)
        {
            _args["Message"] = Message;
            return this;
        }

        public void InvokeAndWait(EDAutomation.IQueryContext context)
        {
            context.InvokeAsync(ValidateMaterialPropertyDataInvoker.Name, _args).Wait();
        }

        public EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static String Name = "ValidateMaterialPropertyData";
        private EDAutomation.ArgumentDictionary _args = new EDAutomation.ArgumentDictionary();
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ValidateMaterialPropertyDataEntityReader
    {
        public const String TypeString = "ValidateMaterialPropertyData";

        public ValidateMaterialPropertyDataEntityReader(Core.DataModel.DataReference entityReference, Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("entityReference", "Expected entity of type ValidateMaterialPropertyData, got " + entityReference.DataIdentifier);

            _entity = entityReference;
            _project = project;
        }

        protected readonly Core.DataModel.DataReference _entity;
        private readonly Core.DataModel.ProjectSystem.IReadDataModel _project;
    }
}
