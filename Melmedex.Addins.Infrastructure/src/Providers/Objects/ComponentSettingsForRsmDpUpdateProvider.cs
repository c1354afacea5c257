/*
 * Wraps the settings entity given at construction and returns its core-limit and serial-only
 * values directly; the shared memory parallel flag is read only when that entity is the extended
 * subtype.
 */
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.Addins.Infrastructure.Providers.Objects
{
    /// <summary>
    /// Reads a component's settings for design point updates through RSM; shared memory
    /// parallel exists only on the extended entity and is false otherwise.
    /// </summary>
    public class ComponentSettingsForRsmDpUpdateProvider : IComponentSettingsForRsmDpUpdateProvider
    {
        private readonly ComponentSettingsForRsmDpUpdateEntity entity;

        public ComponentSettingsForRsmDpUpdateProvider(ComponentSettingsForRsmDpUpdateEntity entity)
        {
            // Rejecting null at construction lets every getter read the entity with no null check
            // of its own.
            if (entity == null)
            {
                throw new System.ArgumentNullException("entity");
            }

            this.entity = entity;
        }

        public int LimitOnNumberOfCores { get { return entity.LimitOnNumberOfCores; } }
        public bool SerialOnly { get { return entity.SerialOnly; } }
        public bool UseLimitOnNumberOfCores { get { return entity.UseLimitOnNumberOfCores; } }

        public bool SharedMemoryParallel
        {
            get
            {
                var extended = entity as ExtendedComponentSettingsForRsmDpUpdateEntity;
                // A plain entity, or an extended one whose flag is off, yields false; the "as"
                // cast gives null rather than throwing on the base type.
                return extended != null && extended.SharedMemoryParallel;
            }
        }
    }
}
