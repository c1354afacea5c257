// Host stand-in: chart fill styles.
using System;

namespace Melmedex.Graphics.Data.RenderStyle
{
    public enum FillStyles { NONE, SOLID }
}
