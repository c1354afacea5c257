/*
 * Registers this assembly's commands with the command manager on load, and removes them from it on
 * unload. It also registers the assembly's GUI operations and image directory. It listens for
 * selection changes so that a shared TurboMeshEntityPropertyTranslator is registered for a
 * selected TS Mesh component. It also provides GetSelectedContainerByEntityType, which the edit
 * and create operations use to find their target container.
 */
using System;
using Melmedex.Core.Addins;
using Melmedex.UI.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.UI;
using System.Reflection;
using System.IO;
using Melmedex.Core.Events;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Views;
using Melmedex.Core;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic.View;
using Melmedex.ProjectSchematic;


namespace Melmedex.TurboSystem.Gui
{
    /// <summary>
    /// The addin has two Load methods. The AddinBase override handles commands. The explicit
    /// IDefineGui.Load handles the GUI side.
    /// </summary>
    public class GuiAddin : AddinBase, IDefineGui
    {
        /// <summary>
        /// Registers every command found in this assembly. The console lines mark the start and end
        /// of loading.
        /// </summary>
        public override void Load(AddinLoadContext context)
        {
            Console.WriteLine("Melmedex.TurboSystem.Gui: Load Started");
            context.CommandManager.RegisterAllFromExecutingAssembly();
            Console.WriteLine("Melmedex.TurboSystem.Gui: Load Finished");
        }

        /// <summary>
        /// Removes all commands from this assembly, matching the registration in Load.
        /// </summary>
        public override void Unload(AddinUnloadContext context)
        {
            context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Subscribes the selection handler here, so translator registration only happens once the
        /// GUI has been defined.
        /// </summary>
        void IDefineGui.Load(GuiDefineContext context)
        {
            context.RegisterAllFromExecutingAssembly();

            // The image folder is found three directories above the assembly's location, then in
            // Images.
            string binimgDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/../../../Images";
            context.RegisterImageDirectory(binimgDir);

            // Subscribe to UI events
            FrameworkEvents.Instance.UIEvents.SelectionChanged += UIEvents_SelectionChanged;
        }

        /// <summary>
        /// Created lazily and then reused for every mesh container registered by the handler below.
        /// </summary>
        private Gui.TurboMeshEntityPropertyTranslator _propertyTranslator;

        private void UIEvents_SelectionChanged(object sender, Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            // query for the project schematic view in currently opened view
            var selectionChangedEvent = e.EventInformation as UISelectionEvent;
            // Acts only on selection events from the project schematic view where exactly one data
            // reference is selected.
            if (null != selectionChangedEvent && selectionChangedEvent.View is ProjectSchematicView
                && selectionChangedEvent.GetSelection<DataReference>().Count == 1)
            {
                DataReference selection = selectionChangedEvent.GetSelection<DataReference>()[0];
                if (selection.Type == "Component")
                {
                    // The translator is built on the first Component selection, even when that
                    // component turns out not to be a mesh.
                    if (_propertyTranslator == null)
                    {
                        _propertyTranslator = new Gui.TurboMeshEntityPropertyTranslator();
                    }
                    DataContainerReference selectedContainer = DataModelHelper.GetProperty<DataContainerReference>(CurrentContext.AsCommandContext, selection, "DataContainer");
                    // Only containers whose type exactly equals TS Mesh get the translator,
                    // registered through DataReferenceTableModel.
                    if (selectionChangedEvent.View.Project.GetContainerType(selectedContainer) == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh")
                    {
                        DataReferenceTableModel.RegisterPropertyTranslator(selectedContainer, _propertyTranslator);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first selected container, in selection order, whose type string exactly
        /// equals entityType. It returns null when nothing is selected or nothing matches.
        /// </summary>
        internal static DataContainerReference GetSelectedContainerByEntityType(UI.Views.View view, IReadDataModel project, string entityType)
        {
            foreach (var container in view.GetSelection<DataContainerReference>())
            {
                if (project.GetContainerType(container) == entityType)
                {
                    return container;
                }
            }
            return null;
        }
    }
}
