// Host stand-in: the user interface of the host; the stand-in runs without one. It keeps the GUI operations the
// add-ins register, answers their enabling callbacks for a view's selection and invokes them by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.UI
{
    public class UIManager
    {
        private static readonly UIManager instance = new UIManager();
        public static UIManager Instance { get { return instance; } }
        /// <summary>The host runs its user interface (headless): a journal drives it as a user would, selecting and choosing entries.</summary>
        public static bool IsRunningInteractively { get { return true; } }
        public MainWindow MainWindow { get; } = new MainWindow();
        public UIEventSource UIEventSource { get; } = new UIEventSource();
        /// <summary>The UI's own event manager (selection and other UI events).</summary>
        public Melmedex.Core.Events.EventManager EventManager { get; } = new Melmedex.Core.Events.EventManager();
        public void InvokeOperation(string name, System.Action operation, bool wait) { operation(); }
        public void InvokeOperation(string name, System.Delegate operation, bool wait) { operation.DynamicInvoke(); }
        public void InvokeAsync(string name, System.Action operation) { operation(); }
        public Workspaces.Workspace GetActiveWorkspace() { return null; }

        private readonly Dictionary<Type, IGuiOperationContainer> operations = new Dictionary<Type, IGuiOperationContainer>();

        /// <summary>The registered GUI operations (menu entries), one instance each.</summary>
        public IEnumerable<Type> Operations { get { return operations.Keys; } }

        public void RegisterOperation(Type type)
        {
            if (!operations.ContainsKey(type)) operations[type] = (IGuiOperationContainer)Activator.CreateInstance(type, true);
        }

        /// <summary>The entry's name: the operation's name, behind its menu location when it has one.</summary>
        public static string GetOperationName(Type type)
        {
            var operation = type.GetCustomAttribute<GuiOperationAttribute>();
            string name = operation == null ? type.Name : operation.Name.Trim();
            var entry = type.GetCustomAttribute<ContextMenuEntryAttribute>();
            return entry == null || string.IsNullOrEmpty(entry.MenuLocationString) ? name : entry.MenuLocationString + "/" + name;
        }

        /// <summary>Whether the entry shows and is enabled for the view's selection: the attributes first (applicable view,
        /// single selection, container types), then the operation's own callback.</summary>
        public GuiInformationContext GetItemState(Type type, Views.View view, IQueryContext context)
        {
            var information = new GuiInformationContext(view, context);
            var views = type.GetCustomAttributes<ApplicableViewAttribute>().Select(a => a.Value).ToList();
            var visibility = type.GetCustomAttribute<VisibilityAttribute>();
            var containers = view.GetSelection<DataContainerReference>();
            if ((views.Count > 0 && !views.Contains(view.Name))
                || (visibility != null && (visibility.Options & AttributeOptions.SingleSelection) != 0 && containers.Count != 1))
            {
                information.Visible = information.Enabled = false;
                return information;
            }
            string containerType = containers.Count == 1 ? context.Project.GetContainerType(containers[0]) : null;
            var shownFor = type.GetCustomAttributes<ToggleVisibilityContainerTypeAttribute>().Select(a => a.Value).ToList();
            if (shownFor.Count > 0) information.Visible = shownFor.Contains(containerType);
            var enabledFor = type.GetCustomAttributes<ToggleEnablingContainerTypeAttribute>().Select(a => a.Value).ToList();
            if (enabledFor.Count > 0) information.Enabled = enabledFor.Contains(containerType);
            operations[type].GuiItemCallBack(information);
            return information;
        }

        /// <summary>Invokes the operation of that name (its menu name or "Location/Name") on the view's selection: the first
        /// registered under that name whose entry shows and is enabled there.</summary>
        public IGuiOperation InvokeOperation(string name, Views.View view, IFullContext context)
        {
            var named = operations.Keys.Where(t => typeof(IGuiOperation).IsAssignableFrom(t)
                && (GetOperationName(t) == name || GetOperationName(t).EndsWith("/" + name))).ToList();
            if (named.Count == 0) throw new ArgumentException(string.Format("No GUI operation is registered as '{0}'.", name));
            foreach (var type in named)
            {
                var state = GetItemState(type, view, context);
                if (!state.Visible || !state.Enabled) continue;
                var operation = (IGuiOperation)operations[type];
                operation.Invoke(new GuiOperationContext(view, context));
                return operation;
            }
            throw new InvalidOperationException(string.Format("The GUI operation '{0}' is not available on this selection.", name));
        }
    
        /// <summary>Invokes the operation of that type with nothing selected (registering it when no add-in did).</summary>
        public void InvokeOperation(Type operationType)
        {
            RegisterOperation(operationType);
            ((IGuiOperation)operations[operationType]).Invoke(new GuiOperationContext(new Views.View(), (IFullContext)Melmedex.Core.Commands.CurrentContext.AsCommandContext));
        }

        /// <summary>The view a selection of the item is made in: a component (or its container) in the project schematic,
        /// any other entity (a file) in the Files view. The schematic selects the component, its container and the
        /// component selection, and raises the selection event.</summary>
        public Views.View Select(IQueryContext context, object item)
        {
            var component = item as Melmedex.Core.DataModel.DataReference;
            var container = item as DataContainerReference;
            if (container != null)
                component = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, container).FirstOrDefault();
            else if (component != null && component.Type == "Component")
                container = context.Project.Bind<Melmedex.ProjectSchematic.Data.ComponentEntity>(component).Container;
            Views.View view = container == null ? new Views.View { Name = "Files" } : new Melmedex.ProjectSchematic.View.ProjectSchematicView { Name = "ProjectSchematic" };
            if (container != null && component != null) view.SelectedItems.Add(new Melmedex.ProjectSchematic.ComponentSelection(component));
            if (component != null) view.SelectedItems.Add(component);
            if (container != null) view.SelectedItems.Add(container);
            EventManager.Publish(new UISelectionEvent(view));
            return view;
        }
    }
}
