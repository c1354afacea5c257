/*
 * Exposes two bool flags for bootstrapping an application and its arguments.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sec.Interfaces
{
    public interface IProvideSecInteractionSettings
    {
        bool BootstrapApplication { get;  }
        bool BootstrapArguments { get;  }
    }
}
