#region Using directives

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;

#endregion

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Check if data can be transfered.
    /// </summary>
    [Query(Namespace = "Polyflow", Exposure = (ExposureLevel)3)]
    public class CanUseTransferDataQuery
        : IQuery
    {
        #region Query parameters

        [Parameter]
        public DataReference SourceComponentTemplate;

        [Parameter]
        public DataReference TargetComponentTemplate;

        [Parameter(IsOptional = true)]
        public string TransferName;

        [Parameter]
        public SystemPropertyDictionary SourceSystemProperties;

        [Parameter]
        public SystemPropertyDictionary TargetSystemProperties;

        [Parameter]
        public IEnumerable<string> TransferDataTypes;

        [Parameter(IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        #endregion

        #region Query methods

        /// <summary>
        /// Executes this query in the provided context.
        /// </summary>
        /// <param name="context"> The context in wich this query is executed.</param>
        public void Execute(IQueryContext context)
        {
            List<string> canUseDataTypes = new List<string>(this.TransferDataTypes);
            
            if (SourceComponentTemplate.Name.StartsWith(_geometryCellTemplate))
            {
                if ((canUseDataTypes.Contains(_simulationGeneratedMesh)) && (!Features.Current.GetFeatureState("Polyflow.SCMeshing").IsEnabled))
                {
                    canUseDataTypes.Remove(_simulationGeneratedMesh);
                }
            }
            else if ((SourceComponentTemplate.Name.StartsWith(_fluentMeshCellTemplate)) && (canUseDataTypes.Contains(_fluentMesh)))
            {
                if (!Features.Current.GetFeatureState("Fluent.MeshTransfer").IsEnabled)
                {
                    canUseDataTypes.Remove(_fluentMesh);
                }
            }

            Output.SetIfNotNull(this.CanUseDataTypes, new List<string>(canUseDataTypes));
        }

        #endregion

        #region Invocation helpers

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            Output<List<string>> result = new Output<List<string>>();
            CanUseTransferDataQuery query = new CanUseTransferDataQuery()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(result);
            context.InvokeAsync((IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            Output<List<string>> result = new Output<List<string>>();
            CanUseTransferDataQuery query = new CanUseTransferDataQuery()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            Output<List<string>> result = new Output<List<string>>();
            CanUseTransferDataQuery query = new CanUseTransferDataQuery()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(result);
            context.InvokeAsync(progressMonitor, (IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            Output<List<string>> result = new Output<List<string>>();
            CanUseTransferDataQuery query = new CanUseTransferDataQuery()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            Output<List<string>> result = new Output<List<string>>();
            CanUseTransferDataQuery query = new CanUseTransferDataQuery()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(result);
            context.InvokeAsync(invokeConfiguration, (IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            Output<List<string>> result = new Output<List<string>>();
            CanUseTransferDataQuery query = new CanUseTransferDataQuery()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(result);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            Output<List<string>> result = new Output<List<string>>();
            CanUseTransferDataQuery query = new CanUseTransferDataQuery()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(result);
            CurrentContext.AsQueryContext.InvokeAsync((IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            Output<List<string>> result = new Output<List<string>>();
            CanUseTransferDataQuery query = new CanUseTransferDataQuery()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            Output<List<string>> result = new Output<List<string>>();
            CanUseTransferDataQuery query = new CanUseTransferDataQuery()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(result);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            Output<List<string>> result = new Output<List<string>>();
            CanUseTransferDataQuery query = new CanUseTransferDataQuery()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(result);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CanUseTransferDataQuery Create()
        {
            return new CanUseTransferDataQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CanUseTransferDataQuery Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            return new CanUseTransferDataQuery()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(new Output<List<string>>());
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CanUseTransferDataQuery Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            return new CanUseTransferDataQuery()
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes)
                .SetCanUseDataTypes(new Output<List<string>>());
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CanUseTransferDataQuery SetSourceComponentTemplate(DataReference new_SourceComponentTemplate)
        {
            SourceComponentTemplate = new_SourceComponentTemplate;
            _arguments_.Add("SourceComponentTemplate");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CanUseTransferDataQuery SetTargetComponentTemplate(DataReference new_TargetComponentTemplate)
        {
            TargetComponentTemplate = new_TargetComponentTemplate;
            _arguments_.Add("TargetComponentTemplate");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CanUseTransferDataQuery SetTransferName(string new_TransferName)
        {
            TransferName = new_TransferName;
            _arguments_.Add("TransferName");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CanUseTransferDataQuery SetSourceSystemProperties(SystemPropertyDictionary new_SourceSystemProperties)
        {
            SourceSystemProperties = new_SourceSystemProperties;
            _arguments_.Add("SourceSystemProperties");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CanUseTransferDataQuery SetTargetSystemProperties(SystemPropertyDictionary new_TargetSystemProperties)
        {
            TargetSystemProperties = new_TargetSystemProperties;
            _arguments_.Add("TargetSystemProperties");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CanUseTransferDataQuery SetTransferDataTypes(IEnumerable<string> new_TransferDataTypes)
        {
            TransferDataTypes = new_TransferDataTypes;
            _arguments_.Add("TransferDataTypes");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CanUseTransferDataQuery SetCanUseDataTypes(Output<List<string>> new_CanUseDataTypes)
        {
            CanUseDataTypes = new_CanUseDataTypes;
            _arguments_.Add("CanUseDataTypes");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public List<string> InvokeAndWait(IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync((IQuery)this).Wait();
            return CanUseDataTypes.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<List<string>> InvokeAsync(IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync((IQuery)this);
            return CanUseDataTypes;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public List<string> InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(progressMonitor, (IQuery)this).Wait();
            return CanUseDataTypes.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<List<string>> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            EnsureOutput();
            context.InvokeAsync(progressMonitor, (IQuery)this);
            return CanUseDataTypes;
        }

        private void EnsureOutput()
        {
            if ((object)CanUseDataTypes == null)
            {
                SetCanUseDataTypes(new Output<List<string>>());
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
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

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CanUseTransferDataQuery()
        {
        }

        private readonly string _simulationGeneratedMesh = "SimulationGeneratedMesh";
        private readonly string _fluentMesh = "FluentTGridMesh";
        private readonly string _geometryCellTemplate = "GeometryCellTemplate";
        private readonly string _fluentMeshCellTemplate = "FluentTGridCellTemplate";
    }
}
