using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using System.CodeDom.Compiler;

namespace Melmedex.EngineeringData.Commands
{
    public partial class SetOption : ICommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _argumentsList_ = null;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<String> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<String>(value);
            }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<String>();
                }
                return _argumentsList_;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetOption Create()
        {
            return new SetOption();
        }
        /// <summary>
        /// Creates and Invokes the command asynchronously.
        /// </summary>
        /// <param name="context">Protected Context.</param>
        /// <param name="DrVaraible">DrVaraible to be set. The parameter is described as follows: Option Variable</param>
        /// <param name="OptionName">OptionName to be set. The parameter is described as follows: Option to set</param>
        /// <param name="OptionValue">OptionValue to be set. The parameter is described as follows: Value for option</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference DrVaraible, string OptionName, string OptionValue)
        {
            var command = new SetOption();
            command.SetDrVaraible(DrVaraible);
            command.SetOptionName(OptionName);
            command.SetOptionValue(OptionValue);
            return context.InvokeAsync(command);
        }
        /// <summary>
        /// Creates and Invokes the command synchronously.
        /// </summary>
        /// <param name="context">Protected Context.</param>
        /// <param name="DrVaraible">DrVaraible to be set. The parameter is described as follows: Option Variable</param>
        /// <param name="OptionName">OptionName to be set. The parameter is described as follows: Option to set</param>
        /// <param name="OptionValue">OptionValue to be set. The parameter is described as follows: Value for option</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference DrVaraible, string OptionName, string OptionValue)
        {
            var command = new SetOption();
            command.SetDrVaraible(DrVaraible);
            command.SetOptionName(OptionName);
            command.SetOptionValue(OptionValue);
            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfig, command).Wait();
        }
        /// <summary>
        /// Creates and Invokes the command asynchronously.
        /// </summary>
        /// <param name="context">Protected Context.</param>
        /// <param name="DrVaraible">DrVaraible to be set. The parameter is described as follows: Option Variable</param>
        /// <param name="OptionName">OptionName to be set. The parameter is described as follows: Option to set</param>
        /// <param name="OptionValue">OptionValue to be set. The parameter is described as follows: Value for option</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference DrVaraible, string OptionName, string OptionValue)
        {
            var command = new SetOption();
            command.SetDrVaraible(DrVaraible);
            command.SetOptionName(OptionName);
            command.SetOptionValue(OptionValue);
            return context.InvokeAsync(progressMonitor, command);
        }
        /// <summary>
        /// Creates and Invokes the command synchronously.
        /// </summary>
        /// <param name="context">Protected Context.</param>
        /// <param name="DrVaraible">DrVaraible to be set. The parameter is described as follows: Option Variable</param>
        /// <param name="OptionName">OptionName to be set. The parameter is described as follows: Option to set</param>
        /// <param name="OptionValue">OptionValue to be set. The parameter is described as follows: Value for option</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference DrVaraible, string OptionName, string OptionValue)
        {
            var command = new SetOption();
            command.SetDrVaraible(DrVaraible);
            command.SetOptionName(OptionName);
            command.SetOptionValue(OptionValue);
            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, command).Wait();
        }
        /// <summary>
        /// Creates and Invokes the command asynchronously.
        /// </summary>
        /// <param name="context">Protected Context.</param>
        /// <param name="DrVaraible">DrVaraible to be set. The parameter is described as follows: Option Variable</param>
        /// <param name="OptionName">OptionName to be set. The parameter is described as follows: Option to set</param>
        /// <param name="OptionValue">OptionValue to be set. The parameter is described as follows: Value for option</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference DrVaraible, string OptionName, string OptionValue)
        {
            var command = new SetOption();
            command.SetDrVaraible(DrVaraible);
            command.SetOptionName(OptionName);
            command.SetOptionValue(OptionValue);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        /// <summary>
        /// Creates and Invokes the command synchronously.
        /// </summary>
        /// <param name="context">Protected Context.</param>
        /// <param name="DrVaraible">DrVaraible to be set. The parameter is described as follows: Option Variable</param>
        /// <param name="OptionName">OptionName to be set. The parameter is described as follows: Option to set</param>
        /// <param name="OptionValue">OptionValue to be set. The parameter is described as follows: Value for option</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference DrVaraible, string OptionName, string OptionValue)
        {
            var command = new SetOption();
            command.SetDrVaraible(DrVaraible);
            command.SetOptionName(OptionName);
            command.SetOptionValue(OptionValue);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <summary>
        /// Creates and Invokes the command asynchronously.
        /// Will Use Command Context
        /// </summary>
        /// <param name="DrVaraible">DrVaraible to be set. The parameter is described as follows: Option Variable</param>
        /// <param name="OptionName">OptionName to be set. The parameter is described as follows: Option to set</param>
        /// <param name="OptionValue">OptionValue to be set. The parameter is described as follows: Value for option</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference DrVaraible, string OptionName, string OptionValue)
        {
            var command = new SetOption();
            command.SetDrVaraible(DrVaraible);
            command.SetOptionName(OptionName);
            command.SetOptionValue(OptionValue);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }
        /// <summary>
        /// Creates and Invokes the command synchronously.
        /// Will Use Command Context
        /// </summary>
        /// <param name="DrVaraible">DrVaraible to be set. The parameter is described as follows: Option Variable</param>
        /// <param name="OptionName">OptionName to be set. The parameter is described as follows: Option to set</param>
        /// <param name="OptionValue">OptionValue to be set. The parameter is described as follows: Value for option</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference DrVaraible, string OptionName, string OptionValue)
        {
            var command = new SetOption();
            command.SetDrVaraible(DrVaraible);
            command.SetOptionName(OptionName);
            command.SetOptionValue(OptionValue);
            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfig, command).Wait();
        }
        /// <summary>
        /// Creates and Invokes the command asynchronously.
        /// Will Use Command Context
        /// </summary>
        /// <param name="DrVaraible">DrVaraible to be set. The parameter is described as follows: Option Variable</param>
        /// <param name="OptionName">OptionName to be set. The parameter is described as follows: Option to set</param>
        /// <param name="OptionValue">OptionValue to be set. The parameter is described as follows: Value for option</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference DrVaraible, string OptionName, string OptionValue)
        {
            var command = new SetOption();
            command.SetDrVaraible(DrVaraible);
            command.SetOptionName(OptionName);
            command.SetOptionValue(OptionValue);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        /// <summary>
        /// Creates and Invokes the command synchronously.
        /// Will Use Command Context
        /// </summary>
        /// <param name="DrVaraible">DrVaraible to be set. The parameter is described as follows: Option Variable</param>
        /// <param name="OptionName">OptionName to be set. The parameter is described as follows: Option to set</param>
        /// <param name="OptionValue">OptionValue to be set. The parameter is described as follows: Value for option</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference DrVaraible, string OptionName, string OptionValue)
        {
            var command = new SetOption();
            command.SetDrVaraible(DrVaraible);
            command.SetOptionName(OptionName);
            command.SetOptionValue(OptionValue);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <example>
        /// <code>SetOption command = SetOption.Create()
        /// .SetDrVaraible(DrVaraible)
        /// .SetOptionName(OptionName)
        /// .SetOptionValue(OptionValue);
        /// command.InvokeAndWait(context);
        /// </code>
        /// </example>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetOption Create(Melmedex.Core.DataModel.DataReference DrVaraible, string OptionName, string OptionValue)
        {
            var command = new SetOption();
            command.SetDrVaraible(DrVaraible);
            command.SetOptionName(OptionName);
            command.SetOptionValue(OptionValue);
            return command;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetOption SetDrVaraible(Melmedex.Core.DataModel.DataReference new_DrVaraible)
        {
            DrVaraible = new_DrVaraible;
            _arguments_.Add(@"DrVaraible");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetOption SetOptionName(String new_OptionName)
        {
            OptionName = new_OptionName;
            _arguments_.Add(@"OptionName");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetOption SetOptionValue(String new_OptionValue)
        {
            OptionValue = new_OptionValue;
            _arguments_.Add(@"OptionValue");
            return this;
        }
        /// <summary>
        /// Invoke the command synchronously.
        /// </summary>
        /// <param name="context">Context in which to run the command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="context">Context in which to run the command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        /// <summary>
        /// Invoke the command synchronously.
        /// </summary>
        /// <param name="context">Context in which to run the command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="context">Context in which to run the command.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        /// <remarks>
        /// <para>・ Command Documentation is only used internally by the product</para>
        /// </remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (0 == paramName.Length)
            {
                return @"<summary>
 <para>Set option for an ""Option"" variable</para>
 </summary>";
            }
            else if (@"DrVaraible" == paramName)
            {
                return @"<para>Option Variable</para>";
            }
            else if (@"OptionName" == paramName)
            {
                return @"Option to set";
            }
            else if (@"OptionValue" == paramName)
            {
                return @"Value for option";
            }
            else
            {
                return null;
            }
        }
    }
}
