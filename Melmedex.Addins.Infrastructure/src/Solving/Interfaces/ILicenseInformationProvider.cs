/*
 * Exposes one string property, LicenseStatsId, for license information.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface ILicenseInformationProvider
    {
        string LicenseStatsId { get; }
    }
}
