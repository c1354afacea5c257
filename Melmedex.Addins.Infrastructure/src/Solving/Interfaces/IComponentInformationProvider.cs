/*
 * Component settings that combine parallel and license information with flags for an RSM update,
 * communication, and stdout and stderr capture.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface IComponentInformationProvider : IParallelInformationProvider, ILicenseInformationProvider
    {
        bool IsRsmUpdate { get; }
        bool EnableCommunication { get; }
        bool EnableCaptureStdout { get; }
        bool EnableCaptureStderr { get; }
    }
}
