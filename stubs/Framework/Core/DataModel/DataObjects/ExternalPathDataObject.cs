// Host stand-in: a data object that stands for a file or folder outside the project's own files.
using System;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract class ExternalPathDataObject : DataObject, IDisposable
    {
        protected ExternalPathDataObject() { }
        protected ExternalPathDataObject(string name, DataObjectContainer container, DataReference target, ExternalPathArchiveOption archiveOption)
            : base(name, container) { Target = target; ArchiveOption = archiveOption; }

        /// <summary>The file's registration the object stands for.</summary>
        public DataReference Target { get; set; }
        public ExternalPathArchiveOption ArchiveOption { get; set; }

        public virtual void Dispose() { Target = null; }
    }
}
