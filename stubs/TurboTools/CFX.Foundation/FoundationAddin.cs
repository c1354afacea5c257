// Stand-in for the outside CFX Foundation library: the foundation add-in's services the TurboSystem
// add-in calls (system templates by name, the application manager).
using System.Collections.Generic;
using System.Linq;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.CFX.Foundation
{
    public static class FoundationAddin
    {
        public static ApplicationManager AppManager { get; } = new ApplicationManager();

        /// <summary>The registered system template of that name, or null.</summary>
        public static DataReference GetSystemTemplateByName(IQueryContext context, string name)
        {
            var host = Melmedex.Framework.HostApplication.Current;
            if (host == null || !host.TemplateRepository.SystemTemplates.Contains(name)) return null;
            return new DataReference(new Melmedex.Core.DataModel.ProjectSystem.DataContainerReference("SystemTemplates"), "SystemTemplate", name);
        }
    }

    /// <summary>Hands out application proxies by the name they were registered under.</summary>
    public class ApplicationManager
    {
        private readonly Dictionary<string, IApplicationConstructor> _apps = new Dictionary<string, IApplicationConstructor>();

        public void RegisterApplication(string name, IApplicationConstructor constructor) { _apps[name] = constructor; }

        public ApplicationProxy GetProxy(string name, string mode, SourceDataObject data, IFullContext context)
        {
            var proxy = (ApplicationProxy)_apps[name].GetApplication();
            proxy.Mode = mode; proxy.AcquiredData = data; proxy.Context = context;
            return proxy;
        }

        public void ReturnProxy(ApplicationProxy proxy)
        {
            if (proxy == null) return;
            proxy.ReleaseData();
            proxy.Terminate();
        }
    }
}
