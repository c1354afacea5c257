// Host stand-in: members part 001 calls.
namespace Melmedex.Core.Addins
{
    public partial class PersistableAddinBase
    {
        /// <summary>The model version of the add-in the opened project was saved with.</summary>
        public System.Version PersistedVersion { get; set; } = new System.Version(0, 0);
    }
}
