// The mesh property translator: attached by GuiAddin when a TS Mesh component is selected, then asked by the property table.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.TurboSystem.Gui.Gui;
using Melmedex.UI;
using Xunit;

namespace TurboSystemGui.Tests
{
    public class PropertyTranslatorTests
    {
        [Fact]
        public void FlowPathAndBladeRowRecordsOfferTheMeshFlowPathsAndNumberedRows()
        {
            var host = new GuiHost();
            var system = host.Invoke("CreateSystemFromTemplate", "TemplateName", "TSMeshTestSystem");
            var mesh = (DataContainerReference)host.Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Turbo Mesh");
            var entity = host.App.Project.GetDataReferencesByType(mesh, "TurboMeshProperties").Single();
            var properties = host.App.Project.Bind<TurboMeshPropertiesTest>(entity);
            var context = host.App.RootContext;
            // The binding writes straight into the project entity, so each assignment below
            // changes what the translator reads on its next GetPropertyRecord call.
            host.Invoke("GetGuiOperations", "Component", mesh);                       // selecting the mesh raises the selection event
            // The translator is looked up per container, so this check shows the GetGuiOperations
            // call above registered it for this mesh.
            Assert.IsType<TurboMeshEntityPropertyTranslator>(DataReferenceTableModel.GetPropertyTranslator(mesh));

            Assert.Null(DataReferenceTableModel.GetPropertyRecord(context, entity, "CADSelectedBladeRow"));   // no flow path yet
            // FP2 has an empty row list, yet it still counts as a flow path option below.
            properties.FlowPathBladeRows["FP1"] = new List<string> { "R1:Rotor", "S1" };
            properties.FlowPathBladeRows["FP2"] = new List<string>();
            // Labels are matched to flow paths by position, so "Main" labels FP1 and "Bypass"
            // labels FP2.
            properties.FPUserNameToName.AddRange(new[] { "Main", "Bypass" });

            var flowPath = DataReferenceTableModel.GetPropertyRecord(context, entity, "SelectedFlowpathName");
            var spec = (OptionSpec)flowPath.Spec;
            // Options come from the FlowPathBladeRows keys in insertion order, and the first one
            // becomes the default.
            Assert.Equal(new[] { "FP1", "FP2" }, spec.Options);
            Assert.Equal(new[] { "Main", "Bypass" }, spec.OptionLabels);
            Assert.Equal("FP1", spec.Default);
            Assert.Equal("Flow Path", spec.Label);

            // With no flow path selected yet, the blade row list holds only this placeholder.
            Assert.Equal(new[] { "None Defined" }, ((OptionSpec)DataReferenceTableModel.GetPropertyRecord(context, entity, "CADSelectedBladeRow").Spec).Options);
            properties.SelectedFlowpathName = "FP1";
            var rows = (OptionSpec)DataReferenceTableModel.GetPropertyRecord(context, entity, "CADSelectedBladeRow").Spec;
            // Each option is the text before the colon, or the whole entry if it has none, so
            // "R1:Rotor" gives R1 and "S1" stays S1.
            Assert.Equal(new[] { "R1", "S1" }, rows.Options);
            // Each label is the 1-based row position, a colon, then the text after the colon or
            // the whole entry: "1:Rotor" and "2:S1".
            Assert.Equal(new[] { "1:Rotor", "2:S1" }, rows.OptionLabels);
            // The name map feeds the labels but is not offered as a property of its own.
            Assert.Null(DataReferenceTableModel.GetPropertyRecord(context, entity, "FPUserNameToName"));
        }
    }
}
