using Melmedex.Units.Queries;
using Melviren.TabularData;
using Melviren.ComponentSystem;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EngineeringData.ContainerService;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Units.DataModel;

namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    /// <summary>
    /// <para>The curve fitting module will solve for the coefficients which most nearly approximate the experimental test data.</para>
    /// <seealso cref="CreateCurveFitting"/>
    /// <seealso cref="AddTestData"/>
    /// <seealso cref="CopyCoefficients"/>
    /// </summary>
    [Command("SolveCurveFitting", Exposure = ExposureLevel.Exposed)]
    [DataEntityMethodForJournaling("ignore:Engineering Data Curve Fit Container", "CurveFit", "Solve")]
    public class SolveCurveFitting : ICommand
    {
        // The default constructor.
        public SolveCurveFitting()
        {
        }

        /// <summary>
        /// The curve fitting module which will be solved.
        /// </summary>
        [Parameter]
        public DataReference CurveFitting;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        /// <summary>
        /// The names of the arguments that have been specified.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <inheritdoc />
        public void Execute(IFullContext context)
        {
            if (!Addin.HasInitialized)
            {
                return;
            }

            EDContainer edContainer = CurveFitManager.Instance.CurveFitContainer;
            DataReference sourceData = CurveFitManager.Instance.GetSourceDataFromCurveFit(CurveFitting);

            using (LockHelper.ContainerWriteLock(context, edContainer.ContainerReference))
            using (LockHelper.ContainerReadLock(context, sourceData.Container))
            {
                DoSolveCurveFit(context, CurveFitting);
            }
        }

        /// <summary>
        /// Does the actual processing of solving the curve fit.
        /// </summary>
        /// <param name="context">Full context of the command.</param>
        /// <param name="drCurveFitting">Curve fit object.</param>
        internal static void DoSolveCurveFit(IFullContext context, DataReference drCurveFitting)
        {
            if (context == null || drCurveFitting == null)
            {
                return;
            }

            DataReference sourceData = CurveFitManager.Instance.GetSourceDataFromCurveFit(drCurveFitting);
            CurveFitRegistry reg = CurveFitManager.Instance.GetRegisteredCurveFitter(sourceData);

            CheckTensionCompressionTestData(context, sourceData);

            if (reg != null)
            {
                ICurveFit curveFitColumn = reg.Option.CurveFit;
                CurveFitDataObject cfObj = context.Project.TryBind<CurveFitDataObject>(drCurveFitting);

                List<ISheetInfo> experimentalData = new List<ISheetInfo>();

                if (cfObj.DependentPropertyColl.Count > 0)
                {
                    // fetch source table from container
                    foreach (DataReference dr in cfObj.DependentPropertyColl)
                    {
                        if (dr.IsAlive && !Util.IsEntitySuppressed(context, dr, false))
                        {
                            IMaterialProperty materialProperty = context.Project.TryBind<IMaterialProperty>(dr);
                            if (materialProperty != null)
                            {
                                IEnumeratorCpp eMatPropData = materialProperty.MaterialPropertyDatas.GetEnumerator();
                                using (eMatPropData as IDisposable)
                                {
                                    while (eMatPropData.MoveNext())
                                    {
                                        var variableTable = (IVariableTable)eMatPropData.Current;
                                        if (variableTable != null)
                                        {
                                            experimentalData.Add((ISheetInfo)variableTable);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    return; // none specified
                }

                // checks temperature range and temperature point to report difference in message window
                CheckTemperatureRanges(experimentalData);

                ITabularData tabDataTarget = context.Project.TryBind<ITabularData>(cfObj.CurveFitData);
                if (tabDataTarget != null)
                {
                    // Only update the curve fit function when the model is explicitly solved.
                    ISheetInfo fittedValuesSheetInfo = null;
                    var iter = tabDataTarget.GetSheetInfoIter();
                    if (iter.MoveNext())
                    {
                        fittedValuesSheetInfo = iter.Current;
                    }

                    curveFitColumn.AddFunction(fittedValuesSheetInfo, string.Empty);

                    var dref = GetProjectUnitSystemQuery.InvokeAndWait(context);
                    var UnitsQueries = context.Project.Bind<UnitSystemEntity>(dref);
                    if (UnitsQueries == null)
                        throw new NullReferenceException("No project unit system specified.");
                    cfObj.UnitSystemWhenSolved = UnitsQueries.UnitSystemName;
                    var displayText = cfObj.UnitSystemWhenSolved;
                    curveFitColumn.GetFittedData(string.Empty, displayText, tabDataTarget, fittedValuesSheetInfo, experimentalData);

                    var cfDObj = context.Project.TryBind<CurveFitDataDataObject>(cfObj.CurveFitData);
                    if (cfDObj != null)
                    {
                        cfObj.SignalPropertyChanges("DisplayText");
                        cfDObj.SignalPropertyChanges("DisplayText");
                    }
                }
            }
        }

        protected static IDataVariable AddVariable(IVariableTable generatedTable, string variableName,
            string quantityType, bool IsDependent)
        {
            return (generatedTable.Variables.AddNew(variableName, IsDependent, quantityType));
        }

        // This function is called to check for the presence of multiple temperature values between experimental data.
        // If so, overlaps and/or gaps can occur in the curve fit for certain combinations of model and selected
        // experimental data.
        //
        // Note: this function is only tested for temperature ranges between multiple sheets, whereby uncertainty
        // temperature ranges are not considered.
        protected static void CheckTemperatureRanges(List<ISheetInfo> experimentalData)
        {
            int nExpSets = experimentalData.Count;
            string[] sheetNames = new string[nExpSets];

            // store temperature values in a 2D array of List
            List<double>[] tempArrays = new List<double>[nExpSets];
            for (int i = 0; i < nExpSets; i++)
            {
                tempArrays[i] = new List<double>();
            }

            int j = 0;
            foreach (var expSet in experimentalData)
            {
                IVariableTable vt = expSet as IVariableTable;
                sheetNames[j] = vt.Name;
                IDataVariable tempVar = vt.Independents.GetByType("Temperature");
                foreach (var item in tempVar.DatumColl)
                {
                    IDatum tempDatum = (IDatum)item;
                    if (!tempArrays[j].Contains(tempDatum.Value))
                    {
                        tempArrays[j].Add(tempDatum.Value);
                    }
                }
                tempArrays[j].Sort();
                j++;
            }

            bool bNeedsMessage = false;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("Experimental data contains temperature mismatches.").Append("\n");

            for (int s = 0; s < nExpSets - 1; s++)
            {
                System.Text.StringBuilder sbLine = new System.Text.StringBuilder();
                System.Text.StringBuilder sbBadList = new System.Text.StringBuilder();

                sbLine.Append(sheetNames[s]).Append(" is inconsistent with");
                for (int t = s + 1; t < nExpSets; t++)
                {
                    List<double> list1 = tempArrays[s];
                    List<double> list2 = tempArrays[t];

                    if (IsConsistent(list1, list2) == false)
                    {
                        bNeedsMessage = true;
                        sbBadList.Append(" ").Append(sheetNames[t]);
                    }
                }
                if (sbBadList.Length > 0)
                {
                    sbLine.Append(sbBadList);
                    sbLine.Append("\n");
                    sb.Append(sbLine.ToString());
                }
            }

            if (bNeedsMessage == true)
            {
                StandardMessageEvent evt = new StandardMessageEvent(MessageType.Warning,
                    "Experimental data temperature mismatch",
                    "EngineeringData", sb.ToString());
                EventManager.FrameworkInstance.PublishAndWait(evt);
            }
        }

        // Helper function for CheckTemperatureRanges.
        protected static bool IsConsistent(List<double> list1, List<double> list2)
        {
            int len1 = list1.Count;
            int len2 = list2.Count;
            if (len1 != len2)
            {
                return false;
            }

            for (int i = 0; i < len1; i++)
            {
                if (list1[i] != list2[i])
                {
                    return false;
                }
            }

            return true;
        }

        // This function is called to check the presence of Tension/Compression test data.
        // If present, a message should be generated to inform that these data sets are not
        // meant to be used when doing curvefit other for hyperelasticity Response function
        protected static void CheckTensionCompressionTestData(IFullContext context, DataReference sourceData)
        {
            if (sourceData != null)
            {
                IMaterial mat = null;
                using (LockHelper.ContainerReadLock(context, sourceData.Container))
                {
                    DataReference matRef = Util.GetOwnerMaterial(context, sourceData);
                    mat = context.Project.TryBind<IMaterial>(matRef);
                }

                if (mat != null)
                {
                    // loop through all the Material Property to see: Test Data and Response Function
                    bool hasTensionData = false;
                    bool hasCompressionData = false;
                    bool hasResponseFunc = false;

                    IEnumeratorCpp eMatPropData = mat.MaterialProperties.GetEnumerator();
                    using (eMatPropData as IDisposable)
                    {
                        while (eMatPropData.MoveNext())
                        {
                            var matProperty = (IMaterialProperty)eMatPropData.Current;
                            if (matProperty.Name == "Response Function")
                            {
                                hasResponseFunc = true;
                            }
                            else if (matProperty.Name == "Uniaxial Tension Test Data")
                            {
                                hasTensionData = true;
                            }
                            else if (matProperty.Name == "Uniaxial Compression Test Data")
                            {
                                hasCompressionData = true;
                            }
                        }
                    }

                    if (hasResponseFunc == false)
                    {
                        string MsgColl = "";
                        if (hasTensionData == true &&
                            hasCompressionData == true)
                        {
                            MsgColl =
                                Message.Format("\"Uniaxial Tension Test Data\" and \"Uniaxial Compression Test Data\" are meant for use with the \"Response Function\" hyperelastic model and will be ignored for the curve fit.");
                        }
                        else if (hasTensionData == true)
                        {
                            MsgColl =
                                Message.Format("\"Uniaxial Tension Test Data\" is meant for use with the \"Response Function\" hyperelastic model and will be ignored for the curve fit.");
                        }
                        else if (hasCompressionData == true)
                        {
                            MsgColl =
                              Message.Format("\"Uniaxial Compression Test Data\" is meant for use with the \"Response Function\" hyperelastic model and will be ignored for the curve fit.");
                        }

                        if (MsgColl.Length > 0)
                        {
                            StandardMessageEvent evt = new StandardMessageEvent(MessageType.Warning,
                                "Invalid Data", "EngineeringData",
                                MsgColl.ToString());
                            EventManager.FrameworkInstance.PublishAndWait(evt);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Schedules this command with the specified context.
        /// </summary>
        /// <param name="context">The context with which to schedule.</param>
        /// <param name="CurveFitting">The curve fitting module which will be solved.</param>
        /// <returns>A command async result representing the operation.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference CurveFitting)
        {
            SolveCurveFitting command = new SolveCurveFitting();
            command.SetCurveFitting(CurveFitting);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes this command, immediately waiting on its completion.
        /// </summary>
        /// <param name="context">The context with which to schedule.</param>
        /// <param name="CurveFitting">The curve fitting module which will be solved.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference CurveFitting)
        {
            SolveCurveFitting command = new SolveCurveFitting();
            command.SetCurveFitting(CurveFitting);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        /// <summary>
        /// Schedules this command with the specified context and progress monitor.
        /// </summary>
        /// <param name="context">The context with which to schedule.</param>
        /// <param name="progressMonitor">The progress monitor to report to.</param>
        /// <param name="CurveFitting">The curve fitting module which will be solved.</param>
        /// <returns>A command async result representing the operation.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference CurveFitting)
        {
            SolveCurveFitting command = new SolveCurveFitting();
            command.SetCurveFitting(CurveFitting);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Invokes this command with the specified progress monitor, immediately waiting on its completion.
        /// </summary>
        /// <param name="context">The context with which to schedule.</param>
        /// <param name="progressMonitor">The progress monitor to report to.</param>
        /// <param name="CurveFitting">The curve fitting module which will be solved.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference CurveFitting)
        {
            SolveCurveFitting command = new SolveCurveFitting();
            command.SetCurveFitting(CurveFitting);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        /// <summary>
        /// Schedules this command with the specified context and invoke configuration.
        /// </summary>
        /// <param name="context">The context with which to schedule.</param>
        /// <param name="invokeConfiguration">The configuration used for the invocation.</param>
        /// <param name="CurveFitting">The curve fitting module which will be solved.</param>
        /// <returns>A command async result representing the operation.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference CurveFitting)
        {
            SolveCurveFitting command = new SolveCurveFitting();
            command.SetCurveFitting(CurveFitting);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this command with the specified invoke configuration, immediately waiting on its completion.
        /// </summary>
        /// <param name="context">The context with which to schedule.</param>
        /// <param name="invokeConfiguration">The configuration used for the invocation.</param>
        /// <param name="CurveFitting">The curve fitting module which will be solved.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference CurveFitting)
        {
            SolveCurveFitting command = new SolveCurveFitting();
            command.SetCurveFitting(CurveFitting);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Schedules this command with the current command context.
        /// </summary>
        /// <param name="CurveFitting">The curve fitting module which will be solved.</param>
        /// <returns>A command async result representing the operation.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference CurveFitting)
        {
            SolveCurveFitting command = new SolveCurveFitting();
            command.SetCurveFitting(CurveFitting);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes this command with the current command context, immediately waiting on its completion.
        /// </summary>
        /// <param name="CurveFitting">The curve fitting module which will be solved.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference CurveFitting)
        {
            SolveCurveFitting command = new SolveCurveFitting();
            command.SetCurveFitting(CurveFitting);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        /// <summary>
        /// Schedules this command with the current command context and the specified invoke configuration.
        /// </summary>
        /// <param name="invokeConfiguration">The configuration used for the invocation.</param>
        /// <param name="CurveFitting">The curve fitting module which will be solved.</param>
        /// <returns>A command async result representing the operation.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference CurveFitting)
        {
            SolveCurveFitting command = new SolveCurveFitting();
            command.SetCurveFitting(CurveFitting);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this command with the current command context and the specified invoke configuration,
        /// immediately waiting on its completion.
        /// </summary>
        /// <param name="invokeConfiguration">The configuration used for the invocation.</param>
        /// <param name="CurveFitting">The curve fitting module which will be solved.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference CurveFitting)
        {
            SolveCurveFitting command = new SolveCurveFitting();
            command.SetCurveFitting(CurveFitting);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Creates a new instance of this command.
        /// </summary>
        /// <returns>The new command.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SolveCurveFitting Create()
        {
            return new SolveCurveFitting();
        }

        /// <summary>
        /// Creates a new instance of this command for the specified curve fitting module.
        /// </summary>
        /// <param name="CurveFitting">The curve fitting module which will be solved.</param>
        /// <returns>The new command.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SolveCurveFitting Create(DataReference CurveFitting)
        {
            SolveCurveFitting command = new SolveCurveFitting();
            command.SetCurveFitting(CurveFitting);
            return command;
        }

        /// <summary>
        /// Sets the curve fitting module which will be solved.
        /// </summary>
        /// <param name="new_CurveFitting">The curve fitting module which will be solved.</param>
        /// <returns>This command as a convenience.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SolveCurveFitting SetCurveFitting(DataReference new_CurveFitting)
        {
            CurveFitting = new_CurveFitting;
            _arguments_.Add("CurveFitting");
            return this;
        }

        /// <summary>
        /// Invokes this command, immediately waiting on its completion.
        /// </summary>
        /// <param name="context">The context with which to schedule.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Schedules this command with the specified context.
        /// </summary>
        /// <param name="context">The context with which to schedule.</param>
        /// <returns>A command async result representing the operation.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Invokes this command with the specified progress monitor, immediately waiting on its completion.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor to report to.</param>
        /// <param name="context">The context with which to schedule.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Schedules this command with the specified context and progress monitor.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor to report to.</param>
        /// <param name="context">The context with which to schedule.</param>
        /// <returns>A command async result representing the operation.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// The names of the arguments that have been specified.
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
        /// Returns the documentation of the command, or of one of its parameters.
        /// </summary>
        /// <param name="paramName">The parameter name, or an empty string for the command itself.</param>
        /// <returns>The documentation text, or null if the parameter is unknown.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n The curve fitting module will solve for the coefficients which most nearly approximate the experimental test data.\r\n <seealso cref=\"CreateCurveFitting\"/>\r\n <seealso cref=\"AddTestData\"/>\r\n <seealso cref=\"CopyCoefficients\"/>\r\n </summary>";
            }
            if (paramName == "CurveFitting")
            {
                return "The curve fitting module which will be solved.";
            }
            return null;
        }

        /// <summary>
        /// The names of the arguments that have been specified, created on first use.
        /// </summary>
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
    }

    /// <summary>
    /// Static invoker class for the AddCurveFittingTestData command/query. See the associated command/query documentation for more information.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddCurveFittingTestDataInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Schedules this command/query with the specified context.
        /// </summary>
        /// <param name="context">The context with which to schedule.</param>
        /// <returns>A command async result representing the operation.</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference CurveFitting, DataReference TestData)
        {
            AddCurveFittingTestDataInvoker invoker = new AddCurveFittingTestDataInvoker();
            invoker.SetCurveFitting(CurveFitting);
            invoker.SetTestData(TestData);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invokes this command/query, immediately waiting on its completion.
        /// </summary>
        /// <param name="context">The context with which to schedule.</param>
        public static void InvokeAndWait(IProtectedContext context, DataReference CurveFitting, DataReference TestData)
        {
            AddCurveFittingTestDataInvoker invoker = new AddCurveFittingTestDataInvoker();
            invoker.SetCurveFitting(CurveFitting);
            invoker.SetTestData(TestData);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates a new invoker.
        /// </summary>
        /// <returns>The new invoker.</returns>
        public static AddCurveFittingTestDataInvoker Create()
        {
            return new AddCurveFittingTestDataInvoker();
        }

        /// <summary>
        /// Sets the target Curve Fitting.
        /// </summary>
        /// <param name="CurveFitting">The target Curve Fitting.</param>
        /// <returns>This command/query as a convenience.</returns>
        public AddCurveFittingTestDataInvoker SetCurveFitting(DataReference CurveFitting)
        {
            _args["CurveFitting"] = CurveFitting;
            return this;
        }
        /// <summary>
        /// Sets the test data to add.
        /// </summary>
        /// <param name="TestData">The test data to add.</param>
        /// <returns>This command/query as a convenience.</returns>
        public AddCurveFittingTestDataInvoker SetTestData(DataReference TestData)
        {
            _args["TestData"] = TestData;
            return this;
        }

        /// <summary>
        /// Invokes this command/query, immediately waiting on its completion.
        /// <param name="context">The context with which to schedule.</param>
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Schedules this command/query with the specified context.
        /// <param name="context">The context with which to schedule.</param>
        /// </summary>
        /// <returns>A command async result representing the operation.</returns>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The name of the command/query, "AddCurveFittingTestData".
        /// </summary>
        public static string Name = "AddCurveFittingTestData";
    }

    /// <summary>
    /// Static reader class for the AddCurveFittingTestData entity. For a detailed overview, see the associated command/query documentation.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddCurveFittingTestDataEntityReader
    {
        /// <summary>
        /// The type string for this entity reader.
        /// </summary>
        public const string TypeString = "AddCurveFittingTestData";

        /// <summary>
        /// The entity associated with this EntityReader.
        /// </summary>
        protected readonly DataReference _entity;

        /// <summary>
        /// The project from which this entity reader was instantiated.
        /// </summary>
        private readonly IReadDataModel _project;

        /// <summary>
        /// The primary constructor, accepting an entity to interpret and a project from which it cans be retrieved.
        /// </summary>
        /// <param name="entityReference">The entity to interpret.</param>
        /// <param name="project">The project containing the entity.</param>
        public AddCurveFittingTestDataEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("entityReference", "Expected entity of type AddCurveFittingTestData, got " + entityReference.DataIdentifier);
            }
            _entity = entityReference;
            _project = project;
        }
    }

    /// <summary>
    /// Static writer class for the AddCurveFittingTestData entity. For a detailed overview, see the associated command/query documentation.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddCurveFittingTestDataEntityWriter : AddCurveFittingTestDataEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// The primary constructor, accepting an entity to interpret and a project from which it cans be retrieved.
        /// </summary>
        /// <param name="entityReference">The entity to interpret.</param>
        /// <param name="project">The project containing the entity.</param>
        public AddCurveFittingTestDataEntityWriter(DataReference entityReference, Project project) : base(entityReference,
            project)
        {
            _project = project;
        }
    }

    /// <summary>
    /// Static invoker class for the CopyCurveFittingCoefficients command/query. See the associated command/query documentation for more information.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CopyCurveFittingCoefficientsInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Schedules this command/query with the specified context.
        /// </summary>
        /// <param name="context">The context with which to schedule.</param>
        /// <returns>A command async result representing the operation.</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference CurveFitting, DataReference Destination)
        {
            CopyCurveFittingCoefficientsInvoker invoker = new CopyCurveFittingCoefficientsInvoker();
            invoker.SetCurveFitting(CurveFitting);
            invoker.SetDestination(Destination);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invokes this command/query, immediately waiting on its completion.
        /// </summary>
        /// <param name="context">The context with which to schedule.</param>
        public static void InvokeAndWait(IProtectedContext context, DataReference CurveFitting, DataReference Destination)
        {
            CopyCurveFittingCoefficientsInvoker invoker = new CopyCurveFittingCoefficientsInvoker();
            invoker.SetCurveFitting(CurveFitting);
            invoker.SetDestination(Destination);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates a new invoker.
        /// </summary>
        /// <returns>The new invoker.</returns>
        public static CopyCurveFittingCoefficientsInvoker Create()
        {
            return new CopyCurveFittingCoefficientsInvoker();
        }

        /// <summary>
        /// Sets the target Curve Fitting.
        /// </summary>
        /// <param name="CurveFitting">The target Curve Fitting.</param>
        /// <returns>This command/query as a convenience.</returns>
        public CopyCurveFittingCoefficientsInvoker SetCurveFitting(DataReference CurveFitting)
        {
            _args["CurveFitting"] = CurveFitting;
            return this;
        }
        /// <summary>
        /// The destinations for coefficients.
        /// </summary>
        /// <param name="Destination">The destinations for coefficients.</param>
        /// <returns>This command/query as a convenience.</returns>
        public CopyCurveFittingCoefficientsInvoker SetDestination(DataReference Destination)
        {
            _args["Destination"] = Destination;
            return this;
        }

        /// <summary>
        /// Invokes this command/query, immediately waiting on its completion.
        /// <param name="context">The context with which to schedule.</param>
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Schedules this command/query with the specified context.
        /// <param name="context">The context with which to schedule.</param>
        /// </summary>
        /// <returns>A command async result representing the operation.</returns>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The name of the command/query, "CopyCurveFittingCoefficients".
        /// </summary>
        public static string Name = "CopyCurveFittingCoefficients";
    }

    /// <summary>
    /// Static reader class for the CopyCurveFittingCoefficients entity. For a detailed overview, see the associated command/query documentation.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CopyCurveFittingCoefficientsEntityReader
    {
        /// <summary>
        /// The type string for this entity reader.
        /// </summary>
        public const string TypeString = "CopyCurveFittingCoefficients";

        /// <summary>
        /// The entity associated with this EntityReader.
        /// </summary>
        protected readonly DataReference _entity;

        /// <summary>
        /// The project from which this entity reader was instantiated.
        /// </summary>
        private readonly IReadDataModel _project;

        /// <summary>
        /// The primary constructor, accepting an entity to interpret and a project from which it cans be retrieved.
        /// </summary>
        /// <param name="entityReference">The entity to interpret.</param>
        /// <param name="project">The project containing the entity.</param>
        public CopyCurveFittingCoefficientsEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("entityReference", "Expected entity of type CopyCurveFittingCoefficients, got " + entityReference.DataIdentifier);
            }
            _entity = entityReference;
            _project = project;
        }
    }

    /// <summary>
    /// Static writer class for the CopyCurveFittingCoefficients entity. For a detailed overview, see the associated command/query documentation.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CopyCurveFittingCoefficientsEntityWriter : CopyCurveFittingCoefficientsEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// The primary constructor, accepting an entity to interpret and a project from which it cans be retrieved.
        /// </summary>
        /// <param name="entityReference">The entity to interpret.</param>
        /// <param name="project">The project containing the entity.</param>
        public CopyCurveFittingCoefficientsEntityWriter(DataReference entityReference, Project project) : base(entityReference,
            project)
        {
            _project = project;
        }
    }
}
