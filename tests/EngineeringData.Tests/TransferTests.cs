/*
 * Tests transfer connections on a cell's EngineeringData entity, the filter that decides which
 * offered data types a consumer may use, and materials read from a linked MatML source system.
 * Connections are acquired and released with a Guid key, and RetrieveData only succeeds between
 * those two calls. The Invoke helper builds the argument dictionary from alternating names and
 * values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>The cell's materials handed to a consumer through a transfer connection, and read from an upstream source.</summary>
    public class TransferTests
    {
        static object Invoke(string name, params object[] args)
        {
            var d = new Dictionary<string, object>();
            // ("Entity", e, "ConnectionKey", k) becomes {Entity: e, ConnectionKey: k}.
            for (int i = 0; i < args.Length; i += 2) d[(string)args[i]] = args[i + 1];
            return EngineeringDataHost.Invoke(name, d);
        }

        [Fact]
        public void AConnectionAcquiredForTheTypeInCapitalsIsRetrieved()
        {
            var project = EngineeringDataHost.App.Project;
            var container = EngineeringDataHost.NewEngineeringDataContainer();
            // Single() requires the cell container to hold exactly one EngineeringData entity.
            var entity = project.GetDataReferencesByType(container, "EngineeringData").Single();
            // The data type is given as 'Material', while the next test uses 'material'. Both must
            // acquire a connection, so the type name is matched regardless of case.
            var key = (Guid)Invoke("AcquireTransferConnection", "Entity", entity, "DataType", "Material");
            Assert.Equal(entity, Invoke("RetrieveData", "Entity", entity, "ConnectionKey", key));
            Assert.NotNull(project.GetProperty(entity, "TransferFile"));
            Invoke("ReleaseTransferConnection", "Entity", entity, "ConnectionKey", key);
        }

        [Fact]
        public void MaterialsAreTransferredWhileAConnectionIsHeld()
        {
            var project = EngineeringDataHost.App.Project;
            var container = EngineeringDataHost.NewEngineeringDataContainer();
            Invoke("CreateMaterial", "EngDataContainer", container, "Name", "Transfer Alloy");
            var entity = project.GetDataReferencesByType(container, "EngineeringData").Single();
            var key = (Guid)Invoke("AcquireTransferConnection", "Entity", entity, "DataType", "material");
            Assert.Equal(entity, Invoke("RetrieveData", "Entity", entity, "ConnectionKey", key));
            // the transfer file is the cell's materials written as MatML
            var file = (DataReference)project.GetProperty(entity, "TransferFile");
            // The TransferFile property is itself a data reference, and its Location property
            // holds the path of the MatML file that is read here.
            string text = File.ReadAllText((string)project.GetProperty(file, "Location"));
            Assert.Contains("Transfer Alloy", text);
            Assert.Contains("Structural Steel", text);
            Invoke("ReleaseTransferConnection", "Entity", entity, "ConnectionKey", key);
            // Once the key is released it no longer retrieves anything, so the same call now
            // throws.
            Assert.ThrowsAny<Exception>(() => Invoke("RetrieveData", "Entity", entity, "ConnectionKey", key));
            // a consumer may use every offered type, except from the structural results cell when it offers external-model output
            var offered = new List<string> { "ExternalModelOutputProvider", "material" };
            var results = new DataReference(new Melmedex.Core.DataModel.ProjectSystem.DataContainerReference("Templates"), "ComponentTemplate", "SimulationResultsCellTemplate_StructuralStaticMELMEDEX");
            var other = new DataReference(new Melmedex.Core.DataModel.ProjectSystem.DataContainerReference("Templates"), "ComponentTemplate", "EngDataCellTemplate");
            // With the structural results template as source and both types offered, the cell
            // accepts none of them, not even 'material'.
            Assert.Empty((IEnumerable<string>)Invoke("EngineeringDataCanUseTransferData", "SourceComponentTemplate", results, "TargetComponentTemplate", other, "SourceSystemProperties", null, "TargetSystemProperties", null, "TransferDataTypes", offered));
            // From the Engineering Data cell template the whole offered list comes back unchanged,
            // in the same order.
            Assert.Equal(offered, Invoke("EngineeringDataCanUseTransferData", "SourceComponentTemplate", other, "TargetComponentTemplate", other, "SourceSystemProperties", null, "TargetSystemProperties", null, "TransferDataTypes", offered));
        }

        [Fact]
        public void MaterialsComeInFromALinkedMatMLSource()
        {
            var file = Path.Combine(EngineeringDataHost.NewDirectory("ed-upstream"), "upstream.xml");
            // A library saved to a file becomes the file of a MatML source system. That source is
            // linked upstream of the cell, and UpdateEngineeringDataLibrary then adds Upstream
            // Alloy beside the cell's steel. DeletingContainer is called on the cell's container
            // at the end.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "lib = CreateLibrary(Name='Upstream', FilePath=r'" + file + "')\n" +
                "CreateMaterial(EngDataContainer=lib, Name='Upstream Alloy')\n" +
                "SaveLibrary(Library=lib, FilePath=r'" + file + "')\n" +
                "CloseLibrary(Library=lib)\n" +
                "source = GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName='MatMLSource'), ComponentName='Materials')\n" +
                "SetMatMLSourceFile(Container=source, FilePath=r'" + file + "')\n" +
                "AddSourceToComponent(SourceComponent=GetComponentsForContainer(Container=source)[0], TargetComponent=GetComponentsForContainer(Container=container)[0])\n" +
                "UpdateEngineeringDataLibrary(Container=container)\n" +
                "assert names(container) == ['Structural Steel', 'Upstream Alloy'], names(container)\n" +
                "DeletingContainer(Container=container)\n");
        }
    }
}
