using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities.Locking;
using System;

namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    /// <summary>
    /// <para>Adds test data from a given curve fitting.</para>
    /// </summary>
    /// <example>
    ///   <para>The following example loads a material with experimental test data and a Neo-Hookean
    /// hyperelastic property.</para>
    ///   <code>template = GetTemplate(TemplateName="EngData")
    /// system = template.CreateSystem()
    /// engineeringData = system.GetContainer(ComponentName="Engineering Data")
    /// neopreneRubber = engineeringData.ReadMaterial(
    ///     Name="Neoprene Rubber",
    ///     Source="Hyperelastic_Materials.xml")
    /// neoHookeanProperty = neopreneRubber.GetProperty(Name="Neo-Hookean")
    /// neoHookeanPropertyData = neoHookeanProperty.GetPropertyData(Name="Neo-Hookean")
    /// curveFit = neoHookeanPropertyData.CreateCurveFitting(
    ///     Type="Neo-Hookean",
    ///     Definition="")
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
    [Command("AddCurveFittingTestData", Exposure = ExposureLevel.Internal)]
    [DataEntityMethodForJournaling("ignore:Engineering Data Curve Fit Container", "CurveFit", "AddTestData")]
    public class AddCurveFittingTestData : ICommand
    {
        /// <summary>
        /// <para>The curve fitting to which to add test data.</para>
        /// </summary>
        [Parameter]
        public DataReference CurveFitting;

        /// <summary>
        /// <para>The test data property to add.</para>
        /// </summary>
        [Parameter]
        public DataReference TestData;

        /// <inheritdoc />
        public void Execute(IFullContext context)
        {
            // Before the add-in has initialized, the command does nothing rather than failing.
            if (!Addin.hasInitialized)
            {
                return;
            }

            // Unlike DoAddTestData, which skips silently, a missing parameter on the command
            // itself is an error.
            if (CurveFitting == null || TestData == null)
            {
                throw new ArgumentNullException();
            }

            // Both containers are write-locked for the whole add; the curve fit's container is
            // locked first, then the test data's.
            using (LockHelper.ContainerWriteLock(context, CurveFitting.Container))
            using (LockHelper.ContainerWriteLock(context, TestData.Container))
            {
                DoAddTestData(context, CurveFitting, TestData);
            }
        }

        /// <summary>
        /// Adds the specified test data to the curve fitting.
        /// </summary>
        /// <param name="context">Command context used for binding</param>
        /// <param name="curveFit">Curve fitting data object</param>
        /// <param name="testData">Test data property to be added</param>
        internal static void DoAddTestData(IFullContext context, DataReference curveFit, DataReference testData)
        {
            // CurveFit or property is missing, simply skip.
            if (curveFit == null || !curveFit.IsAlive ||
                testData == null || !testData.IsAlive)
            {
                return;
            }

            // Get data objects.
            var curveFitData = context.Project.TryBind<CurveFitDataObject>(curveFit);
            // A reference that is alive but does not bind to a curve fit is skipped silently as
            // well.
            if (curveFitData == null)
            {
                return;
            }

            // Check for duplicate data
            var dependentProperties = new System.Collections.Generic.List<DataReference>();
            foreach (DataReference p in curveFitData.DependentPropertyColl)
            {
                // Reference equality against existing entries makes a second add of the same
                // property a no-op, with no temperature update or change signal.
                if (p == testData)
                {
                    // Skip if property already exists
                    return;
                }
                // Entries already present are copied so the rebuilt set keeps them alongside the
                // new one.
                dependentProperties.Add(p);
            }
            dependentProperties.Add(testData);
            // The collection is replaced with a new set rather than edited in place, so existing
            // entries keep their order and the new test data goes last.
            curveFitData.DependentPropertyColl = new DataReferenceSet(dependentProperties);
            // Temperature points are refreshed only after the new collection is assigned, so the
            // update sees the added test data.
            CurveFitManager.Instance.UpdateTemperaturePoints(context, curveFit);

            // signal data property
            curveFitData.SignalPropertyChanges(new string[] { "DependentPropertyColl" });
        }
    }
}
