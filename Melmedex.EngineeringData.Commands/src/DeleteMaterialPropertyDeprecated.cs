namespace Melmedex.EngineeringData.Commands
{
    [Melmedex.Core.Commands.Command("DeleteMaterialPropertyDeprecated", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [Melmedex.Core.DataModel.DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialProperty", "DeleteMaterialProperty")]
    [Melmedex.Core.DataModel.DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialProperty", "DeleteMaterialProperty")]
    public class DeleteMaterialPropertyDeprecated : Melmedex.Core.Commands.ICommand
    {
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            DeleteMaterialPropertyInvoker.InvokeAndWait(context, MaterialProperty, "", "");
        }

        #region Wrapper methods

        /// <summary>
        /// <para>Deprecated version for OO journals.</para>
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
            var command = new DeleteMaterialPropertyDeprecated();
            command.SetMaterialProperty(MaterialProperty);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// <para>Deprecated version for OO journals.</para>
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
            var command = new DeleteMaterialPropertyDeprecated();
            command.SetMaterialProperty(MaterialProperty);

            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// <para>Deprecated version for OO journals.</para>
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
            var command = new DeleteMaterialPropertyDeprecated();
            command.SetMaterialProperty(MaterialProperty);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// <para>Deprecated version for OO journals.</para>
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
            var command = new DeleteMaterialPropertyDeprecated();
            command.SetMaterialProperty(MaterialProperty);

            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// <para>Deprecated version for OO journals.</para>
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
            var command = new DeleteMaterialPropertyDeprecated();
            command.SetMaterialProperty(MaterialProperty);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// <para>Deprecated version for OO journals.</para>
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
            var command = new DeleteMaterialPropertyDeprecated();
            command.SetMaterialProperty(MaterialProperty);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// <para>Deprecated version for OO journals.</para>
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
            var command = new DeleteMaterialPropertyDeprecated();
            command.SetMaterialProperty(MaterialProperty);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// <para>Deprecated version for OO journals.</para>
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
            var command = new DeleteMaterialPropertyDeprecated();
            command.SetMaterialProperty(MaterialProperty);

            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// <para>Deprecated version for OO journals.</para>
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
            var command = new DeleteMaterialPropertyDeprecated();
            command.SetMaterialProperty(MaterialProperty);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// <para>Deprecated version for OO journals.</para>
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
            var command = new DeleteMaterialPropertyDeprecated();
            command.SetMaterialProperty(MaterialProperty);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion

        #region Creation methods

        /// <summary>
        /// <para>Deprecated version for OO journals.</para>
        /// </summary>
        public static DeleteMaterialPropertyDeprecated Create()
        {
            return new DeleteMaterialPropertyDeprecated();
        }

        /// <summary>
        /// <para>Deprecated version for OO journals.</para>
        /// </summary>
        public static DeleteMaterialPropertyDeprecated Create(Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
            var command = new DeleteMaterialPropertyDeprecated();
            command.SetMaterialProperty(MaterialProperty);
            return command;
        }
        #endregion

        /// <summary>
        /// <para>Deprecated version for OO journals.</para>
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.DataReference MaterialProperty;

        #region Fluent interface methods
        /// <summary>
        /// Sets the MaterialProperty property of this command.
        /// </summary>
        public DeleteMaterialPropertyDeprecated SetMaterialProperty(Melmedex.Core.DataModel.DataReference new_MaterialProperty)
        {
            MaterialProperty = new_MaterialProperty;
            _arguments_.Add("MaterialProperty");
            return this;
        }
        #endregion

        #region ICommandBase Methods
        /// <summary>
        /// Synchronously invokes this command.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Asynchronously invokes this command.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Synchronously invokes this command.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Asynchronously invokes this command.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion
        #region Auxiliary methods
        /// <summary>
        /// The list of arguments supplied for this invocation of the Command, in the order they were passed. This list of strings is synonymous with calling the AddArgument method and declaring the arguments manually. Setting this property will create a new list of strings.
        /// </summary>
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
        /// Gets the documentation for a specified arg name on the Command.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            if(paramName == "")
            return "<summary>\r\n <para>Deprecated version for OO journals.</para>\r\n </summary>";
            return null;
        }
        #endregion
        #region Private members
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if(_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }

                return _argumentsList_;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        #endregion
    }
}
