using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Utilities.Locking;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    ///     <para>Validates a material data and provides a message in case of invalid data.</para>
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "IsValid")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "Material", "IsValid")]
    [Query("ValidateMaterial", Exposure = ExposureLevel.Public)]
    public class ValidateMaterial : IQuery
    {

        /// <summary>
        ///     <para>Validates a material data and provides a message in case of invalid data.</para>
        /// </summary>
        public const string QUERY_NAME = "ValidateMaterial";

        /// <summary>
        ///     <para>The flag that indicates if the material is valid.</para>
        /// </summary>
        public const string DATAMETHOD_NAME = "IsValid";

        /// <summary>
        ///     <para> The material to be validated. </para>
        /// </summary>
        [Parameter]
        public DataReference Material;

        /// <summary>
        ///     <para>The flag that indicates if the material is valid.</para>
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<bool> IsValid;

        /// <summary>
        ///     <para> The validation failure message.</para>
        /// </summary>
        [Parameter(IsOptional = true)]
        public Output<string> Message;
        /// <summary>
        ///     <para>Maintains the status of arguments processing</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        /// <summary>
        ///     <para>List of all arguments explicitly being set</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        ///     <para>Executed in the server based on the context.</para>
        /// </summary>
        /// <param name="context">Current query context.</param>
        public void Execute(IQueryContext context)
        {
            bool isValidResult = false;
            string message = string.Empty;
            using (LockHelper.ContainerReadLock(context, Material.Container))
            {
                if (Util.IsEntitySuppressed(context, Material, false))
                {
                    throw new Exception(Melmedex.Core.Locale.Message.Format("Material is suppressed.", new object[0]));
                }
                isValidResult = ValidationUtil.GetValidation(context, Material, out message);
            }
            if (this.Message != null)
            {
                this.Message.Set(message);
            }

            if (IsValid != null)
            {
                IsValid.Set(isValidResult);
            }
        }

        /// <summary>
        ///     <para>Executes the query asynchronously with the current context.</para>
        /// </summary>
        /// <param name="context">Current query context.</param>
        /// <param name="Material"> The material to be validated. </param>
        /// <param name="Message"> The validation failure message.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, DataReference Material, Output<string> Message)
        {
            var _query = new ValidateMaterial();
            _query.SetMaterial(Material);
            var _output = new Output<bool>();
            _query.SetIsValid(_output);
            _query.SetMessage(Message);

            context.InvokeAsync(_query);
            return _output;
        }

        /// <summary>
        ///     <para>Executes the query synchronously with the current context.</para>
        /// </summary>
        /// <param name="context">Current query context.</param>
        /// <param name="Material"> The material to be validated. </param>
        /// <param name="Message"> The validation failure message.</param>
        /// <return>
        ///     <para>The flag that indicates if the material is valid.</para>
        /// </return>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, DataReference Material, Output<string> Message)
        {
            var _query = new ValidateMaterial();
            _query.SetMaterial(Material);
            var _output = new Output<bool>();
            _query.SetIsValid(_output);
            _query.SetMessage(Message);

            InvokeConfiguration _info = new InvokeConfiguration();
            _info.WillBeWaitedFor = true;

            context.InvokeAsync(_info, _query).Wait();
            return _output.Get();
        }

        /// <summary>
        ///     <para>Executes the query asynchronously with the current context.</para>
        /// </summary>
        /// <param name="context">Current query context.</param>
        /// <param name="progressMonitor">Monitor for the query execution.</param>
        /// <param name="Material"> The material to be validated. </param>
        /// <param name="Message"> The validation failure message.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Material, Output<string> Message)
        {
            var _query = new ValidateMaterial();
            _query.SetMaterial(Material);
            var _output = new Output<bool>();
            _query.SetIsValid(_output);
            _query.SetMessage(Message);

            context.InvokeAsync(progressMonitor, _query);
            return _output;
        }

        /// <summary>
        ///     <para>Executes the query synchronously with the current context.</para>
        /// </summary>
        /// <param name="context">Current query context.</param>
        /// <param name="progressMonitor">Monitor for the query execution.</param>
        /// <param name="Material"> The material to be validated. </param>
        /// <param name="Message"> The validation failure message.</param>
        /// <return>
        ///     <para>The flag that indicates if the material is valid.</para>
        /// </return>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Material, Output<string> Message)
        {
            var _query = new ValidateMaterial();
            _query.SetMaterial(Material);
            var _output = new Output<bool>();
            _query.SetIsValid(_output);
            _query.SetMessage(Message);

            InvokeConfiguration _info = new InvokeConfiguration();
            _info.WillBeWaitedFor = true;
            _info.ProgressMonitor = progressMonitor;

            context.InvokeAsync(_info, _query).Wait();
            return _output.Get();
        }

        /// <summary>
        ///     <para>Executes the query asynchronously with the current context.</para>
        /// </summary>
        /// <param name="context">Current query context.</param>
        /// <param name="invokeConfiguration">Invoke configuration for the associated query</param>
        /// <param name="Material"> The material to be validated. </param>
        /// <param name="Message"> The validation failure message.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Material, Output<string> Message)
        {
            var _query = new ValidateMaterial();
            _query.SetMaterial(Material);
            var _output = new Output<bool>();
            _query.SetIsValid(_output);
            _query.SetMessage(Message);

            context.InvokeAsync(invokeConfiguration, _query);
            return _output;
        }

        /// <summary>
        ///     <para>Executes the query synchronously with the current context.</para>
        /// </summary>
        /// <param name="context">Current query context.</param>
        /// <param name="invokeConfiguration">Invoke configuration for the associated query</param>
        /// <param name="Material"> The material to be validated. </param>
        /// <param name="Message"> The validation failure message.</param>
        /// <return>
        ///     <para>The flag that indicates if the material is valid.</para>
        /// </return>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Material, Output<string> Message)
        {
            var _query = new ValidateMaterial();
            _query.SetMaterial(Material);
            var _output = new Output<bool>();
            _query.SetIsValid(_output);
            _query.SetMessage(Message);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, _query).Wait();
            return _output.Get();
        }

        /// <summary>
        ///     <para>Executes the query asynchronously using the selection from the CurrentContext.</para>
        /// </summary>
        /// <param name="Material"> The material to be validated. </param>
        /// <param name="Message"> The validation failure message.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(DataReference Material, Output<string> Message)
        {
            var _query = new ValidateMaterial();
            _query.SetMaterial(Material);
            var _output = new Output<bool>();
            _query.SetIsValid(_output);
            _query.SetMessage(Message);

            CurrentContext.AsQueryContext.InvokeAsync(_query);
            return _output;
        }


        /// <summary>
        ///     <para>Executes the query synchronously using the selection from the CurrentContext.</para>
        /// </summary>
        /// <param name="Material"> The material to be validated. </param>
        /// <param name="Message"> The validation failure message.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(DataReference Material, Output<string> Message)
        {
            var _query = new ValidateMaterial();
            _query.SetMaterial(Material);
            var _output = new Output<bool>();
            _query.SetIsValid(_output);
            _query.SetMessage(Message);

            InvokeConfiguration _info = new InvokeConfiguration();
            _info.WillBeWaitedFor = true;

            CurrentContext.AsQueryContext.InvokeAsync(_info, _query).Wait();
            return _output.Get();
        }

        /// <summary>
        ///     <para>Executes the query asynchronously using the selection from the CurrentContext.</para>
        /// </summary>
        /// <param name="invokeConfiguration">Invoke configuration for the associated query</param>
        /// <param name="Material"> The material to be validated. </param>
        /// <param name="Message"> The validation failure message.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Material, Output<string> Message)
        {
            var _query = new ValidateMaterial();
            _query.SetMaterial(Material);
            var _output = new Output<bool>();
            _query.SetIsValid(_output);
            _query.SetMessage(Message);

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, _query);
            return _output;
        }

        /// <summary>
        ///     <para>Executes the query synchronously using the selection from the CurrentContext.</para>
        /// </summary>
        /// <param name="invokeConfiguration">Invoke configuration for the associated query</param>
        /// <param name="Material"> The material to be validated. </param>
        /// <param name="Message"> The validation failure message.</param>
        /// <return>
        ///     <para>The flag that indicates if the material is valid.</para>
        /// </return>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Material, Output<string> Message)
        {
            var _query = new ValidateMaterial();
            _query.SetMaterial(Material);
            var _output = new Output<bool>();
            _query.SetIsValid(_output);
            _query.SetMessage(Message);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, _query).Wait();
            return _output.Get();
        }

        /// <summary>
        ///     <para>Created the query instance.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ValidateMaterial Create()
        {
            return new ValidateMaterial();
        }

        /// <summary>
        ///     <para>Created the query instance with constructor arguments.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ValidateMaterial Create(DataReference Material)
        {
            var query = new ValidateMaterial();
            query.SetMaterial(Material);
            var output = new Output<bool>();
            query.SetIsValid(output);
            return query;
        }

        /// <summary>
        ///     <para>Created the query instance with constructor arguments.</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ValidateMaterial Create(DataReference Material, Output<string> Message)
        {
            var query = new ValidateMaterial();
            query.SetMaterial(Material);
            var output = new Output<bool>();
            query.SetIsValid(output);
            query.SetMessage(Message);
            return query;
        }

        /// <summary>
        ///     <para>Sets the Material value without specifying the optional argument list.</para>
        /// </summary>
        /// <param name="new_Material"> The material to be validated. </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ValidateMaterial SetMaterial(DataReference new_Material)
        {
            Material = new_Material;
            _arguments_.Add("Material");
            return this;
        }

        /// <summary>
        ///     <para>Sets the IsValid value without specifying the optional argument list.</para>
        /// </summary>
        /// <param name="new_IsValid">The flag that indicates if the material is valid.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ValidateMaterial SetIsValid(Output<bool> new_IsValid)
        {
            IsValid = new_IsValid;
            _arguments_.Add(DATAMETHOD_NAME);
            return this;
        }

        /// <summary>
        ///     <para>Sets the Message value without specifying the optional argument list.</para>
        /// </summary>
        /// <param name="new_Message"> The validation failure message.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ValidateMaterial SetMessage(Output<string> new_Message)
        {
            Message = new_Message;
            _arguments_.Add("Message");
            return this;
        }

        /// <summary>
        ///     <para>Executes the query synchronously with the specified context.</para>
        /// </summary>
        /// <param name="context">Query context.</param>
        /// <return>
        ///     <para>The flag that indicates if the material is valid.</para>
        /// </return>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool InvokeAndWait(IQueryContext context)
        {
            if (IsValid == null)
            {
                SetIsValid(new Output<bool>());
            }
            
            context.InvokeAsync(this).Wait();
            return IsValid.Get();
        }

        /// <summary>
        ///     <para>Executes the query asynchronously with the specified context.</para>
        /// </summary>
        /// <param name="context">Query context.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<bool> InvokeAsync(IQueryContext context)
        {
            if (IsValid == null)
            {
                SetIsValid(new Output<bool>());
            }

            context.InvokeAsync(this);
            return IsValid;
        }

        /// <summary>
        ///     <para>Executes the query synchronously with the specified context.</para>
        /// </summary>
        /// <param name="progressMonitor">Monitor for the query execution.</param>
        /// <param name="context">Query context.</param>
        /// <return>
        ///     <para>The flag that indicates if the material is valid.</para>
        /// </return>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (IsValid == null)
            {
                SetIsValid(new Output<bool>());
            }
            
            context.InvokeAsync(progressMonitor, this).Wait();
            return IsValid.Get();
        }

        /// <summary>
        ///     <para>Executes the query asynchronously with the specified context.</para>
        /// </summary>
        /// <param name="progressMonitor">Monitor for the query execution.</param>
        /// <param name="context">Query context.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<bool> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (IsValid == null)
            {
                SetIsValid(new Output<bool>());
            }

            context.InvokeAsync(progressMonitor, this);
            return IsValid;
        }

        /// <summary>
        ///     <para>List of all arguments explicitly being set</para>
        /// </summary>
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

        /// <summary>
        ///     <para>Returns documentation per parameter (will return query documentation if parameter name is empty string)</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            
            {
                return "<summary>\r\n <para>Validates a material data and provides a message in case of invalid data.</para>\r\n </summary>";
            }
            if (paramName == "Material")
            {
                return "<para> The material to be validated. </para>";
            }
            if (paramName == "IsValid")
            {
                return "<para>The flag that indicates if the material is valid.</para>";
            }
            if (paramName == "Message")
            {
                return "<para> The validation failure message.</para>";
            }
            return null;
        }

        /// <summary>
        ///     <para>List of all arguments explicitly being set, defaulting as new List<string>() to add arguments when invoking the query instead of initializing individually</para>
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if(_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
