using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands.ResponseFunction
{
    [Command("RemoveResponseTestData", Exposure = ExposureLevel.Private)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialProperty", "RemoveTestData")]
    public class RemoveResponseTestData : ICommand, ICommandBase
    {
        /// <summary>
        /// The curve fitting from which to remove test data.
        /// </summary>
        [Parameter]
        // ReSharper disable once InconsistentNaming
        public DataReference ResponseFunction;
        /// <summary>
        /// The test data property to add.
        /// </summary>
        [Parameter]
        // ReSharper disable once InconsistentNaming
        public DataReference TestData;
        public void Execute(IFullContext context)
        {
            if (!Addin.hasInitialized)
            {
                return;
            }

            if (ResponseFunction == null || TestData == null)
            {
                throw new ArgumentNullException();
            }

            using (LockHelper.ContainerWriteLock(context, ResponseFunction.Container))
            using (LockHelper.ContainerReadLock(context, TestData.Container))
            {
                DoRemoveTestData(context, ResponseFunction, TestData);
            }
        }

        internal static void DoRemoveTestData(IFullContext context, DataReference drResponseFunction, DataReference testData)
        {
            if (drResponseFunction == null || !drResponseFunction.IsAlive || testData == null || !testData.IsAlive)
            {
                return;
            }
            var respFitProp = context.Project.TryBind<IMaterialProperty>(drResponseFunction);
            if (respFitProp == null)
            {
                return;
            }

            var matCurveData = respFitProp.GetMaterialPropertyDataByType("Experimental Data", null, null);
            if (matCurveData == null)
            {
                return;
            }

            var testProperty = context.Project.TryBind<IMaterialProperty>(testData);
            if (testProperty == null)
            {
                return;
            }

            matCurveData.GetVariableByType(testProperty.TypeName).SetDatum(0, 0, "", false);
        }

        #region Generated code

        #region InvokeAsync methods

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
                IProtectedContext context,
                // ReSharper disable once InconsistentNaming
                DataReference ResponseFunction,
                // ReSharper disable once InconsistentNaming
                DataReference TestData)
        {
            var invoker = new RemoveResponseTestData();
            invoker.SetResponseFunction(ResponseFunction);
            invoker.SetTestData(TestData);

            return context.InvokeAsync(invoker);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
                IProtectedContext context,
                // ReSharper disable once InconsistentNaming
                DataReference ResponseFunction,
                // ReSharper disable once InconsistentNaming
                DataReference TestData)
        {
            var invoker = new RemoveResponseTestData();
            invoker.SetResponseFunction(ResponseFunction);
            invoker.SetTestData(TestData);

            var invokeConfiguration = new InvokeConfiguration();

            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, invoker).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
                IProtectedContext context,
                IProgressMonitor progressMonitor,
                // ReSharper disable once InconsistentNaming
                DataReference ResponseFunction,
                // ReSharper disable once InconsistentNaming
                DataReference TestData)
        {
            var invoker = new RemoveResponseTestData();
            invoker.SetResponseFunction(ResponseFunction);
            invoker.SetTestData(TestData);

            return context.InvokeAsync(progressMonitor, invoker);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
                IProtectedContext context,
                IProgressMonitor progressMonitor,
                // ReSharper disable once InconsistentNaming
                DataReference ResponseFunction,
                // ReSharper disable once InconsistentNaming
                DataReference TestData)
        {
            var invoker = new RemoveResponseTestData();
            invoker.SetResponseFunction(ResponseFunction);
            invoker.SetTestData(TestData);

            var invokeConfiguration = new InvokeConfiguration();

            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(invokeConfiguration, invoker).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
                IProtectedContext context,
                InvokeConfiguration invokeConfiguration,
                // ReSharper disable once InconsistentNaming
                DataReference ResponseFunction,
                // ReSharper disable once InconsistentNaming
                DataReference TestData)
        {
            var invoker = new RemoveResponseTestData();
            invoker.SetResponseFunction(ResponseFunction);
            invoker.SetTestData(TestData);

            return context.InvokeAsync(invokeConfiguration, invoker);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
                IProtectedContext context,
                InvokeConfiguration invokeConfiguration,
                // ReSharper disable once InconsistentNaming
                DataReference ResponseFunction,
                // ReSharper disable once InconsistentNaming
                DataReference TestData)
        {
            var invoker = new RemoveResponseTestData();
            invoker.SetResponseFunction(ResponseFunction);
            invoker.SetTestData(TestData);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, invoker).Wait();
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
                // ReSharper disable once InconsistentNaming
                DataReference ResponseFunction,
                // ReSharper disable once InconsistentNaming
                DataReference TestData)
        {
            var invoker = new RemoveResponseTestData();
            invoker.SetResponseFunction(ResponseFunction);
            invoker.SetTestData(TestData);

            return CurrentContext.AsCommandContext.InvokeAsync(invoker);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
                // ReSharper disable once InconsistentNaming
                DataReference ResponseFunction,
                // ReSharper disable once InconsistentNaming
                DataReference TestData)
        {
            var invoker = new RemoveResponseTestData();
            invoker.SetResponseFunction(ResponseFunction);
            invoker.SetTestData(TestData);

            var invokeConfiguration = new InvokeConfiguration();

            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, invoker).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
                InvokeConfiguration invokeConfiguration,
                // ReSharper disable once InconsistentNaming
                DataReference ResponseFunction,
                // ReSharper disable once InconsistentNaming
                DataReference TestData)
        {
            var invoker = new RemoveResponseTestData();
            invoker.SetResponseFunction(ResponseFunction);
            invoker.SetTestData(TestData);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, invoker);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
                InvokeConfiguration invokeConfiguration,
                // ReSharper disable once InconsistentNaming
                DataReference ResponseFunction,
                // ReSharper disable once InconsistentNaming
                DataReference TestData)
        {
            var invoker = new RemoveResponseTestData();
            invoker.SetResponseFunction(ResponseFunction);
            invoker.SetTestData(TestData);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, invoker).Wait();
        }
        #endregion

        #region Factories
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoveResponseTestData Create()
        {
            return new RemoveResponseTestData();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoveResponseTestData Create(
                DataReference ResponseFunction,
                DataReference TestData)
        {
            var command = new RemoveResponseTestData();

            command.SetResponseFunction(ResponseFunction);
            command.SetTestData(TestData);

            return command;
        }
        #endregion

        #region Fluent setters
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoveResponseTestData SetResponseFunction(DataReference new_ResponseFunction)
        {
            ResponseFunction = new_ResponseFunction;
            _arguments_.Add("ResponseFunction");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoveResponseTestData SetTestData(DataReference new_TestData)
        {
            TestData = new_TestData;
            _arguments_.Add("TestData");
            return this;
        }

        #endregion

        #region InvokeAndWait methods
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(
                IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(
                IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(
                IProgressMonitor progressMonitor,
                IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(
                IProgressMonitor progressMonitor,
                IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        #region ArgList trackers

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null) _argumentsList_ = new System.Collections.Generic.List<string>();
                return _argumentsList_;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get => _argumentsList_;
            set => _argumentsList_ = new System.Collections.Generic.List<string>(value);
        }

        #endregion

        #region Documentation
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return @"<summary>
 <para>Excludes experimental test data for response function calculations.</para>
 </summary>";
            }
            else if (paramName == "ResponseFunction")
            {
                return @"The curve fitting from which to remove test data.";
            }
            else if (paramName == "TestData")
            {
                return @"The test data property to add.";
            }
            return null;
        }
        #endregion Documentation
        #endregion Generated code
    }
}
