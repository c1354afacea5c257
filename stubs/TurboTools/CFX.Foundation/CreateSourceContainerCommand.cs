// Stand-in for the outside CFX Foundation library: the creating command a component template names
// for a cell whose container holds one source data object of type T (the container type is the one
// T's [DataEntity] names, the key the one of T's add-in).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.Foundation.Commands
{
    public class CreateSourceContainerCommand<T> : ICommand where T : SourceDataObject
    {
        [Parameter] public string Name;
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            var entity = typeof(T).GetCustomAttribute<DataEntityAttribute>();
            var container = new CFXDataObjectContainer(typeof(T).Assembly, entity.ContainerTypes);
            var key = typeof(T).Assembly.GetTypes().Where(t => typeof(Melmedex.Core.Addins.AddinBase).IsAssignableFrom(t))
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => f.FieldType == typeof(ContainerKey)).Select(f => f.GetValue(null)).FirstOrDefault();
            context.Project.AddContainer(container, Name, key);
            if (CreatedContainer != null) CreatedContainer.Set(container.ContainerReference);
            T source;
            using (context.ContainerWriteLock(container.ContainerReference))
                source = (T)Activator.CreateInstance(typeof(T), Name, container, context, new List<DataContainerReference>());
            source.PopulateProviders(context);
        }
    }
}
