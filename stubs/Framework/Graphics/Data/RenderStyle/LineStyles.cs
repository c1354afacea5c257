// Host stand-in: chart line styles.
using System;

namespace Melmedex.Graphics.Data.RenderStyle
{
    public enum LineStyles { NONE, SOLID_LINE, DASHED_LINE, DOTTED_LINE }
}
