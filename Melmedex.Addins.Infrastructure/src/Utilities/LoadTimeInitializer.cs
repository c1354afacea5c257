using System;
using System.Collections.Generic;
using System.Reflection;
using Melmedex.Addins.Infrastructure.DataObjectBaseClasses;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.Addins;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>
    /// Contains code that should be run at load time (i.e., registering commands,
    /// running data migrations, etc.) for the Infrastructure module.
    /// </summary>
    public static class LoadTimeInitializer
    {
        #region Static Methods

        /// <summary>
        /// Registers commands with the command manager and data entities with the
        /// DataRegistry.
        /// </summary>
        /// <param name="context">The LoadTimeContext to use.</param>
        public static void RegisterCommandsAndQueries(AddinLoadContext context)
        {
            // Registration runs once per assembly, and repeated calls skip both command and data
            // entity registration. The executing assembly and the assembly of LoadTimeInitializer
            // are the same one here.
            if (!context.CommandManager.IsAssemblyRegistered(Assembly.GetExecutingAssembly()))
            {
                context.CommandManager.RegisterAllFromAssembly(
                    Assembly.GetAssembly(typeof(LoadTimeInitializer)));

                DataEntityAttribute.RegisterDataEntitiesIfGlobal(new List<Type>
                {
                    typeof(ConnectionsDataObject),
                    typeof(ContainerInputConnections),

                    // Melmedex.Addins.Infrastructure.DataObjectBaseClasses
                    typeof(ComponentFile),

                    typeof(ComponentSolveSettingsForAddinEntity),

                    typeof(ExpertProperties),

                    // Melmedex.ProjectSchematic.Data
                    typeof(ComponentSettingsForRsmDpUpdateEntity),
                });
            }
        }

        /// <summary>
        /// Static, so the translation loads at most once per process. The flag is set only after
        /// LoadTranslation returns, so a load that throws is retried on the next call.
        /// </summary>
        private static bool translationLoaded;

        /// <summary>
        /// Loads the infrastructure module's translation.
        /// </summary>
        public static void LoadTranslation()
        {
            if (!translationLoaded)
            {
                TranslationFile.LoadTranslation("Addins/Infrastructure");
                translationLoaded = true;
            }
        }

        #endregion
    }
}
