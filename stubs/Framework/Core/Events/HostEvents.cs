// Host stand-in: the events the host itself publishes (project saved and replaced, design points switched and
// updated, systems deleted), each with the running command's context as "CommandContext".
namespace Melmedex.Core.Events
{
    public static class HostEvents
    {
        /// <summary>Publishes the event to the framework's event manager; data are name/value pairs.</summary>
        public static void Publish(string name, string topic, string source, params object[] data)
        {
            Publish(new StandardEvent(name, topic, source), data);
        }

        public static void Publish(StandardEvent published, params object[] data)
        {
            var manager = EventManager.FrameworkInstance;
            if (manager == null) return;
            published.AddData("CommandContext", Commands.CurrentContext.AsWriteContext);
            for (int i = 0; i + 1 < data.Length; i += 2) published.AddData((string)data[i], data[i + 1]);
            manager.PublishAndWait(published);
        }
    }
}
