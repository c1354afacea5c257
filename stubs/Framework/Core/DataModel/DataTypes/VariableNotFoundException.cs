// Host stand-in: thrown when coupling data names a variable it does not define.
namespace Melmedex.Core.DataModel.DataTypes
{
    public class VariableNotFoundException : System.Exception
    {
        public VariableNotFoundException(string message) : base(message) { }
    }
}
