// Host stand-in: members part 002 calls.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class DataContainerReference
    {
        public bool IsAlive { get { var p = ProjectHolder.Current; return p != null && p.HasContainer(this); } }
        /// <summary>The name without the " 1", " 2" ... the project adds to make it unique.</summary>
        public string BaseName { get { return Name == null ? null : System.Text.RegularExpressions.Regex.Replace(Name, @" \d+$", ""); } }
        public string FormatComponentDisplayName() { var p = ProjectHolder.Current; return (p == null ? null : p.GetContainerDisplayName(this)) ?? Name; }
    }
}
