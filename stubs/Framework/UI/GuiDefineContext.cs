// Host stand-in: what the host hands an add-in's GUI side: registration of its GUI operations and images.
using System.Collections.Generic;
using System.Reflection;

namespace Melmedex.UI
{
    public partial class GuiDefineContext
    {
        public List<System.Type> Operations { get; } = new List<System.Type>();
        public List<string> ImageDirectories { get; } = new List<string>();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RegisterAllFromExecutingAssembly() { RegisterAllFromAssembly(Assembly.GetCallingAssembly()); }

        /// <summary>Keeps every concrete class of the assembly that is a GUI operation or menu entry, also with the UI manager.</summary>
        public void RegisterAllFromAssembly(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes())
                if (!type.IsAbstract && type.GetInterface("IGuiOperationContainer") != null)
                {
                    Operations.Add(type);
                    UIManager.Instance.RegisterOperation(type);
                }
        }

        public void RegisterImageDirectory(string directory) { ImageDirectories.Add(directory); }
    }
}
