/*
 * Migrates the "Setup" property of ROM setup entities, replacing solver-specific quantity and unit
 * names with names produced by converters looked up by solver name in Templates. The constructor
 * registers ConversionMethod for the "Setup" property with the base handler. ConversionMethod
 * parses the setup string into an ordered dictionary. It rewrites QuantityName and Unit in each
 * entry of the "Results" list, converts the "MeshUnit" value, and copies every other key unchanged
 * in its original order. It then serializes the dictionary back to a string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;

using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Rom.Migration
{
    /// <summary>
    /// Migration handler to convert ROM project data from solver unit notation to workbench unit notation.
    /// </summary>
    public class ConvertSolverUnitMigrationHandler : EntityPropertyValueProjectMigrationHandler
    {
        /// <summary>
        /// Key into the Templates converter tables; fixed for the lifetime of the handler.
        /// </summary>
        private readonly string _solverName;

        /// <summary>
        /// ConvertSolverUnitMigrationHandler
        /// </summary>
        public ConvertSolverUnitMigrationHandler(string handlerName, string solverName, IEnumerable<string> targetContainerTypes)
            : base(handlerName, "Converts the unit names and quantity stored in the ROM setup from the solver names to Workbench names.", PersistenceScope.ProjectFile, targetContainerTypes, "ROMSetup")
        {
            _solverName = solverName;
            // Only the "Setup" property is rewritten; other properties of the entity are left to
            // the base handler.
            RegisterPropertyValueChange("Setup", ConversionMethod);
        }

        private EntityPropertyValueMigrationInfo ConversionMethod(EntityPropertyValueMigrationInfo oldValue)
        {
            Templates.QuantityNameConverter quantityNameMethod;
            // TryGetValue leaves the converter null when the solver has no entry, so each
            // converter is optional independently.
            Templates.GetQuantityConversionMethods.TryGetValue(_solverName, out quantityNameMethod);

            Templates.UnitNameConverter unitNameMethod;
            Templates.GetUnitConversionMethods.TryGetValue(_solverName, out unitNameMethod);

            // When the solver has neither converter, the old value is returned without being
            // parsed at all.
            if (quantityNameMethod == null && unitNameMethod == null)
            {
                //nothing to do.
                return oldValue;
            }

            string newValue;

            // An OrderedDictionary keeps the original key order, so the rewritten setup string
            // lists its keys in the same order.
            OrderedDictionary dictionary = ScriptSyntaxHelper.ConvertStringToDictionary(oldValue.PropertyValue);
            OrderedDictionary migratedDictionary = new OrderedDictionary();

            foreach (DictionaryEntry entry in dictionary)
            {
                // Defaults to the original value, so keys other than "Results" and "MeshUnit" are
                // copied unchanged.
                object value = entry.Value;
                //Mesh Unit is a simple string
                if ((string) entry.Key == "Results")
                {
                   // The "Results" value is a serialized list whose items are themselves
                   // serialized dictionaries, so it is parsed at two levels.
                   IList results = ScriptSyntaxHelper.ConvertStringToList((string)entry.Value);
                   IList migratedResults = new List<string>();

                   foreach (Object result in results)
                   {
                      OrderedDictionary resultDictionary = ScriptSyntaxHelper.ConvertStringToDictionary((string)result);
                      // Each field is rewritten only if its converter exists; with only a unit
                      // converter, Unit changes while QuantityName keeps its solver name.
                      if (quantityNameMethod != null)
                      {
                         resultDictionary["QuantityName"] = quantityNameMethod((string)resultDictionary["QuantityName"]);
                      }
                      if (unitNameMethod != null)
                      {
                         resultDictionary["Unit"] = unitNameMethod((string)resultDictionary["Unit"]);
                      }
                      // Each result is serialized back to a string, so the list keeps the same
                      // item format it was read with.
                      migratedResults.Add(ScriptSyntaxHelper.ConvertDictionaryToString(resultDictionary));
                   }
                   value = ScriptSyntaxHelper.ConvertListToString(migratedResults, false);
                }
                else if ((string) entry.Key == "MeshUnit" && unitNameMethod != null)
                {
                    // "MeshUnit" is converted only when a unit converter exists; a solver with
                    // only a quantity converter leaves it unchanged.
                    value = unitNameMethod((string)entry.Value);   
                }

                // Entries are added in iteration order, which preserves the input key order.
                migratedDictionary.Add(entry.Key, value);
            }

            newValue = ScriptSyntaxHelper.ConvertDictionaryToString(migratedDictionary);

            // The property name is kept from the old value; only the serialized setup text
            // changes.
            return new EntityPropertyValueMigrationInfo(oldValue.PropertyName, newValue);
        }

    }



}
