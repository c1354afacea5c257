using Melmedex.Addins.Infrastructure.Solving.Interfaces;

namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    /// <summary>
    /// Contains the information providers that's needed for the SEC inside the working
    /// directory to be updated correctly.
    /// </summary>
    public class SecProviderContainer
    {
        /// <summary>
        /// Internal constructor, only created from within this assembly.
        /// </summary>
        internal SecProviderContainer(IUadpInformationProvider uadpInformationProvider,
                                      IComponentInformationProvider componentInformationProvider)
        {
            // No null checks are made; a null provider is stored as given and returned from the
            // getter.
            uadpInfoProvider = uadpInformationProvider;
            componentInfoProvider = componentInformationProvider;
        }

        #region Providers
        /// <summary>
        /// Both references are set once in the constructor and never change, so every read returns
        /// the same instance.
        /// </summary>
        private readonly IUadpInformationProvider uadpInfoProvider;
        private readonly IComponentInformationProvider componentInfoProvider;
        
        /// <summary>
        /// Gets the UADP Information Provider
        /// </summary>
        internal IUadpInformationProvider UadpInformation
        {
            get
            {
                return uadpInfoProvider;
            }
        }

        /// <summary>
        /// Gets the Component Information Provider
        /// </summary>
        internal IComponentInformationProvider ComponentInformation
        {
            get
            {
                return componentInfoProvider;
            }
        }

        #endregion
    }
}
