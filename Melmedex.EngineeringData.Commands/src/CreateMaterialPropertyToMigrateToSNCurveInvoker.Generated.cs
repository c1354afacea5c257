namespace Melmedex.EngineeringData.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization.Json;
    
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Units;
    using Melmedex.Core.DataModel.ProjectSystem;



    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateMaterialPropertyToMigrateToSNCurveInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Material, 
            System.String Name, 
            System.String Definition, 
            System.String Behavior, 
            System.Collections.Generic.Dictionary<System.String, System.String> Qualifiers, 
            System.Collections.Generic.Dictionary<System.String, System.String> CustomData)
        {
            var b = new CreateMaterialPropertyToMigrateToSNCurveInvoker();
            b.SetMaterial(Material);
            b.SetName(Name);
            b.SetDefinition(Definition);
            b.SetBehavior(Behavior);
            b.SetQualifiers(Qualifiers);
            b.SetCustomData(CustomData);
            
            var MaterialProperty = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            b.SetMaterialProperty(MaterialProperty);
            
            context.InvokeAsync(CreateMaterialPropertyToMigrateToSNCurveInvoker.Name, b._args);
            return MaterialProperty;
        }
        /// <summary>
        /// Synchronous version of InvokeAsync
        /// </summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Material, 
            System.String Name, 
            System.String Definition, 
            System.String Behavior, 
            System.Collections.Generic.Dictionary<System.String, System.String> Qualifiers, 
            System.Collections.Generic.Dictionary<System.String, System.String> CustomData)
        {
            var b = new CreateMaterialPropertyToMigrateToSNCurveInvoker();
            b.SetMaterial(Material);
            b.SetName(Name);
            b.SetDefinition(Definition);
            b.SetBehavior(Behavior);
            b.SetQualifiers(Qualifiers);
            b.SetCustomData(CustomData);
            
            var MaterialProperty = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            b.SetMaterialProperty(MaterialProperty);
            
            context.InvokeAsync(CreateMaterialPropertyToMigrateToSNCurveInvoker.Name, b._args).Wait();
            return MaterialProperty.Get();
        }

        public static CreateMaterialPropertyToMigrateToSNCurveInvoker Create()
        {
            return new CreateMaterialPropertyToMigrateToSNCurveInvoker();
        }
        
        ///<param name="Material">A reference to the Material on which the property is to be added</param>
        public CreateMaterialPropertyToMigrateToSNCurveInvoker SetMaterial(Melmedex.Core.DataModel.DataReference Material)
        {
            (_args)["Material"] = Material;
            return this;
        }
        ///<param name="Name">Name retained for compatibility. It is not used</param>
        public CreateMaterialPropertyToMigrateToSNCurveInvoker SetName(System.String Name)
        {
            (_args)["Name"] = Name;
            return this;
        }
        ///<param name="Definition">Type of material properties. Ex: Simple, Tabular, Table Collection, Formula...</param>
        public CreateMaterialPropertyToMigrateToSNCurveInvoker SetDefinition(System.String Definition)
        {
            (_args)["Definition"] = Definition;
            return this;
        }
        ///<param name="Behavior">Allowable values for this argument are 'IsoElasticityTemperature', 'IsoElasticity',</param>
        public CreateMaterialPropertyToMigrateToSNCurveInvoker SetBehavior(System.String Behavior)
        {
            (_args)["Behavior"] = Behavior;
            return this;
        }
        ///<param name="Qualifiers">Map of Qualifiers (Dictionary of string,string) using keys of Field.InternalName for supported fields, otherwise Field.Name is used. Cast not required.</param>
        public CreateMaterialPropertyToMigrateToSNCurveInvoker SetQualifiers(System.Collections.Generic.Dictionary<System.String, System.String> Qualifiers)
        {
            (_args)["Qualifiers"] = Qualifiers;
            return this;
        }
        ///<param name="CustomData">Map of CustomData (Dictionary of string,string) using keys of Field.InternalName for supported fields, otherwise Field.Name is used. Cast not required.</param>
        public CreateMaterialPropertyToMigrateToSNCurveInvoker SetCustomData(System.Collections.Generic.Dictionary<System.String, System.String> CustomData)
        {
            (_args)["CustomData"] = CustomData;
            return this;
        }
        
        public CreateMaterialPropertyToMigrateToSNCurveInvoker SetMaterialProperty(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> MaterialProperty)
        {
            (_args)["MaterialProperty"] = MaterialProperty;
            return this;
        }

        // Preferred method to invoke an Invoker. The context must be from an OverridablePropertyHandler.
        // This method blocks until the result of the command is available.  
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        // Use this method with care, as it introduces concurrency into the control-flow. Typically this will be used with Task.WhenAll()) which can have significant performance benefits.
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static string Name = "CreateMaterialPropertyToMigrateToSNCurve";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateMaterialPropertyToMigrateToSNCurveEntityReader
    {
        public const string TypeString = "CreateMaterialPropertyToMigrateToSNCurve";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        public CreateMaterialPropertyToMigrateToSNCurveEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("entityReference", "Expected entity of type CreateMaterialPropertyToMigrateToSNCurve, got " + entityReference.DataIdentifier);
            }
            this._entity = entityReference;
            this._project = project;
        }
    }
}
