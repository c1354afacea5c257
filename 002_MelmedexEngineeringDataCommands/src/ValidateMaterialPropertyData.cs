using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Library;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.UtilsHelper;
using Microsoft.Win32;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <para>Validates a material property data and provides a message in case of invalid data.</para>
    /// </summary>
    [Query("ValidateMaterialPropertyData", Exposure = ExposureLevel.Public)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialPropertyData", "IsValid")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialPropertyData", "IsValid")]
    public class ValidateMaterialPropertyData : IQuery
    {

        /// <summary>
        /// <para>The material property data to be validated. </para>
        /// </summary>
        [Parameter]
        public DataReference MaterialPropertyData;

        /// <summary>
        /// <para> The parent material of the material property data. </para>
        /// </summary>
        [Parameter]
        public DataReference Material;

        /// <summary>
        /// <para>The flag that indicates if the material property data is valid.</para>
        /// </summary>
        [Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<bool> IsValid;

        /// <summary>
        /// <para> The validation failure message.</para>
        /// </summary>
        [Parameter(IsOptional = true)]
        public Output<string> Message;

        /// <summary>
        /// Takes the container read lock before binding and validating, so both lookups and the
        /// validation read the data under one lock.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            using (LockHelper.ContainerReadLock(context, this.MaterialPropertyData.Container))
            {
                // Both references must resolve, to a variable table and to a material, or the
                // query throws before validating; the thrown exception carries no parameter name.
                if (Util.TryBind<IVariableTable>(context, MaterialPropertyData) == null)
                {
                    throw new ArgumentNullException();
                }
                if (Util.TryBind<IMaterial>(context, Material) == null)
                {
                    throw new ArgumentNullException();
                }


                bool valid = false;
                string message = string.Empty;
                // The initial values are overwritten here; the message comes only from the out
                // parameter of the validation call.
                valid = ValidationUtil.GetValidation(context, MaterialPropertyData, out message);
                // Both outputs are optional, so each is set only when the caller supplied it;
                // validation runs even if neither was requested.
                if (Message != null)
                {
                    Message.Set(message);
                }

                if (IsValid != null)
                {
                    IsValid.Set(valid);
                }
            }
        }
    }
}
