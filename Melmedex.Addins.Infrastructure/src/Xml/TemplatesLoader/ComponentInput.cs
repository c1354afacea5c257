using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
   /// <summary>
   /// Class allowing the user to access the attributes of a Component Input.
   /// </summary>
   public class ComponentInput
   {
      /// <summary>
      /// Defines the maximum number of inputs allowed by an input connector.
      /// </summary>
      public const int MaximumNumberOfInputs = -1;

      /// <summary>
      /// Fields keep their constructor defaults until Resume overwrites them from XML.
      /// </summary>
      string cellName;
      string transferType;
      int maxNumberOfInputs;
      bool isExternal;
      List<string> commonSources;
      List<string> differentSources;
      List<string> additionalPrerequisites;
      ComponentInputType inputType;

      internal ComponentInput()
      {
         this.cellName = string.Empty;
         this.transferType = string.Empty;
         this.maxNumberOfInputs = 1;
         this.isExternal = false;
         this.commonSources = new List<string>();
         this.differentSources = new List<string>();
         this.additionalPrerequisites = new List<string>();
         this.inputType = ComponentInputType.OptionalInput;
      }

      /// <summary>
      /// Copy constructor; the three source lists are new lists, so edits to the copy do not reach
      /// the original's lists.
      /// </summary>
      internal ComponentInput(ComponentInput other)
      {
         this.cellName = other.cellName;
         this.transferType = other.transferType;
         this.maxNumberOfInputs = other.maxNumberOfInputs;
         this.isExternal = other.isExternal;
         this.commonSources = new List<string>(other.commonSources);
         this.differentSources = new List<string>(other.differentSources);
         this.additionalPrerequisites = new List<string>(other.additionalPrerequisites);
         this.inputType = other.inputType;
      }

      /// <summary>
      /// Gets the name of the cell owning these inputs.
      /// </summary>
      public string CellName
      {
         get
         {
            return this.cellName;
         }
      }

      /// <summary>
      /// Gets the maximum number of acceptable inputs for this Input Connector.
      /// </summary>
      public int MaxNumberOfInputs
      {
         get
         {
            return this.maxNumberOfInputs;
         }
      }

      /// <summary>
      /// Gets a value indicating whether this Input Connector is external.
      /// </summary>
      public bool IsExternal
      {
         get
         {
            return this.isExternal;
         }
      }

      /// <summary>
      /// Gets the Transfer Type accepted by this Input Connector.
      /// </summary>
      public string TransferType
      {
         get
         {
            return this.transferType;
         }
      }

      /// <summary>
      /// Gets the list of components allowed to feed this input connector.
      /// </summary>
      public IList<string> CommonSources
      {
         get
         {
            return this.commonSources;
         }
      }

      /// <summary>
      /// Gets the list of components that should not transfer to this input connector.
      /// </summary>
      public IList<string> DifferentSources
      {
         get
         {
            return this.differentSources;
         }
      }

      /// <summary>
      /// Gets the list of required transfers for this input connector to be valid.
      /// </summary>
      public IList<string> AdditionalPrerequisites
      {
         get
         {
            return this.additionalPrerequisites;
         }
      }

      internal ComponentInputType InputType
      {
         get
         {
            return this.inputType;
         }
      }

      /// <summary>
      /// Fills this input from one XML element. Only the element name "MandatoryInput" makes it
      /// mandatory; every other element name becomes optional. Lists are appended to, so calling
      /// Resume twice accumulates sources.
      /// </summary>
      internal void Resume(string componentName, XmlNode componentInputNode)
      {
         // Component Name
         this.cellName = componentName;

         if (componentInputNode.Name == "MandatoryInput")
         {
            this.inputType = ComponentInputType.MandatoryInput;
         }
         else
         {
            this.inputType = ComponentInputType.OptionalInput;
         }

         // Transfer Type
         this.transferType = componentInputNode.InnerText;

         // Common Sources
         XmlNode commonSourcesCell = componentInputNode.Attributes.GetNamedItem("CommonSources");
         // A CommonSources attribute that is present but empty marks the input as external; when
         // the attribute is absent, the input is not external.
         if (commonSourcesCell != null)
         {
            string commonSourcesString = commonSourcesCell.Value;
            if (!string.IsNullOrEmpty(commonSourcesString))
            {
               // Split keeps empty entries, so "A;;B" adds an empty source name and a trailing ';'
               // adds one at the end.
               foreach (string commonSource in commonSourcesString.Split(';'))
               {
                  this.commonSources.Add(commonSource);
               }
            }
            // check if the input is external
            if (this.commonSources.Count == 0)
            {
               this.isExternal = true;
            }
            else
            {
               this.isExternal = false;
            }
         }
         else
         {
            this.isExternal = false;
         }

         // Different Sources
         XmlNode differentSourcesCell = componentInputNode.Attributes.GetNamedItem("DifferentSources");
         if (differentSourcesCell != null)
         {
            string differentSourcesString = differentSourcesCell.Value;
            if (!string.IsNullOrEmpty(differentSourcesString))
            {
               foreach (string differentSource in differentSourcesString.Split(';'))
               {
                  this.differentSources.Add(differentSource);
               }
            }
         }

         // Additional Prerequisites
         XmlNode additionalPrerequisitesCell = componentInputNode.Attributes.GetNamedItem("AdditionalPrerequisites");
         if (additionalPrerequisitesCell != null)
         {
            string additionalPrerequisitesString = additionalPrerequisitesCell.Value;
            if (!string.IsNullOrEmpty(additionalPrerequisitesString))
            {
               foreach (string additionalPrerequisite in additionalPrerequisitesString.Split(';'))
               {
                  this.additionalPrerequisites.Add(additionalPrerequisite);
               }
            }
         }

         // Max number of inputs
         XmlNode maximumNumberOfInputs = componentInputNode.Attributes.GetNamedItem("MaxNumberOfInputs");
         if (maximumNumberOfInputs != null)
         {
            string maximumNumberOfInputString = maximumNumberOfInputs.Value;
            // TryParse writes 0 into the field on failure, so the reset below is needed to restore
            // a usable value. An absent attribute keeps the default of 1.
            if (!Int32.TryParse(maximumNumberOfInputString, NumberStyles.Integer, CultureInfo.InvariantCulture, out this.maxNumberOfInputs))
            {
               // A value that cannot be parsed falls back to -1, which MaximumNumberOfInputs
               // defines as the limit.
               this.maxNumberOfInputs = MaximumNumberOfInputs;
               Console.WriteLine(
                   "Impossible to parse the following string as an integer: \"{0}\". The maximum number of inputs will defaulted to {1} instead.",
                   maximumNumberOfInputString,
                   MaximumNumberOfInputs);
            }
         }
      }

      /// <summary>
      /// Returns the string representation of this object.
      /// </summary>
      /// <returns>string representing this object.</returns>
      public override string ToString()
      {
         // Only the counts of the source lists are printed, not their contents.
         return string.Format(
             "TransferType: {0}, MaxNumberOfInputs: {1}, CommonSources: {2}, DifferentSources: {3}, InputType: {4}",
             this.transferType,
             this.maxNumberOfInputs,
             this.commonSources.Count,
             this.differentSources.Count,
             this.inputType);
      }
   }
}
