using Melmedex.ProjectSchematic.Update;

using Melmedex.Addins.Infrastructure.Providers.Objects;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    /// <summary>
    /// Utility methods that interact with the <see cref="IUadpInformationProvider"/>
    /// </summary>
    public static class InformationProviderUtilities
    {
        /// <summary>
        /// Overrides the update options with <see cref="ExtendedComponentSettingsForRsmDpUpdateEntity"/> and returns new <see cref="IUadpInformationProvider"/> with the changed update options.
        /// </summary>
        /// <param name="componentSettingsForRsmDpUpdateProvider">The <see cref="IComponentSettingsForRsmDpUpdateProvider"/>.</param>
        /// <param name="updateOptions">The <see cref="UpdateOptions"/></param>
        /// <param name="uadpInformationProvider">The uadp information provider.</param>
        /// <returns>The new <see cref="IUadpInformationProvider"/></returns>
        public static IUadpInformationProvider OverrideWithComponentSettingsForRsmDpUpdate(IComponentSettingsForRsmDpUpdateProvider componentSettingsForRsmDpUpdateProvider, UpdateOptions updateOptions, IUadpInformationProvider uadpInformationProvider)
        {
            // The raw UpdateOptions are wrapped so that both overloads share one override path.
            return OverrideWithComponentSettingsForRsmDpUpdate(componentSettingsForRsmDpUpdateProvider, new UpdateOptionsProvider(updateOptions), uadpInformationProvider);
        }

        /// <summary>
        /// Overrides the update options with <see cref="ExtendedComponentSettingsForRsmDpUpdateEntity"/> and returns new <see cref="IUadpInformationProvider"/> with the changed update options.
        /// </summary>
        /// <param name="componentSettingsForRsmDpUpdateProvider">The <see cref="IComponentSettingsForRsmDpUpdateProvider"/>.</param>
        /// <param name="updateOptionsProvider">The <see cref="IUpdateOptionsProvider"/>.</param>
        /// <param name="uadpInformationProvider">The uadp information provider.</param>
        /// <returns>The new <see cref="IUadpInformationProvider"/></returns>
        public static IUadpInformationProvider OverrideWithComponentSettingsForRsmDpUpdate(IComponentSettingsForRsmDpUpdateProvider componentSettingsForRsmDpUpdateProvider, IUpdateOptionsProvider updateOptionsProvider, IUadpInformationProvider uadpInformationProvider)
        {
            // The component settings are layered over the given update options rather than written
            // into them, so the original provider is left as it was.
            IUpdateOptionsProvider componentOverriddenUpdateOptionsProvider = new ComponentOverriddenUpdateOptionsProvider(updateOptionsProvider, componentSettingsForRsmDpUpdateProvider);
            // The passed information provider is not modified; callers must use the returned
            // instance to see the overridden options.
            return uadpInformationProvider.NewInstanceWithChangedUpdateOptions(componentOverriddenUpdateOptionsProvider);
        }
    }
}
