using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using System;


namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireDataConnectionInvoker
    {
    
    
        /// <summary>
        /// Asynchronously invokes the command 'AcquireDataConnection'.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This invokation is asynchronous and does not wait for the command to complete.
        /// </para>
        /// </remarks>
        /// <param name="context">Command execution context.</param>
        /// <param name="Entity"></param>
        /// <param name="DataType"></param>
        /// <returns>The invocation returns an <see cref="Melmedex.Core.Commands.Output{System.Guid}"/> that can be used to obtain the result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.String DataType)
        {
            var invoker = new AcquireDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            var result = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(result);
            context.InvokeAsync(AcquireDataConnectionInvoker.Name, invoker._args);
            return result;
        }

        /// <summary>
        /// Syhcronously invokes the command 'AcquireDataConnection'.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This invocation blocks exection until the command completes
        /// </para>
        /// </remarks>
        /// <param name="context">Command execution context.</param>
        /// <param name="Entity"></param>
        /// <param name="DataType"></param>
        /// <returns>The command's return value.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.String DataType)
        {
            var invoker = new AcquireDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            var result = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(result);
            context.InvokeAsync(AcquireDataConnectionInvoker.Name, invoker._args).Wait();
            return result.Get();
        }

        /// <summary>
        /// Create new <see cref=" AcquireDataConnectionInvoker"/>.
        /// </summary>
        /// <returns></returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AcquireDataConnectionInvoker Create()
        {
            var invoker = new AcquireDataConnectionInvoker();
            return invoker;
        }

        /// <summary>
        /// Sets argument Entity with the specified value and returns this invoker instance.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireDataConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            this._args["Entity"] = Entity;
            return this;
        }

        /// <summary>
        /// Sets argument DataType with the specified value and returns this invoker instance.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireDataConnectionInvoker SetDataType(System.String DataType)
        {
            this._args["DataType"] = DataType;
            return this;
        }

        /// <summary>
        /// Sets argument ConnectionKey with the specified value and returns this invoker instance.
        /// </summary>
        /// <remarks>
        /// Parameter is an Output or InOut and may take an Output or an Input instance.
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireDataConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            this._args["ConnectionKey"] = ConnectionKey;
            return this;
        }

        /// <summary>
        /// Synchronously invokes command <see cref="AcquireDataConnectionInvoker"/> on the provided <paramref name="context"/>.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(AcquireDataConnectionInvoker.Name, this._args).Wait();
        }

        /// <summary>
        /// Asynchronously invokes command <see cref="AcquireDataConnectionInvoker"/> on the provided <paramref name="context"/>.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(AcquireDataConnectionInvoker.Name, this._args);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static String Name = "AcquireDataConnection";
    }
}
