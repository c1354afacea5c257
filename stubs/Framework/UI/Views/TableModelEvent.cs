// Host stand-in: kinds of changes of a table model.
namespace Melmedex.UI.Views
{
    public enum TableModelEvent
    {
        UPDATE
    }
}
