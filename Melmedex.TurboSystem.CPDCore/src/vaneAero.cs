/*
 * Vane aero record with no members beyond its base aero type.
 */
namespace Melmedex.TurboSystem.CPDCore
{
    class vaneAero : baseAero
    {
        internal vaneAero() { }
    }
}
