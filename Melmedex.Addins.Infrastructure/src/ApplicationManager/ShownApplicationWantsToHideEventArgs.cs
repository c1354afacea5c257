/*
 * Carries a DataContainerReference and an ApplicationSettings object as event data. Both are
 * stored as given, with no null checks, and are exposed only through getters, so handlers cannot
 * replace them.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using System;

namespace Melmedex.Addins.Infrastructure.ApplicationManager
{
    public class ShownApplicationWantsToHideEventArgs : EventArgs
    {
        private readonly DataContainerReference containerReferenceForApplicationThatWasClosed;
        private readonly ApplicationSettings applicationSettings;
        public ShownApplicationWantsToHideEventArgs(DataContainerReference containerReferenceForApplicationThatWasClosed,
            ApplicationSettings applicationSettings)
        {
            this.containerReferenceForApplicationThatWasClosed = containerReferenceForApplicationThatWasClosed;
            this.applicationSettings = applicationSettings;

        }

        public DataContainerReference ContainerReferenceForApplicationThatWasClosed { get { return containerReferenceForApplicationThatWasClosed; } }

        public ApplicationSettings ApplicationSettings { get { return applicationSettings; } }
    }
}
