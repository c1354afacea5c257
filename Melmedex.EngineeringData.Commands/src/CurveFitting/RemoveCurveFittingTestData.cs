using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    /// <summary>
    ///   <para>Removes test data from a given curve fitting.</para>
    /// </summary>
    /// <example>
    ///   <para>The following example loads a material with experimental test data and a Neo-Hookean hyperelastic property.</para>
    /// <code language="python">
    /// template = GetTemplate(TemplateName="EngData")
    /// system = template.CreateSystem()
    /// engineeringData = system.GetContainer(ComponentName="Engineering Data")
    /// neopreneRubber = engineeringData.ReadMaterial(Name="Neoprene Rubber", Source="Hyperelastic_Materials.xml")
    /// neoHookeanProperty = neopreneRubber.GetProperty(Name="Neo-Hookean")
    /// neoHookeanPropertyData = neoHookeanProperty.GetPropertyData(Name="Neo-Hookean")
    /// curveFit = neoHookeanPropertyData.CreateCurveFitting(Type="Neo-Hookean", Definition="")
    /// uniaxialProperty = neopreneRubber.GetProperty(Name="Uniaxial Test Data")
    /// curveFit.AddTestData(TestData=uniaxialProperty)
    /// biaxialProperty = neopreneRubber.GetProperty(Name="Biaxial Test Data")
    /// curveFit.AddTestData(TestData=biaxialProperty)
    /// shearProperty = neopreneRubber.GetProperty(Name="Shear Test Data")
    /// curveFit.AddTestData(TestData=shearProperty)
    /// volumetricProperty = neopreneRubber.GetProperty(Name="Volumetric Test Data")
    /// curveFit.AddTestData(TestData=volumetricProperty)
    /// curveFit.RemoveTestData(TestData=uniaxialProperty)
    /// curveFit.AddTestData(TestData=uniaxialProperty)
    /// curveFit.Solve()
    /// curveFit.CopyCoefficients(Destination=neoHookeanPropertyData)
    /// curveFit.Delete()
    /// </code>
    /// </example>
    [Command("RemoveCurveFittingTestData", Exposure = ExposureLevel.None)]
	[DataEntityMethodForJournaling("ignore:Engineering Data Curve Fit Container", "CurveFit", "RemoveTestData")]
	public class RemoveCurveFittingTestData : ICommand
    {
        [Parameter]
        public DataReference CurveFitting;

        [Parameter]
        public DataReference TestData;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            if (!Addin.hasInitialized)
                return;

            if (this.CurveFitting == null || TestData == null)
                throw new ArgumentNullException();

            using (LockHelper.ContainerWriteLock(context, this.CurveFitting.Container))
            using (LockHelper.ContainerReadLock(context, TestData.Container))
                DoRemoveTestData(context, this.CurveFitting, TestData);
        }

        internal static void DoRemoveTestData(IFullContext context, DataReference curveFit, DataReference testData)
        {
            if (curveFit != null && curveFit.IsAlive && testData != null && testData.IsAlive)
            {
                // Get Curve Fitting
                CurveFitDataObject curveFitObj = context.Project.TryBind<CurveFitDataObject>(curveFit);

                if (curveFitObj == null)
                    return;

                // This is not going against the rule. The data collection is being created anew here.
                List<DataReference> propColl = new List<DataReference>();
                foreach (DataReference dataRef in curveFitObj.DependentPropertyColl)
                {
                    if (dataRef != testData)
                        propColl.Add(dataRef);
                }
                curveFitObj.DependentPropertyColl = new DataReferenceSet(propColl);

                CurveFitManager.Instance.UpdateTemperaturePoints(context, curveFit);

                curveFitObj.SignalPropertyChanges("DependentPropertyColl");
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference CurveFitting, DataReference TestData)
        {
            RemoveCurveFittingTestData command = Create(CurveFitting, TestData);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference CurveFitting, DataReference TestData)
        {
            RemoveCurveFittingTestData command = Create(CurveFitting, TestData);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference CurveFitting, DataReference TestData)
        {
            RemoveCurveFittingTestData command = Create(CurveFitting, TestData);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference CurveFitting, DataReference TestData)
        {
            RemoveCurveFittingTestData command = Create(CurveFitting, TestData);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference CurveFitting, DataReference TestData)
        {
            RemoveCurveFittingTestData command = Create(CurveFitting, TestData);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference CurveFitting, DataReference TestData)
        {
            RemoveCurveFittingTestData command = Create(CurveFitting, TestData);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference CurveFitting, DataReference TestData)
        {
            RemoveCurveFittingTestData command = Create(CurveFitting, TestData);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference CurveFitting, DataReference TestData)
        {
            RemoveCurveFittingTestData command = Create(CurveFitting, TestData);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference CurveFitting, DataReference TestData)
        {
            RemoveCurveFittingTestData command = Create(CurveFitting, TestData);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference CurveFitting, DataReference TestData)
        {
            RemoveCurveFittingTestData command = Create(CurveFitting, TestData);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoveCurveFittingTestData Create()
        {
            return new RemoveCurveFittingTestData();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoveCurveFittingTestData Create(DataReference CurveFitting, DataReference TestData)
        {
            return new RemoveCurveFittingTestData().SetCurveFitting(CurveFitting).SetTestData(TestData);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoveCurveFittingTestData SetCurveFitting(DataReference new_CurveFitting)
        {
            this.CurveFitting = new_CurveFitting;
            _arguments_.Add("CurveFitting");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoveCurveFittingTestData SetTestData(DataReference new_TestData)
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
            {
                return "<summary>\r\n" +
                    " <para>Removes test data from a given curve fitting.</para>\r\n" +
                    " </summary>\r\n" +
                    " <example>\r\n" +
                    " <para>The following example loads a material with experimental test data and a Neo-Hookean\r\n" +
                    " hyperelastic property.</para>\r\n" +
                    " <code>\r\n" +
                    " template = GetTemplate(TemplateName=\"EngData\")\r\n" +
                    " system = template.CreateSystem()\r\n" +
                    " engineeringData = system.GetContainer(ComponentName=\"Engineering Data\")\r\n" +
                    " neopreneRubber = engineeringData.ReadMaterial(\r\n" +
                    "     Name=\"Neoprene Rubber\",\r\n" +
                    "     Source=\"Hyperelastic_Materials.xml\")\r\n" +
                    " neoHookeanProperty = neopreneRubber.GetProperty(Name=\"Neo-Hookean\")\r\n" +
                    " neoHookeanPropertyData = neoHookeanProperty.GetPropertyData(Name=\"Neo-Hookean\")\r\n" +
                    " curveFit = neoHookeanPropertyData.CreateCurveFitting(\r\n" +
                    "     Type=\"Neo-Hookean\",\r\n" +
                    "     Definition=\"\")\r\n" +
                    " uniaxialProperty = neopreneRubber.GetProperty(Name=\"Uniaxial Test Data\")\r\n" +
                    " curveFit.AddTestData(TestData=uniaxialProperty)\r\n" +
                    " biaxialProperty = neopreneRubber.GetProperty(Name=\"Biaxial Test Data\")\r\n" +
                    " curveFit.AddTestData(TestData=biaxialProperty)\r\n" +
                    " shearProperty = neopreneRubber.GetProperty(Name=\"Shear Test Data\")\r\n" +
                    " curveFit.AddTestData(TestData=shearProperty)\r\n" +
                    " volumetricProperty = neopreneRubber.GetProperty(Name=\"Volumetric Test Data\")\r\n" +
                    " curveFit.AddTestData(TestData=volumetricProperty)\r\n" +
                    " curveFit.RemoveTestData(TestData=uniaxialProperty)\r\n" +
                    " curveFit.AddTestData(TestData=uniaxialProperty)\r\n" +
                    " curveFit.Solve()\r\n" +
                    " curveFit.CopyCoefficients(Destination=neoHookeanPropertyData)\r\n" +
                    " curveFit.Delete()\r\n" +
                    " </code>\r\n" +
                    " </example>";
            }
            if (paramName == "CurveFitting")
                return "The curve fitting from which to remove test data.";
            if (paramName == "TestData")
                return "The test data property to remove.";
            return null;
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
