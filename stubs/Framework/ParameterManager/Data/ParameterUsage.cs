// Host stand-in: whether a parameter is an input or an output of the design points.
namespace Melmedex.ParameterManager.Data
{
    public enum ParameterUsage { Unused, Input, Output }
}
