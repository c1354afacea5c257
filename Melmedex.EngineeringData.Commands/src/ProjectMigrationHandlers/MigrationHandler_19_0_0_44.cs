using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.Utilities;
using Melviren.TabularData;
using Melmedex.Core.Units;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    /// <summary>
    /// This migration handler deals with the problem that MELMEDEX_BUG_117123 addresses
    /// the fix that was done involved adjusting the Temperature field variable units to match the solver units and didn't work well
    /// altering the units that match the solver units also required modifying the units that correspond to the field variable qualifiers and state
    /// </summary>
    internal class MigrationHandler_19_0_0_44
    {
        private class ProjectHandler : MigrationHandlerBase
        {
            public ProjectHandler()
                : base(Owned.By<Addin>("MigrationHandler_19_0_0_44"))
            {
                TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                PersistenceScope = PersistenceScope.WBProject;
                Description = "Migration called to modify field variable qualifiers Default Data, Upper Limit and Lower Limit to match the Field Units";
            }

            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                if (storage.Name == "Containers")
                {
                    return true;
                }
                if (storage.Name != "Container")
                {
                    return base.Visit(storage, context);
                }
                if (storage.Name != "Container")
                {
                    return false;
                }
                MethodResult<string> containerType = storage.TryReadString("container-type");
                if (!containerType.Success)
                {
                    return false;
                }
                if (containerType.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                {
                    return false;
                }
                MethodResult<string> adaptedEntityMapData = storage.TryReadString("AdaptedEntityMap");
                if (!adaptedEntityMapData.Success)
                {
                    return false;
                }
                string[] adaptedEntityList = adaptedEntityMapData.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);
                StringBuilder newAdaptedEntityMapData = new StringBuilder();
                
                QualifierCollClass originalQualColl = new QualifierCollClass();
                originalQualColl.Add(new QualifierClass() { Name = "Field Variable", Qualification = TEMPERATURE });
                originalQualColl.Add(new QualifierClass() { Name = "Default Data", Qualification = "22" });
                originalQualColl.Add(new QualifierClass() { Name = "Field Units", Qualification = "C" });
                originalQualColl.Add(new QualifierClass() { Name = "Upper Limit", Qualification = PROG_CONTROL });
                originalQualColl.Add(new QualifierClass() { Name = "Lower Limit", Qualification = PROG_CONTROL });
                
                Regex fieldVariableData = new Regex("(\\[typ\\]MaterialVariable\\[/typ\\]\\[mat\\](.*)\\[/mat\\].*\\[var\\].*)\\[qual\\](Field Variable.*)\\[/qual\\](\\[/var\\].*)");

                Dictionary<string, QualifierCollClass> modifiedTempQFV = new Dictionary<string, QualifierCollClass>();

                foreach (string p in adaptedEntityList)
                {
                    Match match = fieldVariableData.Match(p);
                    if (!match.Success)
                    {
                        newAdaptedEntityMapData.Append(p);
                        newAdaptedEntityMapData.Append("$$");
                        continue;
                    }

                    IQualifierColl qualColl = QualifierCollHelper.CreateQualifierColl(Melmedex.EngineeringData.Core.Util.Separator.DecodeString(match.Groups[3].Value));

                    // per the old code, materials containing a Temperature field variable need to behave slightly differently
                    if (qualColl.GetByName("Field Variable").Qualification == TEMPERATURE)
                    {
                        // there is information stored in the temperature field variable in mapData that
                        // needs to be found here before we can perform the conversion
                        string compID = match.Groups[2].Value;

                        // check if the current compID is in our temperature convert dictionary
                        if (modifiedTempQFV.ContainsKey(compID))
                        {
                            qualColl = modifiedTempQFV[compID];
                        }
                        else
                        {
                            QualifierCollClass tempQual = QualifierCollHelper.CreateQualifierColl(originalQualColl.Iterator) as QualifierCollClass;
                            ProjectMigrationUtils.GetTemperatureFieldVariableDefaults(adaptedEntityList, compID, ref tempQual);
                            // add our newly constructed qualifier collection to our temp lists
                            modifiedTempQFV[compID] = tempQual;
                            qualColl = tempQual;

                            Convert(ref qualColl);
                        }
                    }
                    else
                    {
                        Convert(ref qualColl);
                    }
                    
                    string fieldVariableDataParam = Melmedex.EngineeringData.Core.Util.Separator.EncodeString(qualColl.ToString());

                    newAdaptedEntityMapData.Append(match.Groups[1] + "[qual]" + fieldVariableDataParam + "[/qual]" + match.Groups[4]);
                    newAdaptedEntityMapData.Append("$$");
                }
                storage.DeleteValue("AdaptedEntityMap");
                storage.WriteString("AdaptedEntityMap", newAdaptedEntityMapData.ToString(0, Math.Max(0, newAdaptedEntityMapData.Length - "$$".Length)));      //so also need to remove last delimiter of one element of array
                return false;
            }
        }

        private const string TARGET_ED_VERSION = "19.0.0.44";
        private const string TARGET_FW_VERSION = "19.0.30.0";
        private const string PROG_CONTROL = "Program Controlled";
        private const string TEMPERATURE = "Temperature";

        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        /// <summary>
        /// Takes original field variable qualifier information and converts its units from the field units to a solver unit system compatible unit
        /// </summary>
        /// <param name="qualColl">A qualififer collection representing a field variable - will be altered by the function</param>
        private static void Convert(ref IQualifierColl qualColl)
        {
            IQualifier fieldVar = qualColl.GetByName("Field Variable");
            IQualifier defData = qualColl.GetByName("Default Data");
            IQualifier fieldUnits = qualColl.GetByName("Field Units");
            IQualifier upLim = qualColl.GetByName("Upper Limit");
            IQualifier downLim = qualColl.GetByName("Lower Limit");

            if (defData == null || fieldUnits == null || upLim == null || downLim == null)
            {
                // a field variable missing any of its qualifiers is left untransformed
                DebugAssertHelper.Assert(false, "Field Variable found without all of its qualifiers");
                return;
            }

            string fuQual = fieldUnits.Qualification;
            string qType = string.Empty;
            if (fieldVar.Qualification == TEMPERATURE)
            {
                qType = TEMPERATURE;
            }
            else
            {
                qType = Melmedex.EngineeringData.Core.Util.UnitsManagerWrapper.GetQuantityNamesForUnit(fuQual).FirstOrDefault<string>(
                        q => q != TEMPERATURE);
            }
            
            // get the unit compatible with the solver unit system (e.g. Temperature-> C -> DS_SOLV_MKS -> C)
            string qUnit = Melmedex.EngineeringData.Core.Util.UnitsManagerWrapper.GetQuantityUnitForUnitSystem("DS_SOLV_MKS", qType);

            // convert all the values; if not a double something is wrong with the file
            double v = double.MaxValue;

            // Program Controlled values are left unchanged
            if (defData.Qualification != PROG_CONTROL)
            {
                if (!double.TryParse(defData.Qualification, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                {
                    DebugAssertHelper.Assert(false, "Default data qualification not a double.");
                    return;
                }

                // Convert provides the right value for the new units type
                Quantity convertedDataVal = new Quantity(v, qUnit).ConvertUnit(fuQual, qType);
                (qualColl.GetByName("Default Data") as QualifierClass).Qualification = 
                    convertedDataVal.Value.ToString(CultureInfo.InvariantCulture);
            }

            if (downLim.Qualification != PROG_CONTROL)
            {
                double d = double.MaxValue;
                if (!double.TryParse(downLim.Qualification, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    DebugAssertHelper.Assert(false, "Lower limit qualification not a double.");
                    return;
                }
                Quantity convertedDownVal = new Quantity(d, qUnit).ConvertUnit(fuQual, qType);
                (qualColl.GetByName("Lower Limit") as QualifierClass).Qualification = 
                    convertedDownVal.Value.ToString(CultureInfo.InvariantCulture);
            }

            if (upLim.Qualification != PROG_CONTROL)
            {
                double u = double.MaxValue;
                if (!double.TryParse(upLim.Qualification, NumberStyles.Float, CultureInfo.InvariantCulture, out u))
                {
                    DebugAssertHelper.Assert(false, "Upper limit qualification not a double.");
                    return;
                }
                Quantity convertedUpVal = new Quantity(u, qUnit).ConvertUnit(fuQual, qType);
                (qualColl.GetByName("Upper Limit") as QualifierClass).Qualification =
                    convertedUpVal.Value.ToString(CultureInfo.InvariantCulture);
            }
        }

    }
}
