using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
namespace Melmedex.EngineeringData.Commands
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ReadMaterialsDeprecatedInvoker
	{
        #region Methods
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String Source, System.String Company, System.String ProviderName)
        {
            var invoker = new ReadMaterialsDeprecatedInvoker();

            invoker.SetContainer(Container);
            invoker.SetSource(Source);
            invoker.SetCompany(Company);
            invoker.SetProviderName(ProviderName);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String Source, System.String Company, System.String ProviderName)
        {
            var invoker = new ReadMaterialsDeprecatedInvoker();

            invoker.SetContainer(Container);
            invoker.SetSource(Source);
            invoker.SetCompany(Company);
            invoker.SetProviderName(ProviderName);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static ReadMaterialsDeprecatedInvoker Create()
        {
            return new ReadMaterialsDeprecatedInvoker();
        }

        public  ReadMaterialsDeprecatedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public  ReadMaterialsDeprecatedInvoker SetSource(System.String Source)
        {
            _args["Source"] = Source;
            return this;
        }

        public  ReadMaterialsDeprecatedInvoker SetCompany(System.String Company)
        {
            _args["Company"] = Company;
            return this;
        }

        public  ReadMaterialsDeprecatedInvoker SetProviderName(System.String ProviderName)
        {
            _args["ProviderName"] = ProviderName;
            return this;
        }
        #endregion

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        #region Private Members
        private ArgumentDictionary _args = new ArgumentDictionary();
        #endregion;
        #region Public Static Members
        public static string Name= "ReadMaterialsDeprecated";
        #endregion
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RefreshResourcesInvoker
	{
        #region Methods
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new RefreshResourcesInvoker();

            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new RefreshResourcesInvoker();

            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static RefreshResourcesInvoker Create()
        {
            return new RefreshResourcesInvoker();
        }

        public  RefreshResourcesInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        #endregion

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        #region Private Members
        private ArgumentDictionary _args = new ArgumentDictionary();
        #endregion;
        #region Public Static Members
        public static string Name= "RefreshResources";
        #endregion
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RefreshLibraryFromSourceInvoker
	{
        #region Methods
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Library)
        {
            var invoker = new RefreshLibraryFromSourceInvoker();

            invoker.SetLibrary(Library);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Library)
        {
            var invoker = new RefreshLibraryFromSourceInvoker();

            invoker.SetLibrary(Library);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static RefreshLibraryFromSourceInvoker Create()
        {
            return new RefreshLibraryFromSourceInvoker();
        }

        public  RefreshLibraryFromSourceInvoker SetLibrary(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Library)
        {
            _args["Library"] = Library;
            return this;
        }
        #endregion

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        #region Private Members
        private ArgumentDictionary _args = new ArgumentDictionary();
        #endregion;
        #region Public Static Members
        public static string Name= "RefreshLibraryFromSource";
        #endregion
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SaveLibraryInvoker
	{
        #region Methods
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Library, System.String FilePath)
        {
            var invoker = new SaveLibraryInvoker();

            invoker.SetLibrary(Library);
            invoker.SetFilePath(FilePath);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Library, System.String FilePath)
        {
            var invoker = new SaveLibraryInvoker();

            invoker.SetLibrary(Library);
            invoker.SetFilePath(FilePath);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static SaveLibraryInvoker Create()
        {
            return new SaveLibraryInvoker();
        }

        public  SaveLibraryInvoker SetLibrary(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Library)
        {
            _args["Library"] = Library;
            return this;
        }

        public  SaveLibraryInvoker SetFilePath(System.String FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }
        #endregion

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        #region Private Members
        private ArgumentDictionary _args = new ArgumentDictionary();
        #endregion;
        #region Public Static Members
        public static string Name= "SaveLibrary";
        #endregion
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetDefaultFluidMaterialForModelInvoker
	{
        #region Methods
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String DefaultFluidMaterial, System.Boolean SetDefaultForApplication, System.Boolean Set)
        {
            var invoker = new SetDefaultFluidMaterialForModelInvoker();

            invoker.SetContainer(Container);
            invoker.SetDefaultFluidMaterial(DefaultFluidMaterial);
            invoker.SetSetDefaultForApplication(SetDefaultForApplication);
            invoker.SetSet(Set);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String DefaultFluidMaterial, System.Boolean SetDefaultForApplication, System.Boolean Set)
        {
            var invoker = new SetDefaultFluidMaterialForModelInvoker();

            invoker.SetContainer(Container);
            invoker.SetDefaultFluidMaterial(DefaultFluidMaterial);
            invoker.SetSetDefaultForApplication(SetDefaultForApplication);
            invoker.SetSet(Set);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static SetDefaultFluidMaterialForModelInvoker Create()
        {
            return new SetDefaultFluidMaterialForModelInvoker();
        }

        public  SetDefaultFluidMaterialForModelInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public  SetDefaultFluidMaterialForModelInvoker SetDefaultFluidMaterial(System.String DefaultFluidMaterial)
        {
            _args["DefaultFluidMaterial"] = DefaultFluidMaterial;
            return this;
        }

        public  SetDefaultFluidMaterialForModelInvoker SetSetDefaultForApplication(System.Boolean SetDefaultForApplication)
        {
            _args["SetDefaultForApplication"] = SetDefaultForApplication;
            return this;
        }

        public  SetDefaultFluidMaterialForModelInvoker SetSet(System.Boolean Set)
        {
            _args["Set"] = Set;
            return this;
        }
        #endregion

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        #region Private Members
        private ArgumentDictionary _args = new ArgumentDictionary();
        #endregion;
        #region Public Static Members
        public static string Name= "SetDefaultFluidMaterialForModel";
        #endregion
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetAsDefaultFluidForModelInvoker
	{
        #region Methods
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference Material, System.Boolean Default)
        {
            var invoker = new SetAsDefaultFluidForModelInvoker();

            invoker.SetMaterial(Material);
            invoker.SetDefault(Default);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference Material, System.Boolean Default)
        {
            var invoker = new SetAsDefaultFluidForModelInvoker();

            invoker.SetMaterial(Material);
            invoker.SetDefault(Default);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static SetAsDefaultFluidForModelInvoker Create()
        {
            return new SetAsDefaultFluidForModelInvoker();
        }

        public  SetAsDefaultFluidForModelInvoker SetMaterial(Melmedex.Core.DataModel.DataReference Material)
        {
            _args["Material"] = Material;
            return this;
        }

        public  SetAsDefaultFluidForModelInvoker SetDefault(System.Boolean Default)
        {
            _args["Default"] = Default;
            return this;
        }
        #endregion

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        #region Private Members
        private ArgumentDictionary _args = new ArgumentDictionary();
        #endregion;
        #region Public Static Members
        public static string Name= "SetAsDefaultFluidForModel";
        #endregion
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetAsDefaultFluidForModelEntityReader
	{
		public const string TypeString = "SetAsDefaultFluidForModel";
		protected readonly Melmedex.Core.DataModel.DataReference _entity;
		private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        public SetAsDefaultFluidForModelEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				 throw new System.ArgumentException("Expected entity of type SetAsDefaultFluidForModel, got " + entityReference.DataIdentifier, "entityReference");
			}
			_entity = entityReference;
			_project = project;
		}
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetDefaultSolidMaterialForModelInvoker
	{
        #region Methods
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String DefaultSolidMaterial, System.Boolean SetDefaultForApplication, System.Boolean Set)
        {
            var invoker = new SetDefaultSolidMaterialForModelInvoker();

            invoker.SetContainer(Container);
            invoker.SetDefaultSolidMaterial(DefaultSolidMaterial);
            invoker.SetSetDefaultForApplication(SetDefaultForApplication);
            invoker.SetSet(Set);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String DefaultSolidMaterial, System.Boolean SetDefaultForApplication, System.Boolean Set)
        {
            var invoker = new SetDefaultSolidMaterialForModelInvoker();

            invoker.SetContainer(Container);
            invoker.SetDefaultSolidMaterial(DefaultSolidMaterial);
            invoker.SetSetDefaultForApplication(SetDefaultForApplication);
            invoker.SetSet(Set);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static SetDefaultSolidMaterialForModelInvoker Create()
        {
            return new SetDefaultSolidMaterialForModelInvoker();
        }

        public  SetDefaultSolidMaterialForModelInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public  SetDefaultSolidMaterialForModelInvoker SetDefaultSolidMaterial(System.String DefaultSolidMaterial)
        {
            _args["DefaultSolidMaterial"] = DefaultSolidMaterial;
            return this;
        }

        public  SetDefaultSolidMaterialForModelInvoker SetSetDefaultForApplication(System.Boolean SetDefaultForApplication)
        {
            _args["SetDefaultForApplication"] = SetDefaultForApplication;
            return this;
        }

        public  SetDefaultSolidMaterialForModelInvoker SetSet(System.Boolean Set)
        {
            _args["Set"] = Set;
            return this;
        }
        #endregion

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        #region Private Members
        private ArgumentDictionary _args = new ArgumentDictionary();
        #endregion;
        #region Public Static Members
        public static string Name= "SetDefaultSolidMaterialForModel";
        #endregion
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetAsDefaultSolidForModelInvoker
	{
        #region Methods
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference Material, System.Boolean Default)
        {
            var invoker = new SetAsDefaultSolidForModelInvoker();

            invoker.SetMaterial(Material);
            invoker.SetDefault(Default);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference Material, System.Boolean Default)
        {
            var invoker = new SetAsDefaultSolidForModelInvoker();

            invoker.SetMaterial(Material);
            invoker.SetDefault(Default);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static SetAsDefaultSolidForModelInvoker Create()
        {
            return new SetAsDefaultSolidForModelInvoker();
        }

        public  SetAsDefaultSolidForModelInvoker SetMaterial(Melmedex.Core.DataModel.DataReference Material)
        {
            _args["Material"] = Material;
            return this;
        }

        public  SetAsDefaultSolidForModelInvoker SetDefault(System.Boolean Default)
        {
            _args["Default"] = Default;
            return this;
        }
        #endregion

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        #region Private Members
        private ArgumentDictionary _args = new ArgumentDictionary();
        #endregion;
        #region Public Static Members
        public static string Name= "SetAsDefaultSolidForModel";
        #endregion
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetAsDefaultSolidForModelEntityReader
	{
		public const string TypeString = "SetAsDefaultSolidForModel";
		protected readonly Melmedex.Core.DataModel.DataReference _entity;
		private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        public SetAsDefaultSolidForModelEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				 throw new System.ArgumentException("Expected entity of type SetAsDefaultSolidForModel, got " + entityReference.DataIdentifier, "entityReference");
			}
			_entity = entityReference;
			_project = project;
		}
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetMaterialColorInvoker
	{
        #region Methods
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference Material, System.Int32 Red, System.Int32 Green, System.Int32 Blue)
        {
            var invoker = new SetMaterialColorInvoker();

            invoker.SetMaterial(Material);
            invoker.SetRed(Red);
            invoker.SetGreen(Green);
            invoker.SetBlue(Blue);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference Material, System.Int32 Red, System.Int32 Green, System.Int32 Blue)
        {
            var invoker = new SetMaterialColorInvoker();

            invoker.SetMaterial(Material);
            invoker.SetRed(Red);
            invoker.SetGreen(Green);
            invoker.SetBlue(Blue);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static SetMaterialColorInvoker Create()
        {
            return new SetMaterialColorInvoker();
        }

        public  SetMaterialColorInvoker SetMaterial(Melmedex.Core.DataModel.DataReference Material)
        {
            _args["Material"] = Material;
            return this;
        }

        public  SetMaterialColorInvoker SetRed(System.Int32 Red)
        {
            _args["Red"] = Red;
            return this;
        }

        public  SetMaterialColorInvoker SetGreen(System.Int32 Green)
        {
            _args["Green"] = Green;
            return this;
        }

        public  SetMaterialColorInvoker SetBlue(System.Int32 Blue)
        {
            _args["Blue"] = Blue;
            return this;
        }
        #endregion

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        #region Private Members
        private ArgumentDictionary _args = new ArgumentDictionary();
        #endregion;
        #region Public Static Members
        public static string Name= "SetMaterialColor";
        #endregion
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetMaterialColorEntityReader
	{
		public const string TypeString = "SetMaterialColor";
		protected readonly Melmedex.Core.DataModel.DataReference _entity;
		private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        public SetMaterialColorEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				 throw new System.ArgumentException("Expected entity of type SetMaterialColor, got " + entityReference.DataIdentifier, "entityReference");
			}
			_entity = entityReference;
			_project = project;
		}
	}
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SuppressMaterialPropertiesInvoker
	{
        #region Methods
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference EngDataContainer, System.String Source)
        {
            var invoker = new SuppressMaterialPropertiesInvoker();

            invoker.SetEngDataContainer(EngDataContainer);
            invoker.SetSource(Source);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference EngDataContainer, System.String Source)
        {
            var invoker = new SuppressMaterialPropertiesInvoker();

            invoker.SetEngDataContainer(EngDataContainer);
            invoker.SetSource(Source);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static SuppressMaterialPropertiesInvoker Create()
        {
            return new SuppressMaterialPropertiesInvoker();
        }

        public  SuppressMaterialPropertiesInvoker SetEngDataContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference EngDataContainer)
        {
            _args["EngDataContainer"] = EngDataContainer;
            return this;
        }

        public  SuppressMaterialPropertiesInvoker SetSource(System.String Source)
        {
            _args["Source"] = Source;
            return this;
        }
        #endregion

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        #region Private Members
        private ArgumentDictionary _args = new ArgumentDictionary();
        #endregion;
        #region Public Static Members
        public static string Name= "SuppressMaterialProperties";
        #endregion
	}
	
}
