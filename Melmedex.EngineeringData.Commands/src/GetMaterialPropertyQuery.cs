#region

using System;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataModel;
using Locale = Melmedex.EngineeringData.Commands.Locale;

#endregion

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Returns the specified material property from the given material definition.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    [SuppressMessage("Microsoft.Naming", "CA1700:DoNotNameEnumValuesReserved")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [QueryAttribute("GetMaterialProperty", Exposure = ExposureLevel.Normal)]
	[DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "GetProperty")]
	[DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library" , "Material", "GetProperty")]
	[DataEntityMethodForJournaling("ignore:Engineering Data Favorite Items Container", "Material", "GetProperty")]
    public class GetMaterialPropertyQuery : Melmedex.Core.Commands.IQuery
	{
        // Query Name
        public const string QUERY_NAME = "GetMaterialProperty";

        // Query Data Model Method Name
        public const string DATAMETHOD_NAME = "GetProperty";

        [ParameterAttribute] public Melmedex.Core.DataModel.DataReference Material;

		[ParameterAttribute] public string Name;
		
		[ParameterAttribute(IsReturnValue = true, EntityType = "MaterialProperty", ReturnValueVariableName = "matlProp")] 
		public Output<Melmedex.Core.DataModel.DataReference> MaterialProperty;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        /// <summary>
        /// Internal Execute method used by Melmedex.Core.Commands framework.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            if (string.IsNullOrEmpty(Name))
            {
                throw new ArgumentNullException("TypeName parameter can not be null");
            }

            if (Material == null)
            {
                throw new ArgumentNullException("Material parameter can not be null");
            }

            using (LockHelper.ContainerReadLock(context, Material.Container))
            {
               // find material property
               foreach (IMaterialProperty matlProp in context.Project.TryBind<IMaterial>(Material).MaterialProperties)
               {
                  if (String.Compare(matlProp.TypeName, Name, true) == 0)
                  {
                     DataReference dataRef = DataModel.Addin.GetPropertyDataReference(matlProp);
                     if (dataRef == null)
                     {
                        throw new ArgumentException(Locale.MaterialPropertyDataReferenceNotFound(Name));
                     }
                     else
                     {
                        this.MaterialProperty.Set(dataRef);
                        return;
                     }
                  }
               }

               // no match found
               throw new ArgumentException(Locale.MaterialPropertyNotFound(Name));

            }

        }

        /// <summary>
        /// Asynchronously executes query.
        /// </summary>
        /// <param name="context">
        /// The context from which to invoke.
        /// </param>
        /// <param name="Material">
        /// The parent material.
        /// </param>
        /// <param name="Name">
        /// The name of the material property.
        /// </param>
        /// <returns>
        /// A <see cref="Melmedex.Core.Commands.Output{DataReference}"/> instance which will contain the command result <c>MaterialProperty</c> after the
        /// command has been executed successfully.
        /// </returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.DataReference Material, string Name)
        {
            Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery theQuery = new Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery();

            theQuery.SetMaterial(Material);
            theQuery.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> theResult_MaterialProperty = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            theQuery.SetMaterialProperty(theResult_MaterialProperty);

            context.InvokeAsync(theQuery);

            return theResult_MaterialProperty;
        }

        /// <summary>
        /// Synchronously executes query.
        /// </summary>
        /// <param name="context">
        /// The context from which to invoke.
        /// </param>
        /// <param name="Material">
        /// The parent material.
        /// </param>
        /// <param name="Name">
        /// The name of the material property.
        /// </param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.DataReference Material, string Name)
        {
            Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery theQuery = new Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery();

            theQuery.SetMaterial(Material);
            theQuery.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> theResult_MaterialProperty = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            theQuery.SetMaterialProperty(theResult_MaterialProperty);

            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfig, theQuery).Wait();

            return theResult_MaterialProperty.Get();
        }

        /// <summary>
        /// Asynchronously executes query.
        /// </summary>
        /// <param name="context">
        /// The context from which to invoke.
        /// </param>
        /// <param name="progressMonitor">
        /// The progress monitor for reporting progress, checking for cancellation, and custom communication with the query's
        /// implementation.
        /// </param>
        /// <param name="Material">
        /// The parent material.
        /// </param>
        /// <param name="Name">
        /// The name of the material property.
        /// </param>
        /// <returns>
        /// A <see cref="Melmedex.Core.Commands.Output{DataReference}"/> instance which will contain the command result <c>MaterialProperty</c> after the
        /// command has been executed successfully.
        /// </returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Material, string Name)
        {
            Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery theQuery = new Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery();

            theQuery.SetMaterial(Material);
            theQuery.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> theResult_MaterialProperty = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            theQuery.SetMaterialProperty(theResult_MaterialProperty);

            context.InvokeAsync(progressMonitor, theQuery);

            return theResult_MaterialProperty;
        }

        /// <summary>
        /// Synchronously executes query.
        /// </summary>
        /// <param name="context">
        /// The context from which to invoke.
        /// </param>
        /// <param name="progressMonitor">
        /// The progress monitor for reporting progress, checking for cancellation, and custom communication with the query's
        /// implementation.
        /// </param>
        /// <param name="Material">
        /// The parent material.
        /// </param>
        /// <param name="Name">
        /// The name of the material property.
        /// </param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Material, string Name)
        {
            Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery theQuery = new Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery();

            theQuery.SetMaterial(Material);
            theQuery.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> theResult_MaterialProperty = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            theQuery.SetMaterialProperty(theResult_MaterialProperty);

            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;

            context.InvokeAsync(invokeConfig, theQuery).Wait();

            return theResult_MaterialProperty.Get();
        }

        /// <summary>
        /// Asynchronously executes query.
        /// </summary>
        /// <param name="context">
        /// The context from which to invoke.
        /// </param>
        /// <param name="invokeConfiguration">
        /// The invocation configuration.
        /// </param>
        /// <param name="Material">
        /// The parent material.
        /// </param>
        /// <param name="Name">
        /// The name of the material property.
        /// </param>
        /// <returns>
        /// A <see cref="Melmedex.Core.Commands.Output{DataReference}"/> instance which will contain the command result <c>MaterialProperty</c> after the
        /// command has been executed successfully.
        /// </returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Material, string Name)
        {
            Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery theQuery = new Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery();

            theQuery.SetMaterial(Material);
            theQuery.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> theResult_MaterialProperty = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            theQuery.SetMaterialProperty(theResult_MaterialProperty);

            context.InvokeAsync(invokeConfiguration, theQuery);

            return theResult_MaterialProperty;
        }

        /// <summary>
        /// Synchronously executes query.
        /// </summary>
        /// <param name="context">
        /// The context from which to invoke.
        /// </param>
        /// <param name="invokeConfiguration">
        /// The invocation configuration.
        /// </param>
        /// <param name="Material">
        /// The parent material.
        /// </param>
        /// <param name="Name">
        /// The name of the material property.
        /// </param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Material, string Name)
        {
            Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery theQuery = new Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery();

            theQuery.SetMaterial(Material);
            theQuery.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> theResult_MaterialProperty = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            theQuery.SetMaterialProperty(theResult_MaterialProperty);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, theQuery).Wait();

            return theResult_MaterialProperty.Get();
        }

        /// <summary>
        /// Asynchronously executes query in the current context.
        /// </summary>
        /// <param name="Material">
        /// The parent material.
        /// </param>
        /// <param name="Name">
        /// The name of the material property.
        /// </param>
        /// <returns>
        /// A <see cref="Melmedex.Core.Commands.Output{DataReference}"/> instance which will contain the command result <c>MaterialProperty</c> after the
        /// command has been executed successfully.
        /// </returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.DataModel.DataReference Material, string Name)
        {
            Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery theQuery = new Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery();

            theQuery.SetMaterial(Material);
            theQuery.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> theResult_MaterialProperty = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            theQuery.SetMaterialProperty(theResult_MaterialProperty);

            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(theQuery);

            return theResult_MaterialProperty;
        }

        /// <summary>
        /// Synchronously executes query in the current context.
        /// </summary>
        /// <param name="Material">
        /// The parent material.
        /// </param>
        /// <param name="Name">
        /// The name of the material property.
        /// </param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.DataModel.DataReference Material, string Name)
        {
            Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery theQuery = new Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery();

            theQuery.SetMaterial(Material);
            theQuery.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> theResult_MaterialProperty = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            theQuery.SetMaterialProperty(theResult_MaterialProperty);

            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;

            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfig, theQuery).Wait();

            return theResult_MaterialProperty.Get();
        }

        /// <summary>
        /// Asynchronously executes query in the current context.
        /// </summary>
        /// <param name="invokeConfiguration">
        /// The invocation configuration.
        /// </param>
        /// <param name="Material">
        /// The parent material.
        /// </param>
        /// <param name="Name">
        /// The name of the material property.
        /// </param>
        /// <returns>
        /// A <see cref="Melmedex.Core.Commands.Output{DataReference}"/> instance which will contain the command result <c>MaterialProperty</c> after the
        /// command has been executed successfully.
        /// </returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Material, string Name)
        {
            Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery theQuery = new Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery();

            theQuery.SetMaterial(Material);
            theQuery.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> theResult_MaterialProperty = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            theQuery.SetMaterialProperty(theResult_MaterialProperty);

            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, theQuery);

            return theResult_MaterialProperty;
        }

        /// <summary>
        /// Synchronously executes query in the current context.
        /// </summary>
        /// <param name="invokeConfiguration">
        /// The invocation configuration.
        /// </param>
        /// <param name="Material">
        /// The parent material.
        /// </param>
        /// <param name="Name">
        /// The name of the material property.
        /// </param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Material, string Name)
        {
            Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery theQuery = new Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery();

            theQuery.SetMaterial(Material);
            theQuery.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> theResult_MaterialProperty = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            theQuery.SetMaterialProperty(theResult_MaterialProperty);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, theQuery).Wait();

            return theResult_MaterialProperty.Get();
        }

        /// <summary>
        /// Creates a new instance of the Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery class.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMaterialPropertyQuery Create()
        {
            return new GetMaterialPropertyQuery();
        }

        /// <summary>
        /// Creates a new instance of the Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery class.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMaterialPropertyQuery Create(Melmedex.Core.DataModel.DataReference Material, string Name)
        {
            Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery theQuery = new Melmedex.EngineeringData.Commands.GetMaterialPropertyQuery();

            theQuery.SetMaterial(Material);
            theQuery.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> theResult_MaterialProperty = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            theQuery.SetMaterialProperty(theResult_MaterialProperty);

            return theQuery;
        }
        /// <summary>
        /// Sets the value of command input parameter <c>Material</c>.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaterialPropertyQuery SetMaterial(Melmedex.Core.DataModel.DataReference new_Material)
        {
            this.Material = new_Material;
            _arguments_.Add("Material");
            return this;
        }

        /// <summary>
        /// Sets the value of command input parameter <c>Name</c>.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaterialPropertyQuery SetName(System.String new_Name)
        {
            this.Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        /// <summary>
        /// Sets the value of command output parameter <c>MaterialProperty</c>.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMaterialPropertyQuery SetMaterialProperty(Output<Melmedex.Core.DataModel.DataReference> new_MaterialProperty)
        {
            this.MaterialProperty = new_MaterialProperty;
            _arguments_.Add("MaterialProperty");
            return this;
        }
        /// <summary>
        /// Synchronously executes query with named input parameters and returns the result after the command has been executed successfully.
        /// </summary>
        /// <param name="context">
        /// The context from which to invoke.
        /// </param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context)
        {
            if (this.MaterialProperty == null)
            {
                this.SetMaterialProperty(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return this.MaterialProperty.Get();
        }

        /// <summary>
        /// Asynchronously executes query with named input parameters and returns an object of result after the command has been executed successfully.
        /// </summary>
        /// <param name="context">
        /// The context from which to invoke.
        /// </param>
        /// <returns>
        /// A <see cref="Melmedex.Core.Commands.Output{DataReference}"/> instance which will contain the command result <c>MaterialProperty</c> after the
        /// command has been executed successfully.
        /// </returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context)
        {
            if (this.MaterialProperty == null)
            {
                this.SetMaterialProperty(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(this);
            return this.MaterialProperty;
        }

        /// <summary>
        /// Synchronously executes query with named input parameters and returns the result after the command has been executed successfully.
        /// </summary>
        /// <param name="context">
        /// The context from which to invoke.
        /// </param>
        /// <param name="progressMonitor">
        /// The progress monitor for reporting progress, checking for cancellation, and custom communication with the query's
        /// implementation.
        /// </param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.MaterialProperty == null)
            {
                this.SetMaterialProperty(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.MaterialProperty.Get();
        }

        /// <summary>
        /// Asynchronously executes query with named input parameters and returns an object of result after the command has been executed successfully.
        /// </summary>
        /// <param name="context">
        /// The context from which to invoke.
        /// </param>
        /// <param name="progressMonitor">
        /// The progress monitor for reporting progress, checking for cancellation, and custom communication with the query's
        /// implementation.
        /// </param>
        /// <returns>
        /// A <see cref="Melmedex.Core.Commands.Output{DataReference}"/> instance which will contain the command result <c>MaterialProperty</c> after the
        /// command has been executed successfully.
        /// </returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (this.MaterialProperty == null)
            {
                this.SetMaterialProperty(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.MaterialProperty;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return @"<summary>
 <para> Returns a material property of a given name from the specified material.</para>
 </summary>
 <example>
 <para>The following example creates new Engineering Data system and queries Coefficient of Thermal Expansion property 
 of the default material Structural Steel.</para>
 <code>
 ENGDTemplate = GetTemplate(TemplateName=""EngData"")
 ENGDSystem = ENGDTemplate.CreateSystem(Position=""Default"")
 <para> 
 ENGDContainer = ENGDSystem.GetContainer(ComponentName=""Engineering Data"")
 StructSteel = ENGDContainer.GetMaterial(Name=""Structural Steel"")
 </para> 
 <para> 
 # Get material property
 CTEProperty = StructSteel.GetProperty(Name=""Coefficient of Thermal Expansion"")
 </para> 
 </code>
 </example>";
            }
            if (paramName == "Material")
            {
                return @"<para> The parent material.</para>";
            }
            if (paramName == "Name")
            {
                return @"<para> The name of the material property.</para>";
            }
            if (paramName == "MaterialProperty")
            {
                return @"<para> The material property that matches the specified name.</para>";
            }
            return null;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
    }
}
