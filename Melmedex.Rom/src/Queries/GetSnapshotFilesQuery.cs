#pragma warning disable

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;


namespace Melmedex.Rom.Queries
{
    /// <summary>
    ///  Return the snapshot files associated to a solver system.
    /// </summary>
    [Query]
    public class GetSnapshotFilesQuery : IQuery
    {
        #region UserCode

        public void Execute(IQueryContext context)
        {
            var solverSystemHandler = DataObjects.SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
            if (solverSystemHandler == null)
            {
                throw new System.ArgumentException("The solver system is not registered as a ROM solver system.", "SolverSystemId");
            }

            Output.SetIfNotNull(SnapshotFilesOutput, new List<DataReference>(solverSystemHandler.SnapshotCache.SnapshotFiles));
        }

        #endregion

        #region Argument SolverSystemId

        /// <summary>
        /// The identifier of the solver system.
        /// </summary>
        [Parameter]
        public string SolverSystemId;

        #endregion
        #region FluentMethods SolverSystemId

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(IQueryContext context, string SolverSystemId)
        {
            var query = new GetSnapshotFilesQuery();
            query.SetSolverSystemId(SolverSystemId);

            var output = new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
            query.SetSnapshotFilesOutput(output);

            context.InvokeAsync(query);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(IQueryContext context, string SolverSystemId)
        {
            var query = new GetSnapshotFilesQuery();
            query.SetSolverSystemId(SolverSystemId);

            var output = new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
            query.SetSnapshotFilesOutput(output);

            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfig, query).Wait();

            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string SolverSystemId)
        {
            var query = new GetSnapshotFilesQuery();
            query.SetSolverSystemId(SolverSystemId);

            var output = new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
            query.SetSnapshotFilesOutput(output);

            context.InvokeAsync(progressMonitor, query);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string SolverSystemId)
        {
            var query = new GetSnapshotFilesQuery();
            query.SetSolverSystemId(SolverSystemId);

            var output = new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
            query.SetSnapshotFilesOutput(output);

            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;

            context.InvokeAsync(invokeConfig, query).Wait();

            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, string SolverSystemId)
        {
            var query = new GetSnapshotFilesQuery();
            query.SetSolverSystemId(SolverSystemId);

            var output = new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
            query.SetSnapshotFilesOutput(output);

            context.InvokeAsync(invokeConfiguration, query);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, string SolverSystemId)
        {
            var query = new GetSnapshotFilesQuery();
            query.SetSolverSystemId(SolverSystemId);

            var output = new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
            query.SetSnapshotFilesOutput(output);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, query).Wait();

            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(string SolverSystemId)
        {
            var query = new GetSnapshotFilesQuery();
            query.SetSolverSystemId(SolverSystemId);

            var output = new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
            query.SetSnapshotFilesOutput(output);

            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(string SolverSystemId)
        {
            var query = new GetSnapshotFilesQuery();
            query.SetSolverSystemId(SolverSystemId);

            var output = new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
            query.SetSnapshotFilesOutput(output);

            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;

            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfig, query).Wait();

            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(InvokeConfiguration invokeConfiguration, string SolverSystemId)
        {
            var query = new GetSnapshotFilesQuery();
            query.SetSolverSystemId(SolverSystemId);

            var output = new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
            query.SetSnapshotFilesOutput(output);

            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(InvokeConfiguration invokeConfiguration, string SolverSystemId)
        {
            var query = new GetSnapshotFilesQuery();
            query.SetSolverSystemId(SolverSystemId);

            var output = new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
            query.SetSnapshotFilesOutput(output);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();

            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSnapshotFilesQuery Create()
        {
            return new GetSnapshotFilesQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSnapshotFilesQuery Create(string SolverSystemId)
        {
            var query = new GetSnapshotFilesQuery();

            query.SetSolverSystemId(SolverSystemId);

            var output = new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>();
            query.SetSnapshotFilesOutput(output);

            return query;
        }
        #endregion

        #region Setters SolverSystemId

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSnapshotFilesQuery SetSolverSystemId(string new_SolverSystemId)
        {
            SolverSystemId = new_SolverSystemId;
            _arguments_.Add("SolverSystemId");
            return this;
        }
        #endregion
        #region Return SnapshotFilesOutput

        /// <summary>
        ///  The snapshot files.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> SnapshotFilesOutput;
        #endregion
        #region FluentMethods SnapshotFilesOutput

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(IQueryContext context)
        {
            if (SnapshotFilesOutput == null)
            {
                SetSnapshotFilesOutput(new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>());
            }

            context.InvokeAsync(this).Wait();

            return SnapshotFilesOutput.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(IQueryContext context)
        {
            if (SnapshotFilesOutput == null)
            {
                SetSnapshotFilesOutput(new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>());
            }

            context.InvokeAsync(this);

            return SnapshotFilesOutput;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (SnapshotFilesOutput == null)
            {
                SetSnapshotFilesOutput(new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>());
            }

            context.InvokeAsync(progressMonitor, this).Wait();

            return SnapshotFilesOutput.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (SnapshotFilesOutput == null)
            {
                SetSnapshotFilesOutput(new Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>());
            }

            context.InvokeAsync(progressMonitor, this);

            return SnapshotFilesOutput;
        }
        #endregion

        #region Setters SnapshotFilesOutput

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSnapshotFilesQuery SetSnapshotFilesOutput(Output<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>> new_SnapshotFilesOutput)
        {
            SnapshotFilesOutput = new_SnapshotFilesOutput;
            _arguments_.Add("SnapshotFilesOutput");
            return this;
        }
        #endregion
        #region Meta

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Return the snapshot files associated to a solver system.\r\n </summary>";
            }

            switch (paramName)
            {
                case "SolverSystemId": return "The identifier of the solver system.";
            }

            return null;
        }

        /// <summary>
        /// Set whether an argument will be passed
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }

                return _argumentsList_;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        #endregion
    }
}
