// Host stand-in: chart marker styles.
using System;

namespace Melmedex.Graphics.Data.RenderStyle
{
    public enum DotStyles { NONE, CIRCLE_DOTS, SQUARE_DOTS }
}
