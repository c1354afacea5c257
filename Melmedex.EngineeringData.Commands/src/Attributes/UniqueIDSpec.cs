using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.EngineeringData.Commands.Attributes
{
    public class UniqueIDSpec : FilePathSpec
    {
        public override string ConvertToJournalString(object value, IExecutionContext context)
        {
            if (value != null && value is string)
            {
                // Base validation can throw for IDs that are not file paths; the raw string is
                // then journaled as a quoted literal.
                try
                {
                    var pfile = base.Validate(value, context) as string;
                    return base.ConvertToJournalString(pfile, context);
                }
                catch (ValidationException)
                {
                    return "\"" + value + "\"";
                }
            }

            return base.ConvertToJournalString(value, context);
        }

        /// <summary>
        /// Every value passes; file-path checks happen only when journaling.
        /// </summary>
        public override object Validate(object value, IExecutionContext context)
        {
            return value;
        }
    }
}
