/// <summary>
/// The Melmedex.EngineeringData.Commands namespace contains Commands used for the Engineering Data Core module.
/// </summary>
namespace Melmedex.EngineeringData.Commands
{
}
