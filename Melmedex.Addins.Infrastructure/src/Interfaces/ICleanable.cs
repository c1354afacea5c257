/*
 * Interface with a single parameterless Clean method that returns nothing.
 */
namespace Melmedex.Addins.Infrastructure.Interfaces
{
    public interface ICleanable
    {

        void Clean();
    }
}
