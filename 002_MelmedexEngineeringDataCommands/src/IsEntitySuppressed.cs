using Melmedex.Ide.Framework.Localization;
using Melmedex.Core.Application;
using Melmedex.Core.Commands;
using Melmedex.Core.Util;
using Melmedex.Core.UnitSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.Nucleus;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Commands.IO;
using Melmedex.EngineeringData.Utilities.DistributedHostUtils;
using Melmedex.EngineeringData.Utilities.Launchers;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Checks if an entity is suppressed.
    /// <para>
    /// <list>
    /// <listheader><term>Valid entities are:</term></listheader>
    /// <item><term>Material</term></item>
    /// <item><term>Material Property</term></item>
    /// <item><term>Material Property Data</term></item>
    /// </list>
    /// </para>
    /// </summary>
    [Query("IsEntitySuppressed", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "IsSuppressed")]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialProperty", "IsSuppressed")]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialPropertyData", "IsSuppressed")]
    public class IsEntitySuppressed : IQuery
    {
        /// <summary>
        /// <para>The entity to check for suppression.</para>
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// <para>Returns true if the entity is suppressed, false otherwise.</para>
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<bool> Suppressed;

        /// <summary>
        /// Writes the result only when the caller supplied an output, so nothing is evaluated or
        /// locked otherwise.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            if(Suppressed != null)
            {
                // Holds a read lock on the entity's container while checking, and releases it on
                // exit even if the check throws.
                using (LockHelper.ContainerReadLock(context, Entity.Container))
                {
                    // The same check serves a material, a material property or property data; the
                    // final argument is passed as true.
                    Suppressed.Set(Util.IsEntitySuppressed(context, Entity, true));
                }
            }
        }
    }
}
