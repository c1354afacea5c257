// Host stand-in: the cell of a grid a component is drawn in.
namespace Melmedex.UI.Views
{
    public struct Coordinate
    {
        public Coordinate(int row, int column) { Row = row; Column = column; }
        public int Row { get; private set; }
        public int Column { get; private set; }
    }
}
