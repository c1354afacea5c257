// Host stand-in: lookups over the schematic's systems and components shared by the schematic queries.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic
{
    public static class Schematic
    {
        public static IEnumerable<ComponentEntity> Components(IQueryContext context)
        {
            var schematic = context.Project.GetContainerObject(context.Project.GetStaticContainer(CreateSchematicCommand.StaticID), CreateSchematicCommand.StaticID) as DataObjectContainer;
            return schematic == null ? Enumerable.Empty<ComponentEntity>() : schematic.GetDataObjectsByType<ComponentEntity>();
        }

        public static ComponentEntity ComponentOf(IQueryContext context, DataContainerReference container)
        {
            return Components(context).FirstOrDefault(c => c.Container == container);
        }

        /// <summary>The containers feeding container: in its system, the earlier components (and those linked
        /// in as sources) whose template outputs (itself or through its transfer components) a type the container's template requires, by that type.</summary>
        public static SourceContainerDictionary Sources(IQueryContext context, DataContainerReference container)
        {
            var sources = new Dictionary<string, List<DataContainerReference>>();
            var component = ComponentOf(context, container);
            if (component == null) return new SourceContainerDictionary(sources);
            var system = context.Project.Bind<SystemEntity>(component.System);
            var required = RequiredTypes(Template(component.TemplateName));
            foreach (var upstreamRef in system.Components.TakeWhile(c => c != component.GetDataReference()).Concat(component.AddedSources))
            {
                var upstream = context.Project.Bind<ComponentEntity>(upstreamRef);
                var template = Template(upstream.TemplateName);
                if (upstream.Container == null || template == null) continue;
                foreach (var type in ((template.Get("OutputTypes") as string[]) ?? new string[0]).Concat(template.TransferComponents.Values.SelectMany(t => t.Value)))
                {
                    if (required != null && !required.Contains(type)) continue;
                    if (!sources.ContainsKey(type)) sources[type] = new List<DataContainerReference>();
                    sources[type].Add(upstream.Container);
                }
            }
            return new SourceContainerDictionary(sources);
        }

        /// <summary>The registered component template of that name, or null.</summary>
        public static ComponentTemplateRecord Template(string name)
        {
            ComponentTemplateRecord template;
            return Melmedex.Framework.HostApplication.Current.TemplateRepository.ComponentTemplates.TryGetValue(name ?? "", out template) ? template : null;
        }

        static HashSet<string> RequiredTypes(ComponentTemplateRecord template)
        {
            if (template == null || template.RequiredInputTypeSets.Count == 0) return null;
            var types = new HashSet<string>();
            foreach (var set in template.RequiredInputTypeSets)
            {
                if (set is IEnumerable<RequiredInput>) types.UnionWith(((IEnumerable<RequiredInput>)set).Select(i => i.TransferType));
                else if (set is IEnumerable<string>) types.UnionWith((IEnumerable<string>)set);
            }
            return types;
        }
    }
}
