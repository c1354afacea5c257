// Host stand-in: names a migration handler after the add-in that owns it.
namespace Melmedex.Utilities
{
    public static class Owned
    {
        public static string By<TAddin>(string name) { return typeof(TAddin).FullName + "." + name; }
    }
}
