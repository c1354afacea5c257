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
    public class CreatePropertyDataVariableInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference PropertyData, 
            System.String Name, 
            System.Collections.Generic.Dictionary<System.String, System.String> Qualifiers, 
            System.Collections.Generic.Dictionary<System.String, System.String> CustomData)
        {
            var b = new CreatePropertyDataVariableInvoker();
            b.SetPropertyData(PropertyData);
            b.SetName(Name);
            b.SetQualifiers(Qualifiers);
            b.SetCustomData(CustomData);
            
            var PropertyDataVariable = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            b.SetPropertyDataVariable(PropertyDataVariable);
            
            context.InvokeAsync(CreatePropertyDataVariableInvoker.Name, b._args);
            return PropertyDataVariable;
        }
        /// <summary>
        /// Synchronous version of InvokeAsync
        /// </summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference PropertyData, 
            System.String Name, 
            System.Collections.Generic.Dictionary<System.String, System.String> Qualifiers, 
            System.Collections.Generic.Dictionary<System.String, System.String> CustomData)
        {
            var b = new CreatePropertyDataVariableInvoker();
            b.SetPropertyData(PropertyData);
            b.SetName(Name);
            b.SetQualifiers(Qualifiers);
            b.SetCustomData(CustomData);
            
            var PropertyDataVariable = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            b.SetPropertyDataVariable(PropertyDataVariable);
            
            context.InvokeAsync(CreatePropertyDataVariableInvoker.Name, b._args).Wait();
            return PropertyDataVariable.Get();
        }

        public static CreatePropertyDataVariableInvoker Create()
        {
            return new CreatePropertyDataVariableInvoker();
        }
        
        ///<param name="PropertyData">A reference to the PropertyData on which the data resides.</param>
        public CreatePropertyDataVariableInvoker SetPropertyData(Melmedex.Core.DataModel.DataReference PropertyData)
        {
            (_args)["PropertyData"] = PropertyData;
            return this;
        }
        ///<param name="Name">Name of the VariableData to add.</param>
        public CreatePropertyDataVariableInvoker SetName(System.String Name)
        {
            (_args)["Name"] = Name;
            return this;
        }
        ///<param name="Qualifiers">Map of Qualifiers (Dictionary of string,string) using keys of Field.InternalName for supported fields, otherwise Field.Name is used. Cast not required.</param>
        public CreatePropertyDataVariableInvoker SetQualifiers(System.Collections.Generic.Dictionary<System.String, System.String> Qualifiers)
        {
            (_args)["Qualifiers"] = Qualifiers;
            return this;
        }
        ///<param name="CustomData">Map of CustomData (Dictionary of string,string) using keys of Field.InternalName for supported fields, otherwise Field.Name is used. Cast not required.</param>
        public CreatePropertyDataVariableInvoker SetCustomData(System.Collections.Generic.Dictionary<System.String, System.String> CustomData)
        {
            (_args)["CustomData"] = CustomData;
            return this;
        }
        
        public CreatePropertyDataVariableInvoker SetPropertyDataVariable(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertyDataVariable)
        {
            (_args)["PropertyDataVariable"] = PropertyDataVariable;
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

        public static string Name = "CreatePropertyDataVariable";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreatePropertyDataVariableEntityReader
    {
        public const string TypeString = "CreatePropertyDataVariable";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        public CreatePropertyDataVariableEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("entityReference", "Expected entity of type CreatePropertyDataVariable, got " + entityReference.DataIdentifier);
            }
            this._entity = entityReference;
            this._project = project;
        }
    }
}
