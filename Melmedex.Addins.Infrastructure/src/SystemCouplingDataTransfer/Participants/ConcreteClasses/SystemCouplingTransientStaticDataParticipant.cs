/*
 * Declares the transient static-data participant type: a static-data participant that also carries
 * times and steps. Its text dump extends the base's with the Times list.
 */
using System.Collections.Generic;
using System.Text;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Units.Commands;


namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    /// <summary>
    /// Holds all the data representing a Transient Static Data Participant
    /// </summary>
    [DataEntity(
        "SystemCouplingTransientStaticDataParticipant",
        Exposure = ExposureLevel.Invisible,
        JournalVariableName = "participant")]
    public sealed class SystemCouplingTransientStaticDataParticipant : SystemCouplingStaticDataParticipant, ICopyableToContainer, IWriteMemberDataToString
    {
        /// <summary>
        /// All arguments go unchanged to the base, including the results file, its type, times and
        /// steps.
        /// </summary>
        public SystemCouplingTransientStaticDataParticipant(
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
            DataObjectContainer container) :
            base(internalName, displayName, unitSystem, baseUnits, regions, variables, resultsFile, resultsFileType, times, steps, container)
        {
        }

        public SystemCouplingTransientStaticDataParticipant(string name,
            DataObjectContainer container) :
            base(name, container)
        {}

        /// <summary>
        /// Used only by CopyToContainer; the base copies the state from other.
        /// </summary>
        private SystemCouplingTransientStaticDataParticipant(DataObjectContainer container, SystemCouplingTransientStaticDataParticipant other) :
            base(container, other)
        { }

        /// <summary>
        /// copyArgs is ignored; only the new copy's reference is returned.
        /// </summary>
        public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            var participant = new SystemCouplingTransientStaticDataParticipant(container, this);

            return participant.GetDataReference();
        }

        /// <summary>
        /// Hides the base method with new. Because this class lists IWriteMemberDataToString
        /// itself, calls through that interface reach this version, while calls through a
        /// base-typed reference reach the base's. It appends the times with the invariant culture
        /// after the base text: times 0.5 and 1 add "Times: 0.5 1", with no trailing newline.
        /// </summary>
        public new string WriteMemberDataToString()
        {
            StringBuilder builder = new StringBuilder(base.WriteMemberDataToString());

            builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "Times:");
            foreach (var time in Times)
            {
                builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " {0}", time);
            }

            return builder.ToString();
        }
    }
}
