// Host stand-in: how a table layout row or column is sized.
namespace Melmedex.UI.Toolkit
{
    public enum TableLayoutSizeType { Absolute, Pixel, Percent, AutoSize }
}
