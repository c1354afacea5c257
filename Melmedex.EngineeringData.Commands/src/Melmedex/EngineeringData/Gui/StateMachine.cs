using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.EngineeringData.Gui
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0" )]
    public class EndBatchUpdateInvoker {
        public static CommandAsyncResult InvokeAsync( IProtectedContext context, DataReference unknownDataReference)
        {
            EndBatchUpdateInvoker tempInvoker = new EndBatchUpdateInvoker();
            tempInvoker.SetunknownDataReference(unknownDataReference);
            return context.InvokeAsync(Name, tempInvoker._args);
        }

        public static void InvokeAndWait( IProtectedContext context, DataReference unknownDataReference)
        {
            EndBatchUpdateInvoker tempInvoker = new EndBatchUpdateInvoker();
            tempInvoker.SetunknownDataReference(unknownDataReference);
            context.InvokeAsync(Name, tempInvoker._args).Wait();
        }

        public static EndBatchUpdateInvoker Create()
        {
            return new EndBatchUpdateInvoker();
        }

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        public EndBatchUpdateInvoker SetunknownDataReference(DataReference unknownDataReference)
        {
            _args["unknownDataReference"] = unknownDataReference;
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
        public static string Name = "EndBatchUpdate";
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0" )]
    public class BeginBatchUpdateInvoker {
        public static CommandAsyncResult InvokeAsync( IProtectedContext context, DataReference unknownDataReference)
        {
            BeginBatchUpdateInvoker tempInvoker = new BeginBatchUpdateInvoker();
            tempInvoker.SetunknownDataReference(unknownDataReference);
            return context.InvokeAsync(Name, tempInvoker._args);
        }

        public static void InvokeAndWait( IProtectedContext context, DataReference unknownDataReference)
        {
            BeginBatchUpdateInvoker tempInvoker = new BeginBatchUpdateInvoker();
            tempInvoker.SetunknownDataReference(unknownDataReference);
            context.InvokeAsync(Name, tempInvoker._args).Wait();
        }

        public static BeginBatchUpdateInvoker Create()
        {
            return new BeginBatchUpdateInvoker();
        }

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        public BeginBatchUpdateInvoker SetunknownDataReference(DataReference unknownDataReference)
        {
            _args["unknownDataReference"] = unknownDataReference;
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
        public static string Name = "BeginBatchUpdate";
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0" )]
    public class EndBatchUpdateEntityReader
    {
        public const string TypeString = "EndBatchUpdate";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public EndBatchUpdateEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString) {
                throw new ArgumentException("entityReference", "Expected entity of type EndBatchUpdate, got " + entityReference.DataIdentifier);
            }
            this._entity = entityReference;
            this._project = project;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0" )]
    public class EndBatchUpdateEntityWriter : EndBatchUpdateEntityReader
    {
        private readonly Project _project;

        public EndBatchUpdateEntityWriter(DataReference entityReference, Project project) : base(entityReference,project)
        {
            this._project = project;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0" )]
    public class BeginBatchUpdateEntityReader
    {
        public const string TypeString = "BeginBatchUpdate";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public BeginBatchUpdateEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString) {
                throw new ArgumentException("entityReference", "Expected entity of type BeginBatchUpdate, got " + entityReference.DataIdentifier);
            }
            this._entity = entityReference;
            this._project = project;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0" )]
    public class BeginBatchUpdateEntityWriter : BeginBatchUpdateEntityReader
    {
        private readonly Project _project;

        public BeginBatchUpdateEntityWriter(DataReference entityReference, Project project) : base(entityReference,project)
        {
            this._project = project;
        }
    }
}
