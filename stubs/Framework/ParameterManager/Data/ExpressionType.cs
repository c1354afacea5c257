// Host stand-in: the kind of a parameter's expression.
namespace Melmedex.ParameterManager.Data
{
    public enum ExpressionType { Unused, Constant, Expression }
}
