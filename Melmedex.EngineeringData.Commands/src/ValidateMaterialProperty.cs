using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <para>Validates a material property and provides a message in case of invalid data.</para>
    /// </summary>
    [Query(QUERY_NAME, Exposure = ExposureLevel.Public)]
    [DataEntityMethodForJournaling(@"Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialProperty", DATAMETHOD_NAME)]
    [DataEntityMethodForJournaling(@"ignore:Engineering Data Favorite Library", "MaterialProperty", DATAMETHOD_NAME)]
    public class ValidateMaterialProperty : IQuery
    {
        #region Constants

        /// <summary>
        /// The query name constant.
        /// </summary>
        public const string QUERY_NAME = "ValidateMaterialProperty";

        /// <summary>
        /// The data method name constant.
        /// </summary>
        public const string DATAMETHOD_NAME = "IsValid";

        #endregion

        #region Execute Functions

        /// <summary>
        /// Executes the query.
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IQueryContext context)
        {
            // A property with no data sets is reported valid with an empty message.
            bool isValid = true;
            string message = string.Empty;

            // The container read lock is held across the bind and the whole loop, so the property
            // and its data sets are read from one consistent state.
            using (LockHelper.ContainerReadLock(context, MaterialProperty.Container))
            {
                //validate material property value
                var materialProperty = Util.TryBind<IMaterialProperty>(context, MaterialProperty);
                if (materialProperty == null)
                {
                    // A reference that does not bind to a material property is an error, not an
                    // invalid result.
                    throw new ArgumentNullException();
                }

                foreach (IMaterialPropertyData data in materialProperty.MaterialPropertyDatas)
                {
                    // Locks are suspended around each nested validation call so the invoked query
                    // can take its own locks while the outer read lock is still held.
                    using (LockHelper.SuspendLocks(context))
                    {
                        Output<string> error = new Output<string>();
                        // Each data set overwrites the flag, so after the loop it reflects the
                        // last data set checked; the loop stops at the first failure.
                        isValid = ValidateMaterialPropertyDataInvoker.InvokeAndWait(context, Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(data), Material, error);
                        if (!isValid)
                        {
                            message = error.Get();
                            // Only the first failure's message is reported; later data sets are
                            // not checked.
                            break;
                        }
                    }
                }
            }

            // return output
            if (IsValid != null)
            {
                // Both outputs are set only after the lock is released; either may be absent, and
                // each is then skipped.
                IsValid.Set(isValid);
            }

            if (Message != null)
            {
                Message.Set(message);
            }
        }
        #endregion

        #region Parameters

        /// <summary>
        /// The material property to be validated.
        /// </summary>
        [Parameter(IsReturnValue = false)]
        public DataReference MaterialProperty;

        /// <summary>
        ///The parent material of the property.
        /// </summary>
        [Parameter(IsReturnValue = false)]
        public DataReference Material;

        /// <summary>
        /// The flag that indicates if the material property is valid.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<bool> IsValid;

        /// <summary>
        /// The validation failure message.
        /// </summary>
        [Parameter(IsOptional = true)]
        public Output<string> Message;

        #endregion
    }
}
