// Host stand-in: the context of a running command as events carry it ("CommandContext" data).
namespace Melmedex.Core.Commands
{
    public interface CommandContext : IFullContext { }
}
