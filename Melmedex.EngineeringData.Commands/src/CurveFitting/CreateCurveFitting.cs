using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Library;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    /// <summary>
    ///     <para>Creates a curve fitting for a given property data.</para>
    /// </summary>
    /// <example>
    ///     <para>The following example loads a material with experimental test data and a Neo-Hookean
    ///         hyperelastic property.</para>
    ///     <code>
    /// template = GetTemplate(TemplateName="EngData")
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
    [Command("CreateCurveFitting", Exposure = ExposureLevel.None)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data",
        "MaterialPropertyData", "CreateCurveFitting")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library",
        "MaterialPropertyData", "CreateCurveFitting")]
    public class CreateCurveFitting : ICommand
    {
        /// <summary>
        ///     The property data this curve fitting is for. This must be a property data
        ///     that is supported by an engineering data curve fitting.
        /// </summary>
        [Parameter]
        public DataReference MaterialPropertyData;

        /// <summary>
        ///     The type of curve fitting to create. This must be a type
        ///     that is supported by an engineering data curve fitting.
        ///     <para>i.e. Neo-Hookean, Mooney-Rivlin, Ogden, Yeoh, Polynomial</para>
        /// </summary>
        [Parameter]
        public string Type;

        /// <summary>
        ///     The definition of curve fitting to create. This must be a definition
        ///     that is supported by an engineering data curve fitting.
        ///     <para>i.e. 1 Parameter, 2 Parameter, 1st Order, 2nd Order</para>
        /// </summary>
        [Parameter]
        public string Definition;

        /// <summary>
        ///     The curve fitting.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true,
            ReturnValueVariableName = "curveFit")]
        public Output<DataReference> CurveFit;

        public void Execute(IFullContext context)
        {
            // When the add-in has not initialized, the command does nothing and CurveFit is never
            // set, so a script reading the return value gets no curve fit rather than an error.
            if (!Addin.HasInitialized)
            {
                return;
            }
            CurveFit.Set(DoCreateCurveFit(context, MaterialPropertyData, Type, Definition));
        }

        /// <summary>
        /// Shared entry point so other callers can create a curve fit under the same locking rule
        /// without running the command. Type and definition are passed through unchecked; whether a
        /// combination is supported is decided by the curve-fit manager.
        /// </summary>
        internal static DataReference DoCreateCurveFit(IFullContext context,
            DataReference propertyDataReference, string type, string definition)
        {
            // Stays null only if creation throws, in which case the exception propagates and
            // nothing is returned.
            DataReference curveFitDataReference = null;
            // The write lock is taken on the container that owns the property data, so the new
            // curve-fit object is created while no other command can write to that container; the
            // lock is released when the using block ends, even if creation throws.
            using (LockingHelper.ContainerWriteLockAndGC(context,
                propertyDataReference.Container))
            {
                curveFitDataReference = CurveFitManager.Instance.CreateCurveFitDataObject(context,
                    propertyDataReference, type, definition);
            }
            // Returned after the lock is released, so the caller holds a reference to an object
            // whose container is writable again.
            return curveFitDataReference;
        }
    }
}
