/*
 * Builds the settings entity that the solving infrastructure asks this add-in for; every call
 * returns a new HiddenPollingComponentSolveSettingsEntity for the given name and container.
 */
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Polyflow.Data
{
    public class PolyFlowComponentSolveSettingsEntityFactory : ComponentSolveSettingsEntityFactory
    {
        public override ComponentSolveSettingsForAddinEntity Create(string entityName, DataObjectContainer container)
        {
            return new HiddenPollingComponentSolveSettingsEntity(entityName, container, false);
        }
    }
}
