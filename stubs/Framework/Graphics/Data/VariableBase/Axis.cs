// Host stand-in: the axis a chart variable is drawn against.
using System;

namespace Melmedex.Graphics.Data.VariableBase
{
    public enum Axis { X, Y }
}
