/*
 * Builds report tables describing the materials in an engineering-data container. Execute holds a
 * read lock on the container while it walks every material data object. For each one that has an
 * adapted material, it first adds a two-column "Materials" table holding the material's source and
 * display name. It then adds one table per property data table, with a heading row of variable
 * names followed by one row per data row. Every table and cell is made through separate create and
 * set-property commands, and each batch of those commands runs with locks suspended.
 */
using Melmedex.ProjectReporting.Commands;
using Melmedex.ProjectReporting.Data;
using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel;
using System.Globalization;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.Material;
using Melmedex.Core.Commands.Standard;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.Core.DataSpecs;
using Melviren.ComponentSystem;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    [Command("CreateResourcesReportContent", Exposure = ExposureLevel.Scripting)]
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "ResourcesReportContent")]
    public class CreateResourcesReportContent : ICommand
    {
        /// <summary>
        /// The container to report on; the same reference is also passed to every
        /// CreateReportTableCommand call.
        /// </summary>
        [Parameter]
        public DataContainerReference ContainerSource;

        [Parameter(SpecType = typeof(FilePathSpec))]
        public string ReportFilesDirectory;

        public void Execute(IFullContext context)
        {
            // Keeps the container read-locked for the whole walk over materials, properties and
            // their data.
            using (LockHelper.ContainerReadLock(context, ContainerSource))
            {
                var container = Util.GetEDContainer(context, ContainerSource, false);
                // If no container is found, nothing is created and the command returns without
                // error.
                if (container == null)
                    return;

                foreach (MaterialDataObject materialDataObject in container.GetDataObjectsByType<MaterialDataObject>())
                {
                    IMaterial material = materialDataObject.AdaptedObject;
                    // Data objects with no adapted material are skipped and produce no tables.
                    if (material != null)
                    {
                        using (LockHelper.SuspendLocks(context))
                        {
                            var materialTable = CreateReportTableCommand.InvokeAndWait(context, ContainerSource);
                            SetEntityPropertyCommand.InvokeAndWait(context, materialTable, "Caption", "Materials");
                            // Two columns, filled by the two entries below: the UniqueSource text
                            // goes in the first cell and the display name in the second.
                            SetEntityPropertyCommand.InvokeAndWait(context, materialTable, "ColumnDimension", 2);
                            var materialTableEntry1 = CreateReportTableEntryCommand.InvokeAndWait(context, materialTable);
                            SetEntityPropertyCommand.InvokeAndWait(context, materialTableEntry1, "Text", material.UniqueSource(context));
                            SetEntityPropertyCommand.InvokeAndWait(context, materialTableEntry1, "Justification", CellJustification.Left);
                            var materialTableEntry2 = CreateReportTableEntryCommand.InvokeAndWait(context, materialTable);
                            SetEntityPropertyCommand.InvokeAndWait(context, materialTableEntry2, "Text", material.DisplayName);
                            SetEntityPropertyCommand.InvokeAndWait(context, materialTableEntry2, "Justification", CellJustification.Left);
                        }

                        foreach (var property in material.MaterialProperties)
                        {
                            foreach (IVariableTable variableTable in ((IMaterialProperty)property).MaterialPropertyDatas)
                            {
                                // Declared outside the using block so the table reference is still
                                // available to the heading and row loops that follow.
                                var reportTableCommand = (DataReference)null;

                                using (LockHelper.SuspendLocks(context))
                                {
                                    reportTableCommand = CreateReportTableCommand.InvokeAndWait(context, ContainerSource);
                                    SetEntityPropertyCommand.InvokeAndWait(context, reportTableCommand, "Caption", variableTable.TypeName);
                                    // There is one column per variable, and one row more than
                                    // RowsCount so the first row holds the headings; for example,
                                    // 3 variables and 4 data rows give a table with 3 columns and
                                    // 5 rows.
                                    SetEntityPropertyCommand.InvokeAndWait(context, reportTableCommand, "ColumnDimension", variableTable.Variables.Count);
                                    SetEntityPropertyCommand.InvokeAndWait(context, reportTableCommand, "RowDimension", variableTable.RowsCount + 1);
                                }

                                // Entries are created in order, so these heading cells come before
                                // any data cell of this table.
                                foreach (IDataVariable variable in variableTable.Variables)
                                {
                                    using (LockHelper.SuspendLocks(context))
                                    {
                                        var heading = CreateReportTableEntryCommand.InvokeAndWait(context, reportTableCommand);
                                        SetEntityPropertyCommand.InvokeAndWait(context, heading, "Text", variable.TypeName);
                                        SetEntityPropertyCommand.InvokeAndWait(context, heading, "Justification", CellJustification.Left);
                                    }
                                }

                                // Cells are added row by row, and within a row in the same
                                // variable order as the headings, so each value sits under its own
                                // variable's heading.
                                for (uint i = 0; i < variableTable.RowsCount; i++)
                                {
                                    foreach (IDataVariable variable in variableTable.Variables)
                                    {
                                        // The datum is read and formatted with the invariant
                                        // culture before locks are suspended, so the text does not
                                        // depend on the machine's locale.
                                        var cellText = variable.GetDatum(i, false).Value.ToString(CultureInfo.InvariantCulture);
                                        using (LockHelper.SuspendLocks(context))
                                        {
                                            var tableEntry = CreateReportTableEntryCommand.InvokeAndWait(context, reportTableCommand);
                                            SetEntityPropertyCommand.InvokeAndWait(context, tableEntry, "Text", cellText);
                                            SetEntityPropertyCommand.InvokeAndWait(context, tableEntry, "Justification", CellJustification.Left);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
