using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.Rom.Interop.Snapshot;
using Xunit;

namespace Rom.Tests
{
    public class EventTests
    {
        class RomEvents : IEventObserver
        {
            public readonly List<string> Names = new List<string>();
            public void Receive(IEvent eventInformation) { Names.Add(eventInformation.Name); }
        }

        [Fact]
        public void DesignPointUpdateNonParametricChangeAndSetupDeletion()
        {
            var host = new RomHost();
            var id = host.ProduceBaseDesignPoint();
            var events = new RomEvents();
            host.App.EventManager.SubscribeTopic(events, "ROM");

            // An updated design point refreshes the outputs cached for its inputs.
            var output = (DataReference)host.Invoke("GetParameter", "Name", "MaxTemperature");
            host.Invoke("SetParametersInDesignPoint", "DesignPoint", host.BaseDesignPoint, "Values", new Dictionary<DataReference, string> { { output, "999 [K]" } });
            var updated = new StandardEvent("DesignPointUpdated", "DesignPoint", "ParameterContainer");
            updated.AddData("DesignPoint", host.BaseDesignPoint);
            host.App.EventManager.PublishAndWait(updated);
            var cache = new SnapshotCache();
            cache.Resume((string)host.App.Project.GetProperty((DataReference)host.Invoke("GetSnapshotCacheFileQuery", "SolverSystemId", id), "Location"));
            Assert.Equal(999.0, cache.Entries.Single().OutputPoint.Values.Values.Single(), 9);

            // A non-parametric change outdates the system's data until it is approved.
            var change = new StandardEvent("DesignPointsOutdatedNonParametrically", "DesignPoint", "ParameterContainer");
            change.AddData("ActiveDesignPointOnly", false);
            change.AddData("AffectedParameters", new List<DataReference> { (DataReference)host.Invoke("GetParameter", "Name", "Length") });
            host.App.EventManager.PublishAndWait(change);
            Assert.Equal(new[] { id }, ((IEnumerable<string>)host.Invoke("GetSolverSystemsWithOutdatedDataQuery")).ToArray());
            Assert.Contains("SolverSystemDataStatusChanged", events.Names);
            host.Invoke("ApproveAllData");
            Assert.Empty((IEnumerable<string>)host.Invoke("GetSolverSystemsWithOutdatedDataQuery"));
            Assert.Equal(new[] { id }, ((IEnumerable<string>)host.Invoke("GetSolverSystemsWithApprovedGeneratedDataQuery")).ToArray());

            // Deleting the setup's container unregisters the system.
            var setup = (DataReference)host.Invoke("GetSolverSetupQuery", "SolverSystemId", id);
            var deleted = new StandardEvent("ContainerDeleted", "Project", "Project");
            deleted.AddData("Container", new ProtectedContainerAccessor(setup.Container));
            host.App.EventManager.PublishAndWait(deleted);
            Assert.Empty((IEnumerable<string>)host.Invoke("GetRegisteredSolverSystemsQuery"));
            Assert.Contains("ProducingSolverSystemRemoved", events.Names);
        }
    }
}
