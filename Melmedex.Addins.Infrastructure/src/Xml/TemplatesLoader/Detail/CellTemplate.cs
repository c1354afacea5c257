/*
 * Holds one cell template read from XML. Resume fills the flags, strings, command and query types,
 * and the input, output and transfer lists from a template element, and the read-only properties
 * expose them. Resume reads Id first, then the attributes, then resolves each command element to a
 * Type through Type.GetType, then walks the input, equivalent-input, output and transfer-component
 * children. Transfer types repeated across input lists share one entry in a lookup map, which
 * GetComponentInput and ComponentInputs read. Clone builds a new template through the constructor
 * and copies every field, giving it its own collections while sharing strings and Type objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Exceptions;
using System.Globalization;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Detail
{
    /// <summary>
    /// The cell template implementation
    /// </summary>
    internal class CellTemplate
    {
        #region Constructor
        /// <summary>
        /// Constructs the CellTemplate object
        /// </summary>
        internal CellTemplate()
        {
            // Defaults for the optional attributes that Resume overwrites only when they are
            // present: a template is not deletable, is shareable, unshareable and required unless
            // its XML says otherwise.
            _allowDeletion = false;
            _allowSharing = true;
            _allowUnsharing = true;
            _required = true;
            // A null DuplicateGroup means the template belongs to no duplicate group; unlike the
            // strings below it is not defaulted to empty.
            _duplicateGroup = null;
            _imageName = string.Empty;
            _id = string.Empty;
            _validationCode = string.Empty;        
            _apipName = string.Empty;
            _solverType = string.Empty;
            _defaultTransferName = string.Empty;
            // The remaining bool fields take the language default of false; Resume sets three of
            // them explicitly on every call.
            _showOptionToAlwaysBePartOfDpUpdate = false;
            _isQaServiceProduct = false;
            // The collections start empty and never null, so the list properties and Clone can
            // iterate them even when Resume was never called or found no matching elements.
            _inputTransferTypeComponentInputListList = new List<ComponentInputList>();
            _equivalentInputLists = new List<List<string>>();
            _outputTransferTypes = new List<string>();
            _outputMasterSlaveTypes = new List<List<string>>();
            _transferCells = new List<TransferCell>();
            // The lookup map is filled only by Resume and Clone; until then GetComponentInput has
            // no keys to find.
            _componentInputs = new Dictionary<string, ComponentInput>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Empty until Resume reads the Id attribute; there is no setter, so only Resume and Clone
        /// change it.
        /// </summary>
        internal string Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Settable so a caller can override the QaServiceProduct attribute after loading.
        /// </summary>
        internal bool IsQaServiceProduct
        {
            get { return _isQaServiceProduct; }
            set { _isQaServiceProduct = value; }
        }
        
        /// <summary>
        /// Resume assigns this only when an ApipName attribute is present, so a value set here
        /// before Resume survives a template element that lacks the attribute.
        /// </summary>
        internal string ApipName
        {
            get { return _apipName; }
            set { _apipName = value; }
        }

        /// <summary>
        /// Empty unless the template element carries a SolverType attribute; the text is kept as
        /// written, with no check of its content.
        /// </summary>
        internal string SolverType
        {
            get { return _solverType; }
        }

        /// <summary>
        /// Starts empty; of the methods shown, only the constructor and Clone assign it.
        /// </summary>
        internal string DefaultTransferName
        {
            get { return _defaultTransferName; }
        }

        /// <summary>
        /// Filled from the ShowOptionToAlwaysBePartOfDpUpdate attribute and true only when that
        /// attribute is exactly "true".
        /// </summary>
        internal bool ShowOptionToAlwaysBePartOfDpUpdate
        {
            get { return _showOptionToAlwaysBePartOfDpUpdate; }
        }

        /// <summary>
        /// Text of the ValidationCode attribute, stored as written; empty when the attribute is
        /// absent.
        /// </summary>
        internal string ValidationCode
        {
            get { return _validationCode; }
        }

        /// <summary>
        /// Filled from the Deletable attribute, whose name differs from the property name.
        /// </summary>
        internal bool AllowDeletion
        {
            get { return _allowDeletion; }
        }

        /// <summary>
        /// Filled from the Shareable attribute.
        /// </summary>
        internal bool AllowSharing
        {
            get { return _allowSharing; }
        }

        /// <summary>
        /// Filled from the Replaceable attribute, not from an attribute named after the property.
        /// </summary>
        internal bool AllowUnsharing
        {
            get { return _allowUnsharing; }
        }

        internal bool Required
        {
            get { return _required; }
        }

        /// <summary>
        /// False whenever the most recent Resume found no CreateAllProvidesConnectionsToNewSystem
        /// attribute.
        /// </summary>
        internal bool CreateAllProvidesConnectionsToNewSystem
        {
            get { return _createAllProvidesConnectionsToNewSystem; }
        }

        internal bool IncludeInPartialUpdate
        {
            get { return _includeInPartialUpdate; }
        }

        internal bool RefreshAfterPartialUpdate
        {
            get { return _refreshAfterPartialUpdate; }
        }

        /// <summary>
        /// An attribute with empty text gives an empty string, which callers can tell apart from
        /// the null that means no group.
        /// </summary>
        internal string DuplicateGroup
        {
            get { return _duplicateGroup; }
        }

        /// <summary>
        /// Filled from the Image attribute; empty when the attribute is absent.
        /// </summary>
        internal string ImageName
        {
            get { return _imageName; }
        }

        /// <summary>
        /// This and the Type properties below are null when the matching element is absent. When
        /// one is non-null, Resume has already loaded it, because an element that fails to resolve
        /// makes Resume throw.
        /// </summary>
        internal Type CreateCommand
        {
            get { return _createCommand; }
        }

        internal Type UpdateCommand
        {
            get { return _updateCommand; }
        }

        internal Type RefreshCommand
        {
            get { return _refreshCommand; }
        }

        internal Type DeletingContainerCommand
        {
            get { return _deletingContainerCommand; }
        }

        internal Type AddinShouldHandleMultiSystemDuplicateQuery
        {
            get { return _addinShouldHandleMultiSystemDuplicateQuery; }
        }

        internal Type MultiSystemDuplicateCommand
        {
            get { return _multiSystemDuplicateCommand; }
        }

        internal Type DuplicateCommand
        {
            get { return _duplicateCommand; }
        }

        internal Type ReportContentCreationCommand
        {
            get { return _reportContentCreationCommand; }
        }

        internal Type DesignPointReportContentCreationCommand
        {
            get { return _designPointReportContentCreationCommand; }
        }

        internal Type StatusQuery
        {
            get { return _statusQuery; }
        }

        internal Type SourcesChangedCommand
        {
            get { return _sourcesChangedCommand; }
        }

        internal Type CanUseTransferDataQuery
        {
            get { return _canUseTransferDataQuery; }
        }

        internal Type AboutToResetCommand
        {
            get { return _aboutToResetCommand; }
        }

        internal Type ResetCommand
        {
            get { return _resetCommand; }
        }

        internal Type CleanCommand
        {
            get { return _cleanCommand; }
        }

        internal Type CanDuplicateQuery
        {
            get { return _canDuplicateQuery; }
        }

        /// <summary>
        /// Returns the resolved Type rather than a string and is filled from the
        /// RemoteSolvePermissionsQuery element.
        /// </summary>
        internal Type RemoteSolvePermissionsQueryName
        {
            get { return _remoteSolvePermissionsQuery; }
        }

        internal Type GetEnvironmentForRsmDpUpdateQuery
        {
            get { return _getEnvironmentForRsmDpUpdateQuery; }
        }

        internal Type GetEditorInitiatedRemoteUpdateInfoQuery
        {
            get { return _getEditorInitiatedRemoteUpdateInfoQuery; }
        }

        internal Type CellPropertyDataQuery
        {
            get { return _cellPropertyDataQuery; }
        }

        internal Type WillUsePendingQuery
        {
            get { return _willUsePendingQuery; }
        }

        internal Type WillBeUpdatedViaRsmQuery
        {
            get { return _willBeUpdatedViaRsmQuery; }
        }

        internal Type GetRemoteUpdateMonitorFilesQuery
        {
            get { return _getRemoteUpdateMonitorFilesQuery; }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so a caller that adds or removes entries
        /// changes this template; Clone gives an independent set of lists.
        /// </summary>
        internal List<ComponentInputList> InputTransferTypeComponentInputListList
        {
            get { return _inputTransferTypeComponentInputListList; }
        }

        /// <summary>
        /// Each inner list holds the EquivalentInput texts of one EquivalentInputList element, in
        /// document order.
        /// </summary>
        internal List<List<string>> EquivalentInputLists
        {
            get { return _equivalentInputLists; }
        }

        internal List<string> OutputTransferTypes
        {
            get { return _outputTransferTypes; }
        }

        /// <summary>
        /// Each inner list starts with the master output's transfer type, followed by its slaves in
        /// document order.
        /// </summary>
        internal List<List<string>> OutputMasterSlaveTypes
        {
            get { return _outputMasterSlaveTypes; }
        }

        /// <summary>
        /// Live list; Clone fills its copy through this property after the constructor has created
        /// the empty list.
        /// </summary>
        internal List<TransferCell> TransferCells
        {
            get { return _transferCells; }
        }

        /// <summary>
        /// Holds one entry per distinct transfer type across all input lists; the first input read
        /// for a type wins.
        /// </summary>
        internal IEnumerable<ComponentInput> ComponentInputs
        {
            // Values is a live view of the map, so it reflects later Resume calls, and Dictionary
            // promises no particular enumeration order.
            get { return _componentInputs.Values; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method that reads node and resumes the configuration
        /// </summary>
        /// <param name="childNode">XmlNode supplied node to resume the operation</param>
        internal void Resume(XmlNode childNode)
        {
            // Id is mandatory; a template element without it throws a NullReferenceException here.
            // It is read first because every command resolution error below reports it.
            XmlAttribute idAttribute = childNode.Attributes["Id"];
            // Attribute lookup is case-sensitive, so an attribute spelled "id" counts as missing
            // and this dereference fails.
            _id = idAttribute.Value;

            // Deletable, Shareable, Replaceable, Required, QaServiceProduct and
            // ShowOptionToAlwaysBePartOfDpUpdate keep their current value when absent. On a reused
            // object they carry over from the constructor default or from a previous Resume.
            XmlNode deletingElement = childNode.Attributes.GetNamedItem("Deletable");
            if (deletingElement != null)
            {
                // Only the exact lowercase text "true" counts as true; "True" or "1" read as
                // false.
                _allowDeletion = deletingElement.Value.Equals("true");
            }

            XmlNode sharingElement = childNode.Attributes.GetNamedItem("Shareable");
            if (sharingElement != null)
            {
                _allowSharing = sharingElement.Value.Equals("true");
            }

            XmlNode replacementElement = childNode.Attributes.GetNamedItem("Replaceable");
            if (replacementElement != null)
            {
                _allowUnsharing = replacementElement.Value.Equals("true");
            }
            
            // Unlike the attributes above, these three are reset to false when absent, so calling
            // Resume twice never keeps a value from the earlier node.
            XmlNode createAllProvidesConnectionsToNewSystemElement = childNode.Attributes.GetNamedItem("CreateAllProvidesConnectionsToNewSystem");
            if (createAllProvidesConnectionsToNewSystemElement != null)
            {
                _createAllProvidesConnectionsToNewSystem = createAllProvidesConnectionsToNewSystemElement.Value.Equals("true");
            }
            else
            {
                _createAllProvidesConnectionsToNewSystem = false;
            }

            XmlNode requiredElement = childNode.Attributes.GetNamedItem("Required");
            if (requiredElement != null)
            {
                // Any text other than exactly "true", for example "false" or "True", makes the
                // template optional.
                _required = requiredElement.Value.Equals("true");
            }

            XmlNode includeInPartialUpdateElement = childNode.Attributes.GetNamedItem("IncludeInPartialUpdate");
            if (includeInPartialUpdateElement != null)
            {
                _includeInPartialUpdate = includeInPartialUpdateElement.Value.Equals("true");
            }
            else
            {
                _includeInPartialUpdate = false;
            }
            
            XmlNode refreshAfterPartialUpdateElement = childNode.Attributes.GetNamedItem("RefreshAfterPartialUpdate");
            if (refreshAfterPartialUpdateElement != null)
            {
                _refreshAfterPartialUpdate = refreshAfterPartialUpdateElement.Value.Equals("true");
            }
            else
            {
                _refreshAfterPartialUpdate = false;
            }

            // The string attributes from here on are copied as written. When absent they leave the
            // field unchanged, so an earlier value survives a later Resume.
            XmlNode duplicateGroupElement = childNode.Attributes.GetNamedItem("DuplicateGroup");
            if (duplicateGroupElement != null)
            {
                _duplicateGroup = duplicateGroupElement.Value;
            }

            XmlNode imageElement = childNode.Attributes.GetNamedItem("Image");
            if (imageElement != null)
            {
                _imageName = imageElement.Value;
            }

            XmlNode apipNameElement = childNode.Attributes.GetNamedItem("ApipName");
            if (apipNameElement != null)
            {
                _apipName = apipNameElement.Value;
            }

            // A present attribute overrides any value set through the IsQaServiceProduct setter
            // before Resume; a value set after Resume wins.
            XmlNode qaServiceProductElement = childNode.Attributes.GetNamedItem("QaServiceProduct");
            if (qaServiceProductElement != null)
            {
                _isQaServiceProduct = qaServiceProductElement.Value.Equals("true");
            }

            XmlNode solverTypeElement = childNode.Attributes.GetNamedItem("SolverType");
            if (solverTypeElement != null)
            {
                _solverType = solverTypeElement.Value;
            }

            XmlNode validationCodeNode = childNode.Attributes.GetNamedItem("ValidationCode");
            if (validationCodeNode != null)
            {
                _validationCode = validationCodeNode.Value;
            }
            
            XmlNode showOptionToAlwaysbePartOfDpUpdateNode = childNode.Attributes.GetNamedItem("ShowOptionToAlwaysBePartOfDpUpdate");
            if (showOptionToAlwaysbePartOfDpUpdateNode != null)
            {
                _showOptionToAlwaysBePartOfDpUpdate = showOptionToAlwaysbePartOfDpUpdateNode.Value.Equals("true");
            }
            
            #region Commands
            // Each command or query element is optional and leaves its type null when absent. When
            // present, its text must be an assembly-qualified type name that Type.GetType can
            // load, or loading fails with CommandTypeNotResolvedException.
            XmlNode node = childNode.SelectSingleNode("CreateCommand");
            // Type.GetType returns null for a name it cannot find, and only that null together
            // with a present element throws; an absent element just stores null. For example, a
            // CreateCommand element naming a type in an assembly that cannot be located throws
            // with a message that shows CreateCommand, that text and the template Id.
            _createCommand = node != null ? Type.GetType(node.InnerText) : null;
            if (_createCommand == null && node != null)
            {
                // node.Name is the element's name, so the message uses the XML spelling, which
                // differs from the property name for CanUseTransferQuery and
                // ComponentPropertyDataQuery.
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            // Commands resolve in this fixed order, and the first unresolved one throws. The
            // fields assigned so far keep their new values, and the input, output and transfer
            // lists are not read in that call.
            node = childNode.SelectSingleNode("UpdateCommand");
            _updateCommand = node != null ? Type.GetType(node.InnerText) : null;
            if (_updateCommand == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            // SelectSingleNode takes a relative XPath, so only direct children with this exact
            // name count; if several exist, the first in document order is used, and an element in
            // an XML namespace does not match the unprefixed path.
            node = childNode.SelectSingleNode("RefreshCommand");
            _refreshCommand = node != null ? Type.GetType(node.InnerText) : null;
            if (_refreshCommand == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            // Unlike most attributes, every command field is reassigned on each call, so an
            // element missing from a later node clears a type that an earlier Resume had set.
            node = childNode.SelectSingleNode("DeletingContainerCommand");
            _deletingContainerCommand = node != null ? Type.GetType(node.InnerText) : null;
            if (_deletingContainerCommand == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }
        
            node = childNode.SelectSingleNode("AboutToResetCommand");
            _aboutToResetCommand = node != null ? Type.GetType(node.InnerText) : null;
            if (_aboutToResetCommand == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            node = childNode.SelectSingleNode("ResetCommand");
            _resetCommand = node != null ? Type.GetType(node.InnerText) : null;
            if (_resetCommand == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            node = childNode.SelectSingleNode("CleanCommand");
            _cleanCommand = node != null ? Type.GetType(node.InnerText) : null;
            if (_cleanCommand == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            node = childNode.SelectSingleNode("AddinShouldHandleMultiSystemDuplicateQuery");
            _addinShouldHandleMultiSystemDuplicateQuery = node != null ? Type.GetType(node.InnerText) : null;
            if (_addinShouldHandleMultiSystemDuplicateQuery == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }
            
            node = childNode.SelectSingleNode("MultiSystemDuplicateCommand");
            _multiSystemDuplicateCommand = node != null ? Type.GetType(node.InnerText) : null;
            if (_multiSystemDuplicateCommand == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            node = childNode.SelectSingleNode("DuplicateCommand");
            _duplicateCommand = node != null ? Type.GetType(node.InnerText) : null;
            if (_duplicateCommand == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            // The XML element name differs from the property name: CanUseTransferQuery fills
            // CanUseTransferDataQuery.
            node = childNode.SelectSingleNode("CanUseTransferQuery");
            _canUseTransferDataQuery = node != null ? Type.GetType(node.InnerText) : null;
            if (_canUseTransferDataQuery == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            node = childNode.SelectSingleNode("SourcesChangedCommand");
            _sourcesChangedCommand = node != null ? Type.GetType(node.InnerText) : null;
            if (_sourcesChangedCommand == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            node = childNode.SelectSingleNode("StatusQuery");
            _statusQuery = node != null ? Type.GetType(node.InnerText) : null;
            if (_statusQuery == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }  
            
            node = childNode.SelectSingleNode("CanDuplicateQuery");
            _canDuplicateQuery = node != null ? Type.GetType(node.InnerText) : null;
            if (_canDuplicateQuery == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            node = childNode.SelectSingleNode("ReportContentCreationCommand");
            _reportContentCreationCommand = node != null ? Type.GetType(node.InnerText) : null;
            if (_reportContentCreationCommand == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            node = childNode.SelectSingleNode("DesignPointReportContentCreationCommand");
            _designPointReportContentCreationCommand = node != null ? Type.GetType(node.InnerText) : null;
            if (_designPointReportContentCreationCommand == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            // The XML element ComponentPropertyDataQuery fills CellPropertyDataQuery.
            node = childNode.SelectSingleNode("ComponentPropertyDataQuery");
            _cellPropertyDataQuery = node != null ? Type.GetType(node.InnerText) : null;
            if (_cellPropertyDataQuery == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            node = childNode.SelectSingleNode("WillUsePendingQuery");
            _willUsePendingQuery = node != null ? Type.GetType(node.InnerText) : null;
            if (_willUsePendingQuery == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }

            node = childNode.SelectSingleNode("WillBeUpdatedViaRsmQuery");
            _willBeUpdatedViaRsmQuery = node != null ? Type.GetType(node.InnerText) : null;
            if (_willBeUpdatedViaRsmQuery == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }
            
            node = childNode.SelectSingleNode("RemoteSolvePermissionsQuery");
            _remoteSolvePermissionsQuery = node != null ? Type.GetType(node.InnerText) : null;
            if (_remoteSolvePermissionsQuery == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }
            
            node = childNode.SelectSingleNode("GetEnvironmentForRsmDpUpdateQuery");
            _getEnvironmentForRsmDpUpdateQuery = node != null ? Type.GetType(node.InnerText) : null;
            if (_getEnvironmentForRsmDpUpdateQuery == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }
            
            node = childNode.SelectSingleNode("GetEditorInitiatedRemoteUpdateInfoQuery");
            _getEditorInitiatedRemoteUpdateInfoQuery = node != null ? Type.GetType(node.InnerText) : null;
            if (_getEditorInitiatedRemoteUpdateInfoQuery == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }
            
            node = childNode.SelectSingleNode("GetRemoteUpdateMonitorFilesQuery");
            _getRemoteUpdateMonitorFilesQuery = node != null ? Type.GetType(node.InnerText) : null;
            if (_getRemoteUpdateMonitorFilesQuery == null && node != null)
            {
                ThrowCommandTypeNotResolvedException(node.Name, node.InnerText, Id);
            }
            #endregion Commands

            // Reading the value of InputsTransferTypes tag.
            XmlNodeList inputsTransferTypesNodeList = childNode.SelectNodes("InputLists/InputList");
            // Each InputList becomes one ComponentInputList; lists are kept in document order.
            foreach (XmlNode inputTransferTypeComponentList in inputsTransferTypesNodeList)
            {
                // Get the value of AllowEmptyInputs for this InputList
                bool allowEmptyInputLists = false;
                // Same exact "true" test as the template attributes: when the attribute is absent
                // or has any other text, the list is flagged false.
                XmlNode allowEmptyInputsNode = inputTransferTypeComponentList.Attributes.GetNamedItem("AllowEmptyInputs");
                if (allowEmptyInputsNode != null)
                {
                    allowEmptyInputLists = allowEmptyInputsNode.Value.Equals("true");
                }

                ComponentInputList currentComponentInputList = new ComponentInputList();
                currentComponentInputList.AllowEmptyInputs = allowEmptyInputLists;
                // ChildNodes takes every child element whatever its name, so any element inside an
                // InputList is treated as an input.
                foreach (XmlNode inputTransferType in inputTransferTypeComponentList.ChildNodes)
                {
                    // Only element children count, so comments and whitespace inside an InputList
                    // are skipped.
                    if (inputTransferType.NodeType == XmlNodeType.Element)
                    {
                        ComponentInput componentInput = new ComponentInput();
                        // The TransferType read after this call is the key used for the lookup map
                        // below.
                        componentInput.Resume(string.Empty, inputTransferType);

                        // A transfer type repeated in several lists is stored once in the lookup
                        // map, but every list still gets its own ComponentInput object.
                        if (!_componentInputs.ContainsKey(componentInput.TransferType))
                        {
                            _componentInputs.Add(componentInput.TransferType, componentInput);
                        }
                        // Added even when the map already had the type, so a list may hold an
                        // input object that GetComponentInput never returns.
                        currentComponentInputList.ListComponentInputs.Add(componentInput);
                    }
                }
                // Appended, not replaced, so each Resume adds its lists after those of earlier
                // calls. Example: lists (A, B) and (B, C) give two entries here of two inputs
                // each, while the map ends with A, C and the first B.
                _inputTransferTypeComponentInputListList.Add(currentComponentInputList);
            }

            // Reading the value of EquivalentInputLists tag.
            XmlNodeList equivalentInputListsList = childNode.SelectNodes("EquivalentInputLists/EquivalentInputList");
            // This replaces the list created by the constructor, so equivalent lists are never
            // accumulated across repeated Resume calls, unlike the output and input lists.
            _equivalentInputLists = new List<List<string>>(equivalentInputListsList.Count);

            // Example: two EquivalentInputList elements holding X, Y and Z give [[X, Y], [Z]]; an
            // EquivalentInputList with no EquivalentInput children adds an empty inner list.
            foreach (XmlNode currentEquivalentInputList in equivalentInputListsList)
            {
                // Reading the values of EquivalentInput tag for the current system.
                XmlNodeList equivalentInputList = currentEquivalentInputList.SelectNodes("EquivalentInput");
                // The capacity matches the EquivalentInput count; only each element's text is
                // kept.
                List<string> currentEquivalentList = new List<string>(equivalentInputList.Count);

                foreach (XmlNode equivalentInput in equivalentInputList)
                {
                    currentEquivalentList.Add(equivalentInput.InnerText);
                }
                _equivalentInputLists.Add(currentEquivalentList);
            }

            // Reading the value of Output tag.
            // Read data for Output elements.
            foreach (XmlNode outputElement in childNode.SelectNodes("OutputList/Output"))
            {
                // Output and MasterSlaveOutput are gathered in separate passes, so their relative
                // order in the document is lost; each Output text is stored without trimming and
                // appended after the outputs of earlier calls.
                _outputTransferTypes.Add(outputElement.InnerText);
            }
            // Read data for Master and Slave Output elements.
            foreach (XmlNode masterSlaveOutput in childNode.SelectNodes("OutputList/MasterSlaveOutput"))
            {
                List<string> masterSlaveTransferTypes = new List<string>();
                // MasterOutput is mandatory; without it this throws. The master is always element
                // 0, followed by the slaves in document order.
                XmlNode masterOutputNode = masterSlaveOutput.SelectSingleNode("MasterOutput");
                // Example: MasterOutput M with SlaveOutput S1 and S2 yields [M, S1, S2]; a group
                // with no slaves yields [M].
                masterSlaveTransferTypes.Add(masterOutputNode.InnerText);
                foreach (XmlNode slaveOutputNode in masterSlaveOutput.SelectNodes("SlaveOutput"))
                {
                    masterSlaveTransferTypes.Add(slaveOutputNode.InnerText);
                }
                _outputMasterSlaveTypes.Add(masterSlaveTransferTypes);
            }

            // Reading the values of TransferComponent tags.
            foreach (XmlNode transferComponentNode in childNode.SelectNodes("TransferComponents/TransferComponent"))
            {
                TransferCell transferComponent = new TransferCell();
                // Each TransferComponent element gets its own TransferCell, appended in document
                // order after any from earlier calls.
                transferComponent.Resume(transferComponentNode);
                _transferCells.Add(transferComponent);
            }
        }

        /// <summary>
        /// Method that returns component input tied to transfer type
        /// </summary>
        /// <param name="transferType"></param>
        /// <returns></returns>
        internal ComponentInput GetComponentInput(String transferType)
        {
            // Throws KeyNotFoundException for a transfer type that no InputList declared.
            return _componentInputs[transferType];
        }

        /// <summary>
        /// Produces a copy whose collections can be changed without touching this template. Type
        /// references and strings are shared.
        /// </summary>
        internal CellTemplate Clone()
        {
            // Starting from the constructor gives the copy fresh, empty collections; the code
            // below fills TransferCells and the lookup map rather than replacing them.
            CellTemplate clonee = new CellTemplate();

            // Strings are immutable and each runtime type has one Type object, so sharing these
            // references matches copying them.
            clonee._apipName = _apipName;
            clonee._solverType = _solverType;
            clonee._defaultTransferName = _defaultTransferName;
            clonee._showOptionToAlwaysBePartOfDpUpdate = _showOptionToAlwaysBePartOfDpUpdate;

            clonee._id = _id;
            clonee._validationCode = _validationCode;
            clonee._isQaServiceProduct = _isQaServiceProduct;

            clonee._allowDeletion = _allowDeletion;
            clonee._allowSharing = _allowSharing;
            clonee._allowUnsharing = _allowUnsharing;

            clonee._includeInPartialUpdate = _includeInPartialUpdate;
            clonee._refreshAfterPartialUpdate = _refreshAfterPartialUpdate;
            clonee._required = _required;
            clonee._duplicateGroup = _duplicateGroup;
            clonee._imageName = _imageName;

            // Null command slots copy as null, so the clone reports the same absent commands as
            // this template.
            clonee._createCommand = _createCommand;
            clonee._updateCommand = _updateCommand;
            clonee._refreshCommand = _refreshCommand;
            clonee._deletingContainerCommand = _deletingContainerCommand;
            clonee._duplicateCommand = _duplicateCommand;
            clonee._addinShouldHandleMultiSystemDuplicateQuery = _addinShouldHandleMultiSystemDuplicateQuery;
            clonee._multiSystemDuplicateCommand = _multiSystemDuplicateCommand;
            clonee._statusQuery = _statusQuery;
            clonee._sourcesChangedCommand = _sourcesChangedCommand;
            clonee._canUseTransferDataQuery = _canUseTransferDataQuery;
            clonee._aboutToResetCommand = _aboutToResetCommand;
            clonee._resetCommand = _resetCommand;
            clonee._cleanCommand = _cleanCommand;
            clonee._canDuplicateQuery = _canDuplicateQuery;
            clonee._reportContentCreationCommand = _reportContentCreationCommand;
            clonee._designPointReportContentCreationCommand = _designPointReportContentCreationCommand;
            clonee._cellPropertyDataQuery = _cellPropertyDataQuery;
            clonee._willUsePendingQuery = _willUsePendingQuery;
            clonee._willBeUpdatedViaRsmQuery = _willBeUpdatedViaRsmQuery;
            clonee._remoteSolvePermissionsQuery = _remoteSolvePermissionsQuery;
            clonee._getEnvironmentForRsmDpUpdateQuery = _getEnvironmentForRsmDpUpdateQuery;
            clonee._getEditorInitiatedRemoteUpdateInfoQuery = _getEditorInitiatedRemoteUpdateInfoQuery;
            clonee._createAllProvidesConnectionsToNewSystem = _createAllProvidesConnectionsToNewSystem;
            clonee._getRemoteUpdateMonitorFilesQuery = _getRemoteUpdateMonitorFilesQuery;

            // The input lists are new containers, but they still hold this template's
            // ComponentInput instances, not the copies made below for the lookup map.
            clonee._inputTransferTypeComponentInputListList = CopyList(this._inputTransferTypeComponentInputListList);
            // Only the inner lists are new, so adding to or removing from an inner list of the
            // copy does not show in this template.
            clonee._equivalentInputLists = CopyList(_equivalentInputLists);
            clonee._outputTransferTypes = new List<string>(_outputTransferTypes);
            // Both the outer list and the inner master/slave lists are new; the strings are
            // shared with this template.
            clonee._outputMasterSlaveTypes = CopyList(_outputMasterSlaveTypes);

            // TransferCell's copy constructor builds each entry, so that constructor decides how
            // deep the copy goes.
            foreach (TransferCell cell in TransferCells)
            {
                clonee.TransferCells.Add(new TransferCell(cell));
            }

            // Keys are unique in the source map, so Add never meets a duplicate key here; each
            // value is rebuilt through ComponentInput's copy constructor.
            foreach (string transferString in _componentInputs.Keys)
            {
                clonee._componentInputs.Add(transferString, new ComponentInput(_componentInputs[transferString]));
            }

            // The returned template shares no collection with this one, but it still points at the
            // same ComponentInput objects inside its input lists.
            return clonee;
        }

        /// <summary>
        /// Copies one level deep: each inner list is new, but its elements are shared.
        /// </summary>
        private static List<List<T>> CopyList<T>(List<List<T>> items)
        {
            // Example: [[a, b], [c]] gives a new outer list holding new lists [a, b] and [c] that
            // contain the same a, b and c.
            List<List<T>> copy = new List<List<T>>();
            foreach (List<T> item in items)
            {
                copy.Add(new List<T>(item));
            }
            return copy;
        }

        /// <summary>
        /// Chosen because a List of ComponentInputList is not a list of lists, so the generic
        /// overload cannot apply. Each ComponentInputList is rebuilt with the same AllowEmptyInputs
        /// flag and the same ComponentInput references.
        /// </summary>
        private static List<ComponentInputList> CopyList(List<ComponentInputList> items)
        {
            List<ComponentInputList> copy = new List<ComponentInputList>();
            foreach (ComponentInputList cil in items)
            {
                ComponentInputList newCil = new ComponentInputList();
                newCil.AllowEmptyInputs = cil.AllowEmptyInputs;
                foreach (ComponentInput ci in cil.ListComponentInputs)
                {
                    newCil.ListComponentInputs.Add(ci);
                }
                copy.Add(newCil);
            }
            return copy;
        }

        /// <summary>
        /// Always throws; callers use it to report an XML command text that did not resolve to a
        /// type.
        /// </summary>
        private static void ThrowCommandTypeNotResolvedException(string commandName, string definition, string cellId)
        {
            // Example message for commandName CreateCommand, definition X and id T1:
            // "CreateCommand defined as [X] for cell template with id [T1] was not resolved!".
            throw new CommandTypeNotResolvedException(String.Format(CultureInfo.CurrentCulture, "{0} defined as [{1}] for cell template with id [{2}] was not resolved!",
                commandName, definition, cellId));
        }
        #endregion Methods

        #region Fields

        /// <summary>
        /// Private backing fields. Apart from the constructor, Resume and Clone, only the ApipName
        /// and IsQaServiceProduct setters write to them.
        /// </summary>
        string _solverType;
        bool _allowDeletion;
        bool _allowSharing;
        bool _allowUnsharing;
        bool _required;
        bool _includeInPartialUpdate;
        bool _refreshAfterPartialUpdate;
        bool _showOptionToAlwaysBePartOfDpUpdate;
        bool _createAllProvidesConnectionsToNewSystem;
        bool _isQaServiceProduct;

        string _duplicateGroup;
        string _imageName;
        string _id;
        string _validationCode;
        string _apipName;
        string _defaultTransferName;

        /// <summary>
        /// Each Type is either null or a type that Type.GetType resolved in Resume, or that Clone
        /// copied from such a template.
        /// </summary>
        Type _createCommand;
        Type _updateCommand;
        Type _refreshCommand;
        Type _deletingContainerCommand;
        Type _duplicateCommand;
        Type _multiSystemDuplicateCommand;
        Type _addinShouldHandleMultiSystemDuplicateQuery;
        Type _statusQuery;
        Type _sourcesChangedCommand;
        Type _canUseTransferDataQuery;
        Type _aboutToResetCommand;
        Type _resetCommand;
        Type _cleanCommand;
        Type _reportContentCreationCommand;
        Type _designPointReportContentCreationCommand;
        Type _canDuplicateQuery;
        Type _remoteSolvePermissionsQuery;
        Type _getEnvironmentForRsmDpUpdateQuery;
        Type _getEditorInitiatedRemoteUpdateInfoQuery;
        Type _cellPropertyDataQuery;
        Type _willUsePendingQuery;
        Type _willBeUpdatedViaRsmQuery;
        Type _getRemoteUpdateMonitorFilesQuery;

        /// <summary>
        /// Groups of inputs, one per InputList, in document order; a ComponentInput here may also
        /// be the map's entry for its type.
        /// </summary>
        List<ComponentInputList> _inputTransferTypeComponentInputListList;
        List<List<string>> _equivalentInputLists;
        List<string> _outputTransferTypes;
        List<List<string>> _outputMasterSlaveTypes;

        /// <summary>
        /// Keyed by transfer type with the default case-sensitive string comparer, so types that
        /// differ only in case are separate entries.
        /// </summary>
        Dictionary<string, ComponentInput> _componentInputs;
        List<TransferCell> _transferCells;

        #endregion
    }
}
