// Host stand-in: the labels of grid cells ("A1" is column A, row 1).
namespace Melmedex.UI.Views
{
    public static class IDManager
    {
        public static string GetAlphabeticLabelFromCoordinate(Coordinate coordinate)
        {
            string letters = string.Empty;
            for (int column = coordinate.Column + 1; column > 0; column = (column - 1) / 26)
                letters = (char)('A' + (column - 1) % 26) + letters;
            return letters;
        }
    }
}
