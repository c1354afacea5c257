using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.EngineeringData.Commands
{
    ///  <summary>
    ///  Invoker for the CreateDataProvider command.
    ///  </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateDataProviderInvoker
    {
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference MaterialPropertyData, string Format)
        {
            var invoker = new CreateDataProviderInvoker();
            invoker.SetMaterialPropertyData(MaterialPropertyData);
            invoker.SetFormat(Format);
            Output<DataReference> DataProvider = new Output<DataReference>();
            invoker.SetDataProvider(DataProvider);
            context.InvokeAsync(Name, invoker._args);
            return DataProvider;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference MaterialPropertyData, string Format)
        {
            var invoker = new CreateDataProviderInvoker();
            invoker.SetMaterialPropertyData(MaterialPropertyData);
            invoker.SetFormat(Format);
            Output<DataReference> DataProvider = new Output<DataReference>();
            invoker.SetDataProvider(DataProvider);
            context.InvokeAsync(Name, invoker._args).Wait();
            return DataProvider.Get();
        }

        public static CreateDataProviderInvoker Create()
        {
            var invoker = new CreateDataProviderInvoker();
            return invoker;
        }

        public CreateDataProviderInvoker SetMaterialPropertyData(DataReference MaterialPropertyData)
        {
            _args["MaterialPropertyData"] = MaterialPropertyData;
            return this;
        }

        public CreateDataProviderInvoker SetFormat(string Format)
        {
            _args["Format"] = Format;
            return this;
        }

        public CreateDataProviderInvoker SetDataProvider(Output<DataReference> DataProvider)
        {
            _args["DataProvider"] = DataProvider;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "CreateDataProvider";
    }

    ///  <summary>
    ///  Convenience class to read CreateDataProvider entities from a project.
    ///  </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateDataProviderEntityReader
    {
        public const string TypeString = "CreateDataProvider";
        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public CreateDataProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException(nameof(entityReference), "Expected entity of type CreateDataProvider, got " + entityReference.DataIdentifier);
            }
            _entity = entityReference;
            _project = project;
        }
    }

    ///  <summary>
    ///  Invoker for the CreateLibrary command.
    ///  </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateLibraryInvoker
    {
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name, string FilePath, string Format)
        {
            var invoker = new CreateLibraryInvoker();
            invoker.SetName(Name);
            invoker.SetFilePath(FilePath);
            invoker.SetFormat(Format);
            Output<DataContainerReference> Library = new Output<DataContainerReference>();
            invoker.SetLibrary(Library);
            context.InvokeAsync(CreateLibraryInvoker.Name, invoker._args);
            return Library;
        }

        public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, string FilePath, string Format)
        {
            var invoker = new CreateLibraryInvoker();
            invoker.SetName(Name);
            invoker.SetFilePath(FilePath);
            invoker.SetFormat(Format);
            Output<DataContainerReference> Library = new Output<DataContainerReference>();
            invoker.SetLibrary(Library);
            context.InvokeAsync(CreateLibraryInvoker.Name, invoker._args).Wait();
            return Library.Get();
        }

        public static CreateLibraryInvoker Create()
        {
            var invoker = new CreateLibraryInvoker();
            return invoker;
        }

        public CreateLibraryInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public CreateLibraryInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        public CreateLibraryInvoker SetFormat(string Format)
        {
            _args["Format"] = Format;
            return this;
        }

        public CreateLibraryInvoker SetLibrary(Output<DataContainerReference> Library)
        {
            _args["Library"] = Library;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "CreateLibrary";
    }

    ///  <summary>
    ///  Invoker for the CreateMaterial command.
    ///  </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateMaterialInvoker
    {
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference EngDataContainer, string Name)
        {
            var invoker = new CreateMaterialInvoker();
            invoker.SetEngDataContainer(EngDataContainer);
            invoker.SetName(Name);
            Output<DataReference> createdMaterial = new Output<DataReference>();
            invoker.SetcreatedMaterial(createdMaterial);
            context.InvokeAsync(CreateMaterialInvoker.Name, invoker._args);
            return createdMaterial;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference EngDataContainer, string Name)
        {
            var invoker = new CreateMaterialInvoker();
            invoker.SetEngDataContainer(EngDataContainer);
            invoker.SetName(Name);
            Output<DataReference> createdMaterial = new Output<DataReference>();
            invoker.SetcreatedMaterial(createdMaterial);
            context.InvokeAsync(CreateMaterialInvoker.Name, invoker._args).Wait();
            return createdMaterial.Get();
        }

        public static CreateMaterialInvoker Create()
        {
            var invoker = new CreateMaterialInvoker();
            return invoker;
        }

        public CreateMaterialInvoker SetEngDataContainer(DataContainerReference EngDataContainer)
        {
            _args["EngDataContainer"] = EngDataContainer;
            return this;
        }

        public CreateMaterialInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public CreateMaterialInvoker SetcreatedMaterial(Output<DataReference> createdMaterial)
        {
            _args["createdMaterial"] = createdMaterial;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "CreateMaterial";
    }

    ///  <summary>
    ///  Invoker for the CreateMaterialProperty command.
    ///  </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateMaterialPropertyInvoker
    {
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Material, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers, Dictionary<string, string> CustomData)
        {
            var invoker = new CreateMaterialPropertyInvoker();
            invoker.SetMaterial(Material);
            invoker.SetName(Name);
            invoker.SetDefinition(Definition);
            invoker.SetBehavior(Behavior);
            invoker.SetQualifiers(Qualifiers);
            invoker.SetCustomData(CustomData);
            Output<DataReference> MaterialProperty = new Output<DataReference>();
            invoker.SetMaterialProperty(MaterialProperty);
            context.InvokeAsync(CreateMaterialPropertyInvoker.Name, invoker._args);
            return MaterialProperty;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Material, string Name, string Definition, string Behavior, Dictionary<string, string> Qualifiers, Dictionary<string, string> CustomData)
        {
            var invoker = new CreateMaterialPropertyInvoker();
            invoker.SetMaterial(Material);
            invoker.SetName(Name);
            invoker.SetDefinition(Definition);
            invoker.SetBehavior(Behavior);
            invoker.SetQualifiers(Qualifiers);
            invoker.SetCustomData(CustomData);
            Output<DataReference> MaterialProperty = new Output<DataReference>();
            invoker.SetMaterialProperty(MaterialProperty);
            context.InvokeAsync(CreateMaterialPropertyInvoker.Name, invoker._args).Wait();
            return MaterialProperty.Get();
        }

        public static CreateMaterialPropertyInvoker Create()
        {
            var invoker = new CreateMaterialPropertyInvoker();
            return invoker;
        }

        public CreateMaterialPropertyInvoker SetMaterial(DataReference Material)
        {
            _args["Material"] = Material;
            return this;
        }

        public CreateMaterialPropertyInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public CreateMaterialPropertyInvoker SetDefinition(string Definition)
        {
            _args["Definition"] = Definition;
            return this;
        }

        public CreateMaterialPropertyInvoker SetBehavior(string Behavior)
        {
            _args["Behavior"] = Behavior;
            return this;
        }

        public CreateMaterialPropertyInvoker SetQualifiers(Dictionary<string, string> Qualifiers)
        {
            _args["Qualifiers"] = Qualifiers;
            return this;
        }

        public CreateMaterialPropertyInvoker SetCustomData(Dictionary<string, string> CustomData)
        {
            _args["CustomData"] = CustomData;
            return this;
        }

        public CreateMaterialPropertyInvoker SetMaterialProperty(Output<DataReference> MaterialProperty)
        {
            _args["MaterialProperty"] = MaterialProperty;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "CreateMaterialProperty";
    }

    ///  <summary>
    ///  Convenience class to read CreateMaterialProperty entities from a project.
    ///  </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateMaterialPropertyEntityReader
    {
        public const string TypeString = "CreateMaterialProperty";
        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public CreateMaterialPropertyEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException(nameof(entityReference), "Expected entity of type CreateMaterialProperty, got " + entityReference.DataIdentifier);
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
