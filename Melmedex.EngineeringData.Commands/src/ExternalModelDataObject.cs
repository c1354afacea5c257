/*
 * A persistent data entity that records an external model file: its name, identifier, unit system,
 * originating application, last change time, a reference to the source file and a changed flag.
 * Its identity rests on UniqueId, which the parameterless constructor sets to a new GUID string.
 * Equality also compares the unit system, application source, change time and file name, while the
 * hash uses UniqueId alone.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EngineeringData.Commands
{
    [DataEntity(EntityType, Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Command, IsPersistent = true)]
    public class ExternalModelDataObject : DataObject
    {
        public const string EntityType = "ExternalModelData";

        [Spec(IsPersistent = true)]
        public string FileName;
        [Spec(IsPersistent = true)]
        public string FileIdentifier;
        [Spec(IsPersistent = true)]
        public string UniqueId;
        [Spec(IsPersistent = true)]
        public string UnitSystem;
        [Spec(IsPersistent = true)]
        public string ApplicationSource;
        [Spec(IsPersistent = true)]
        public DateTime FileLastTimeChange;
        [Spec(IsPersistent = true)]
        public DataReference SourceFile;
        [Spec(IsPersistent = true, Default = false)]
        public bool HasChanged;
        public string FecdbUniqueId { get; set; }

        /// <summary>
        /// FileIdentifier, SourceFile, HasChanged and FecdbUniqueId are not compared, so objects
        /// that differ only in those still compare equal.
        /// </summary>
        protected bool Equals(ExternalModelDataObject other)
        {
            return string.Equals(UniqueId, other.UniqueId)
                   && string.Equals(UnitSystem, other.UnitSystem) 
                   && string.Equals(ApplicationSource, other.ApplicationSource) 
                   && DateTime.Equals(FileLastTimeChange, other.FileLastTimeChange)
                   && string.Equals(FileName, other.FileName);
        }

        public ExternalModelDataObject(DataObjectContainer owningContainer) : base(owningContainer)
        {
        }

        public ExternalModelDataObject()
        {
            UniqueId = Guid.NewGuid().ToString();
        }

        public override bool Equals(object obj)
        {
            var externalModelDataObject = obj as ExternalModelDataObject;
            // A null argument or an object of any other type fails the cast and compares unequal.
            if (ReferenceEquals(externalModelDataObject, null)) return false;
            return Equals(externalModelDataObject);
        }

        public override int GetHashCode()
        {
            // Hashing UniqueId alone stays consistent with Equals, because equal objects must
            // share the same UniqueId.
            return UniqueId.GetHashCode();
        }
    }
}
