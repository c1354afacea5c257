/*
 * Two-value enum; Input is 0, so it is the default value.
 */
namespace Melmedex.Addins.Infrastructure.DesignPoints
{
    public enum ParameterType
    {
        Input,
        Output,
    }
}
