/*
 * Tests how the ROM add-in reacts to design point updates, parameter edits, data approval and
 * system deletion, recording the names of events published on the ROM topic. RomEvents only
 * collects event names. It is subscribed after the producing system exists, so earlier events are
 * not recorded. The second test saves and reopens the project before subscribing, and checks that
 * deleting the producing system publishes its removal a single time.
 */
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
            /// <summary>
            /// Keeps every name in arrival order, duplicates included, so Assert.Single can detect
            /// a repeated event.
            /// </summary>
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
            // Setting the output value directly to 999 K makes the output cached after the update
            // easy to identify.
            host.Invoke("SetParametersInDesignPoint", "DesignPoint", host.BaseDesignPoint, "Values", new Dictionary<DataReference, string> { { output, "999 [K]" } });
            host.Invoke("UpdateDesignPoint", "DesignPoint", host.BaseDesignPoint);
            var cache = new SnapshotCache();
            cache.Resume((string)host.App.Project.GetProperty((DataReference)host.Invoke("GetSnapshotCacheFileQuery", "SolverSystemId", id), "Location"));
            // The snapshot cache must hold exactly one entry, and that entry's single output value
            // must equal 999 to nine places.
            Assert.Equal(999.0, cache.Entries.Single().OutputPoint.Values.Values.Single(), 9);
            // a remote update is refused while a system produces
            host.Invoke("UpdateDesignPoint", "DesignPoint", host.BaseDesignPoint, "IsRemoteUpdate", true);
            // The refusal shows up as a message whose name ends with ProductionUnsupported, not as
            // an exception.
            Assert.Contains(host.App.EventManager.Messages, m => m.Name.EndsWith("ProductionUnsupported"));

            // A non-parametric change (the parameter's own expression) outdates the system's data until it is approved.
            host.Invoke("SetParameter", "Parameter", host.Invoke("GetParameter", "Name", "Length"), "Expression", "120 [mm]");
            Assert.Equal(new[] { id }, ((IEnumerable<string>)host.Invoke("GetSolverSystemsWithOutdatedDataQuery")).ToArray());
            Assert.Contains("SolverSystemDataStatusChanged", events.Names);
            host.Invoke("ApproveAllData");
            Assert.Empty((IEnumerable<string>)host.Invoke("GetSolverSystemsWithOutdatedDataQuery"));
            // After approval the system leaves the outdated list and appears in the list of
            // approved generated data.
            Assert.Equal(new[] { id }, ((IEnumerable<string>)host.Invoke("GetSolverSystemsWithApprovedGeneratedDataQuery")).ToArray());

            // Deleting the system (with the setup's container) unregisters it.
            host.Invoke("DeleteSystem", "System", host.Invoke("GetSystemForUniqueSystemDirectoryName", "UniqueSystemDirectoryName", id));
            // Deleting the system leaves no registered solver system.
            Assert.Empty((IEnumerable<string>)host.Invoke("GetRegisteredSolverSystemsQuery"));
            Assert.Contains("ProducingSolverSystemRemoved", events.Names);
        }

        [Fact]
        public void DeletingTheProducerOfAnOpenedProjectPublishesItsRemovalOnce()
        {
            var host = new RomHost();
            var id = host.ProduceBaseDesignPoint();
            var path = System.IO.Path.Combine(host.Directory, "project.wbpj");
            host.Invoke("Save", "FilePath", path);
            host.Invoke("Open", "FilePath", path);
            var events = new RomEvents();
            host.App.EventManager.SubscribeTopic(events, "ROM");

            // the replaced project's handler was shut down: only the opened project's handler answers the deletion
            host.Invoke("DeleteSystem", "System", host.Invoke("GetSystemForUniqueSystemDirectoryName", "UniqueSystemDirectoryName", id));
            // Assert.Single with an expected value passes only if ProducingSolverSystemRemoved
            // occurs exactly once among the recorded names.
            Assert.Single(events.Names, "ProducingSolverSystemRemoved");
        }
    }
}
