// Host stand-in: the options of a project or design-point update handed to update commands.
namespace Melmedex.ProjectSchematic.Update
{
    public partial class UpdateOptions
    {
        public bool IsProjectOrDpUpdateViaRsm { get; set; }
        public bool IsDesignPointUpdateViaRsm { get; set; }
        public string RsmQueueName { get; set; }
        public string LicenseStatsId { get; set; }
    }
}
