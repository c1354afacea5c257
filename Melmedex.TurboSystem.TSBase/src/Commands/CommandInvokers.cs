using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Commands 
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateTurboSetupInvoker
    {
        public static string Name = "UpdateTurboSetup";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public UpdateTurboSetupInvoker()
        {
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            UpdateTurboSetupInvoker invoker = new UpdateTurboSetupInvoker();
            invoker.SetContainer(Container);
            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            UpdateTurboSetupInvoker invoker = new UpdateTurboSetupInvoker();
            invoker.SetContainer(Container);
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        public static UpdateTurboSetupInvoker Create()
        {
            return new UpdateTurboSetupInvoker();
        }

        public UpdateTurboSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateVistaToolsBladeDesignInvoker
    {
        public static string Name = "UpdateVistaToolsBladeDesign";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public UpdateVistaToolsBladeDesignInvoker()
        {
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            UpdateVistaToolsBladeDesignInvoker invoker = new UpdateVistaToolsBladeDesignInvoker();
            invoker.SetContainer(Container);
            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            UpdateVistaToolsBladeDesignInvoker invoker = new UpdateVistaToolsBladeDesignInvoker();
            invoker.SetContainer(Container);
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        public static UpdateVistaToolsBladeDesignInvoker Create()
        {
            return new UpdateVistaToolsBladeDesignInvoker();
        }

        public UpdateVistaToolsBladeDesignInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class WriteOperatingPointsToParameterManagerInvoker
    {
        public static string Name = "WriteOperatingPointsToParameterManager";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public WriteOperatingPointsToParameterManagerInvoker()
        {
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            WriteOperatingPointsToParameterManagerInvoker invoker = new WriteOperatingPointsToParameterManagerInvoker();
            invoker.SetContainer(Container);
            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            WriteOperatingPointsToParameterManagerInvoker invoker = new WriteOperatingPointsToParameterManagerInvoker();
            invoker.SetContainer(Container);
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        public static WriteOperatingPointsToParameterManagerInvoker Create()
        {
            return new WriteOperatingPointsToParameterManagerInvoker();
        }

        public WriteOperatingPointsToParameterManagerInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class WriteTurboSetupFileInvoker
    {
        public static string Name = "WriteTurboSetupFile";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public WriteTurboSetupFileInvoker()
        {
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string Filename)
        {
            WriteTurboSetupFileInvoker invoker = new WriteTurboSetupFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilename(Filename);
            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Filename)
        {
            WriteTurboSetupFileInvoker invoker = new WriteTurboSetupFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilename(Filename);
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        public static WriteTurboSetupFileInvoker Create()
        {
            return new WriteTurboSetupFileInvoker();
        }

        public WriteTurboSetupFileInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public WriteTurboSetupFileInvoker SetFilename(string Filename)
        {
            _args["Filename"] = Filename;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }
}
