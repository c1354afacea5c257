/*
 * Collects the distinct input data types that a component template lists as required. It looks up
 * the template by component type name and reads its "RequiredInputTypes" property while holding a
 * read lock on the template's container. The property holds alternative groups, each a list of
 * required-input dictionaries, and each entry is converted through RequiredInput.FromDictionary so
 * its Type can be kept once.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using System;
using System.Collections.Generic;
using CoreMessage = Melmedex.Core.Locale.Message;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    public static class ParseRequiredInputs
    {
        public static List<string> GetAllInputTypes(IFullContext context, string componentType)
        {
            List<string> requiredInputTypes = new List<string>();
            //collect the required input data types
            //get component template
            DataReference componentTemplate = GetComponentTemplateByNameQuery.InvokeAndWait(context, componentType);
            using (context.ContainerReadLock(componentTemplate.Container))
            {
                //Read required inputs for the component
                var requiredInputTypesPropertyValue = context.Project.GetProperty(componentTemplate, "RequiredInputTypes");
                //Component Type--> OR GROUPS --> AND data types
                var orGroups = (List<List<Dictionary<string, object>>>)requiredInputTypesPropertyValue;
                // Groups are flattened no matter which alternative they belong to, so the result
                // keeps first-seen order without duplicates; for example, groups [A, B] and [B, C]
                // give A, B, C.
                foreach (var andGroup in orGroups)
                {
                    foreach (var requiredInputs in andGroup)
                    {
                        var requiredInput = RequiredInput.FromDictionary(requiredInputs);
                        if (!requiredInputTypes.Contains(requiredInput.Type))
                        {
                            requiredInputTypes.Add(requiredInput.Type);
                        }
                    }
                }
            }
            return requiredInputTypes;
        }
    }
}
