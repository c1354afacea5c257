/*
 * Loads an add-in templates XML file into systems, system templates, component templates and help
 * ids, then registers them as records in a TemplateRepository. Resume must run first: it can
 * validate against a schema, parses each top-level element, and gathers the transfer types of
 * external inputs. It then clones each system template per system, binds internal cells to
 * component templates, and rejects systems that set a solver type at both system and cell level.
 * RegisterTemplates turns each cell into a component record and each admitted system into a system
 * record, translating captions with the assembly given to SetCallingAddinAssembly.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Xml.Schema;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Detail;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Exceptions;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    /// <summary>
    /// Holds the templates data from a <see cref="Resume"/>.
    /// </summary>
    public class TemplatesData
    {
        #region Fields

        /// <summary>
        /// Parsed systems, filled by Resume; ExpandTemplates later attaches a cloned SystemTemplate
        /// to each system whose template id matches.
        /// </summary>
        private Xml.TemplatesLoader.Detail.Systems systems = new Xml.TemplatesLoader.Detail.Systems();
        /// <summary>
        /// Distinct transfer types of inputs marked external, kept in first-seen order from
        /// additional inputs and component templates.
        /// </summary>
        private List<string> externalTransferTypes = new List<string>();
        /// <summary>
        /// Every element under SystemTemplates, in file order; ExpandTemplates clones these per
        /// system rather than sharing them.
        /// </summary>
        private List<SystemTemplate> systemTemplateList = new List<SystemTemplate>();
        /// <summary>
        /// Every element under ComponentTemplates; internal cells are resolved against this list by
        /// id.
        /// </summary>
        private List<CellTemplate> cellTemplates = new List<CellTemplate>();
        /// <summary>
        /// Help ids read from the HelpIds element, used for quick help, sidebar help and tooltips.
        /// </summary>
        private Xml.TemplatesLoader.Detail.HelpIds helpIds = new Xml.TemplatesLoader.Detail.HelpIds();
        /// <summary>
        /// Assembly passed to the translator for captions and names; it stays null until
        /// SetCallingAddinAssembly is called.
        /// </summary>
        private Assembly callingAddinAssembly = null;
        /// <summary>
        /// Built lazily on the first TranslateValidationCode call and then reused for the lifetime
        /// of this instance.
        /// </summary>
        private Dictionary<string, string> validationMap = null;

        #endregion
        #region Constructor

        /// <summary>
        /// Creates a new instance of <see cref="TemplatesData"/>.
        /// </summary>
        internal TemplatesData()
        {
        }

        #endregion
        #region API

        /// <summary>
        /// Gets all the external transfer types present in this AddinTemplates document.
        /// </summary>
        public IList<string> ExternalTransferTypes
        {
            // Returns the internal list itself, so callers see what Resume adds and can change its
            // contents.
            get { return externalTransferTypes; }
        }

        /// <summary>
        /// List of all systems contained in the AddinTemplates document.
        /// </summary>
        public IList<SystemClass> Systems 
        { 
            // Delegates to the parsed systems; the list is empty until Resume has read a Systems
            // element.
            get { return systems.AsList; } 
        }

        /// <summary>
        /// Tells whether a transfer type exists in the ExternalTransferTypes property or not.
        /// </summary>
        /// <param name="transferType">The name of the transfer type to search.</param>
        public bool IsTransferTypeExternal(string transferType)
        {
            // Exact, case-sensitive match against the external transfer types collected during
            // Resume.
            return externalTransferTypes.Contains(transferType);
        }

        /// <summary>
        /// Gets a system with the given Id, otherwise defaults to null.
        /// </summary>
        /// <param name="systemId">The Id associated with the system.</param>
        /// <returns>A SystemClass associated to the given Id, if any existed.</returns>
        public SystemClass GetSystem(string systemId)
        {
            // Lookup is delegated entirely to the parsed systems collection.
            return systems.System(systemId);
        }

        /// <summary>
        /// Gets the Quick Help ID for a bubble or state.
        /// </summary>
        /// <param name="containerBaseName">The base name of the system compoennt (i.e., MELMEDEX.PythonScriptICComponent).</param>
        /// <param name="state">The state of the component.</param>
        /// <returns>The Quick Help ID.</returns>
        public string GetQuickHelpId(string containerBaseName, Melmedex.ProjectSchematic.State state)
        {
            // Delegates to the help ids read from the HelpIds element; if Resume has not read one,
            // the collection is still empty.
            return helpIds.GetQuickHelpId(containerBaseName, state);
        }

        #endregion
        #region Internal Methods

        /// <summary>
        /// Should be called before RegisterTemplates, because registration passes this assembly to
        /// every translation it performs.
        /// </summary>
        internal void SetCallingAddinAssembly(Assembly callingAddin)
        {
            callingAddinAssembly = callingAddin;
        }

        /// <summary>
        /// Parses the templates file at filePath into this instance. Every top-level element is
        /// read before ExpandTemplates runs, so Systems, SystemTemplates and ComponentTemplates may
        /// appear in any order. Internal cells are bound and solver types checked only after all of
        /// them have been collected.
        /// </summary>
        internal void Resume(string filePath, bool validateSchema)
        {

            // A fresh document is used for each call; parsed results are appended to the instance
            // fields.
            XmlDocument document = new XmlDocument();



            // The schema has to be in the document's schema set before Load so that Validate below
            // can check against it.
            if (validateSchema)
            {
                // First existing candidate path from DetermineXsdPath; string.Empty when none of
                // them exists.
                string XsdFile = DetermineXsdPath();
                document.Schemas.Add(null, XsdFile);
            }



            // Parsing errors in the XML itself surface from Load before any schema check runs.
            document.Load(filePath);
            if (validateSchema)
            {
                // The handler rethrows every validation event, so the first schema error or
                // warning aborts Resume before any element is parsed.
                document.Validate(new ValidationEventHandler(ValidationEventHandler));
            }

            // Only direct children of the AddinTemplates root are inspected; comments and
            // whitespace nodes are skipped below.
            foreach (XmlNode topLevelNode in document.SelectSingleNode("/" + "AddinTemplates").ChildNodes)
            {
                if (topLevelNode.NodeType == XmlNodeType.Element)
                {
                    // Element names are matched exactly; a top-level element with any other name
                    // is ignored.
                    if (topLevelNode.Name == "Systems")
                    {
                        // The systems parse themselves from this node; external inputs are then
                        // read from each system's AdditionalInputs.
                        systems.Resume(topLevelNode);
                        // Every system is rescanned here, including systems parsed by an earlier
                        // Systems element, but the Contains check below prevents duplicate
                        // transfer types.
                        foreach (SystemClass sys in systems.AsList)
                        {
                            IDictionary<string, List<ComponentInput>> transferInputs = sys.AdditionalInputs;
                            // Iterate through additional inputs to check if the any input is external
                            foreach (List<ComponentInput> componentInputs in transferInputs.Values)
                            {
                                foreach (ComponentInput input in componentInputs)
                                {
                                    // A transfer type is added once even if several systems or
                                    // cells mark it external; e.g. two inputs of the same type
                                    // yield one entry.
                                    if (input.IsExternal && !externalTransferTypes.Contains(input.TransferType))
                                    {
                                        externalTransferTypes.Add(input.TransferType);
                                    }
                                }
                            }
                        }
                    }
                    else if (topLevelNode.Name == "SystemTemplates")
                    {
                        // Each element child becomes one SystemTemplate; the template is parsed
                        // but stays unbound until ExpandTemplates runs.
                        foreach (XmlNode systemNode in topLevelNode.ChildNodes)
                        {
                            if (systemNode.NodeType == XmlNodeType.Element)
                            {
                                SystemTemplate sysTemplate = new SystemTemplate();
                                sysTemplate.Resume(systemNode);
                                systemTemplateList.Add(sysTemplate);
                            }
                        }
                    }
                    else if (topLevelNode.Name == "HelpIds")
                    {
                        // Help ids are kept for registration lookups and for GetQuickHelpId.
                        helpIds.Resume(topLevelNode);
                    }
                    else if (topLevelNode.Name == "ComponentTemplates")
                    {
                        // Each element child becomes one CellTemplate, stored for later lookup by
                        // id and scanned for external inputs.
                        foreach (XmlNode cellNode in topLevelNode.ChildNodes)
                        {
                            if (cellNode.NodeType == XmlNodeType.Element)
                            {
                                CellTemplate cellTemplate = new CellTemplate();
                                cellTemplate.Resume(cellNode);
                                cellTemplates.Add(cellTemplate);

                                // Same external-type collection as for system additional inputs,
                                // applied to the template's own component inputs.
                                IEnumerable<ComponentInput> inputTransferTypeList = cellTemplate.ComponentInputs;
                                foreach (ComponentInput componentInput in inputTransferTypeList)
                                {
                                    if (componentInput.IsExternal && !externalTransferTypes.Contains(componentInput.TransferType))
                                    {
                                        externalTransferTypes.Add(componentInput.TransferType);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Binding must follow parsing of every element, since a system's template or a cell's
            // component template can appear later in the file.
            ExpandTemplates();
            // Runs after expansion because it reads CellTemplate on each system's actual cells,
            // which ExpandTemplates assigns.
            ValidateSolverTypes();
        }

        #region RegisterTemplates

        /// <summary>
        /// Registers templates that are contained in the static file.
        /// </summary>
        internal void RegisterTemplates(TemplateRepository templateRepository, SystemTemplateRegistrationPredicate shouldSystemTemplateBeRegistered)
        {
            // Registers every parsed system, subject to feature flags and the predicate, which may
            // be null to admit all.
            RegisterSystems(templateRepository, shouldSystemTemplateBeRegistered, systems.AsList);
        }

        /// <summary>
        /// Registers only the parsed systems whose Id is absent from systemsRegistered. For
        /// example, with parsed systems A, B, C and systemsRegistered holding B, only A and C are
        /// passed on.
        /// </summary>
        internal void RegisterTemplates(TemplateRepository templateRepository, SystemTemplateRegistrationPredicate shouldSystemTemplateBeRegistered, IList<SystemClass> systemsRegistered)
        {
            List<SystemClass> systemsNotRegistered = new List<SystemClass>();
            // Nested scan comparing ids, so the cost grows with the product of the two list sizes.
            foreach (SystemClass system in systems.AsList)
            {
                bool found = false;
                foreach (SystemClass systemRegistered in systemsRegistered)
                {
                    // Ids are compared with string equality, so the match is case-sensitive.
                    if (system.Id == systemRegistered.Id)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    systemsNotRegistered.Add(system);
                }
            }
            // Component templates already present in the repository are still skipped inside
            // RegisterSystems, so shared cells are not added twice.
            RegisterSystems(templateRepository, shouldSystemTemplateBeRegistered, systemsNotRegistered);
        }

        /// <summary>
        /// UnRegisters templates that are contained in the static file.
        /// </summary>
        /// <param name="templateRepository"></param>
        /// <param name="templateName"></param>
        internal void UnregisterTemplate(TemplateRepository templateRepository, string templateName)
        {
            // Removes the system from the parsed systems even when no repository is given.
            systems.Remove(templateName);

            // Null repository is allowed; only the local removal above happens in that case.
            if (templateRepository != null)
            {
                foreach (SystemTemplateRecord systemRecord in templateRepository.SystemTemplates)
                {
                    // Only the first system template record with this name is removed; component
                    // template records created for its cells stay registered.
                    if (systemRecord.Name == templateName)
                    {
                        templateRepository.SystemTemplates.Remove(systemRecord);
                        // Enumeration stops right after the removal, so the loop never advances
                        // over the changed collection.
                        break;
                    }
                }
            }
        }

        #endregion
        #region RequiredInputsAndSources

        /// <summary>
        /// Builds the input groups for one component record from the cell template at cellIndex in
        /// the system's actual cells. Values from the system's AdditionalInputs for this cell
        /// override template inputs of the same transfer type, and additional types not in the
        /// template are appended. Example: template inputs A (optional) and B, additional inputs B
        /// (optional) and C give the group C, A, B, since mandatory inputs come first.
        /// </summary>
        private static void SetRequiredInputTypes(SystemClass currentSystem, int cellIndex, ComponentTemplateRecord cell)
        {
            List<IEnumerable<RequiredInput>> requiredInputsGroups = new List<IEnumerable<RequiredInput>>();
            // cellIndex must match the position used by RegisterSystems, which counts every actual
            // cell, so the template here belongs to the cell being registered.
            List<ComponentInputList> inputsListList = currentSystem.SystemTemplate.ActualCells[cellIndex].CellTemplate.InputTransferTypeComponentInputListList;
            // Each ComponentInputList becomes one group; several groups give the component
            // alternative input sets.
            foreach (ComponentInputList inputList in inputsListList)
            {
                List<RequiredInput> requiredInputs = new List<RequiredInput>();
                List<RequiredInput> optionalInputs = new List<RequiredInput>();
                List<RequiredInput> combinedInputs = new List<RequiredInput>();
                // Kept whole so the appending step below can check which transfer types the
                // template already declares.
                List<ComponentInput> allInputs = inputList.ListComponentInputs;

                foreach (ComponentInput input in allInputs)
                {
                    bool found = false;
                    RequiredInput requiredInput = null;
                    //Some commands are adding additional inputs to the required input list
                    //Do not double add these commands when setting component properties
                    foreach (string cellName in currentSystem.AdditionalInputs.Keys)
                    {
                        // Additional inputs are keyed by cell name; only the entry for this
                        // record's name can override.
                        if (cellName == cell.Name)
                        {
                            foreach (ComponentInput additionalInput in currentSystem.AdditionalInputs[cellName])
                            {
                                // First additional input with the same transfer type wins; its
                                // count, source rules and optional flag replace the template's.
                                if (additionalInput.TransferType.Equals(input.TransferType))
                                {
                                    requiredInput = new RequiredInput(additionalInput.TransferType,
                                                                      additionalInput.MaxNumberOfInputs,
                                                                      additionalInput.CommonSources,
                                                                      additionalInput.DifferentSources,
                                                                      additionalInput.InputType == ComponentInputType.OptionalInput);
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                            {
                                // Leaves the outer key loop once an override is found, since later
                                // keys cannot match this cell again.
                                break;
                            }
                        }
                    }

                    // No override found, so the template's own input definition is used as is.
                    if (requiredInput == null)
                    {
                        requiredInput = new RequiredInput(input.TransferType,
                                                          input.MaxNumberOfInputs,
                                                          input.CommonSources,
                                                          input.DifferentSources,
                                                          input.InputType == ComponentInputType.OptionalInput);
                    }

                    // Sorted into two lists so that mandatory inputs precede optional ones in the
                    // final group.
                    if (requiredInput.IsOptional)
                    {
                        optionalInputs.Add(requiredInput);
                    }
                    else
                    {
                        requiredInputs.Add(requiredInput);
                    }
                }

                //Adding additional inputs described with AdditionalInputs tag
                if (currentSystem.AdditionalInputs.ContainsKey(cell.Name))
                {
                    foreach (ComponentInput additionalInput in currentSystem.AdditionalInputs[cell.Name])
                    {
                        // Types already declared by the template were handled by the override
                        // step, so only new transfer types are added here.
                        if (!InputExits(additionalInput, allInputs))
                        {
                            RequiredInput input = new RequiredInput(additionalInput.TransferType,
                                                                    additionalInput.MaxNumberOfInputs,
                                                                    additionalInput.CommonSources,
                                                                    additionalInput.DifferentSources,
                                                                    additionalInput.InputType == ComponentInputType.OptionalInput);
                            if (input.IsOptional)
                            {
                                optionalInputs.Add(input);
                            }
                            else
                            {
                                requiredInputs.Add(input);
                            }
                        }
                    }
                }

                // Ordering is fixed here: all mandatory inputs, then all optional inputs, each in
                // the order encountered.
                combinedInputs.AddRange(requiredInputs);
                combinedInputs.AddRange(optionalInputs);
                requiredInputsGroups.Add(combinedInputs);

                // An extra empty group is added after this one, so the component also accepts
                // having no inputs at all.
                if (inputList.AllowEmptyInputs)
                {
                    requiredInputsGroups.Add(new List<RequiredInput>());
                }
            }

            // All groups are handed to the record in one call, in the order of the template's
            // input lists.
            cell.SetRequiredInputTypes(requiredInputsGroups);
        }

        /// <summary>
        /// Builds a description of the inputs used for a component.
        /// </summary>
        private static void TraceInputs(List<RequiredInput> inputs)
        {
            StringBuilder b = new StringBuilder();
            b.Append("*****-TEMPLATES ----");
            foreach (RequiredInput i in inputs)
            {
                b.Append(i.Type);
                b.Append(i.IsOptional ? "(o)" : "(m)");
                b.Append(",");
            }
        }

        /// <summary>
        /// Returns true when any input in the list has the same transfer type as additionalInput,
        /// compared with string equality; an empty list gives false.
        /// </summary>
        private static bool InputExits(ComponentInput additionalInput, List<ComponentInput> inputTransferTypeList)
        {
            foreach (ComponentInput componentInput in inputTransferTypeList)
            {
                if (componentInput.TransferType == additionalInput.TransferType)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
        #endregion
        #region Private Methods

        #region Resume Helper

        /// <summary>
        /// Schema validation callback used by Resume; it ignores severity and rethrows the event's
        /// exception for warnings as well as errors.
        /// </summary>
        private static void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            throw e.Exception;
        }

        #endregion
        #region RegisterTemplates Helpers

        /// <summary>
        /// Copies one named system property onto the record's attributes when it has a value.
        /// Display properties are translated with the calling assembly when one is set; other
        /// properties are copied as is.
        /// </summary>
        private static void AddCustomSystemTemplateRecordAttribute(SystemTemplateRecord systemTemplateRecord, SystemClass currentSystem, string propertyName, Assembly callingAsm)
        {
            string attributeValue = currentSystem.Property(propertyName);
            // Null or empty property values are skipped, so the attribute is absent rather than
            // empty.
            if (!string.IsNullOrEmpty(attributeValue))
            {
                string translatedAttributeValue = attributeValue;

                // Translation is limited to property names containing "Display" and needs a
                // non-null assembly; otherwise the raw value is stored.
                if (callingAsm != null && propertyName.Contains("Display"))
                {
                    translatedAttributeValue = Translator.TryFormatWithContext(callingAsm, attributeValue);
                }

                systemTemplateRecord.Attributes.Add(propertyName, translatedAttributeValue);
            }
        }

        /// <summary>
        /// Returns the first schema path that exists, trying the module root, two
        /// development-relative paths, then a client root from an environment variable. Returns
        /// string.Empty when none of them exists.
        /// </summary>
        private static string DetermineXsdPath()
        {
            string schemaFilePath = string.Empty;
            // Candidates are checked in insertion order, so earlier entries take precedence when
            // several exist.
            List<string> possibleSchemaPaths = new List<string>();

            // new server schema path
            possibleSchemaPaths.Add(Path.Combine(ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/Infrastructure"), @"Schemas/AnalysisTemplatesSchema.xsd"));

            // Development schema paths
            possibleSchemaPaths.Add("../../../Schemas/AnalysisTemplatesSchema.xsd");
            // Relative candidates resolve against the process's current working directory.
            possibleSchemaPaths.Add("../../../../Infrastructure/Schemas/AnalysisTemplatesSchema.xsd");

            // old client schema path
            string clientRoot = Environment.GetEnvironmentVariable("AWP_ROOT" + ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString);
            // The variable name is a fixed prefix followed by the version string; the candidate is
            // added only when the variable is set and non-empty.
            if (!string.IsNullOrEmpty(clientRoot))
            {
                possibleSchemaPaths.Add(Path.Combine(clientRoot, @"Addins/Infrastructure/Schemas/AnalysisTemplatesSchema.xsd"));
            }

            foreach (string path in possibleSchemaPaths)
            {
                // File.Exists returns false for missing files and invalid paths, so a bad
                // candidate just falls through to the next.
                if (File.Exists(path))
                {
                    schemaFilePath = path;
                    break;
                }
            }

            return schemaFilePath;
        }

        /// <summary>
        /// For each system, adds a component template record per actual cell not yet in the
        /// repository, then builds a system record if the system's feature flag and the predicate
        /// allow it. Component records are added even for systems whose system record is later
        /// withheld.
        /// </summary>
        private void RegisterSystems(TemplateRepository templateRepository, SystemTemplateRegistrationPredicate shouldSystemTemplateBeRegistered, IList<SystemClass> systemsToRegister)
        {
            foreach (SystemClass system in systemsToRegister)
            {
                // Incremented for every actual cell, including skipped ones, so Solvers and the
                // input lookup stay aligned with cell position.
                int cellIndex = 0; // This will track which cell we are about to register, because the cell's solver type is relative to the cell number.

                foreach (Cell cell in system.SystemTemplate.ActualCells)
                {
                    bool cellAlreadyRegistered = false;
                    // A component template already in the repository, from this or an earlier
                    // system, is left untouched; the first registration wins.
                    foreach (ComponentTemplateRecord templateToRegister in templateRepository.ComponentTemplates)
                    {
                        if (cell.CellTemplateId == templateToRegister.Name)
                        {
                            cellAlreadyRegistered = true;
                            break;
                        }
                    }

                   
                    if (!cellAlreadyRegistered)
                    {
                        // The record is named by the cell's template id, which the duplicate check
                        // above compares against.
                        ComponentTemplateRecord componentTemplateRecord = templateRepository.AddComponentTemplate(cell.CellTemplateId);

                        // Each command and query below is copied only when the template defines
                        // it, leaving the record's own default otherwise.
                        if (cell.CellTemplate.CreateAllProvidesConnectionsToNewSystem)
                        {
                            componentTemplateRecord.SetCreateAllProvidesConnectionsToNewSystem(true);
                        }

                        if (cell.CellTemplate.CreateCommand != null)
                        {
                            componentTemplateRecord.SetCreatingCommand(cell.CellTemplate.CreateCommand);
                        }
                        if (cell.CellTemplate.UpdateCommand != null)
                        {
                            componentTemplateRecord.SetUpdateCommand(cell.CellTemplate.UpdateCommand);
                        }
                        if (cell.CellTemplate.RefreshCommand != null)
                        {
                            componentTemplateRecord.SetRefreshCommand(cell.CellTemplate.RefreshCommand);
                        }
                        if (cell.CellTemplate.AboutToResetCommand != null)
                        {
                            componentTemplateRecord.SetAboutToResetCommand(cell.CellTemplate.AboutToResetCommand);
                        }
                        if (cell.CellTemplate.ResetCommand != null)
                        {
                            componentTemplateRecord.SetResetCommand(cell.CellTemplate.ResetCommand);
                        }
                        if (cell.CellTemplate.CleanCommand != null)
                        {
                            componentTemplateRecord.SetCleanCommand(cell.CellTemplate.CleanCommand);
                        }
                        if (cell.CellTemplate.StatusQuery != null)
                        {
                            componentTemplateRecord.SetComponentStatusQuery(cell.CellTemplate.StatusQuery);
                        }
                        if (cell.CellTemplate.AddinShouldHandleMultiSystemDuplicateQuery != null)
                        {
                            componentTemplateRecord.SetAddinShouldHandleMultiSystemDuplicateQuery(cell.CellTemplate.AddinShouldHandleMultiSystemDuplicateQuery);
                        }
                        if (cell.CellTemplate.MultiSystemDuplicateCommand != null)
                        {
                            componentTemplateRecord.SetMultiSystemDuplicateContainerCommand(cell.CellTemplate.MultiSystemDuplicateCommand);
                        }
                        if (cell.CellTemplate.DuplicateCommand != null)
                        {
                            componentTemplateRecord.SetDuplicateContainerCommand(cell.CellTemplate.DuplicateCommand);
                        }
                        if (cell.CellTemplate.ReportContentCreationCommand != null)
                        {
                            componentTemplateRecord.SetReportContentCreationCommand(cell.CellTemplate.ReportContentCreationCommand);
                        }
                        if (cell.CellTemplate.DesignPointReportContentCreationCommand != null)
                        {
                            componentTemplateRecord.SetDesignPointReportContentCreationCommand(cell.CellTemplate.DesignPointReportContentCreationCommand);
                        }
                        if (cell.CellTemplate.DeletingContainerCommand != null)
                        {
                            componentTemplateRecord.SetDeletingCommand(cell.CellTemplate.DeletingContainerCommand);
                        }

                        // An empty or null name leaves the record's APIP name unset.
                        if (!string.IsNullOrEmpty(cell.CellTemplate.ApipName))
                        {
                            componentTemplateRecord.SetApipName(cell.CellTemplate.ApipName);
                        }

                        // Solver types are assigned on a per-cell basis.
                        if (!string.IsNullOrEmpty(cell.CellTemplate.SolverType))
                        {
                            // A solver type on the cell template wins; ValidateSolverTypes has
                            // already rejected systems that also set one at system level.
                            componentTemplateRecord.SetSolver(cell.CellTemplate.SolverType);
                        }
                        else
                        {
                            // Falls back to the system's solver list by cell position; e.g. the
                            // third actual cell reads Solvers[2].
                            componentTemplateRecord.SetSolver(system.Solvers[cellIndex]);
                        }

                        // Default transfer name is translated only when present; otherwise it is
                        // left unset.
                        if (!string.IsNullOrEmpty(cell.CellTemplate.DefaultTransferName))
                        {
                            componentTemplateRecord.SetDefaultTransferName(
                                Translator.TryFormatWithContext(callingAddinAssembly, cell.CellTemplate.DefaultTransferName));
                        }

                        // Boolean options are always copied, unlike the optional commands and
                        // queries above.
                        componentTemplateRecord.SetShowOptionToAlwaysBePartOfDpUpdate(cell.CellTemplate.ShowOptionToAlwaysBePartOfDpUpdate);

                        componentTemplateRecord.SetIsDeletable(cell.CellTemplate.AllowDeletion);
                        componentTemplateRecord.SetIsShareable(cell.CellTemplate.AllowSharing);
                        componentTemplateRecord.SetIsReplaceable(cell.CellTemplate.AllowUnsharing);
                        componentTemplateRecord.SetIncludeInPartialUpdate(cell.CellTemplate.IncludeInPartialUpdate);
                        componentTemplateRecord.SetRefreshAfterPartialUpdate(cell.CellTemplate.RefreshAfterPartialUpdate);
                        componentTemplateRecord.SetIsQaServiceProduct(cell.CellTemplate.IsQaServiceProduct);

                        if (!string.IsNullOrEmpty(cell.CellTemplate.DuplicateGroup))
                        {
                            componentTemplateRecord.SetDuplicateGroup(cell.CellTemplate.DuplicateGroup);
                        }

                        if (cell.CellTemplate.CellPropertyDataQuery != null)
                        {
                            componentTemplateRecord.SetComponentPropertyDataQuery(cell.CellTemplate.CellPropertyDataQuery);
                        }

                        if (cell.CellTemplate.WillUsePendingQuery != null)
                        {
                            componentTemplateRecord.SetWillBePendingUponUpdateQueryName(cell.CellTemplate.WillUsePendingQuery);
                        }

                        if (cell.CellTemplate.GetEnvironmentForRsmDpUpdateQuery != null)
                        {
                            componentTemplateRecord.SetGetEnvironmentForRsmDpUpdateQueryName(cell.CellTemplate.GetEnvironmentForRsmDpUpdateQuery);
                        }

                        if (cell.CellTemplate.GetEditorInitiatedRemoteUpdateInfoQuery != null)
                        {
                            componentTemplateRecord.SetEditorInitiatedRemoteUpdateInfoQueryName(cell.CellTemplate.GetEditorInitiatedRemoteUpdateInfoQuery);
                        }

                        if (cell.CellTemplate.CanUseTransferDataQuery != null)
                        {
                            componentTemplateRecord.SetCanUseTransferDataQuery(cell.CellTemplate.CanUseTransferDataQuery);
                        }

                        // Each transfer cell becomes one available transfer component, with only
                        // its user-facing name translated.
                        foreach (TransferCell transfer in cell.CellTemplate.TransferCells)
                        {
                            componentTemplateRecord.AvailableTransferComponents.Add(
                                new TransferTypeInformation(transfer.SystemName,
                                                            Translator.TryFormatWithContext(callingAddinAssembly, transfer.UserName),
                                                            transfer.ExposedTypes,
                                                            transfer.CreateCommand,
                                                            transfer.ShowInUI));
                        }

                        // The display name is translated, while the abbreviation below receives
                        // the untranslated caption.
                        componentTemplateRecord.SetDisplayName(
                            Translator.TryFormatWithContext(callingAddinAssembly, cell.Caption));

                        componentTemplateRecord.SetComponentTypeAbbreviation(cell.Caption);

                        componentTemplateRecord.ComponentImageName = cell.CellTemplate.ImageName;

                        // A validation code on the cell template takes precedence over the
                        // system's code; either is converted by TranslateValidationCode first.
                        if (!string.IsNullOrEmpty(cell.CellTemplate.ValidationCode))
                        {
                            componentTemplateRecord.SetValidationCodes(TranslateValidationCode(cell.CellTemplate.ValidationCode));
                        }
                        else
                        {
                            componentTemplateRecord.SetValidationCodes(TranslateValidationCode(system.ValidationCode));
                        }

                        if (cell.CellTemplate.RemoteSolvePermissionsQueryName != null)
                        {
                            componentTemplateRecord.SetRemoteSolvePermissionsQueryName(cell.CellTemplate.RemoteSolvePermissionsQueryName);
                        }

                        if (cell.CellTemplate.CanDuplicateQuery != null)
                        {
                            componentTemplateRecord.SetCanDuplicateQuery(cell.CellTemplate.CanDuplicateQuery);
                        }

                        if (cell.CellTemplate.SourcesChangedCommand != null)
                        {
                            componentTemplateRecord.SetDataSourceListChangedCommand(cell.CellTemplate.SourcesChangedCommand);
                        }

                        if (cell.CellTemplate.WillBeUpdatedViaRsmQuery != null)
                        {
                            componentTemplateRecord.SetWillBeUpdatedViaRsmQueryName(cell.CellTemplate.WillBeUpdatedViaRsmQuery);
                        }

                        if (cell.CellTemplate.GetRemoteUpdateMonitorFilesQuery != null)
                        {
                            componentTemplateRecord.SetGetRemoteUpdateMonitorFilesQueryName(cell.CellTemplate.GetRemoteUpdateMonitorFilesQuery);
                        }

                        //Set Required Input types
                        SetRequiredInputTypes(system, cellIndex, componentTemplateRecord);
                        // Input groups are set first, then the template's equivalent input lists
                        // are attached as given.
                        componentTemplateRecord.EquivalentInputs = cell.CellTemplate.EquivalentInputLists;

                        //Check output and output ICom second dimensions
                        if (cell.CellTemplate.OutputMasterSlaveTypes.Any())
                        {
                            // When master-slave output groups exist, each plain output type is
                            // appended as its own single-item group. Example: groups [[A, B]] with
                            // outputs C and D give [[A, B], [C], [D]].
                            List<List<string>> listOutput = cell.CellTemplate.OutputMasterSlaveTypes;
                            foreach (string transferType in cell.CellTemplate.OutputTransferTypes)
                            {
                                listOutput.Add(new List<string>(){transferType});
                            }
                            componentTemplateRecord.SetOutputTypes(listOutput);
                        }
                        else
                        {
                            // Without master-slave groups the plain output list is passed
                            // directly.
                            componentTemplateRecord.SetOutputTypes(cell.CellTemplate.OutputTransferTypes);
                        }
                    }

                    // Runs for skipped and registered cells alike, keeping the index positional.
                    cellIndex++;
                }

                #region Prepare system level templates information

                // These three lists describe the system record: component template ids, translated
                // captions and required template ids.
                List<string> cellIdReferences = new List<string>();
                List<string> cellDisplayCaptions = new List<string>();
                List<string> requiredNames = new List<string>();

                // Walks Cells rather than ActualCells, collecting entries up to and including the
                // cell named by the system's last-cell expression.
                foreach (Cell cell in system.SystemTemplate.Cells)  
                {
                    cellIdReferences.Add(cell.CellTemplateId);

                    cellDisplayCaptions.Add(
                        Translator.TryFormatWithContext(callingAddinAssembly, cell.Caption));

                    CellTemplate cTemplate = cell.CellTemplate;
                    // Cells without a bound template still contribute an id and caption but cannot
                    // be required or end the walk.
                    if (cTemplate != null)
                    {
                        if (cTemplate.Required)
                        {
                            requiredNames.Add(cell.CellTemplateId);
                        }

                        //
                        // Break before we process decision templates inside system templates
                        //
                        string expandedString = TemplateExpressionEvaluator.ExpandExpressionString(system.LastCell, system);
                        // The break follows the adds, so the matching cell is included. Example:
                        // cells A, B, C with the expression expanding to B yield ids A and B.
                        if (!string.IsNullOrEmpty(expandedString) && expandedString.Equals(cell.CellTemplateId))
                        {
                            break;
                        }
                    }
                }

                //
                // Only register the system template when its feature flag, if any, is enabled.
                //
                bool shouldRegisterSystemTemplate = string.IsNullOrEmpty(system.FeatureFlag) || Features.Current.GetFeatureState(system.FeatureFlag).IsEnabled;

                // Systems without a feature flag always pass; flagged systems pass only while
                // their feature is enabled.
                if (shouldRegisterSystemTemplate)
                {
                    //
                    // Check to see if the systems says the system template should be registered
                    //
                    if ((shouldSystemTemplateBeRegistered == null) || (shouldSystemTemplateBeRegistered(system)))
                    {
                        // The system record is keyed by the system's Id, which is also stored as
                        // system type and SystemName attribute below.
                        SystemTemplateRecord systemTemplateRecord = templateRepository.AddSystemTemplate(system.Id);

                        systemTemplateRecord.DisplayName = Translator.TryFormatWithContext(callingAddinAssembly, system.Caption);
                        systemTemplateRecord.ToolboxGroup = system.ToolboxGroup;
                        systemTemplateRecord.ShowInToolboxByDefault = system.ShowInToolboxByDefault;
                        systemTemplateRecord.Image = system.Image;
                        systemTemplateRecord.SetComponentTemplateNames(cellIdReferences);
                        systemTemplateRecord.SetComponentNames(cellDisplayCaptions);

                        // Sidebar help is looked up by system id; the tooltip below is set only
                        // when a tooltip help id exists.
                        systemTemplateRecord.SetSystemHelpId(helpIds.GetSidebarHelpId(system.Id));

                        systemTemplateRecord.SetIsBeta(system.IsBeta);
                        systemTemplateRecord.SetIsUnsupported(system.IsUnsupported);
                        systemTemplateRecord.Visible = system.IsVisible;

                        string helpId = helpIds.GetTooltipHelpId(system.Id);
                        if (!string.IsNullOrEmpty(helpId))
                        {
                            systemTemplateRecord.SetToolTipText(Translator.TryFormatWithContext(callingAddinAssembly, helpId));
                        }

                        systemTemplateRecord.SetDefaultSystemName(
                            Translator.TryFormatWithContext(callingAddinAssembly, system.Caption));

                        systemTemplateRecord.SetRequiredComponentTemplateNames(requiredNames.ToArray());

                        // Systems without a feature flag count as Stable and so get no Dev suffix.
                        FeatureLevel featureLevel = string.IsNullOrEmpty(system.FeatureFlag) ? FeatureLevel.Stable : Features.Current.GetFeatureState(system.FeatureFlag).Level;
                        string displayText = Translator.TryFormatWithContext(callingAddinAssembly, system.Caption);
                        // A Beta suffix covers beta systems and release-candidate features; a Dev
                        // suffix marks development-level features; other levels keep the plain
                        // caption.
                        if ((system.IsBeta) || (featureLevel == FeatureLevel.ReleaseCandidate))
                        {
                            displayText += Translator.TryFormatWithContext(callingAddinAssembly, " (Beta)");
                        }
                        else if (featureLevel == FeatureLevel.Development)
                        {
                            displayText += Translator.TryFormatWithContext(callingAddinAssembly, " (Dev)");
                        }
                        systemTemplateRecord.SetToolboxDisplayText(displayText);

                        systemTemplateRecord.SetApipApplication(system.ApipApplication);
                        systemTemplateRecord.SetApipApplicationType(system.ApipApplicationType);

                        // The prep-post flag is set only when the system specifies it; otherwise
                        // the record keeps its default.
                        if (system.IsPrepPost.HasValue)
                        {
                            systemTemplateRecord.SetIsPrepPost(system.IsPrepPost.Value);
                        }

                        systemTemplateRecord.Attributes.Add("PhysicsType", system.PhysicsType);
                        systemTemplateRecord.Attributes.Add("AnalysisType", system.AnalysisTypeString);
                        // With more than one solver the second entry is stored, otherwise the
                        // first. Example: solvers [X, Y] store Y; [X] stores X.
                        systemTemplateRecord.Attributes.Add("SolverType", (system.Solvers.Count > 1) ? system.Solvers[1] : system.Solvers[0]);


                        // Each of these three is added only when the system defines the property,
                        // translated because the names contain Display.
                        AddCustomSystemTemplateRecordAttribute(systemTemplateRecord, system, "SolverTypeDisplayString", callingAddinAssembly);
                        AddCustomSystemTemplateRecordAttribute(systemTemplateRecord, system, "PhysicsTypeDisplayString", callingAddinAssembly);
                        AddCustomSystemTemplateRecordAttribute(systemTemplateRecord, system, "AnalysisTypeDisplayString", callingAddinAssembly);
                        systemTemplateRecord.Attributes.Add("SystemName", system.Id);

                        systemTemplateRecord.SetSystemType(system.Id);
                        systemTemplateRecord.SetSystemTypeAbbreviation(system.Abbreviation);
                    }
                    #endregion
                }
            }
        }

        #endregion
        #region Resume Helpers

        /// <summary>
        /// Gives each system its own clone of the system template whose id it references, then
        /// replaces every internal cell's template with a clone of the component template of the
        /// same id. Throws InternalCellNotFoundException when no such component template exists,
        /// then expands the system's expressions.
        /// </summary>
        private void ExpandTemplates()
        {
            // Check to see if there are any internal Cell overrides
            foreach (SystemTemplate dt in systemTemplateList)
            {
                foreach (SystemClass currentSystem in systems.AsList)
                {
                    // A template used by several systems is cloned once per system, so changes
                    // made through one system do not reach another.
                    if (currentSystem.SystemTemplateId == dt.Id)
                    {
                        // NOTE:
                        // We are cloning the template in this loop, so we have per-instance variables
                        var clonedSystemTemplate = dt.Clone();
                        currentSystem.SystemTemplate = clonedSystemTemplate;

                        // go through the whole template and find all cells containing the "internal" tag,
                        // associate each of those with the CellTemplate matching the cells' int-ComponentTemplateId text

                        foreach (Cell cell in clonedSystemTemplate.Cells.FindAll(c => c.Type == CellType.Internal))
                        {
                            // Lookup by exact id among all parsed component templates; the first
                            // match is used.
                            CellTemplate foundTemplate = cellTemplates.Find(ct => ct.Id == cell.CellTemplateId);
                            if (foundTemplate == null)
                            {
                                throw new Exceptions.InternalCellNotFoundException(string.Format(CultureInfo.CurrentCulture,
                                    "A ComponentTemplate with id [{0}] was not found in the <ComponentTemplates> element", cell.CellTemplateId));
                            }

                            // Cloning keeps component templates independent across systems that
                            // share the same internal cell id.
                            cell.CellTemplate = foundTemplate.Clone();
                        }

                        // Expressions are expanded only after all internal cells are bound, so
                        // they can see the resolved templates.
                        currentSystem.ExpandExpressions();
                    }
                }
            }
        }

        /// <summary>
        /// Maps each public static field name of the validation Capability type to its integer
        /// value as an invariant-culture decimal string.
        /// </summary>
        private void CreateValidationMap()
        {
            validationMap = new Dictionary<string, string>();
            List<FieldInfo> ValidationCapabilities = new List<FieldInfo>(typeof(Melmedex.Core.Components.Validation.Capability).GetFields(BindingFlags.Public | BindingFlags.Static));
            foreach (FieldInfo field in ValidationCapabilities)
            {
                // Each field's value is read as an int, so every public static field of that type
                // must hold an int-compatible value.
                int value = (int) field.GetValue(null);
                validationMap.Add(field.Name, String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", value));
            }
        }

        /// <summary>
        /// Rewrites a space-separated validation expression, replacing capability names found in
        /// the map with their numbers. Every token, changed or not, is followed by one space, so a
        /// non-empty result always ends in a space and an input of only spaces gives an empty
        /// string.
        /// </summary>
        private string TranslateValidationCode(string validationCode)
        {
            if (validationMap == null)
            {
                CreateValidationMap();
            }

            string newValidationCode = string.Empty;
            // Runs of spaces collapse because empty entries are dropped; tabs and other separators
            // stay inside tokens.
            string[] tokens = validationCode.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string token in tokens)
            {
                string currentToken = token;
                int unusedValue;
                bool IsInt = Int32.TryParse(currentToken, out unusedValue);
                // Only tokens with the fixed capability prefix are candidates; "or", plain
                // integers and any other text are copied unchanged.
                if ((currentToken != "or") && (!IsInt) && (currentToken.StartsWith("ANSYSLI_CAP_")))
                {
                    // A prefixed name missing from the map is copied unchanged rather than
                    // rejected.
                    if (validationMap.ContainsKey(currentToken))
                    {
                        currentToken = validationMap[currentToken];
                    }
                }

                newValidationCode += currentToken;
                newValidationCode += " ";
            }

            return newValidationCode;
        }
        /// <summary>
        /// Validates whole Solver type consistency 
        /// </summary>
        private void ValidateSolverTypes()
        {
            foreach (SystemClass sys in systems.AsList)
            {
                int count = 0;
                foreach (var cell in sys.SystemTemplate.ActualCells)
                {
                    if (!string.IsNullOrEmpty(cell.CellTemplate.SolverType))
                    {
                        count++;
                    }
                }
                // Both conditions must hold; a system with no SolverType property may have any
                // number of cells with their own solver types.
                if (!string.IsNullOrEmpty(sys.Property("SolverType")) && count>0)
                {
                    throw new SolverTypeInconsistencyException(string.Format(CultureInfo.CurrentCulture,
                        "SolverType information was defined on the system with id [{0}] and one or more of the cells in it. Please only define a solver type once either at the system or cell level.", 
                        sys.Id));
                }
            }
        }

        #endregion

        #endregion
    }
}
