/*
 * Tells whether a file path belongs to the active design point: the file manager must first see
 * the path as a design point file, and the design point name taken from it must be the active one.
 * Any other path gives false.
 */
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.DesignPoints
{
    public class DesignPointHelper
    {
        internal static bool IsPathCurrentDesignPoint(IFullContext context, string path)
        {
            if (context.Project.FileManager.IsDesignPointFile(path))
            {
                string dpName = context.Project.FileManager.GetDesignPointNameFromFile(path);
                if (context.Project.FileManager.IsActiveDesignPoint(dpName))
                {
                    return true;
                }
            }

            return false;
        }

    }
}
