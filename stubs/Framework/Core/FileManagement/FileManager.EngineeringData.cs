// Host stand-in: members part 002 calls.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {

        /// <summary>Copies a file to "name.bak" beside it.</summary>

    }
}
