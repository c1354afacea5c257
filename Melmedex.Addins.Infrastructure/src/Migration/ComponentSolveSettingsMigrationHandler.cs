/*
 * Post-migration step that creates a ComponentSolveSettings entity in every container of one
 * configured type that has none, but only when an older project is being upgraded. The constructor
 * fixes the entity name, the container type and the factory. Migrate reads them for each container
 * it visits and asks the factory to create the entity inside a write lock on that container.
 */
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using System;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Migration
{
  /// <summary>
  /// Creates ComponentSolveSettings objects in containers that lack them
  /// </summary>
  public class ComponentSolveSettingsMigrationHandler : MigrationHandlerBase, IPostMigrationStep
  {
    public ComponentSolveSettingsMigrationHandler(string fullyQualifiedHandlerName, string entityName, string containerType, ComponentSolveSettingsEntityFactory componentSolveSettingsFactory) :
      base(fullyQualifiedHandlerName, "Add a ComponentSolveSettingsEntity to pre v130 projects", PersistenceScope.Shared)
    {
      EntityName = entityName;
      ContainerType = containerType;
      ComponentSolveSettingsFactory = componentSolveSettingsFactory;
    }

    protected string EntityName { get; private set; }
    protected string ContainerType { get; private set; }
    protected ComponentSolveSettingsEntityFactory ComponentSolveSettingsFactory { get; private set; }

    /// <summary>
    /// Does nothing unless a project file exists, the addin's persisted version is below the
    /// inherited target model version, and the scope includes the Shared flag. A null addin throws
    /// ArgumentNullException.
    /// </summary>
    public virtual void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
    {
      var isProject = (context.Project.FileManager.GetProjectFile() != null);
      if (persistableAddin == null)
      {
        throw new ArgumentNullException("persistableAddin");
      }

      if (isProject && persistableAddin.PersistedVersion < TargetPersistableModelVersion && ((scope & PersistenceScope.Shared) == PersistenceScope.Shared))
      {
        foreach (DataContainerReference containerRef in context.Project.GetContainersByType(ContainerType))
        {
          var dataObjContainer = (DataObjectContainer)context.Project.GetContainerObject(containerRef, containerKey);
          var componentSolveSettings = dataObjContainer.GetDataObjectsByType<Melmedex.JobManager.Data.ComponentSolveSettingsEntity>();
          // A single existing entity is enough to skip the container, so running the step again
          // adds no second entity.
          if (componentSolveSettings == null || !componentSolveSettings.Any())
          {
            // The write lock covers only the factory call and is released when the using block
            // disposes it.
            using (context.CommandContext.ContainerWriteLock(dataObjContainer.ContainerReference))
            {
              ComponentSolveSettingsFactory.Create(EntityName, dataObjContainer);
            }
          }
        }
      }
    }
  }
}
