/*
 * Imports blade design XML produced by the VistaTF tool into a TurboMachine. OnUpdate looks up an
 * automation object for the machine, pulls named data sets out of it through
 * VistaTFExtractionHelper, and imports each collected XML into the data model. It then marks the
 * machine as coming from VistaTF blading, which is the condition UpdateTurboSetupCommand needs to
 * be enabled. Results and errors are reported to the user through message boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utility.SourceServerHelpers;
using Melmedex.TurboSystem.TSBase.DataModel;
using Melmedex.TurboSystem.TSBase.Services;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.WBDBMigrate;
using System.Windows;
using Melmedex.TurboSystem.TSBase.Utilities;
using Melmedex.ProjectReporting.Common.Contracts.VistaTF;

namespace Melmedex.TurboSystem.TSBase.Commands 
{
    [SourceLocation("tsbase", "TSBase/CommnadsImplementation/UpdateVistaToolsBladeDesignCommand.cs", "Melmedex.TurboSystem.TSBase.Commands","UpdateVistaToolsBladeDesignCommand")]
    public class UpdateVistaToolsBladeDesignCommand : RoutedUpdateVistaToolsBladeDesignCommand
    {
        protected override void OnUpdate(DataContainerReference container)
        {
            //Call the Extract Command for the Blade Design
            DataModelObject dataModelObject = container.Container.GetDataModelObject();
            TurboMachine Bladedesign = dataModelObject as TurboMachine;
            List<VistaTFExtractionHelper.FileData> VistaToolsXMLs = new List<VistaTFExtractionHelper.FileData>();
            try
            {
                VistaTFExtractionHelper extractHelper = new VistaTFExtractionHelper();
                // A null result skips extraction, so the list stays empty and the user sees the
                // no-data message.
                object anscifxactiveobject = GACHelper.GetProperObject("VistaTFCloud", "Automation", Bladedesign);
                if (anscifxactiveobject != null)
                {
                    extractHelper.LoadMelvirenCifxContainer(anscifxactiveobject);
                    List<string> PropNames = new List<string>() { "ANSBLADEDESIGN.XML", "VistaTFVersion" };
                    foreach (string PropName in PropNames)
                    {
                        dynamic data = extractHelper.GetDataSet(PropName);
                        if (data != null)
                        {
                            switch (PropName)
                            {
                                case "ANSBLADEDESIGN.XML":
                                    // Adding the dynamic value converts it to FileData at run
                                    // time; a value of another type throws, and the catch below
                                    // reports that error.
                                    VistaToolsXMLs.Add(data);
                                    break;
                                // The version data set is read but not kept.
                                case "VistaTFVersion":
                                    break;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during lookup or extraction stops the import before the model or the
                // flag is changed.
                MessageBox.Show(ex.Message);
                return;
            }
            if (VistaToolsXMLs.Count != 0)
            {
                foreach (var xmlFile in VistaToolsXMLs)
                {
                    // This import runs outside the try block, so its errors are not caught by this
                    // method.
                    ImportMelmedexXMLHelper.ImportToDM(xmlFile.FullpathOrContent, Bladedesign);
                }
                Bladedesign.FromVistaToolBlading = true;
                MessageBox.Show(string.Format("Import from VistaToolBlading successful."));
            }
            else
                MessageBox.Show(string.Format("No Data in VistaToolBlading to import."));
        }

        /// <summary>
        /// Enabled for any non-null container, whatever object it holds.
        /// </summary>
        public override CommandState QueryState(DataContainerReference container)
        {
            if (container != null)
            {
                return CommandState.Enabled;
            }

            return CommandState.Disabled;
        }
    }
}
