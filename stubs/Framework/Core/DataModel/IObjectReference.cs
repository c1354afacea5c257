// Host stand-in: something that refers to an object of the data model.
namespace Melmedex.Core.DataModel
{
    public partial interface IObjectReference
    {
    }
}
