// Host stand-in: the alignment of a report table cell.
using System;

namespace Melmedex.ProjectReporting.Data
{
    public enum CellJustification { Left, Center, Right }
}
