// Host stand-in: how a chart variable is drawn.
namespace Melmedex.Graphics.Data.VariableBase
{
    public enum VariableStyle { LINE, SCATTER, LINE_AND_SCATTER, BAR, VARIABLE_LINE_AND_DOT }
}
