using System;
using System.Collections.Generic;
using System.Xml;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Detail;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
   /// <summary>
   /// Class allowing the user to access the attributes of a system.
   /// </summary>
   public class SystemClass
   {
      /// <summary>
      /// Property values keyed by exact, case-sensitive name; Resume adds to this dictionary and
      /// Clone shares it.
      /// </summary>
      Dictionary<string, string> properties;
      /// <summary>
      /// Keyed by component template id; after ExpandExpressions the keys hold expanded ids.
      /// </summary>
      Dictionary<string, List<ComponentInput>> additionalInputs;
      Dictionary<string, List<string>> additionalOutputs;
      /// <summary>
      /// Each inner list holds the master output first, followed by its slave outputs.
      /// </summary>
      Dictionary<string, List<List<string>>> additionalMasterSlaveOutputs;

      string id;
      string caption;
      string image;
      string abbreviation;
      string systemTemplateId;
      string lastCell;
      bool isBeta;
      bool isUnsupported;
      bool isVisible;
      string validationCode;      
      string toolboxGroup;
      bool showInToolboxByDefault;
      string featureFlag;

      SystemTemplate systemTemplate;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="id">The system identifier.</param>
      /// <param name="caption">The caption representing the system.</param>
      /// <param name="image">The image representing the system.</param>
      /// <param name="abbreviation">The abbreviation to be used when the system is shortcutted into
      /// a more compact representation.</param>
      /// <param name="systemTemplateId">The identifier of the system template this system uses.</param>
      /// <param name="validationCode">Identifier pointing to a module (static class or class + member name)
      /// containing code to validate system.</param>
      /// <param name="toolboxGroup">A textual assigned by product to indicate the products or group of products that should 
      /// display this system.</param>
      /// <param name="isBeta">Flag specifying if this system is a beta system.</param>
      /// <param name="isUnsupported">Flag specifying if this system is no longer supported.</param>
      /// <param name="lastCell">Last cell of the system</param>
      /// <param name="properties">Dictionary of key/value pairs representing properties.</param>
      public SystemClass(
         string id,
          string caption,
          string image,
          string abbreviation,
          string systemTemplateId,
          string validationCode,
          string toolboxGroup,
          bool isBeta,
          bool isUnsupported,
          string lastCell,
          Dictionary<string,string> properties)
           : this(
          id,
          caption,
          image,
          abbreviation,
          systemTemplateId,
          validationCode,
          toolboxGroup,
          true,
          isBeta,
          isUnsupported,
          lastCell,
          properties,
          true,
          string.Empty)
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="id">The system identifier.</param>
      /// <param name="caption">The caption representing the system.</param>
      /// <param name="image">The image representing the system.</param>
      /// <param name="abbreviation">The abbreviation to be used when the system is shortcutted into
      /// a more compact representation.</param>
      /// <param name="systemTemplateId">The identifier of the system template this system uses.</param>
      /// <param name="validationCode">Identifier pointing to a module (static class or class + member name)
      /// containing code to validate system.</param>
      /// <param name="toolboxGroup">A textual assigned by product to indicate the products or group of products that should 
      /// display this system.</param>
      /// <param name="isBeta">Flag specifying if this system is a beta system.</param>
      /// <param name="isUnsupported">Flag specifying if this system is no longer supported.</param>
      /// <param name="lastCell">Last cell of the system.</param>
      /// <param name="featureFlag">Identifier of feature flag associated with this schematic system.</param>
      /// <param name="properties">Dictionary of key/value pairs representing properties.</param>
      public SystemClass(
         string id,
          string caption,
          string image,
          string abbreviation,
          string systemTemplateId,
          string validationCode,
          string toolboxGroup,
          bool isBeta,
          bool isUnsupported,
          string lastCell,
          string featureFlag,
          Dictionary<string, string> properties)
           : this(
          id,
          caption,
          image,
          abbreviation,
          systemTemplateId,
          validationCode,
          toolboxGroup,
          true,
          isBeta,
          isUnsupported,
          lastCell,
          properties,
          true,
          featureFlag)
      {
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="id">The system identifier.</param>
      /// <param name="caption">The caption representing the system.</param>
      /// <param name="image">The image representing the system.</param>
      /// <param name="abbreviation">The abbreviation to be used when the system is shortcutted into
      /// a more compact representation.</param>
      /// <param name="systemTemplateId">The identifier of the system template this system uses.</param>
      /// <param name="validationCode">Identifier pointing to a module (static class or class + member name)
      /// containing code to validate system.</param>
      /// <param name="toolboxGroup">A textual assigned by product to indicate the products or group of products that should 
      /// display this system.</param>
      /// <param name="showInToolboxByDefault">Should the system be shown by default.</param>
      /// <param name="isBeta">Flag specifying if this system is a beta system.</param>
      /// <param name="isUnsupported">Flag specifying if this system is no longer supported.</param>
      /// <param name="lastCell">Last cell of the system.</param>
      /// <param name="properties">Dictionary of key/value pairs representing properties.</param>
      /// <param name="isVisible">Flag specifying if this system is currently visible in the toolbox.</param>
      /// <param name="featureFlag">Identifier of feature flag associated with this schematic system.</param>
      public SystemClass(
         string id,
          string caption,
          string image,
          string abbreviation,
          string systemTemplateId,
          string validationCode,
          string toolboxGroup,
          bool showInToolboxByDefault,
          bool isBeta,
          bool isUnsupported,
          string lastCell,
          Dictionary<string, string> properties,
          bool isVisible,
          string featureFlag)
      {
         // All three public constructors end here; the two shorter ones pass true for
         // showInToolboxByDefault and isVisible.
         this.id = id;
         this.caption = caption;
         this.image = image;
         this.abbreviation = abbreviation;
         this.systemTemplateId = systemTemplateId;
         if (properties != null)
         {
            // The caller's dictionary is kept by reference, so later changes on either side are
            // visible to both.
            this.properties = properties;
         }
         else
         {
            this.properties = new Dictionary<string, string>();
         }
         // Additional inputs and outputs always start empty, and Clone does not copy them; only
         // Resume fills them.
         this.additionalInputs = new Dictionary<string, List<ComponentInput>>();
         this.additionalOutputs = new Dictionary<string, List<string>>();
         this.additionalMasterSlaveOutputs = new Dictionary<string, List<List<string>>>();
         this.validationCode = validationCode;         
         this.toolboxGroup = toolboxGroup;
         this.showInToolboxByDefault = showInToolboxByDefault;
         this.lastCell = lastCell;
         this.isBeta = isBeta;
         this.isUnsupported = isUnsupported;
         this.isVisible = isVisible;
         this.featureFlag = featureFlag;
      }

      /// <summary>
      /// Gets the system template id attribute.
      /// </summary>
      public string SystemTemplateId
      {
         get
         {
            return this.systemTemplateId;
         }
      }

      /// <summary>
      /// Gets the id of the system. 
      /// </summary>
      public string Id
      {
         get
         {
            return id;
         }
      }

      /// <summary>
      /// Gets the name shown in the UI
      /// </summary>
      public string Caption
      {
         get
         {
            return caption;
         }
      }

      /// <summary>
      /// Gets the system image (some systems provide multiple representation
      /// of the same system).
      /// </summary>
      public string Image
      {
         get
         {
            return image;
         }
      }

      /// <summary>
      /// Gets the abbreviation used for the compact representation of the system.
      /// </summary>
      public string Abbreviation
      {
         get
         {
            return abbreviation;
         }
      }

      /// <summary>
      /// Gets the LastCell
      /// </summary>
      public string LastCell
      {
         get
         {
            return lastCell;
         }
      }

      /// <summary>
      /// Gets whether this system is beta.
      /// </summary>
      public bool IsBeta
      {
         get
         {
            return isBeta;
         }
      }

      /// <summary>
      /// Gets whether this system is no longer supported.
      /// </summary>
      public bool IsUnsupported
      {
         get
         {
            return isUnsupported;
         }
      }

      /// <summary>
      /// Gets whether the system is currently visible in the toolbox.
      /// </summary>
      public bool IsVisible
      {
         get
         {
            return isVisible;
         }
      }

      /// <summary>
      /// Gets the information about the validation of the schematic to which this system belongs.
      /// </summary>
      public string ValidationCode
      {
         get 
         { 
            return validationCode; 
         }
      }

      /// <summary>
      /// Gets a textual assigned by product to indicate the products or group of products that should display this system.
      /// </summary>
      public string ToolboxGroup
      {
         get
         {
            return toolboxGroup;
         }
      }

      /// <summary>
      /// Gets a value indicating whether the system should be shown by default.
      /// </summary>
      public bool ShowInToolboxByDefault
      {
         get
         {
            return showInToolboxByDefault;
         }
      }

      /// <summary>
      /// Gets the identifier of the feature flag associated with this system.
      /// </summary>
      public string FeatureFlag
      {
         get
         {
            return featureFlag;
         }
      }

      /// <summary>
      /// Keys are component template ids; every value list is created by Resume.
      /// </summary>
      public IDictionary<string, List<ComponentInput>> AdditionalInputs
      {
         get
         {
            return additionalInputs;
         }
      }

      public IDictionary<string, List<string>> AdditionalOutputs
      {
         get
         {
            return additionalOutputs;
         }
      }

      public IDictionary<string, List<List<string>>> AdditionalMasterSlaveOutputs
      {
         get
         {
            return additionalMasterSlaveOutputs;
         }
      }

      /// <summary>
      /// Four entries: an empty string first, then SolverType repeated three times; SolverType may
      /// be null when the property is absent.
      /// </summary>
      public IList<string> Solvers
      {
         get
         {
             List<string> solversInfo = new List<string>()
             {
                 string.Empty,
                 Property("SolverType"),
                 Property("SolverType"),
                 Property("SolverType")
             };

            return solversInfo;
         }
      }

      /// <summary>
      /// Gets the analysis Type.
      /// </summary>
      public string AnalysisTypeString
      {
         get
         {
            return Property("AnalysisType");
         }
      }

      /// <summary>
      /// Gets the type of the deprecated Physics.
      /// </summary>
      public string DeprecatedPhysicsType
      {
         get
         {
            return Property("DeprecatedPhysicsType");
         }
      }
      /// <summary>
      /// Gets the physics Type.
      /// </summary>
      public string PhysicsType
      {
         get
         {
            return Property("PhysicsType");
         }
      }

      /// <summary>
      /// Gets the Default physics Type.
      /// </summary>
      public string DefaultPhysicsType
      {
         get
         {
            return Property("DefaultPhysicsType");
         }
      }

      public string ApipApplication
      {
         get
         {
            return Property("ApipApplication");
         }
      }

      public string ApipApplicationType
      {
         get
         {
            return Property("ApipApplicationType");
         }
      }

      /// <summary>
      /// if this system's analysis is a preprocessor or postprocessor.
      /// </summary>
      public bool? IsPrepPost
      {
         // Null when the property is absent or empty; any text other than "true" or "false" (case
         // ignored) makes bool.Parse throw.
         get
         {
            string isPrePost = Property("IsPrepPost");
            if (!string.IsNullOrEmpty(isPrePost))
            {
               return bool.Parse(isPrePost);
            }
            return null;
         }
      }

      /// <summary>
      /// Must be set before ExpandExpressions, since the expansion and the output extension both
      /// read its cells.
      /// </summary>
      internal SystemTemplate SystemTemplate
      {
         get
         {
            return this.systemTemplate;
         }
         set
         {
            this.systemTemplate = value;
         }
      }

      /// <summary>
      /// Returns a property value based on the case sensitive name passed in.
      /// </summary>
      /// <param name="propertyName">The name of the property to retrieve.</param>
      /// <returns>The property value if found, otherwise null</returns>
      public string Property(string propertyName)
      {
         // Null is also returned for a property that is present with a null value.
         if (properties.ContainsKey(propertyName))
         {
            return (properties[propertyName]);
         }
         return (null);
      }

      /// <summary>
      /// Changes the value of a specific property.
      /// </summary>
      /// <param name="propertyName">name of the property to change.</param>
      /// <param name="propertyValue">new value.</param>
      /// <returns>Always null.</returns>
      public string ChangeProperty(string propertyName, string propertyValue)
      {
         // Inserts or overwrites; because properties may be shared with clones or the caller, the
         // change is visible there too.
         if (properties.ContainsKey(propertyName))
         {
            properties[propertyName] = propertyValue;
            return null;
         }
         properties.Add(propertyName, propertyValue);
         return null;
      }

      /// <summary>
      /// This method clones the current SystemClass. The system template is not copied
      /// and the properties are shared with the clone.
      /// </summary>
      /// <returns></returns>
      public SystemClass Clone()
      {
         // Additional inputs, outputs and the system template are not carried over; the clone
         // shares the properties dictionary.
         SystemClass clone = new SystemClass(
             this.id,
             this.caption,
             this.image,
             this.abbreviation,
             this.systemTemplateId,
             this.validationCode,
             this.toolboxGroup,
             this.showInToolboxByDefault,
             this.isBeta,
             this.isUnsupported,
             this.lastCell,
             this.properties,
             this.isVisible,
             this.featureFlag);

         return clone;
      }

      /// <summary>
      /// Expands placeholders in place, using this system's PhysicsType, AnalysisType and
      /// SolverType. Calling it twice appends the additional outputs to the cells a second time.
      /// </summary>
      internal void ExpandExpressions()
      {
         // expand system template cell expressions
         foreach (Cell cell in this.systemTemplate.ActualCells)
         {
            cell.Caption = ExpandExpressions(cell.Caption);
            cell.CellTemplateId = ExpandExpressions(cell.CellTemplateId);
            // Assumes every internal cell has a CellTemplate; the template's output lists are
            // changed in place.
            cell.CellTemplate.ApipName = ExpandExpressions(cell.CellTemplate.ApipName);

            ExpandExpressions(cell.CellTemplate.OutputTransferTypes);
            ExpandExpressions(cell.CellTemplate.OutputMasterSlaveTypes);

            ExpandExpressions(cell.CellTemplate.EquivalentInputLists);
         }

         // expand additional inputs
         if (this.AdditionalInputs.Count > 0)
         {
            Dictionary<string, List<ComponentInput>> expandedAdditionalInputs =
                new Dictionary<string, List<ComponentInput>>();

            foreach (KeyValuePair<string, List<ComponentInput>> pair in this.AdditionalInputs)
            {
               // Two keys that expand to the same id collapse into one, and the later one replaces
               // the earlier.
               expandedAdditionalInputs[ExpandExpressions(pair.Key)] = pair.Value;
            }
            this.additionalInputs = expandedAdditionalInputs;
         }

         // expand additional outputs
         if (this.AdditionalOutputs.Count > 0)
         {
            Dictionary<string, List<string>> expandedAdditionalOutputs =
                new Dictionary<string, List<string>>();

            foreach (KeyValuePair<string, List<string>> pair in this.AdditionalOutputs)
            {
               expandedAdditionalOutputs[ExpandExpressions(pair.Key)] = pair.Value;
            }
            this.additionalOutputs = expandedAdditionalOutputs;
            // Must run after the keys are expanded, because they are matched against the cell
            // template ids expanded above.
            ExtendOutputsList();
         }

         // expand additional master slave outputs
         if (this.AdditionalMasterSlaveOutputs.Count > 0)
         {
            Dictionary<string, List<List<string>>> expandedAdditionalMasterSlaveOutputs =
                new Dictionary<string, List<List<string>>>();

            foreach (KeyValuePair<string, List<List<string>>> pair in this.AdditionalMasterSlaveOutputs)
            {
               expandedAdditionalMasterSlaveOutputs[ExpandExpressions(pair.Key)] = pair.Value;
            }
            this.additionalMasterSlaveOutputs = expandedAdditionalMasterSlaveOutputs;

            // Same ordering rule as for the plain outputs: match after the keys and cell ids are
            // both expanded.
            ExtendMasterSlaveOutputsList();
         }
      }

      /// <summary>
      /// Reads Property, AdditionalInputs and AdditionalOutputs elements; other element names are
      /// ignored.
      /// </summary>
      internal void Resume(XmlNode parentNode)
      {
         // iterate over property nodes
         foreach (XmlNode node in parentNode.ChildNodes)
         {
            if (node.NodeType == XmlNodeType.Element)
            {
               if (node.Name == "Property")
               {
                  // A missing Name attribute throws here, and a repeated name throws in
                  // Dictionary.Add.
                  string propertyName = node.Attributes.GetNamedItem("Name").Value;
                  this.properties.Add(propertyName, node.InnerText);
               }
               else if (node.Name == "AdditionalInputs")
               {
                  string componentTemplateId = node.Attributes.GetNamedItem("ComponentTemplateId").Value;
                  List<ComponentInput> additionalInputsList = null;
                  // Several AdditionalInputs elements with the same ComponentTemplateId add to one
                  // list.
                  if (!additionalInputs.TryGetValue(componentTemplateId, out additionalInputsList))
                  {
                     additionalInputsList = new List<ComponentInput>();
                     additionalInputs.Add(componentTemplateId, additionalInputsList);
                  }

                  foreach (XmlNode input in node.ChildNodes)
                  {
                     if (input.NodeType == XmlNodeType.Element)
                     {
                        // Every child element becomes an input, whatever its name; only
                        // "MandatoryInput" makes it mandatory.
                        ComponentInput componentInput = new ComponentInput();
                        componentInput.Resume(componentTemplateId, input);
                        additionalInputsList.Add(componentInput);
                     }
                  }
               }
               else if (node.Name == "AdditionalOutputs")
               {
                  List<string> additionalOutputList = null;
                  List<List<string>> additionalMasterSlaveOutputList = null;
                  string componentTemplateId = node.Attributes.GetNamedItem("ComponentTemplateId").Value;

                  // Both dictionaries receive an entry for the id, even when the element holds
                  // only one kind of output.
                  if (additionalOutputs.ContainsKey(componentTemplateId))
                  {
                     additionalOutputList = additionalOutputs[componentTemplateId];
                  }
                  else
                  {
                     additionalOutputList = new List<string>();
                     additionalOutputs.Add(componentTemplateId, additionalOutputList);
                  }

                  if (additionalMasterSlaveOutputs.ContainsKey(componentTemplateId))
                  {
                     additionalMasterSlaveOutputList = additionalMasterSlaveOutputs[componentTemplateId];
                  }
                  else
                  {
                     additionalMasterSlaveOutputList = new List<List<string>>();
                     additionalMasterSlaveOutputs.Add(componentTemplateId, additionalMasterSlaveOutputList);
                  }

                  foreach (XmlNode outputNode in node.SelectNodes("Output"))
                  {
                     additionalOutputList.Add(outputNode.InnerText);
                  }

                  foreach (XmlNode outputNode in node.SelectNodes("MasterSlaveOutput"))
                  {
                     List<string> masterSlave = new List<string>();
                     // A MasterSlaveOutput with no MasterOutput child throws a
                     // NullReferenceException on the next line.
                     XmlNode masterOutputNode = outputNode.SelectSingleNode("MasterOutput");
                     masterSlave.Add(masterOutputNode.InnerText);
                     foreach (XmlNode slaveOutputNode in outputNode.SelectNodes("SlaveOutput"))
                     {
                        masterSlave.Add(slaveOutputNode.InnerText);
                     }
                     additionalMasterSlaveOutputList.Add(masterSlave);
                  }
               }
            }
         }
      }

      void ExpandExpressions(List<List<string>> input)
      {
         if (input == null)
         {
            return;
         }
         for (int i = 0; i < input.Count; i++)
         {
            ExpandExpressions(input[i]);
         }
      }

      void ExpandExpressions(List<string> input)
      {
         if (input == null)
         {
            return;
         }

         for (int i = 0; i < input.Count; i++)
         {
            string original = input[i];
            string result = ExpandExpressions(original);

            // Only entries that actually changed are written back.
            if (result != original)
            {
               input[i] = result;
            }
         }
      }

      string ExpandExpressions(string originalString)
      {
         return TemplateExpressionEvaluator.ExpandExpressionString(originalString, this);
      }

      /// <summary>
      /// Appends to each cell template's output list; a template shared by several cells would
      /// receive the additions more than once.
      /// </summary>
      void ExtendOutputsList()
      {
         foreach (Cell cell in this.systemTemplate.ActualCells)
         {
            if (AdditionalOutputs.ContainsKey(cell.CellTemplateId))
            {
               cell.CellTemplate.OutputTransferTypes.AddRange(AdditionalOutputs[cell.CellTemplateId]);
            }
         }
      }

      void ExtendMasterSlaveOutputsList()
      {
         foreach (Cell cell in this.systemTemplate.ActualCells)
         {
            if (AdditionalMasterSlaveOutputs.ContainsKey(cell.CellTemplateId))
            {
               cell.CellTemplate.OutputMasterSlaveTypes.AddRange(AdditionalMasterSlaveOutputs[cell.CellTemplateId]);
            }
         }
      }

   }
}
