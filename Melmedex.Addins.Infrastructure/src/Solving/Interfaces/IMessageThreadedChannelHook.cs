/*
 * Extends the channel hook with Initialize and Shutdown, plus RequiresWork, CallbackFrequency and
 * DoBackgroundWork for background work.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface IMessageThreadedChannelHook : IChannelHook
    {
        bool RequiresWork { get; }

        int CallbackFrequency { get; }

        void DoBackgroundWork();

        void Initialize();

        void Shutdown();
    }
}
