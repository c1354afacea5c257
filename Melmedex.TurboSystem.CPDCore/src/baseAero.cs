/*
 * Empty abstract base for the aero object that each component receives.
 */
namespace Melmedex.TurboSystem.CPDCore
{
    abstract class baseAero
    {
        internal baseAero()
        { }
    }
}
