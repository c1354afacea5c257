/*
 * File-path spec for data-source arguments, which are either plain file paths or provider paths
 * joined by "::". For a disk-provider path, both Validate and ConvertToJournalString split the
 * path, hand only the third, local-file part to the FilePathSpec base, and rejoin the first two
 * parts unchanged. Other valid provider paths pass through as they are. Validate throws
 * ValidationException for a non-empty string that is not a valid data-source path, whereas
 * journaling falls back to the base conversion.
 */
using System;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.EngineeringData.Commands.Attributes
{
    using Melmedex.EngineeringData.DataProvider;

    public class DataSourceSpec : FilePathSpec
    {
        public override string ConvertToJournalString(object value, IExecutionContext context)
        {
            if (value != null && value is string)
            {
                string v = (string) value;
                if (DataProviderManager.IsValidDataSourcePath(v))
                {
                    if (DataProviderManager.DiskUtil.DataSourceIsFromDiskProvider(v))
                    {
                        string[] separators = {"::"};
                        // RemoveEmptyEntries drops empty segments, so "A::B::C:\x.dat" yields
                        // ["A", "B", "C:\x.dat"]; a single colon does not split.
                        string[] splitPath = v.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                        v = splitPath[2];
                        string value1 = base.ConvertToJournalString(v, context);

                        return "\"" + splitPath[0] + "::" + splitPath[1] + "::\"+" + value1;
                    }

                    // Valid non-disk data-source paths are journaled as a quoted literal.
                    return "\"" + v + "\"";
                }

                // A string that is not a valid data-source path is journaled like any other file
                // path.
                return base.ConvertToJournalString(v, context);
            }

            return base.ConvertToJournalString(value, context);
        }

        public override object Validate(object value, IExecutionContext context)
        {
            if (value == null)
            {
                return value;
            }
            
            value = ConvertToImplementationType(value, context);

            string inputPath = (string) value;

            // An empty path is returned without any form check.
            if (inputPath == string.Empty)
            {
                return value;
            }

            if (DataProviderManager.IsValidDataSourcePath(inputPath))
            {
                if (DataProviderManager.DiskUtil.DataSourceIsFromDiskProvider(inputPath))
                {
                    string[] separators = {"::"};
                    string[] splitPath = inputPath.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    string localPath = splitPath[2];
                    // Only the local file goes through base validation, and its result replaces
                    // the file part while the provider prefix is reattached as it was.
                    string pfile = base.Validate(localPath, context) as string;
                    return splitPath[0] + "::" + splitPath[1] + "::" + pfile;
                }

                return value;
            }

            throw new ValidationException(SystemMessage.Format("DataSource '{0}' has an invalid form.", new object[] { value }));
        }
    }
}
