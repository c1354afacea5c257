using System;
using Melmedex.Addins.Infrastructure.Providers.EventArgs.Interfaces;

namespace Melmedex.Addins.Infrastructure.Providers.Events.Interfaces
{
    /// <summary>
    /// Provide an interface to test whether a design point change occurred.
    /// </summary>
    internal interface IDesignPointChangedEventProvider: IDisposable
    {
        /// <summary>
        /// Generated when a design point change occurred.
        /// </summary>
        event EventHandler<BaseDesignPointChangedProviderEventArgs> DesignPointChanged;
    }
}
