using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.EngineeringData.Commands
{
    [Command("ReadMaterialsDeprecated", Exposure = ExposureLevel.TrueOOJournaling)]
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "ReadMaterials")]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "ReadMaterials")]
    public class ReadMaterialsDeprecated : ICommand
    {
        [Parameter(DeprecatedAlias = "EngDataContainer")]
        public DataContainerReference Container;
        [Parameter]
        public string Source;
        [Parameter(IsOptional = true, Default = "", Exposure = ExposureLevel.TrueOOJournaling)]
        public string Company;
        [Parameter(IsOptional = true, Default = "", Exposure = ExposureLevel.TrueOOJournaling)]
        public string ProviderName;

        public void Execute(IFullContext context)
        {
            ReadMaterialsInvoker.InvokeAndWait(context, Container, Source, Company, ProviderName);
        }

        #region Complete Functionality

        /// <summary>
        /// A complete command method.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="Container">The Engineering Data container in which the data will be imported.</param>
        /// <param name="Source">The source which contains the materials.</param>
        /// <param name="Company">The company which published the data provider which can access the Source.</param>
        /// <param name="ProviderName">The name of the data provider which is to be used to access the Source.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string Source, string Company, string ProviderName)
        {
            ReadMaterialsDeprecated command = new ReadMaterialsDeprecated();
            command.SetContainer(Container);
            command.SetSource(Source);
            command.SetCompany(Company);
            command.SetProviderName(ProviderName);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// A complete command method.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="Container">The Engineering Data container in which the data will be imported.</param>
        /// <param name="Source">The source which contains the materials.</param>
        /// <param name="Company">The company which published the data provider which can access the Source.</param>
        /// <param name="ProviderName">The name of the data provider which is to be used to access the Source.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Source, string Company, string ProviderName)
        {
            ReadMaterialsDeprecated command = new ReadMaterialsDeprecated();
            command.SetContainer(Container);
            command.SetSource(Source);
            command.SetCompany(Company);
            command.SetProviderName(ProviderName);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration() { WillBeWaitedFor = true };
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// A complete command method.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="progressMonitor">Progress monitor to use for the execution.</param>
        /// <param name="Container">The Engineering Data container in which the data will be imported.</param>
        /// <param name="Source">The source which contains the materials.</param>
        /// <param name="Company">The company which published the data provider which can access the Source.</param>
        /// <param name="ProviderName">The name of the data provider which is to be used to access the Source.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Source, string Company, string ProviderName)
        {
            ReadMaterialsDeprecated command = new ReadMaterialsDeprecated();
            command.SetContainer(Container);
            command.SetSource(Source);
            command.SetCompany(Company);
            command.SetProviderName(ProviderName);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// A complete command method.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="progressMonitor">Progress monitor to use for the execution.</param>
        /// <param name="Container">The Engineering Data container in which the data will be imported.</param>
        /// <param name="Source">The source which contains the materials.</param>
        /// <param name="Company">The company which published the data provider which can access the Source.</param>
        /// <param name="ProviderName">The name of the data provider which is to be used to access the Source.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Source, string Company, string ProviderName)
        {
            ReadMaterialsDeprecated command = new ReadMaterialsDeprecated();
            command.SetContainer(Container);
            command.SetSource(Source);
            command.SetCompany(Company);
            command.SetProviderName(ProviderName);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration() { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// A complete command method.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="invokeConfiguration">The invoke configuration object containing invoke customizations, such as the 'wait' mode, or the progress monitor object to
        /// use in invocation.</param>
        /// <param name="Container">The Engineering Data container in which the data will be imported.</param>
        /// <param name="Source">The source which contains the materials.</param>
        /// <param name="Company">The company which published the data provider which can access the Source.</param>
        /// <param name="ProviderName">The name of the data provider which is to be used to access the Source.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Source, string Company, string ProviderName)
        {
            ReadMaterialsDeprecated command = new ReadMaterialsDeprecated();
            command.SetContainer(Container);
            command.SetSource(Source);
            command.SetCompany(Company);
            command.SetProviderName(ProviderName);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// A complete command method.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="invokeConfiguration">The invoke configuration object containing invoke customizations, such as the 'wait' mode, or the progress monitor object to
        /// use in invocation.</param>
        /// <param name="Container">The Engineering Data container in which the data will be imported.</param>
        /// <param name="Source">The source which contains the materials.</param>
        /// <param name="Company">The company which published the data provider which can access the Source.</param>
        /// <param name="ProviderName">The name of the data provider which is to be used to access the Source.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Source, string Company, string ProviderName)
        {
            ReadMaterialsDeprecated command = new ReadMaterialsDeprecated();
            command.SetContainer(Container);
            command.SetSource(Source);
            command.SetCompany(Company);
            command.SetProviderName(ProviderName);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        ///  A complete command method.
        /// </summary>
        /// <param name="Container">The Engineering Data container in which the data will be imported.</param>
        /// <param name="Source">The source which contains the materials.</param>
        /// <param name="Company">The company which published the data provider which can access the Source.</param>
        /// <param name="ProviderName">The name of the data provider which is to be used to access the Source.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, string Source, string Company, string ProviderName)
        {
            ReadMaterialsDeprecated command = new ReadMaterialsDeprecated();
            command.SetContainer(Container);
            command.SetSource(Source);
            command.SetCompany(Company);
            command.SetProviderName(ProviderName);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        ///  A complete command method.
        /// </summary>
        /// <param name="Container">The Engineering Data container in which the data will be imported.</param>
        /// <param name="Source">The source which contains the materials.</param>
        /// <param name="Company">The company which published the data provider which can access the Source.</param>
        /// <param name="ProviderName">The name of the data provider which is to be used to access the Source.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, string Source, string Company, string ProviderName)
        {
            ReadMaterialsDeprecated command = new ReadMaterialsDeprecated();
            command.SetContainer(Container);
            command.SetSource(Source);
            command.SetCompany(Company);
            command.SetProviderName(ProviderName);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration() { WillBeWaitedFor = true };
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        ///  A complete command method.
        /// </summary>
        /// <param name="invokeConfiguration">The invoke configuration object containing invoke customizations, such as the 'wait' mode, or the progress monitor object to
        /// use in invocation.</param>
        /// <param name="Container">The Engineering Data container in which the data will be imported.</param>
        /// <param name="Source">The source which contains the materials.</param>
        /// <param name="Company">The company which published the data provider which can access the Source.</param>
        /// <param name="ProviderName">The name of the data provider which is to be used to access the Source.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Source, string Company, string ProviderName)
        {
            ReadMaterialsDeprecated command = new ReadMaterialsDeprecated();
            command.SetContainer(Container);
            command.SetSource(Source);
            command.SetCompany(Company);
            command.SetProviderName(ProviderName);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        ///  A complete command method.
        /// </summary>
        /// <param name="invokeConfiguration">The invoke configuration object containing invoke customizations, such as the 'wait' mode, or the progress monitor object to
        /// use in invocation.</param>
        /// <param name="Container">The Engineering Data container in which the data will be imported.</param>
        /// <param name="Source">The source which contains the materials.</param>
        /// <param name="Company">The company which published the data provider which can access the Source.</param>
        /// <param name="ProviderName">The name of the data provider which is to be used to access the Source.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Source, string Company, string ProviderName)
        {
            ReadMaterialsDeprecated command = new ReadMaterialsDeprecated();
            command.SetContainer(Container);
            command.SetSource(Source);
            command.SetCompany(Company);
            command.SetProviderName(ProviderName);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion

        // @cond SECTION_NEVER_APPEARS_IN_DOC
        #region Convenience

        /// <summary>
        /// Creates the command object without taking any parameters.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReadMaterialsDeprecated Create()
        {
            return new ReadMaterialsDeprecated();
        }

        /// <summary>
        /// Creates the command object, initializing a portion of its parameters.
        /// </summary>
        /// <param name="Container">The Engineering Data container in which the data will be imported.</param>
        /// <param name="Source">The source which contains the materials.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReadMaterialsDeprecated Create(DataContainerReference Container, string Source)
        {
            ReadMaterialsDeprecated result = new ReadMaterialsDeprecated();
            result.SetContainer(Container);
            result.SetSource(Source);
            return result;
        }

        /// <summary>
        /// Creates the command object, initializing all its parameters.
        /// </summary>
        /// <param name="Container">The Engineering Data container in which the data will be imported.</param>
        /// <param name="Source">The source which contains the materials.</param>
        /// <param name="Company">The company which published the data provider which can access the Source.</param>
        /// <param name="ProviderName">The name of the data provider which is to be used to access the Source.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReadMaterialsDeprecated Create(DataContainerReference Container, string Source, string Company, string ProviderName)
        {
            ReadMaterialsDeprecated result = new ReadMaterialsDeprecated();
            result.SetContainer(Container);
            result.SetSource(Source);
            result.SetCompany(Company);
            result.SetProviderName(ProviderName);
            return result;
        }

        /// <summary>
        /// Sets the value of the Container parameter.
        /// </summary>
        /// <param name="new_Container">The new value to set.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReadMaterialsDeprecated SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Sets the value of the Source parameter.
        /// </summary>
        /// <param name="new_Source">The new value to set.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReadMaterialsDeprecated SetSource(string new_Source)
        {
            Source = new_Source;
            _arguments_.Add("Source");
            return this;
        }

        /// <summary>
        /// Sets the value of the Company parameter.
        /// </summary>
        /// <param name="new_Company">The new value to set.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReadMaterialsDeprecated SetCompany(string new_Company)
        {
            Company = new_Company;
            _arguments_.Add("Company");
            return this;
        }

        /// <summary>
        /// Sets the value of the ProviderName parameter.
        /// </summary>
        /// <param name="new_ProviderName">The new value to set.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReadMaterialsDeprecated SetProviderName(string new_ProviderName)
        {
            ProviderName = new_ProviderName;
            _arguments_.Add("ProviderName");
            return this;
        }
        #endregion

        #region Invocation

        /// <summary>
        /// Executes the command synchronously.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Executes the command asynchronously.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Executes the command synchronously with a given progress monitor.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Executes the command asynchronously with a given progress monitor.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion

        #region Specified Arguments

        /// <summary>
        /// Gets or sets the specified arguments. This list of names of those arguments which were considered to be not at their default values. Note
        /// that this list includes all the mandatory arguments, regardless of their values.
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
        #endregion
        #region Documentation

        /// <summary>
        /// Retrieves standard command documentation.
        /// </summary>
        /// <param name="paramName">Documentation topic name.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return
                    "<summary>\r\n" +
                    " <para>Deprecated version for OO journals.</para>\r\n" +
                    " </summary>";
            if (paramName == "Container")
                return "<para> The Engineering Data container in which the data will be imported. </para>";
            else if (paramName == "Source")
                return "<para>The source which contains the materials.</para>";
            else if (paramName == "Company")
                return "<para><B>BETA</B>The company which published the data provider which can access the Source.</para>";
            else if (paramName == "ProviderName")
                return "<para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para>";
            else return null;
        }
        #endregion
        #region Implementation

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ { get { if (_argumentsList_ == null) _argumentsList_ = new List<string>(); return _argumentsList_; } }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        // @endcond
        #endregion
    }
}
