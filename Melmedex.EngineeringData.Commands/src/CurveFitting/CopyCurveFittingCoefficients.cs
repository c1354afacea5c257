using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;
using Melmedex.EngineeringData.UtilsHelper;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    /// <summary>
    /// <para>Copies the fitted coefficients from the curve fitting to the property
    /// data provided.</para>
    /// </summary>
    /// <example>
    /// 
    /// <para>The following example loads a material with experimental test data and a Neo-Hookean
    /// hyperelastic property.</para>
    /// <code>
    /// template = GetTemplate(TemplateName="EngData")
    /// system = template.CreateSystem()
    /// engineeringData = system.GetContainer(ComponentName="Engineering Data")
    /// 
    /// neopreneRubber = engineeringData.ReadMaterial(
    ///     Name="Neoprene Rubber",
    ///     Source="Hyperelastic_Materials.xml")
    /// 
    /// neoHookeanProperty = neopreneRubber.GetProperty(Name="Neo-Hookean")
    /// neoHookeanPropertyData = neoHookeanProperty.GetPropertyData(Name="Neo-Hookean")
    /// 
    /// curveFit = neoHookeanPropertyData.CreateCurveFitting(
    ///     Type="Neo-Hookean",
    ///     Definition="")
    /// 
    /// uniaxialProperty = neopreneRubber.GetProperty(Name="Uniaxial Test Data")
    /// curveFit.AddTestData(TestData=uniaxialProperty)
    /// 
    /// biaxialProperty = neopreneRubber.GetProperty(Name="Biaxial Test Data")
    /// curveFit.AddTestData(TestData=biaxialProperty)
    /// 
    /// shearProperty = neopreneRubber.GetProperty(Name="Shear Test Data")
    /// curveFit.AddTestData(TestData=shearProperty)
    /// 
    /// volumetricProperty = neopreneRubber.GetProperty(Name="Volumetric Test Data")
    /// curveFit.AddTestData(TestData=volumetricProperty)
    /// 
    /// curveFit.RemoveTestData(TestData=uniaxialProperty)
    /// curveFit.AddTestData(TestData=uniaxialProperty)
    /// 
    /// curveFit.Solve()
    /// 
    /// curveFit.CopyCoefficients(Destination=neoHookeanPropertyData)
    /// 
    /// curveFit.Delete()
    /// </code>
    /// </example>
    [global::Melmedex.Core.Commands.CommandAttribute("CopyCurveFittingCoefficients", Exposure = global::Melmedex.Core.DataSpecs.ExposureLevel.Ignore)]
    [global::Melmedex.Core.DataModel.DataEntityMethodForJournalingAttribute("ignore:Engineering Data Curve Fit Container", "CurveFit", "CopyCoefficients")]
    public class CopyCurveFittingCoefficients : global::Melmedex.Core.Commands.ICommand
    {
    /// <summary>
    /// <para>The curve fitting from which to copy fitted coefficients.</para>
    /// </summary>
    [global::Melmedex.Core.Commands.ParameterAttribute()]
    public global::Melmedex.Core.DataModel.DataReference CurveFitting;
    /// <summary>
    /// <para>The property data that will receive the coefficients.</para>
    /// </summary>
    [global::Melmedex.Core.Commands.ParameterAttribute()]
    public global::Melmedex.Core.DataModel.DataReference Destination;
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<String> _argumentsList_;
    public void Execute(IFullContext context)
        {
            if (!Addin.hasInitialized)
                return;
            if (this.CurveFitting == null || Destination == null)
                throw new System.ArgumentNullException();
            using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerReadLock(context, this.CurveFitting.Container))
            using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerWriteLock(context, Destination.Container))
            {
                DoCopyCoefficients(context, this.CurveFitting, Destination);
            }
        }

        internal static void DoCopyCoefficients(IFullContext context,
            DataReference drCurveFit, DataReference drTarget)
        {
            if (drCurveFit == null || !drCurveFit.IsAlive ||
                drTarget == null || !drTarget.IsAlive)
                return;
            // get the table
            IMaterialPropertyData edbMaterialProperty =
                context.Project.TryBind<IMaterialPropertyData>(drTarget);
            if (edbMaterialProperty == null)
                return;
            CurveFitDataObject curveFit = context.Project.TryBind<CurveFitDataObject>(drCurveFit);
            if (curveFit == null)
                return;
            String strTempUnit = UnitsManager.GetQuantityUnitForUnitSystem(
                curveFit.UnitSystemWhenSolved, "Temperature");
            // get the Coefficients variable
            DataReference drCoeffs = curveFit.CurveFitData;
            if (drCoeffs != null)
            {
                ITabularDataWrite table =
                    context.Project.TryBind<ITabularDataWrite>(drCoeffs);
                uint nMaterialProp = 0;
                if (table != null)
                {
                    using ((edbMaterialProperty as EDBaseClass).BeginBatchUpdate())
                    {
                        // clearing existing rows, while retaining variables.
                        if (edbMaterialProperty.RowsCount > 0)
                            edbMaterialProperty.RemoveRows(0, (uint)(edbMaterialProperty.RowsCount - 1), false);

                        // iterate sheets
                        ISheetInfoIter iterSheet = table.GetSheetInfoIter();
                        while (iterSheet.MoveNext())
                        {
                            IVariableDataIter iterVariable = TabularDataHelper.GetVariableDataIter(table, iterSheet.Current,
                                "Temperature", null);
                            IVariableDataIter iterNames = TabularDataHelper.GetVariableDataIter(table, iterSheet.Current,
                                "Coefficent Name", null);
                            IVariableDataIter iterValues = TabularDataHelper.GetVariableDataIter(table, iterSheet.Current,
                                "Calculated Value", null);
                            IVariableDataIter iterUnits = TabularDataHelper.GetVariableDataIter(table, iterSheet.Current,
                                "Calculated Unit", null);
                            IVariableDataIter iterIndex = TabularDataHelper.GetVariableDataIter(table, iterSheet.Current,
                                "Index i", null);
                            IMaterialVariable edbTemperature = edbMaterialProperty.GetMaterialVariableByType("Temperature");
                            int nCount = TabularDataHelper.GetVariableSize(iterVariable);
                            List<double> listTemp = new List<double>();
                            while (iterVariable.MoveNext())
                            {
                                if (!listTemp.Contains(Convert.ToDouble(iterVariable.Current)))
                                    listTemp.Add(Convert.ToDouble(iterVariable.Current));
                            }
                            iterVariable.Reset();
                            if (listTemp.Count == 0)
                                continue;
                            if (iterIndex != null)
                            {
                                int nCoeff = ((nCount / listTemp.Count) - 1);
                                int nPairs = (nCoeff - 1) / 2;
                                double[] Values = new double[nCoeff];
                                double[] CalculatedValues = new double[nCoeff];
                                string[] CoeffNames = new string[nCoeff];
                                string[] Units = new string[nCoeff];
                                int ix = 0;
                                double jcheck = 7.888609052210118e-31;
                                for (int i = 0; i < nCount; i++)
                                {
                                    if (!iterVariable.MoveNext())
                                        break;
                                    double CurrentTemp = Convert.ToDouble(iterVariable.Current);
                                    if (jcheck != 7.888609052210118e-31 && jcheck != CurrentTemp)
                                    {
                                        // i index suggests we should have read all the rows already and a
                                        //  temperature change indicates we've crossed over into a different
                                        //  temperature different coefficients than the first temperature.
                                        ix = 0;
                                        Values = new double[nCoeff];
                                        CalculatedValues = new double[nCoeff];
                                        CoeffNames = new string[nCoeff];
                                        Units = new string[nCoeff];
                                    }
                                    jcheck = CurrentTemp;
                                    iterNames.MoveNext();
                                    iterValues.MoveNext();
                                    iterUnits.MoveNext();
                                    string strName = iterNames.Current as string;
                                    if (ix < nCoeff)
                                    {
                                        CoeffNames[ix] = strName;
                                        Values[ix] = Convert.ToDouble(iterValues.Current);
                                        Units[ix] = iterUnits.Current as string;
                                    }
                                    ++ix;
                                    if (ix > nCoeff)
                                    {
                                        double Jsum = 0.0;
                                        Jsum += Values[0] * Values[0];
                                        for (int y = 0; y < nPairs; ++y)
                                            Jsum += Values[(2 * y) + 1] * Values[(2 * y) + 1];
                                        if (Math.Abs(Jsum) < 7.888609052210118e-31)
                                            CalculatedValues = Values;
                                        else
                                        {
                                            CalculatedValues[0] = 0;
                                            for (int y = 0; y < nPairs; ++y)
                                            {
                                                CalculatedValues[(2 * y) + 1] = Values[(2 * y) + 1] *
                                                    Values[(2 * y) + 1] / Jsum;
                                                CalculatedValues[(2 * y) + 2] = Values[(2 * y) + 2];
                                            }
                                        }

                                        int k = 1;
                                        for (int j = 0; j < nCoeff; ++j)
                                        {
                                            if (CoeffNames[j].StartsWith("SQRT(Shear Modulus at Time")
                                                || CoeffNames[j].StartsWith("SQRT(Bulk Modulus at Time"))
                                                continue; // Skip array curve fitting variables
                                            String strVariable = CoeffNames[j];
                                            if (CoeffNames[j] == "SQRT(Shear Modulus(i))" || CoeffNames[j] == "SQRT(Bulk Modulus(i))")
                                                strVariable = "Relative Moduli(i)";
                                            IMaterialVariable edbVariable =
                                                edbMaterialProperty.GetMaterialVariableByType(strVariable);
                                            if (edbVariable != null)
                                            {
                                                double dTemp = CurrentTemp;
                                                edbTemperature.SetDatum(nMaterialProp, dTemp, strTempUnit, false);
                                                dTemp = CalculatedValues[j];
                                                String units = Units[j];
                                                edbVariable.SetDatum(nMaterialProp, dTemp, units, false);
                                            }
                                            if (k++ >= edbMaterialProperty.Dependents.Count)
                                            {
                                                k = 1;
                                                ++nMaterialProp;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //When the intial state coefficients variable doesn't exist, we need to iterate through differently in order to break
                                // the data apart between temperature dependencies.
                                iterVariable.Reset();
                                iterNames.Reset();
                                iterValues.Reset();
                                iterUnits.Reset();
                                int k = 1;
                                for (int i = 0; i < nCount; i++)
                                {
                                    if (!iterVariable.MoveNext())
                                        break;
                                    iterNames.MoveNext();
                                    iterValues.MoveNext();
                                    iterUnits.MoveNext();
                                    string strName = iterNames.Current as string;
                                    IMaterialVariable edbVariable =
                                        edbMaterialProperty.GetMaterialVariableByType(strName);
                                    if (edbVariable != null)
                                    {
                                        double dTemp = Convert.ToDouble(iterVariable.Current);
                                        edbTemperature.SetDatum(nMaterialProp, dTemp, strTempUnit, false);
                                        dTemp = Convert.ToDouble(iterValues.Current);
                                        String units = iterUnits.Current as string;
                                        edbVariable.SetDatum(nMaterialProp, dTemp, units, false);
                                    }
                                    if (k++ >= edbMaterialProperty.Dependents.Count)
                                    {
                                        if (!iterVariable.MoveNext())
                                            break;
                                        iterNames.MoveNext();
                                        iterValues.MoveNext();
                                        iterUnits.MoveNext();
                                        k = 1;
                                        ++nMaterialProp;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference CurveFitting, DataReference Destination)
        {
            CopyCurveFittingCoefficients cmd = new CopyCurveFittingCoefficients();
            cmd.SetCurveFitting(CurveFitting);
            cmd.SetDestination(Destination);
            return context.InvokeAsync(cmd);
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference CurveFitting, DataReference Destination)
        {
            CopyCurveFittingCoefficients cmd = new CopyCurveFittingCoefficients();
            cmd.SetCurveFitting(CurveFitting);
            cmd.SetDestination(Destination);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfig, cmd).Wait();
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference CurveFitting, DataReference Destination)
        {
            CopyCurveFittingCoefficients cmd = new CopyCurveFittingCoefficients();
            cmd.SetCurveFitting(CurveFitting);
            cmd.SetDestination(Destination);
            return context.InvokeAsync(progressMonitor, cmd);
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference CurveFitting, DataReference Destination)
        {
            CopyCurveFittingCoefficients cmd = new CopyCurveFittingCoefficients();
            cmd.SetCurveFitting(CurveFitting);
            cmd.SetDestination(Destination);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, cmd).Wait();
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference CurveFitting, DataReference Destination)
        {
            CopyCurveFittingCoefficients cmd = new CopyCurveFittingCoefficients();
            cmd.SetCurveFitting(CurveFitting);
            cmd.SetDestination(Destination);
            return context.InvokeAsync(invokeConfiguration, cmd);
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference CurveFitting, DataReference Destination)
        {
            CopyCurveFittingCoefficients cmd = new CopyCurveFittingCoefficients();
            cmd.SetCurveFitting(CurveFitting);
            cmd.SetDestination(Destination);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference CurveFitting, DataReference Destination)
        {
            CopyCurveFittingCoefficients cmd = new CopyCurveFittingCoefficients();
            cmd.SetCurveFitting(CurveFitting);
            cmd.SetDestination(Destination);
            return CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference CurveFitting, DataReference Destination)
        {
            CopyCurveFittingCoefficients cmd = new CopyCurveFittingCoefficients();
            cmd.SetCurveFitting(CurveFitting);
            cmd.SetDestination(Destination);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfig, cmd).Wait();
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference CurveFitting, DataReference Destination)
        {
            CopyCurveFittingCoefficients cmd = new CopyCurveFittingCoefficients();
            cmd.SetCurveFitting(CurveFitting);
            cmd.SetDestination(Destination);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference CurveFitting, DataReference Destination)
        {
            CopyCurveFittingCoefficients cmd = new CopyCurveFittingCoefficients();
            cmd.SetCurveFitting(CurveFitting);
            cmd.SetDestination(Destination);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CopyCurveFittingCoefficients Create()
        {
            return new CopyCurveFittingCoefficients();
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CopyCurveFittingCoefficients Create(DataReference CurveFitting, DataReference Destination)
        {
            CopyCurveFittingCoefficients cmd = new CopyCurveFittingCoefficients();
            cmd.SetCurveFitting(CurveFitting);
            cmd.SetDestination(Destination);
            return cmd;
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CopyCurveFittingCoefficients SetCurveFitting(DataReference new_CurveFitting)
        {
            CurveFitting = new_CurveFitting;
            _arguments_.Add("CurveFitting");
            return this;
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CopyCurveFittingCoefficients SetDestination(DataReference new_Destination)
        {
            Destination = new_Destination;
            _arguments_.Add("Destination");
            return this;
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        /// <exclude/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        /// <exclude/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        /// <exclude />
        /// <value></value>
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
        /// <exclude />
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n" +
 " <para>Copies the fitted coefficients from the curve fitting to the property data provided.</para>\r\n" +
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
            else if (paramName == "CurveFitting")
                return @"The curve fitting from which to copy fitted coefficients.";
            else if (paramName == "Destination")
                return @"The property data that will receive the coefficients.";
            return null;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _arguments_
        {
            get
            {
                {
                    if (_argumentsList_ == null)
                        _argumentsList_ = new List<string>();
                    return _argumentsList_;
                }
            }
        }
    }
}
