/*
 * Adds a results-file reference and a StaticDataTypeEnumeration value to the base participant. The
 * value constructors first let the base build the region and variable references and then store
 * these two values. The copy constructor copies the results-file reference as is, while the base
 * copy constructor duplicates regions and variables into the new container.
 * WriteMemberDataToString extends the base text with the file's "Location" property and the data
 * type.
 */
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using System.Collections.Generic;
using System.Globalization;
using System.Text;


namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
    /// <summary>
    /// Abstract base for participants whose data is described by a results file of a given
    /// StaticDataTypeEnumeration kind.
    /// </summary>
    [DataEntity("SystemCouplingStaticDataParticipant", Exposure = ExposureLevel.Local)]
    public abstract class SystemCouplingStaticDataParticipant : SystemCouplingParticipant, IWriteMemberDataToString
    {
        #region public properties

        /// <summary>Reference to the .res file that contains all the static data information for this participant.</summary>
        [DesignPointFile(DesignPointMap = true)]
        [Spec(Default = null, Usage = SpecUsage.Required, Exposure = ExposureLevel.Global)]
        public DataReference ResultsFile
        {
            get { return resultsFile; }
            set { resultsFile = value; }
        }

        [Spec(Usage = SpecUsage.Required, Exposure = ExposureLevel.Global, Default = 0)]
        public StaticDataTypeEnumeration ResultsFileType
        {
            get { return resultsFileType; }
            set { resultsFileType = value; }
        }

        #endregion public properties

        #region members

        /// <summary>
        /// Reference to the .res file containing all of the static data necessary for this participant.
        /// </summary>
        private DataReference resultsFile;

        /// <summary>Indicates whether the results file contains nodal or elemental data.</summary>
        private StaticDataTypeEnumeration resultsFileType;

        #endregion members

        #region constructors

        /// <summary>
        /// Forwards with null times and steps, so only the results file and its type are added to
        /// what the shorter base constructor would set.
        /// </summary>
        protected SystemCouplingStaticDataParticipant(string internalName,
                                                      string displayName,
                                                      UnitSystemType unitSystem,
                                                      UnitSystemBaseUnitsType baseUnits,
                                                      IEnumerable<SystemCouplingRegion> regions,
                                                      IEnumerable<SystemCouplingVariable> variables,
                                                      DataReference resultsFile,
                                                      StaticDataTypeEnumeration resultsFileType,
                                                      DataObjectContainer container)
            : this(internalName, displayName, unitSystem, baseUnits, regions,
                   variables, resultsFile, resultsFileType, null, null, container)
        {
        }

        /// <summary>
        /// The base constructor runs first and fills the common fields and reference sets; only
        /// then are the results file and its type stored.
        /// </summary>
        protected SystemCouplingStaticDataParticipant(
            string internalName,
            string displayName,
            UnitSystemType unitSystem,
            UnitSystemBaseUnitsType baseUnits,
            IEnumerable<SystemCouplingRegion> regions,
            IEnumerable<SystemCouplingVariable> variables,
            DataReference resultsFile,
            StaticDataTypeEnumeration resultsFileType,
            List<double> times,
            List<int> steps,
            DataObjectContainer container)
            : base(internalName, displayName, unitSystem, baseUnits, regions, variables, times, steps, container)
        {
            this.resultsFile = resultsFile;
            this.resultsFileType = resultsFileType;
        }

        /// <summary>
        /// Leaves both the results-file reference and the base members at defaults, like the base
        /// name-only constructor.
        /// </summary>
        protected SystemCouplingStaticDataParticipant(string name, DataObjectContainer container) : base(name, container)
        {
        }

        /// <summary>Copy constructor.</summary>
        protected SystemCouplingStaticDataParticipant(DataObjectContainer container, SystemCouplingStaticDataParticipant other)
            : base(container, other)
        {
            // Unlike regions and variables, the results file is not duplicated; the copy holds the
            // same DataReference as the original.
            resultsFile = other.resultsFile;
            resultsFileType = other.resultsFileType;
        }

        #endregion constructors


        /// <summary>
        /// Declared with new, so it hides rather than overrides the base method: a call made
        /// through a SystemCouplingParticipant-typed variable runs the base version and omits the
        /// results-file line. This class lists IWriteMemberDataToString again, so interface calls
        /// on it reach this method.
        /// </summary>
        public new string WriteMemberDataToString()
        {
            var sb = new StringBuilder(base.WriteMemberDataToString());
            // Reads the "Location" property of the referenced results file through the current
            // query context.
            var filename = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, resultsFile, "Location");
            // No leading newline is added, but the base text already ends each entry with one, so
            // this goes on its own line. No trailing newline follows it.
            sb.AppendFormat(CultureInfo.InvariantCulture, "ResultsFileName: {0} ResultsFileType: {1}", filename, resultsFileType);
            return sb.ToString();
        }
    }
}
