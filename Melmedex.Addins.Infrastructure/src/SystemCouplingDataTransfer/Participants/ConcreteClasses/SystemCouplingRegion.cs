/*
 * Stores one coupling region as a data object: its internal name, display text, topology and the
 * internal names of the variables it sends and receives. Variables are kept only by name. To
 * resolve them, the region scans its container for the participant whose region references include
 * this region, then filters that participant's variables or variable references against the stored
 * names. Results therefore depend on the region already being registered with a participant in the
 * same container, and come back empty otherwise.
 */
using System.Text;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Addins.Infrastructure.Interfaces;
using System;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.Linq;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    /// <summary>
    /// Holds all the data associated with a Region
    /// </summary>
    [DataEntity(
        "SystemCouplingRegion",
        Exposure = ExposureLevel.Invisible,
        JournalVariableName = "region")]
    public sealed class SystemCouplingRegion : DataObject, ICopyableToContainer, IWriteMemberDataToString
    {
        /// <summary>
        /// Kept apart from the data object Name, though the constructors that set it take both from
        /// the same value.
        /// </summary>
        private string internalName;
        private TopologyType topology;
        /// <summary>
        /// Both lists hold internal names, matched against SystemCouplingVariable.InternalName;
        /// they stay null when the name-only constructor is used and nothing sets them later.
        /// </summary>
        private List<string> outputVariableNames;
        private List<string> inputVariableNames;

        /// <summary>
        /// Keeps the passed lists themselves rather than copies, so later edits by the caller to
        /// those lists are seen by this region.
        /// </summary>
        public SystemCouplingRegion(string internalName, string displayName, TopologyType topology, List<string> outputVariableNames, List<string> inputVariableNames, DataObjectContainer container) :
            base(internalName, container)
        {
            DisplayText = displayName;
            this.internalName = internalName;
            this.topology = topology;
            this.outputVariableNames = outputVariableNames;
            this.inputVariableNames = inputVariableNames;
        }

        /// <summary>
        /// Chains to the name-list constructor with two fresh lists, then fills them with each
        /// variable's InternalName in the given order; both variable sequences must be non-null or
        /// the foreach throws.
        /// </summary>
        public SystemCouplingRegion(string internalName, string displayName, TopologyType topology, List<SystemCouplingVariable> outputVariables, List<SystemCouplingVariable> inputVariables, DataObjectContainer container) :
            this(internalName, displayName, topology, new List<string>(), new List<string>(), container)
        {
            foreach (var variable in outputVariables)
            {
                outputVariableNames.Add(variable.InternalName);
            }

            foreach (var variable in inputVariables)
            {
                inputVariableNames.Add(variable.InternalName);
            }
        }

        /// <summary>
        /// Sets only Name and container; topology keeps its enum default and both name lists stay
        /// null.
        /// </summary>
        public SystemCouplingRegion(
            string name,
            DataObjectContainer container) :
            base(name, container)
        { }

        /// <summary>
        /// Used by CopyToContainer. The copy shares the original's two list instances, so adding a
        /// name to one region's list shows up in the other's.
        /// </summary>
        private SystemCouplingRegion(DataObjectContainer container, SystemCouplingRegion other) :
            base(other.Name, container)
        {
            DisplayText = other.DisplayText;
            internalName = other.internalName;
            topology = other.topology;
            outputVariableNames = other.outputVariableNames;
            inputVariableNames = other.inputVariableNames;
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
            Exposure = ExposureLevel.Invisible,
            SpecType = typeof(EnumSpec<TopologyType>))]
        public TopologyType Topology
        {
            get { return topology; }
            set { topology = value; }
        }

        [Spec(
            Usage = SpecUsage.Read,
            Exposure = ExposureLevel.UserVisible)]
        public List<string> OutputVariableNames
        {
            get { return outputVariableNames; }
            set { outputVariableNames = value; }
        }

        [Spec(
            Usage = SpecUsage.Read,
            Exposure = ExposureLevel.UserVisible)]
        public List<string> InputVariableNames
        {
            get { return inputVariableNames; }
            set { inputVariableNames = value; }
        }

        /// <summary>
        /// Gets the variables of this region which are outgoing variables
        /// </summary>
        /// <returns>An ordered list of SystemCouplingVariables</returns>
        public IList<SystemCouplingVariable> GetOutputVariables()
        {
            return GetVariableList(outputVariableNames);
        }

        /// <summary>
        /// Gets the variables of this region which are incoming variables
        /// </summary>
        /// <returns>An ordered list of SystemCouplingVariables</returns>
        public IList<SystemCouplingVariable> GetInputVariables()
        {
            return GetVariableList(inputVariableNames);
        }

        /// <summary>
        /// Gets the data references of the variables of this region which are outgoing variables
        /// </summary>
        /// <returns>An ordered list of variable data references</returns>
        public IList<DataReference> GetOutputVariableReferences()
        {
            return GetVariableReferenceList(outputVariableNames);
        }

        /// <summary>
        /// Gets the data references of the variables of this region which are incoming variables
        /// </summary>
        /// <returns>An ordered list of variable data references</returns>
        public IList<DataReference> GetInputVariableReferences()
        {
            return GetVariableReferenceList(inputVariableNames);
        }

        /// <summary>
        /// copyArgs is not read; the copy keeps this region's Name, lives in the target container,
        /// and only its reference is returned.
        /// </summary>
        public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            var copy = new SystemCouplingRegion(container, this);

            return copy.GetDataReference();
        }

        public string WriteMemberDataToString()
        {
            // One labelled line per field, formatted with the invariant culture. Names follow
            // their label, each after a space: names a and b give "OutputVariableMpcNames: a b"
            // and a newline. A null list prints the label alone.
            StringBuilder builder = new StringBuilder();

            builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "InternalName: {0}\n", internalName);
            builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "DisplayName: {0}\n", DisplayText);
            builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "Topology: {0}\n", topology);

            builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "OutputVariableMpcNames:");
            if (outputVariableNames != null)
            {
                foreach (var name in outputVariableNames)
                {
                    builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " {0}", name);
                }
            }
            builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "\n");

            // This line gets no closing newline, so the text ends right after the last input name.
            builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "InputVariableMpcNames:");
            if (inputVariableNames != null)
            {
                foreach (var name in inputVariableNames)
                {
                    builder.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " {0}", name);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Walks the owning participant's Variables in their order and keeps those whose
        /// InternalName is in variableNames, so the result follows participant order: names [B, A]
        /// against variables [A, B, C] give [A, B]. Names with no matching variable are dropped,
        /// and the list is empty when no participant owns this region.
        /// </summary>
        private IList<SystemCouplingVariable> GetVariableList(List<string> variableNames)
        {
            IList<SystemCouplingVariable> variables = new List<SystemCouplingVariable>();
            var participant = GetParticipant();

            if (participant != null)
            {
                foreach (var variable in participant.Variables)
                {
                    if (variableNames.Contains(variable.InternalName))
                    {
                        variables.Add(variable);
                    }
                }
            }

            return variables;
        }

        /// <summary>
        /// Same matching as GetVariableList, but over the participant's VariableReferences; each
        /// reference's InternalName is read through the data model in the current query context.
        /// </summary>
        private IList<DataReference> GetVariableReferenceList(List<string> variableNames)
        {
            IList<DataReference> variableReferences = new List<DataReference>();
            var participant = GetParticipant();

            if (participant != null)
            {
                foreach (var variableRef in participant.VariableReferences)
                {
                    var variableInternalName = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, variableRef, "InternalName");
                    if (variableNames.Contains(variableInternalName))
                    {
                        variableReferences.Add(variableRef);
                    }
                }
            }

            return variableReferences;
        }

        /// <summary>
        /// Returns the first participant in this region's container whose RegionReferences contain
        /// this region's reference, or null if none does; the scan repeats on every call.
        /// </summary>
        private SystemCouplingParticipant GetParticipant()
        {
            var regionRef = this.GetDataReference();
            foreach (var participant in Container.GetDataObjectsByType<SystemCouplingParticipant>())
            {
                if (participant.RegionReferences.Contains(regionRef))
                {
                    return participant;
                }
            }
            return null;
        }

    }
}
