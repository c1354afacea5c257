/*
 * Post-processes an external file map, a string-to-string Dictionary, with no return value.
 */
#region

using System.Collections.Generic;

#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface IPostProcessSandboxExternalFileMap
    {
        void PostProcessExternalFileMap(Dictionary<string, string> externalFileMap);
    }
}
