/*
 * Passes word that a model assembly source changed to any listener through one shared event
 * object. Callers get that object from Instance and subscribe to ModelAssemblySourceModified.
 * TriggerEvent hands the source and arguments to every subscriber, for example which of geometry,
 * mesh or database changed.
 */
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.ModelAssembly
{
    public abstract class ModelAssemblySourceChangedArgs : System.EventArgs
    {
        public IFullContext Context;
        public string TransferType;
    }

    public class GenericModelAssemblySourceChangedArgs : ModelAssemblySourceChangedArgs
    {
        public bool GeometryModified;
        public bool MeshModified;
        public bool DatabaseModified;
    }

    public class SourceChangedEvent
    {
        private static SourceChangedEvent _event;

        private SourceChangedEvent() { }

        /// <summary>
        /// The first call creates the object and every later call returns that same object. The
        /// private constructor stops other code from making another one.
        /// </summary>
        public static SourceChangedEvent Instance()
        {
            return _event ?? (_event = new SourceChangedEvent());
        }

        public delegate void ModelAssemblySourceChangedEventHandler(object source, ModelAssemblySourceChangedArgs args);

        public event ModelAssemblySourceChangedEventHandler ModelAssemblySourceModified;

        /// <summary>
        /// Event for processing in WB1
        /// </summary>
        public void TriggerEvent(object source, ModelAssemblySourceChangedArgs args)
        {
            // With no subscriber the event field is null, so this check keeps the call from
            // throwing.
            if (ModelAssemblySourceModified != null)
            {
                ModelAssemblySourceModified(source, args);
            }
        }
    }
}
