using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>
    /// Command for a call to RetrieveData
    /// </summary>
    [Melmedex.Core.Commands.Command(Namespace = "Addins.Infrastructure", Exposure = Core.DataSpecs.ExposureLevel.Internal)]
    public class RetrieveDataCommand : Melmedex.Core.Commands.ICommand
    {
        /// <summary>
        /// Property 'Entity'
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public DataReference Entity;

        /// <summary>
        /// Property 'ConnectionKey'
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public System.Guid ConnectionKey;

        /// <summary>
        /// Property 'Data'
        /// </summary>
        [Melmedex.Core.Commands.Parameter(IsReturnValue = true)]
        public Melmedex.Core.Commands.Output<DataReference> Data;

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="context">Command execution context</param>
        public void Execute(IFullContext context)
        {
            var ___result___ = context.Project.Bind<DataTransferProvider>(this.Entity).RetrieveData(this.ConnectionKey);
            Melmedex.Core.Commands.Output.SetIfNotNull(this.Data, ___result___);
        }

        /// <summary>
        /// Asynchronously invokes the command 'RetrieveData'.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This invokation is asynchronous and does not wait for the command to complete.
        /// </para>
        /// </remarks>
        /// <param name="context">Command execution context.</param>
        /// <param name="Entity"></param>
        /// <param name="ConnectionKey"></param>
        /// <returns>The invocation returns an <see cref="Melmedex.Core.Commands.Output{DataReference}"/> that can be used to obtain the result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey)
        {
            var command = new RetrieveDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetData(result);
            context.InvokeAsync(command);
            return result;
        }

        /// <summary>
        /// Syhcronously invokes the command 'RetrieveData'.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This invocation blocks exection until the command completes
        /// </para>
        /// </remarks>
        /// <param name="context">Command execution context.</param>
        /// <param name="Entity"></param>
        /// <param name="ConnectionKey"></param>
        /// <returns>The command's return value.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey)
        {
            var command = new RetrieveDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetData(result);
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
            return result.Get();
        }

        /// <summary>
        /// Asynchronously invokes the command 'RetrieveData'.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This invokation is asynchronous and does not wait for the command to complete.
        /// </para>
        /// </remarks>
        /// <param name="context">Command execution context.</param>
        /// <param name="progressMonitor">Progress monitor object for cancellation and progress reporting</param>
        /// <param name="Entity"></param>
        /// <param name="ConnectionKey"></param>
        /// <returns>The invocation returns an <see cref="Melmedex.Core.Commands.Output{DataReference}"/> that can be used to obtain the result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey)
        {
            var command = new RetrieveDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetData(result);
            context.InvokeAsync(progressMonitor, command);
            return result;
        }

        /// <summary>
        /// Syhcronously invokes the command 'RetrieveData'.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This invocation blocks exection until the command completes
        /// </para>
        /// </remarks>
        /// <param name="context">Command execution context.</param>
        /// <param name="progressMonitor">Progress monitor object for cancellation and progress reporting</param>
        /// <param name="Entity"></param>
        /// <param name="ConnectionKey"></param>
        /// <returns>The command's return value.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey)
        {
            var command = new RetrieveDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetData(result);
            context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, command).Wait();
            return result.Get();
        }

        /// <summary>
        /// Asynchronously invokes the command 'RetrieveData'.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This invokation is asynchronous and does not wait for the command to complete.
        /// </para>
        /// </remarks>
        /// <param name="context">Command execution context.</param>
        /// <param name="invokeConfiguration">invokation object for invokation configuration</param>
        /// <param name="Entity"></param>
        /// <param name="ConnectionKey"></param>
        /// <returns>The invocation returns an <see cref="Melmedex.Core.Commands.Output{DataReference}"/> that can be used to obtain the result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey)
        {
            var command = new RetrieveDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetData(result);
            context.InvokeAsync(invokeConfiguration, command);
            return result;
        }

        /// <summary>
        /// Syhcronously invokes the command 'RetrieveData'.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This invocation blocks exection until the command completes
        /// </para>
        /// </remarks>
        /// <param name="context">Command execution context.</param>
        /// <param name="invokeConfiguration">invokation object for invokation configuration</param>
        /// <param name="Entity"></param>
        /// <param name="ConnectionKey"></param>
        /// <returns>The command's return value.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey)
        {
            var command = new RetrieveDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetData(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        /// <summary>
        /// Asynchronously invokes the command 'RetrieveData'.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This invokation is asynchronous and does not wait for the command to complete.
        /// </para>
        /// </remarks>
        /// <param name="Entity"></param>
        /// <param name="ConnectionKey"></param>
        /// <returns>The invocation returns an <see cref="Melmedex.Core.Commands.Output{DataReference}"/> that can be used to obtain the result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey)
        {
            var command = new RetrieveDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetData(result);
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
            return result;
        }

        /// <summary>
        /// Syhcronously invokes the command 'RetrieveData'.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This invocation blocks exection until the command completes
        /// </para>
        /// </remarks>
        /// <param name="Entity"></param>
        /// <param name="ConnectionKey"></param>
        /// <returns>The command's return value.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey)
        {
            var command = new RetrieveDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetData(result);
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
            return result.Get();
        }

        /// <summary>
        /// Asynchronously invokes the command 'RetrieveData'.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This invokation is asynchronous and does not wait for the command to complete.
        /// </para>
        /// </remarks>
        /// <param name="invokeConfiguration">invokation object for invokation configuration</param>
        /// <param name="Entity"></param>
        /// <param name="ConnectionKey"></param>
        /// <returns>The invocation returns an <see cref="Melmedex.Core.Commands.Output{DataReference}"/> that can be used to obtain the result.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey)
        {
            var command = new RetrieveDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetData(result);
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return result;
        }

        /// <summary>
        /// Syhcronously invokes the command 'RetrieveData'.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This invocation blocks exection until the command completes
        /// </para>
        /// </remarks>
        /// <param name="invokeConfiguration">invokation object for invokation configuration</param>
        /// <param name="Entity"></param>
        /// <param name="ConnectionKey"></param>
        /// <returns>The command's return value.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey)
        {
            var command = new RetrieveDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetData(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        /// <summary>
        /// Create new <see cref="RetrieveDataCommand"/>.
        /// </summary>
        /// <returns></returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RetrieveDataCommand Create()
        {
            var command = new RetrieveDataCommand();
            return command;
        }

        /// <summary>
        /// Create new <see cref="RetrieveDataCommand"/>.
        /// </summary>
        /// <param name="Entity"></param>
        /// <param name="ConnectionKey"></param>
        /// <returns></returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RetrieveDataCommand Create(Melmedex.Core.DataModel.DataReference Entity, System.Guid ConnectionKey)
        {
            var command = new RetrieveDataCommand();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetData(result);
            return command;
        }

        /// <summary>
        /// Sets argument Entity with the specified value and returns this command instance.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveDataCommand SetEntity(Melmedex.Core.DataModel.DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }

        /// <summary>
        /// Sets argument ConnectionKey with the specified value and returns this command instance.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveDataCommand SetConnectionKey(System.Guid new_ConnectionKey)
        {
            ConnectionKey = new_ConnectionKey;
            _arguments_.Add("ConnectionKey");
            return this;
        }

        /// <summary>
        /// Sets argument Data with the specified value and returns this command instance.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveDataCommand SetData(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_Data)
        {
            Data = new_Data;
            _arguments_.Add("Data");
            return this;
        }

        /// <summary>
        /// Synchronously invokes command <see cref="RetrieveDataCommand"/> on the provided <paramref name="context"/>.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <returns>Command return value.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            if (this.Data == null)
            {
                this.SetData(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return this.Data.Get();
        }

        /// <summary>
        /// Asynchronously invokes command <see cref="RetrieveDataCommand"/> on the provided <paramref name="context"/>.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            if (this.Data == null)
            {
                this.SetData(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(this);
            return this.Data;
        }

        /// <summary>
        /// Synchronously invokes command <see cref="RetrieveDataCommand"/> on the provided <paramref name="context"/>.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="progressMonitor">Progress monitor object for cancellation and progress reporting.</param>
        /// <returns>Command return value.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            if (this.Data == null)
            {
                this.SetData(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.Data.Get();
        }

        /// <summary>
        /// Asynchronously invokes command <see cref="RetrieveDataCommand"/> on the provided <paramref name="context"/>.
        /// </summary>
        /// <param name="context">Command execution context.</param>
        /// <param name="progressMonitor">Progress monitor object for cancellation and progress reporting.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            if (this.Data == null)
            {
                this.SetData(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.Data;
        }

        /// <summary>
        /// Gets a collection of names of arguments that are (or have been) specified on this command instance.
        /// </summary>
        /// <remarks>
        /// The argument names returned are uppercase.
        /// </remarks>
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

        /// <summary>
        /// Gets documentation for this command or (if <paramref name="paramName"/> is not null) for a parameter.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Command implementation of RetrieveData method: bridge to C# method of the same name.\r\n </summary>";
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
    }
}
