/*
 * Migrates legacy .eddb engineering-data files listed by the WBDB migration manager into project
 * systems and carries their parameters across. DoWBDBMigrate drives each file:
 * CreateAndLoadNewEngDataSystem builds a fresh Engineering Data system from the EngData template
 * and reads the file's materials into it. AreMaterialsTheSame compares those materials with
 * systems already recorded for the file, and ProcessEDDBParameters turns the file's parameter
 * records into parameters on whichever container is kept. GetV12Strings translates legacy property
 * and variable names into material-model lookup keys, and ValidateStrainLifeProperty prunes
 * zero-valued strain-life data before the comparison. Each file's MigrationInformation records the
 * outcome as Error, Failed or Migrated.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using static Melmedex.WBDBMigrate.Addin;
using Melmedex.WBDBMigrate.DataModel;
using Melmedex.WBDBMigrate.Parameters;
#endregion

namespace Melmedex.EngineeringData.Commands
{
  /// <summary>
  /// Stateless: each method works only on the arguments it is given.
  /// </summary>
  internal static class Migration
  {
    /// <summary>
    /// Matched against a parameter's kEDAClassType value in the set-based path; entries with any
    /// other value are not migrated.
    /// </summary>
    private const int MaterialClassType = 102;
    /// <summary>
    /// Creation codes: the set-based path reads them from kParameterCreationType, and the XML path
    /// derives them from the type attribute. Both paths turn them into mode strings.
    /// </summary>
    private const int CreationByValue = 1;
    private const int CreationByScale = 2;
    private const int CreationByOffset = 3;

    /// <summary>
    /// Returns at once on a null argument. For each .eddb file it creates a new system and compares
    /// it with the systems already recorded for the file. It then either keeps the new system, or
    /// copies its materials into the existing container and deletes it. Example: one recorded
    /// system whose Engineering Data container holds equal materials gets its container refilled,
    /// and the new system is deleted. With no recorded systems, the new system is kept and
    /// recorded.
    /// </summary>
    public static void DoWBDBMigrate(WBDB wbdb, IProtectedContext commandContext)
    {
      if (wbdb == null || commandContext == null)
        return;

      // WBDBMigrate has determined that the migration has been handled. Not to
      // bring the legacy datasystem.
      List<WBFile> files = (List<WBFile>)Manager.GetFilesByExtension(ref wbdb, @".dsdb", true);
      // Any .dsdb file in the database stops the whole method before a single .eddb file is
      // touched, so none of them get a status here.
      if (files.Count > 0)
        return;

      List<WBFile> filesList = (List<WBFile>)Manager.GetFilesByExtension(ref wbdb, @".eddb", true);
      foreach (WBFile file in filesList)
      {
        // Actually, in the legacy world, this should not have gotten here.
        // But still, it appears to have gotten to here.  Report as error and
        // continue on and migrate the next one.
        if (!File.Exists(file.Path))
        {
          // A listed file that is not on disk is still flagged as migrated, with Error status, and
          // the loop moves on to the next file.
          file.MigrationInformation.IsMigrated = true;
          file.MigrationInformation.AddinWhoMigrated = @"EngData";
          file.MigrationInformation.Status = MigrationStatus.Error;
          continue;
        }

        // Load the materials from the migrating legacy file.
        DataContainerReference dcrNewContainer;
        DataReference drNewSystem;
        // On failure the helper has already set the Failed status; continuing skips the status
        // update at the end of the loop, so Failed stands.
        bool success = CreateAndLoadNewEngDataSystem(file, commandContext, out dcrNewContainer, out drNewSystem);
        if (success == false)
          continue;

        // Check if any materials are the same
        bool sameMaterials = file.MigrationInformation.SystemsCreatedByAddin.Count > 0;
        bool anyCompared = false;
        foreach (DataReference drExistingSystem in file.MigrationInformation.SystemsCreatedByAddin)
        {
          // Recorded references that no longer bind to a system are skipped without affecting the
          // result.
          SystemEntity entity = commandContext.Project.TryBind<SystemEntity>(drExistingSystem);
          if (entity == null)
            continue;

          // We do not know if this is the DSDB container.
          DataContainerReference dcrExistingContainer = null;
          foreach (DataContainerReference dcr in entity.ContainsContainers)
          {
            // Only the first container whose type string names the Engineering Data add-in is
            // compared; a system without one is skipped.
            if (commandContext.Project.GetContainerType(dcr) == @"Melmedex.EngineeringData.Commands.Addin:Engineering Data")
            {
              dcrExistingContainer = dcr;
              break;
            }
          }

          // This assumes that the two "Engineering Data" cell systems are the same.
          // Normally, the "Engineering Data" cell system created by the .eddb is exclusively for .eddbs.
          if (dcrExistingContainer != null)
          {
            // Combined with AND, so a single mismatch makes the result false for good.
            sameMaterials &= AreMaterialsTheSame(commandContext, dcrExistingContainer, dcrNewContainer);
            anyCompared = true;
          }
        }
        // Requires at least one comparison: if every recorded system was skipped, the file is
        // treated as different. Example: two recorded systems, one without an Engineering Data
        // container and one that matches, give true; two that both lack one give false.
        sameMaterials &= anyCompared;

        // If the materials are the same, delete the new database;
        // otherwise, go the route in WBDB4.
        if (sameMaterials)
        {
          bool deleteCells = true;
          // Update the cell system to match the new migrating database.
          // However, there is supposed to be only one to delete and replace with the new migrating one.
          foreach (DataReference drExistingSystem in file.MigrationInformation.SystemsCreatedByAddin)
          {
            SystemEntity entity = commandContext.Project.TryBind<SystemEntity>(drExistingSystem);
            if (entity == null)
              continue;

            // We are definitely looking for the EngData cell system now.
            DataContainerReference engDataDcr = null;
            DataContainerReference simModelDcr = null;
            foreach (DataContainerReference dcr in entity.ContainsContainers)
            {
              if (commandContext.Project.GetContainerType(dcr) == @"Melmedex.EngineeringData.Commands.Addin:Engineering Data")
              {
                engDataDcr = dcr;
                break;
              }
            }
            // A second pass finds the first SimulationModel container in the same system; it stays
            // null when there is none and is passed as is to the refresh call.
            foreach (DataContainerReference dcr in entity.ContainsContainers)
            {
              if (commandContext.Project.GetContainerType(dcr) == @"Melmedex.Simulation.Core.Addin:SimulationModel")
              {
                simModelDcr = dcr;
                break;
              }
            }

            if (engDataDcr != null)
            {
              // Every material in the existing container is deleted before the new ones are copied
              // in, so the container ends up with the new file's materials rather than a merge.
              List<DataReference> drMaterials = GetMaterials.InvokeAndWait(commandContext, engDataDcr);
              foreach (DataReference drMaterial in drMaterials)
              {
                DeleteMaterial.InvokeAndWait(commandContext, drMaterial);
              }

              List<DataReference> drNewMaterials = GetMaterials.InvokeAndWait(commandContext, dcrNewContainer);
              foreach (DataReference drMaterial in drNewMaterials)
              {
                DuplicateMaterialInvoker.InvokeAndWait(commandContext, drMaterial, engDataDcr);
              }
              // Parameters are looked up by material name in this container, so they are processed
              // only after the copy has put the materials in place.
              ProcessEDDBParameters(commandContext, wbdb, file.Path, engDataDcr);
              // The model refresh comes last, after materials and parameters are in place.
              SignalRefreshedOnModelInvoker.InvokeAndWait(commandContext, simModelDcr);

            }
          }

          // Delete only this newly created database and not the others.
          if (deleteCells == false)
            continue;

          // The system created for the comparison is removed; the file's list of recorded systems
          // is left unchanged.
          DeleteSystemCommand.InvokeAndWait(commandContext, drNewSystem);
        }
        else
        {
          // When the materials differ or nothing could be compared, the new system is kept and
          // receives the parameters. It is also added to the list that the comparison above reads
          // from.
          ProcessEDDBParameters(commandContext, wbdb, file.Path, dcrNewContainer);
          file.MigrationInformation.SystemsCreatedByAddin.Add(drNewSystem);
        }

        // Reached from both branches; marks the file Migrated.
        file.MigrationInformation.IsMigrated = true;
        file.MigrationInformation.AddinWhoMigrated = @"EngData";
        file.MigrationInformation.Status = MigrationStatus.Migrated;
      }
    }

    /// <summary>
    /// Takes a .eddb file and generates a new EngData system that it resides in.
    /// </summary>
    /// <param name="file"></param>
    /// <param name="commandContext"></param>
    /// <returns>True if success; false otherwise</returns>
    private static bool CreateAndLoadNewEngDataSystem(WBFile file, IProtectedContext commandContext, out DataContainerReference dcrNewContainer, out DataReference drNewSystem)
    {
      // The outputs are cleared first so they are defined on every exit, including the throws
      // below.
      dcrNewContainer = null;
      drNewSystem = null;

      // Load the migrating .eddb file.
      DataContainerReference dcrSchematic = commandContext.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
      // A missing schematic container throws, unlike a failed file read, which returns false.
      if (dcrSchematic == null)
        throw new Exception(Message.Format(@"Could not find the schematic container from the project.")); // This should never be displayed.
      DataReference drTemplate = null;
      // The read lock covers only the template search and is released before the create command
      // runs.
      using (LockHelper.ContainerReadLock(commandContext, dcrSchematic))
      {
        foreach (DataReference drt in commandContext.Project.GetDataReferencesByType(dcrSchematic, @"Template"))
        {
          // The first Template entry named EngData is used; any later ones with that name are
          // ignored.
          if (drt.Name == @"EngData")
          {
            drTemplate = drt;
            break;
          }
        }
      }
      DataReference drNewSys = null;
      // When no template is found, no system is created and dcrNew stays null, which ends in the
      // exception below.
      if (drTemplate != null)
        drNewSys = drNewSystem = CreateSystemFromTemplateCommand.InvokeAndWait(commandContext, drTemplate, @"Engineering Data");
      DataContainerReference dcrNew = null;
      if (drNewSys != null)
      {
        SystemEntity entity = commandContext.Project.TryBind<SystemEntity>(drNewSys);
        if (entity != null)
        {
          // We do not know if this is the DSDB container.
          foreach (DataContainerReference dcr in entity.ContainsContainers)
          {
            if (commandContext.Project.GetContainerType(dcr) == @"Melmedex.EngineeringData.Commands.Addin:Engineering Data")
            {
              // Both the local and the out parameter take the first container of the Engineering
              // Data type.
              dcrNew = dcrNewContainer = dcr;
              break;
            }
          }
        }
      }
      if (dcrNew == null)
        throw new Exception(Message.Format(@"Container not initialized.")); // This should never be displayed.

      // Remove any extant data.
      List<DataReference> drMaterials = GetMaterials.InvokeAndWait(commandContext, dcrNew);
      foreach (DataReference drMaterial in drMaterials)
      {
        DeleteMaterial.InvokeAndWait(commandContext, drMaterial);
      }

      try
      {
        // Any exception from reading the file is caught: the status is set to Failed and false is
        // returned, with both out values already set.
        ReadMaterialsInvoker.InvokeAndWait(commandContext, dcrNew, file.Path, null, null);
      }
      catch (Exception)
      {
        file.MigrationInformation.IsMigrated = true;
        file.MigrationInformation.AddinWhoMigrated = @"EngData";
        file.MigrationInformation.Status = MigrationStatus.Failed;

        return false;
      }

      return true;
    }

    #region Parameters

    /// <summary>
    /// Reads the .eddb XML and recreates its parameters against the variables of materials in
    /// containerRef. Two layouts are handled. A ParameterData element with an id attribute names a
    /// parameter set held by the WBDB, whose entries are only recorded through ParameterMigration.
    /// Without the attribute, Parameter elements carry type, Variable, Property and Material
    /// directly, and parameters are created by command. A missing file or a missing ParameterData
    /// element returns without change.
    /// </summary>
    private static void ProcessEDDBParameters(IProtectedContext commandContext, WBDB wbdb, string eddbFilePath, DataContainerReference containerRef)
    {
      EDContainer edContainer = Util.GetEDContainer(commandContext, containerRef, false);
      // Throws when containerRef does not resolve to an engineering-data container, so callers
      // must pass the Engineering Data container, not the system.
      if (edContainer == null)
        throw new ArgumentException("containerRef argument is not an edContainer.");

      // These hold the values for the current parameter and are reused across iterations; the
      // set-based path fills them by ref.
      int version = 0;
      int enumParamCreation = 0;
      int qualifierType = 0;

      string variableType = null;
      string propertyType = null;
      string materialName = null;

      if (File.Exists(eddbFilePath))
      {
        XmlDocument saveDoc = new XmlDocument();
        // With no resolver, external references in the file are not fetched while it loads.
        saveDoc.XmlResolver = null;
        saveDoc.Load(eddbFilePath);

        bool hasID = false;
        // The presence of the id attribute selects the set-based path; the attribute's text is the
        // set identifier.
        XmlNode parameterNode = saveDoc.SelectSingleNode("//ParameterData/@id");
        if (parameterNode != null)
        {
          hasID = true;
        }
        else
        {
          parameterNode = saveDoc.SelectSingleNode("//ParameterData");
          if (parameterNode == null) 
            return;
        }

        // old workflow - look up Parameter Set for each Material and get all Variables attached with Materials
        if (hasID)
        {
          var innerTextId = parameterNode.InnerText;
          var parametersBySet = wbdb.ParameterMigration.GetParametersBySet(innerTextId);
          if (parametersBySet != null)
          {
            foreach (ParameterR11 p in parametersBySet)
            {
              // All six values must be present and the class type must equal MaterialClassType.
              // The && chain stops at the first missing value, so such an entry is skipped.
              if (p.TryGetNamedValue(@"kEDAClassType", ref version) &&
                p.TryGetNamedValue(@"kParameterCreationType", ref enumParamCreation) &&
                p.TryGetNamedValue(@"Variable Name", ref variableType) &&
                p.TryGetNamedValue(@"VariableData Name", ref propertyType) &&
                p.TryGetNamedValue(@"VariableData Type", ref qualifierType) &&
                p.TryGetNamedValue(@"VariableData Parent Name", ref materialName)
                  && version == MaterialClassType)
              {
                // The read lock guards the whole lookup chain, from the material down to the
                // variable reference.
                using (LockHelper.ContainerReadLock(commandContext, containerRef))
                {
                  IMaterial material = edContainer.Library.GetMaterialByName(materialName);
                  if (material != null)
                  {
                    // Legacy names are converted before lookup. Example: a property named Young's
                    // Modulus becomes property and data type Elasticity, with Isotropic behavior.
                    GetV12Strings(propertyType, variableType,
                      out string v12PropertyType, out string v12PropertyDataType, out string v12DefinitionMethod,
                      out string v12behavior, out string v12VariableType);

                    IMaterialProperty materialProperty = material.GetPropertyByType(v12PropertyType);
                    if (materialProperty != null)
                    {
                      // The qualifier collection is built from the definition method and the
                      // behavior, so both must match the stored data for a hit.
                      IMaterialPropertyData materialPropertyData = materialProperty.GetMaterialPropertyDataByQualifier(v12PropertyDataType, QualifierCollHelper.CreateQualifierColl(v12DefinitionMethod, v12behavior));
                      if (materialPropertyData != null)
                      {
                        IDataVariable variable = materialPropertyData.GetVariableByType(v12VariableType);
                        if (variable != null)
                        {
                          DataReference varRef = variable.GetVariableDataReference();
                          if (varRef != null)
                          {
                            string modeString = @"ParameterValue";
                            // Codes 1, 2 and 3 map to ParameterValue, Scale and Offset; any other
                            // code falls back to ParameterValue.
                            switch (enumParamCreation)
                            {
                              case CreationByValue:
                                modeString = @"ParameterValue";
                                break;
                              case CreationByScale:
                                modeString = @"Scale";
                                break;
                              case CreationByOffset:
                                modeString = @"Offset";
                                break;
                              default:
                                modeString = @"ParameterValue";
                                break;
                            }
                            // In this path the parameter is only recorded with the migration
                            // manager. Its name is the material display name, a space and the
                            // variable type name.
                            wbdb.ParameterMigration.RecordAdditionalR11Parameter(varRef, modeString, material.DisplayName + @" " + variable.TypeName);
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
          else
          {
            // no parameters found - nothing to migrate.
            return;
          }
        }
        // new workflow to extract all parameters from XML with no ParameterSetID
        else
        {
          parameterNode = saveDoc.SelectSingleNode("//ParameterData");
          if (parameterNode != null)
          {
            // just enumerate all parameters and extract needed information - no need to get it per material
            foreach (XmlNode parameterData in parameterNode.SelectNodes("//Parameter"))
            {
              // The loop above uses //Parameter, which XPath resolves from the document root, so
              // every Parameter element in the file is visited. A missing type attribute throws on
              // the indexer, and the catch skips that element; an unknown type string skips it
              // through continue.
              try
              {
                string type = parameterData.Attributes["type"].InnerText;

                switch (type)
                {
                  case "kByValue":
                    enumParamCreation = CreationByValue;
                    break;
                  case "kByScale":
                    enumParamCreation = CreationByScale;
                    break;
                  case "kByOffset":
                    enumParamCreation = CreationByOffset;
                    break;
                  default:
                    continue;
                }
              }
              catch (Exception)
              {
                continue;
              }

              // The Variable, Property and Material children are all required; if any one is
              // missing, the element has no effect.
              XmlNode variableNode = parameterData.SelectSingleNode("./Variable");
              if (variableNode != null)
              {
                variableType = variableNode.InnerText;
                XmlNode propertyNode = parameterData.SelectSingleNode("./Property");
                if (propertyNode != null)
                {
                  propertyType = propertyNode.InnerText;
                  XmlNode materialNode = parameterData.SelectSingleNode("./Material");
                  if (materialNode != null)
                  {
                    materialName = materialNode.InnerText;
                    using (LockHelper.ContainerReadLock(commandContext, containerRef))
                    {
                      IMaterial material = edContainer.Library.GetMaterialByName(materialName);

                      if (material != null)
                      {
                        // Uses the same name translation and lookup chain as the set-based path.
                        GetV12Strings(propertyType, variableType,
                          out string v12PropertyType, out string v12PropertyDataType, out string v12DefinitionMethod,
                          out string v12behavior, out string v12VariableType);

                        IMaterialProperty materialProperty = material.GetPropertyByType(v12PropertyType);
                        if (materialProperty != null)
                        {
                          IMaterialPropertyData materialPropertyData = materialProperty.GetMaterialPropertyDataByQualifier(v12PropertyDataType, QualifierCollHelper.CreateQualifierColl(v12DefinitionMethod, v12behavior));
                          if (materialPropertyData != null)
                          {
                            IDataVariable variable = materialPropertyData.GetVariableByType(v12VariableType);
                            if (variable != null)
                            {
                              DataReference varRef = variable.GetVariableDataReference();
                              // Create variable parameter
                              if (varRef != null)
                              {
                                string creationModeString = @"ParameterValue";
                                switch (enumParamCreation)
                                {
                                  case CreationByValue:
                                    creationModeString = @"ParameterValue";
                                    break;
                                  case CreationByScale:
                                    creationModeString = @"Scale";
                                    break;
                                  case CreationByOffset:
                                    creationModeString = @"Offset";
                                    break;
                                  default:
                                    creationModeString = @"ParameterValue";
                                    break;
                                }
                                DataReference parameterDataReference=null;
                                // The create and set commands run with locks suspended while the
                                // surrounding read lock is still held.
                                using (LockHelper.SuspendLocks(commandContext))
                                {
                                  // Unlike the set-based path, the parameter is created directly,
                                  // with the same name format.
                                  parameterDataReference = Melmedex.ParameterManager.Commands.CreateParameterCommand.InvokeAndWait(commandContext, varRef, 
                                    creationModeString, null, false, null, material.DisplayName + @" " + variable.TypeName);
                                  
                                  // ValueQuantityName - there is an issue when this parameter is derived from properties.
                                  // Ex: R11 youngs modulus quantity type was osPressure.  When you derive this R11 parameter
                                  // the quantity that is imposed is Stress (A different name than osPressure so it was not
                                  // being imported correctly when the file was loaded.
                                  if (creationModeString == @"ParameterValue" || creationModeString == @"Offset")
                                    SetEntityPropertyCommand.InvokeAndWait(commandContext, parameterDataReference, @"ValueQuantityName", variable.QuantityType);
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
          }
        }
      }
    }

    /// <summary>
    /// Translates a legacy property name into property type, property data type, definition method
    /// and behavior, and a legacy variable name into a variable type. By default the input names
    /// pass through with an empty method and behavior, so unlisted names are looked up unchanged.
    /// Example: Reference Temperature gives property Coefficient of Thermal Expansion, data type
    /// Reference Temperature, method Secant and behavior Isotropic.
    /// </summary>
    private static void GetV12Strings(string r11propertyType, string r11variableType, out string propertyType, out string propertyDataType, out string definitionMethod, out string behavior, out string variableType)
    {
      propertyType = r11propertyType;
      propertyDataType = r11propertyType;
      definitionMethod = "";
      behavior = "";
      variableType = r11variableType;

      switch (r11propertyType)
      {
        case "Material Damping Factor":
          // property style
          {
            propertyType = "Damping Factor (β)";
            propertyDataType = "Damping Factor (β)";
          }
          break;
        case "Poisson's Ratio":           // fall through to the next one
        case "Young's Modulus":
          {
            propertyType = "Elasticity";
            propertyDataType = "Elasticity";
            behavior = "Isotropic";
          }
          break;
        case "Alternating Stress":
          {
            propertyType = "Alternating Stress";
            propertyDataType = "Alternating Stress";
          }
          break;
        case "Thermal Expansion":
          {
            propertyType = "Coefficient of Thermal Expansion";
            propertyDataType = "Coefficient of Thermal Expansion";
            definitionMethod = "Secant";
            behavior = "Isotropic";
          }
          break;
        case "Reference Temperature":
          {
            // Here the property type differs from the data type: reference temperature is looked
            // up as data inside the thermal expansion property.
            propertyType = "Coefficient of Thermal Expansion";
            propertyDataType = "Reference Temperature";
            definitionMethod = "Secant";
            behavior = "Isotropic";
          }
          break;
        case "Thermal Conductivity":
          {
            propertyType = "Thermal Conductivity";
            propertyDataType = "Thermal Conductivity";
            behavior = "Isotropic";
          }
          break;
        case "Resistivity":
          {
            propertyType = "Resistivity";
            propertyDataType = "Resistivity";
            behavior = "Isotropic";
          }
          break;
        case "Orthotropic Resistivity":
          {
            propertyType = "Resistivity";
            propertyDataType = "Resistivity";
            behavior = "Orthotropic";
          }
          break;
        // Three spellings, one of them with a double space before Permeability, all map to the
        // same orthotropic permeability property.
        case "Linear Orthotropic Permeability":
        case "Non-Linear Orthotropic Permeability":
        case "Non-Linear Orthotropic  Permeability":
          {
            propertyType = "Relative Permeability";
            propertyDataType = "Relative Permeability";
            behavior = "Orthotropic";
          }
          break;
        case "Linear Hard Magnetic Material":
          {
            propertyType = "Coercive Force & Residual Induction";
            propertyDataType = "Coercive Force & Residual Induction";
          }
          break;
        case "Demagnetization B-H curve":
          {
            propertyType = "Demagnetization B-H Curve";
            propertyDataType = "Demagnetization B-H Curve";
          }
          break;
        case "Mooney-Rivlin 2 Parameter":
          {
            propertyType = "Mooney-Rivlin";
            propertyDataType = "Mooney-Rivlin";
            definitionMethod = "2 Parameter";
          }
          break;
        case "Mooney-Rivlin 3 Parameter":
          {
            propertyType = "Mooney-Rivlin";
            propertyDataType = "Mooney-Rivlin";
            definitionMethod = "3 Parameter";
          }
          break;
        case "Mooney-Rivlin 5 Parameter":
          {
            propertyType = "Mooney-Rivlin";
            propertyDataType = "Mooney-Rivlin";
            definitionMethod = "5 Parameter";
          }
          break;
        case "Mooney-Rivlin 9 Parameter":
          {
            propertyType = "Mooney-Rivlin";
            propertyDataType = "Mooney-Rivlin";
            definitionMethod = "9 Parameter";
          }
          break;
        case "Polynomial 1st order":
          {
            propertyType = "Polynomial";
            propertyDataType = "Polynomial";
            definitionMethod = "1st Order";
          }
          break;
        case "Polynomial 2nd order":
          {
            propertyType = "Polynomial";
            propertyDataType = "Polynomial";
            definitionMethod = "2nd Order";
          }
          break;
        case "Polynomial 3rd order":
          {
            propertyType = "Polynomial";
            propertyDataType = "Polynomial";
            definitionMethod = "3rd Order";
          }
          break;
        case "Yeoh 1st order":
          {
            propertyType = "Yeoh";
            propertyDataType = "Yeoh";
            definitionMethod = "1st Order";
          }
          break;
        case "Yeoh 2nd order":
          {
            propertyType = "Yeoh";
            propertyDataType = "Yeoh";
            definitionMethod = "2nd Order";
          }
          break;
        case "Yeoh 3rd order":
          {
            propertyType = "Yeoh";
            propertyDataType = "Yeoh";
            definitionMethod = "3rd Order";
          }
          break;
        case "Ogden 1st order":
          {
            propertyType = "Ogden";
            propertyDataType = "Ogden";
            definitionMethod = "1st Order";
          }
          break;
        case "Ogden 2nd order":
          {
            propertyType = "Ogden";
            propertyDataType = "Ogden";
            definitionMethod = "2nd Order";
          }
          break;
        case "Ogden 3rd order":
          {
            propertyType = "Ogden";
            propertyDataType = "Ogden";
            definitionMethod = "3rd Order";
          }
          break;
        case "Orthotropic Conductivity":
          {
            propertyType = "Thermal Conductivity";
            propertyDataType = "Thermal Conductivity";
            behavior = "Orthotropic";
          }
          break;
        // All the gasket entries share the Gasket Model property and differ only in data type.
        case "Gasket Parameters":
          {
            propertyType = "Gasket Model";
            propertyDataType = "Gasket Parameters";
          }
          break;
        case "Gasket Compression":
          {
            propertyType = "Gasket Model";
            propertyDataType = "Compression";
          }
          break;
        case "Gasket Linear Unloading":
          {
            propertyType = "Gasket Model";
            propertyDataType = "Linear Unloading";
          }
          break;
        case "Gasket Nonlinear Unloading":
          {
            propertyType = "Gasket Model";
            propertyDataType = "Nonlinear Unloading";
          }
          break;
        case "Gasket Transverse Shear":
          {
            propertyType = "Gasket Model";
            propertyDataType = "Transverse Shear";
          }
          break;
        default:
          {
            propertyType = r11propertyType;
            propertyDataType = r11propertyType;
          }
          break;
      }

      // variable style
      switch (r11variableType)
      {
        // Variable names are mapped independently of the property; only these two change, and all
        // others pass through.
        case "Material Damping Factor":
          variableType = "k-Matrix Damping Multiplier";
          break;
        case "Thermal Expansion":
          variableType = "Coefficient of Thermal Expansion";
          break;
        default:
          variableType = r11variableType;
          break;
      }
    }

    #endregion

    #region Validation

    /// <summary>
    /// Returns true when every material in the first container has a material of the same display
    /// name in the second, and EqualsTo reports the two as equal. Materials present only in the
    /// second container do not affect the result, and an empty first container yields true. Before
    /// comparing, the strain-life data of the second container's materials is pruned, which changes
    /// that container.
    /// </summary>
    private static bool AreMaterialsTheSame(IProtectedContext commandContext, DataContainerReference dcrDSDBContainer, DataContainerReference dcrEDDBContainer)
    {
      if (dcrDSDBContainer == null || dcrEDDBContainer == null)
        throw new ArgumentNullException("Container reference argument is null.");

      // Both containers are read-locked together for the whole comparison.
      DataContainerReference[] drContainers = new[] { dcrDSDBContainer, dcrEDDBContainer };
      bool found = true;
      using (LockHelper.MultiContainerReadLock(commandContext, drContainers))
      {
        // Filled from the second argument, dcrEDDBContainer; in DoWBDBMigrate that is the
        // container just read from the file.
        IMaterialColl existingMaterials = new MaterialCollClass();
        EDContainer existingEdContainer = Util.GetEDContainer(commandContext, dcrEDDBContainer, false);
        if (existingEdContainer != null)
        {
          foreach (MaterialDataObject mdo in existingEdContainer.GetDataObjectsByType<MaterialDataObject>())
          {
            IMaterial material = commandContext.Project.TryBind<IMaterial>(mdo.GetDataReference());
            existingMaterials.Add(material);
          }
        }
        // Filled from the first argument; in DoWBDBMigrate that is the container already in the
        // project.
        IMaterialColl newMaterials = new MaterialCollClass();
        EDContainer newEdContainer = Util.GetEDContainer(commandContext, dcrDSDBContainer, false);
        if (newEdContainer != null)
        {
          foreach (MaterialDataObject mdo in newEdContainer.GetDataObjectsByType<MaterialDataObject>())
          {
            IMaterial material = commandContext.Project.TryBind<IMaterial>(mdo.GetDataReference());
            newMaterials.Add(material);
          }
        }
        // Fix the Strain-Life property before the comparison
        foreach (IMaterial material in existingMaterials)
        {
          // Only the materials from the second container are pruned.
          ValidateStrainLifeProperty(commandContext, material);
        }
        // Check
        foreach (IMaterial eddMaterial in newMaterials)
        {
          // Matching is by display name; the first unequal or missing material stops the loop with
          // false.
          IMaterial dsddMaterial = existingMaterials.GetByName(eddMaterial.DisplayName);
          if (dsddMaterial != null)
          {
            found = eddMaterial.EqualsTo(dsddMaterial);
          }
          else
          {
            found = false;
          }
          if (!found)
            break;
        }
      }

      return found;
    }

    /// <summary>
    /// Deletes a material's Strain-Life Parameters property when either Cyclic Strength Coefficient
    /// or Cyclic Strain Hardening Exponent has no valid first datum, or a first datum of exactly
    /// 0.0. The coefficient is checked first, and after a deletion the method returns without
    /// reading the exponent.
    /// </summary>
    private static void ValidateStrainLifeProperty(IProtectedContext commandContext, IMaterial material)
    {
      if (material == null)
        return;
      IMaterialProperty materialProperty = material.GetPropertyByType(@"Strain-Life Parameters"); // old and new are the same on this name of property
      if (materialProperty == null)
        return;
      // The data is looked up with an empty qualifier collection, so only unqualified data is
      // checked.
      IMaterialPropertyData materialPropertyData = materialProperty.GetMaterialPropertyDataByQualifier(@"Strain-Life Parameters", new QualifierCollClass());
      if (materialPropertyData != null)
      {
        IMaterialVariable cyclicStrengthCoefficient = materialPropertyData.GetMaterialVariableByType(@"Cyclic Strength Coefficient");
        IMaterialVariable cyclicStrainHardeningExponent = materialPropertyData.GetMaterialVariableByType(@"Cyclic Strain Hardening Exponent");

        if (cyclicStrengthCoefficient != null)
        {
          // IsDatumValid is tested first, so DatumColl.Get(0) is read only for a valid datum.
          // Example: a coefficient of 0.0 removes the whole property, not only this variable.
          if (cyclicStrengthCoefficient.IsDatumValid(0) == false || cyclicStrengthCoefficient.DatumColl.Get(0).Value == 0.0)
          {
            // Delete the material property data.
            DataReference drMaterialProperty = materialProperty.GetPropertyDataReference();
            // The delete runs with locks suspended while the caller's multi-container read lock is
            // held.
            using (LockHelper.SuspendLocks(commandContext))
              DeleteMaterialPropertyInvoker.InvokeAndWait(commandContext, drMaterialProperty, "", "");
            return;
          }
        }
        if (cyclicStrainHardeningExponent != null)
        {
          if (cyclicStrainHardeningExponent.IsDatumValid(0) == false || cyclicStrainHardeningExponent.DatumColl.Get(0).Value == 0.0)
          {
            // Delete the material property data.
            DataReference drMaterialProperty = materialProperty.GetPropertyDataReference();
            using (LockHelper.SuspendLocks(commandContext))
              DeleteMaterialPropertyInvoker.InvokeAndWait(commandContext, drMaterialProperty, "", "");
            return;
          }
        }
      }
    }

    #endregion
  }
}
