// Stand-in for the outside CFX Foundation library: the foundation add-in's services the TurboSystem
// add-in calls (system templates by name, the application manager).
using System.Collections.Generic;
using System.Linq;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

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

        /// <summary>Makes a container of the same type under the new name and copies each data object into it:
        /// a source object copies itself (CopyInternals, then PostDuplicate), any other its [Spec] values; transfer
        /// objects point at the copies of their sources.</summary>
        public static DataContainerReference DuplicateContainer(IFullContext context, string name, DataContainerReference source,
            Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, Dictionary<string, List<string>> systemProperties,
            System.Reflection.Assembly assembly, object containerKey)
        {
            var original = (DataObjectContainer)context.Project.GetContainerObject(source, containerKey);
            var copy = new CFXDataObjectContainer(assembly, context.Project.GetContainerType(source));
            context.Project.AddContainer(copy, name, containerKey);
            string systemID = (name ?? "SYS").Replace(' ', '_');
            var pairs = new List<KeyValuePair<DataObject, DataObject>>();
            using (context.ContainerWriteLock(copy.ContainerReference))
            {
                foreach (var dataObject in original.GetAllDataObjects())
                {
                    const System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
                    var type = dataObject.GetType();
                    DataObject duplicate;
                    if (type.GetConstructor(all, null, new[] { typeof(string), typeof(DataObjectContainer) }, null) != null)
                        duplicate = (DataObject)System.Activator.CreateInstance(type, all, null, new object[] { dataObject.Name, copy }, null);
                    else { duplicate = (DataObject)System.Activator.CreateInstance(type, true); copy.AddDataObject(duplicate); }
                    pairs.Add(new KeyValuePair<DataObject, DataObject>(dataObject, duplicate));
                }
                foreach (var pair in pairs)
                {
                    if (pair.Value is SourceDataObject target) target.CopyInternals(context, (Melmedex.CFX.Foundation.Utils.ICustomDuplicate)pair.Key, upstreamContainerMap, systemID);
                    else foreach (var member in pair.Value.GetSpecMembers())
                        if (!(member is System.Reflection.PropertyInfo p && !p.CanWrite)) pair.Value.SetProperty(member.Name, pair.Key.GetProperty(member.Name));
                    if (pair.Value is TransferDataObject transfer && transfer.DataSourceRef != null)
                        transfer.DataSourceRef = new DataReference(copy.ContainerReference, transfer.DataSourceRef.Type, transfer.DataSourceRef.Name);
                }
            }
            foreach (var pair in pairs)
                if (pair.Value is SourceDataObject target) target.PostDuplicate(context, original, upstreamContainerMap, systemID);
            return copy.ContainerReference;
        }

        /// <summary>Deletes the external file objects of a duplicated container that no source object's file map names.</summary>
        public static void RemoveUnusedExternalFilesAfterDuplication(IFullContext context, DataObjectContainer container)
        {
            if (container == null) return;
            var used = new HashSet<DataReference>(container.GetDataObjectsByType<CUESourceDataObject>().SelectMany(o => o.ExternalFileMap.Values));
            using (context.ContainerWriteLock(container.ContainerReference))
                foreach (var file in container.GetDataObjectsByType<ExternalPathDataObject>().Where(f => !used.Contains(f.GetDataReference())).ToList())
                {
                    file.Dispose();
                    container.DeleteDataObject(file);
                }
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
