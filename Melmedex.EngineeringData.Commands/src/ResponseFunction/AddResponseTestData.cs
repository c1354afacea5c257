using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using DataVariable = Melmedex.EngineeringData.Core.IDataVariable;

namespace Melmedex.EngineeringData.Commands.ResponseFunction
{
    [Command("AddResponseTestData", Exposure = ExposureLevel.Public)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialProperty", "AddTestData")]
    public class AddResponseTestData : ICommand, ICommandBase
    {
        [Parameter]
        public DataReference ResponseFunction;
        [Parameter]
        public DataReference TestData;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        
        internal static void DoAddTestData(IFullContext context, DataReference drResponseFunction, DataReference testData)
        {
            if (drResponseFunction != null && drResponseFunction.IsAlive && testData != null && testData.IsAlive)
            {
                IMaterialProperty responseFunction = context.Project.TryBind<IMaterialProperty>(drResponseFunction);
                if (responseFunction != null)
                {

                    IMaterialPropertyData responseExperimentalData = responseFunction.GetMaterialPropertyDataByType("Experimental Data");
                    if (responseExperimentalData != null)
                    {
                        IMaterialProperty testDataProp = context.Project.TryBind<IMaterialProperty>(testData);
                        if (testDataProp == null)
                        {
                            return;
                        }
                        string testDataTypeName = testDataProp.TypeName;
                        switch (testDataTypeName)
                        {
                            case "Volumetric Test Data":
                                break;

                            case "Uniaxial Test Data":
                                foreach (DataVariable var in responseExperimentalData.Variables)
                                {
                                    var.SetDatum(0, 0);
                                }
                                UpdateTestData(responseExperimentalData, "Volumetric Test Data", 1);
                                break;

                            case "Uniaxial Compression Test Data":
                                UpdateTestData(responseExperimentalData, "Biaxial Test Data", 0);
                                UpdateTestData(responseExperimentalData, "Uniaxial Test Data", 0);
                                break;

                            case "Biaxial Test Data":
                                UpdateTestData(responseExperimentalData, "Uniaxial Compression Test Data", 0);
                                UpdateTestData(responseExperimentalData, "Uniaxial Test Data", 0);
                                break;

                            default:
                                UpdateTestData(responseExperimentalData, "Uniaxial Test Data", 0);
                                break;

                        }

                        UpdateTestData(responseExperimentalData, testDataProp.TypeName, 1);
                    }
                }
            }
        }

        internal static void UpdateTestData(IMaterialPropertyData itfResponseExperimentalData, string variableTypeName, double value)
        {
            DataVariable variable = itfResponseExperimentalData.GetVariableByType(variableTypeName);
            if (variable != null)
            {
                variable.SetDatum(0, value);
            }
        }

        public void Execute(IFullContext context)
        {
            if (!Addin.hasInitialized)
                return;

            if (ResponseFunction == null || TestData == null)
                throw new ArgumentNullException();

            using (LockHelper.ContainerWriteLock(context, ResponseFunction.Container))
            {
                using (LockHelper.ContainerReadLock(context, TestData.Container))
                {
                    AddResponseTestData.DoAddTestData(context, ResponseFunction, TestData);
                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference ResponseFunction, DataReference TestData)
        {
            AddResponseTestData command = Create(ResponseFunction, TestData);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference ResponseFunction, DataReference TestData)
        {
            AddResponseTestData command = Create(ResponseFunction, TestData);
            InvokeConfiguration configuration = new InvokeConfiguration { WillBeWaitedFor = true };
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference ResponseFunction, DataReference TestData)
        {
            AddResponseTestData command = Create(ResponseFunction, TestData);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference ResponseFunction, DataReference TestData)
        {
            AddResponseTestData command = Create(ResponseFunction, TestData);
            InvokeConfiguration configuration = new InvokeConfiguration
            {
                WillBeWaitedFor = true,
                ProgressMonitor = progressMonitor
            };
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference ResponseFunction, DataReference TestData)
        {
            AddResponseTestData command = Create(ResponseFunction, TestData);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference ResponseFunction, DataReference TestData)
        {
            AddResponseTestData command = Create(ResponseFunction, TestData);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference ResponseFunction, DataReference TestData)
        {
            AddResponseTestData command = Create(ResponseFunction, TestData);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference ResponseFunction, DataReference TestData)
        {
            AddResponseTestData command = Create(ResponseFunction, TestData);
            InvokeConfiguration configuration = new InvokeConfiguration { WillBeWaitedFor = true };
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference ResponseFunction, DataReference TestData)
        {
            AddResponseTestData command = Create(ResponseFunction, TestData);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference ResponseFunction, DataReference TestData)
        {
            AddResponseTestData command = Create(ResponseFunction, TestData);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddResponseTestData Create()
        {
            return new AddResponseTestData();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddResponseTestData Create(DataReference ResponseFunction, DataReference TestData)
        {
            return new AddResponseTestData()
                .SetResponseFunction(ResponseFunction)
                .SetTestData(TestData);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddResponseTestData SetResponseFunction(DataReference new_ResponseFunction)
        {
            ResponseFunction = new_ResponseFunction;
            _arguments_.Add("ResponseFunction");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddResponseTestData SetTestData(DataReference new_TestData)
        {
            TestData = new_TestData;
            _arguments_.Add("TestData");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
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
            if (paramName.Length == 0)
                return "<summary>\r\n <para>Includes experimental test data for response function calculations.</para>\r\n </summary>";

            switch (paramName)
            {
                case "ResponseFunction":
                    return "The curve fitting to which to add test data.";
                case "TestData":
                    return "The test data property to add.";
                default:
                    return null;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
    }
}
