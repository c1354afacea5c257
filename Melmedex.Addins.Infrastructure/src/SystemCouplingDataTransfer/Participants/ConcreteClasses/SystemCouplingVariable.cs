/*
 * Stores one coupling variable as a data object: internal name, display text, physical type, data
 * type and exposure. Regions refer to variables only by internal name, so InternalName is the key
 * they match on. Copying into another container duplicates every field into a new object with the
 * same Name.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    /// <summary>
    /// Holds all the data associated with a Variable
    /// </summary>
    [DataEntity(
        "SystemCouplingVariable",
        Exposure = ExposureLevel.Invisible,
        JournalVariableName = "variable",
        ReuseJournalVariables = false)]
    public sealed class SystemCouplingVariable : DataObject, ICopyableToContainer, IWriteMemberDataToString
    {
        /// <summary>
        /// Used both as the data object Name and as the key that regions' variable-name lists match
        /// against.
        /// </summary>
        private string internalName;
        private string physicalType;
        /// <summary>
        /// Exposed through the DataType property rather than under its own name.
        /// </summary>
        private DataTypeEnumeration tensorType;
        private VariableExposure exposure;

        /// <summary>
        /// Exposure is not set here, so it keeps the enum's default value.
        /// </summary>
        public SystemCouplingVariable(string internalName, string displayName, string physicalType, DataTypeEnumeration tensorType, DataObjectContainer container) :
            base(internalName, container)
        {
            DisplayText = displayName;
            this.internalName = internalName;
            this.physicalType = physicalType;
            this.tensorType = tensorType;
        }

        /// <summary>
        /// Same as the previous constructor but also sets exposure.
        /// </summary>
        public SystemCouplingVariable(string internalName, string displayName, string physicalType, DataTypeEnumeration tensorType, VariableExposure exposure, DataObjectContainer container) :
                    base(internalName, container)
        {
            DisplayText = displayName;
            this.internalName = internalName;
            this.physicalType = physicalType;
            this.tensorType = tensorType;           
            this.exposure = exposure;
        }

        /// <summary>
        /// Name-only constructor: every field stays at its default, so the strings are null.
        /// </summary>
        public SystemCouplingVariable(
            string name,
            DataObjectContainer container) :
            base(name, container)
        { }

        /// <summary>
        /// Used by CopyToContainer; the fields are strings and enum values, so the copy shares no
        /// mutable state with the original.
        /// </summary>
        private SystemCouplingVariable(DataObjectContainer container, SystemCouplingVariable other) :
            base(other.Name, container)
        {
            DisplayText = other.DisplayText;
            internalName = other.internalName;
            physicalType = other.physicalType;
            tensorType = other.tensorType;
            exposure = other.exposure;
        }

        [Spec(Default = null,
            Usage = SpecUsage.Read,
            Exposure = ExposureLevel.Invisible)]
        public string InternalName
        {
            get { return internalName; }
            set { internalName = value; }
        }

        [Spec(Default = null,
            Usage = SpecUsage.Read,
            Exposure = ExposureLevel.Invisible)]
        public string PhysicalType
        {
            get { return physicalType; }
            set { physicalType = value; }

        }

        [Spec(Default = null,
            Usage = SpecUsage.Read,
            Exposure = ExposureLevel.Invisible,
            SpecType = typeof(EnumSpec<DataTypeEnumeration>))]
        public DataTypeEnumeration DataType
        {
            get { return tensorType; }
            set { tensorType = value; }
        }

        [Spec(Default = VariableExposure.Standard,
           Usage = SpecUsage.Read,
           Exposure = ExposureLevel.Invisible,
           SpecType = typeof(EnumSpec<VariableExposure>))]
        public VariableExposure Exposure
        {
            get { return exposure; }
            set { exposure = value; }
        }



        /// <summary>
        /// copyArgs is ignored; the copy keeps this variable's Name and only its reference is
        /// returned.
        /// </summary>
        public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            var copy = new SystemCouplingVariable(container, this);

            return copy.GetDataReference();
        }

        public string WriteMemberDataToString()
        {
            // Returns a single line formatted with the current culture, whereas the region's dump
            // uses the invariant culture; enum fields print as their member names.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "InternalName: {0} DisplayName: {1} PhysicalType: {2} DataType: {3} Exposure: {4}",
                internalName, DisplayText, physicalType, tensorType, exposure);
        }

    }
}
