/*
 * Reads a System Coupling participant description from an XML file or string and turns it into
 * data objects inside a given container. Both public entry points parse the XML into an
 * XmlDocument and pass it to ProcessXmlDocument, which picks a private parser class from the first
 * recognised element under the root Participant node. That parser fills its fields through a chain
 * of Resume calls, with the base class first and then each subclass's additions.
 * GenerateDataObjects then creates the concrete data object and copies the name, unit system,
 * variable and region references and the kind-specific settings into it. Static-data participants
 * also register their results file and associate it with the container.
 */
using System.Collections.Generic;
using System;

using System.Xml;

using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.DataTypes;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using System.Globalization;
namespace Melmedex.Addins.Infrastructure.Xml.SystemCoupling
{
    /// <summary>
    /// Public surface is just the two Load methods; everything else is private parsing state that
    /// lives only for one call.
    /// </summary>
    public static class SystemCouplingDataLoader
    {
        /// <summary>
        /// XmlDocument.Load throws on a missing file or malformed XML, so in that case nothing
        /// reaches ProcessXmlDocument and no data objects are created.
        /// </summary>
        public static Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant LoadFile(string xmlPath, Melmedex.Core.DataModel.DataObjects.DataObjectContainer container, string participantName)
        {
            XmlDocument temp = new XmlDocument();
            temp.Load(xmlPath);
            return ProcessXmlDocument(ref temp, container, participantName);
        }

        /// <summary>
        /// Same flow as LoadFile, but the XML text is passed in directly and parsed with LoadXml.
        /// </summary>
        public static Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant LoadXml(string xml, Melmedex.Core.DataModel.DataObjects.DataObjectContainer container, string participantName)
        {
            XmlDocument temp = new XmlDocument();
            temp.LoadXml(xml);
            return ProcessXmlDocument(ref temp, container, participantName);
        }

        /// <summary>
        /// Returns the data object built from the first child element of /Participant whose name
        /// matches one of the four participant kinds, or null when none matches. Child nodes that
        /// are not elements, such as comments or whitespace text, are skipped.
        /// </summary>
        private static Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant ProcessXmlDocument(ref XmlDocument document, Melmedex.Core.DataModel.DataObjects.DataObjectContainer container, string participantName)
        {
            var participantNode = document.SelectSingleNode("/Participant");
            Participant participant = null;
            // An element with an unrecognised name leaves participant null, so the loop moves on.
            // Example: for <Participant><Foo/><SystemCouplingSteadyCoSimulationParticipant
            // .../></Participant>, Foo is skipped and a steady co-simulation participant is built
            // from the second element.
            foreach (XmlNode dataNode in participantNode.ChildNodes)
            {
                if (dataNode.NodeType == XmlNodeType.Element)
                {
                    switch (dataNode.Name)
                    {
                        case "SystemCouplingSteadyStaticDataParticipant":
                            participant = new SteadyStaticDataParticipant();
                            break;

                        case "SystemCouplingTransientStaticDataParticipant":
                            participant = new TransientStaticDataParticipant();
                            break;

                        case "SystemCouplingSteadyCoSimulationParticipant":
                            participant = new SteadyCoSimulationParticipant();
                            break;

                        case "SystemCouplingTransientCoSimulationParticipant":
                            participant = new TransientCoSimulationParticipant();
                            break;
                    }
                    // The method returns as soon as one recognised element has been handled, so
                    // any later participant elements in the same document are ignored.
                    if (participant != null)
                    {
                        // Name must be set before Resume, because Resume reads the XML Name
                        // attribute only while Name is still empty. A non-empty participantName
                        // therefore takes precedence over the name in the file.
                        participant.Name = participantName;
                        participant.Resume(dataNode);
                        // document is passed by ref, so this clears the caller's reference before
                        // the data objects are generated.
                        document = null;
                        return participant.GenerateDataObjects(container);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Parser base class holding what every participant kind shares. It has two stages: Resume
        /// reads the XML and GenerateDataObjects builds the result. Subclasses extend both stages
        /// and call the base version first.
        /// </summary>
        private abstract class Participant
        {
            public string Name = string.Empty;
            /// <summary>
            /// SI is only the starting value; Resume overwrites it from the UnitSystem attribute.
            /// </summary>
            public Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.UnitSystemType UnitSystem = Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.UnitSystemType.SI;
            public List<Region> Regions = new List<Region>();
            public List<Variable> Variables = new List<Variable>();

            /// <summary>
            /// Reads the name, the unit system and the direct Region and Variable children, then
            /// checks that every input and output name of every region matches a declared variable.
            /// A null node leaves all defaults in place.
            /// </summary>
            public virtual void Resume(XmlNode node)
            {
                if (node != null)
                {
                    var attribute = node.Attributes.GetNamedItem("Name");
                    if (string.IsNullOrEmpty(Name))
                        Name = attribute.InnerText;
                    attribute = node.Attributes.GetNamedItem("UnitSystem");
                    // Only the exact text "MKS" selects MKS_STANDARD. Any other text, for example
                    // "mks" or "SI", gives SI.
                    if (attribute.InnerText == "MKS")
                        UnitSystem = Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.UnitSystemType.MKS_STANDARD;
                    else
                        UnitSystem = Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.UnitSystemType.SI;

                    // The relative path matches only direct children named Region, in document
                    // order; nested Region elements further down are not read.
                    foreach (XmlNode childNode in node.SelectNodes("Region"))
                    {
                        Region region = new Region();
                        region.Resume(childNode);
                        Regions.Add(region);
                    }
                    foreach (XmlNode childNode in node.SelectNodes("Variable"))
                    {
                        Variable variable = new Variable();
                        variable.Resume(childNode);
                        Variables.Add(variable);
                    }
                    // Validation runs only after all variables have been read, so a region may
                    // name a variable declared later in the XML. Example: region R1 with Input
                    // "Force" and no Variable named "Force" throws VariableNotFoundException
                    // naming R1 and Force. Name comparison is case-sensitive.
                    foreach (Region region in Regions)
                    {
                        foreach (string input in region.Inputs)
                        {
                            if (!Variables.Exists(v => v.Name == input))
                            {
                                throw new VariableNotFoundException(string.Format(CultureInfo.InvariantCulture, "Region [{0}] references undefined variable [{1}] in the coupling data.", region.Name, input));
                            }
                        }
                        foreach (string input in region.Ouputs)
                        {
                            if (!Variables.Exists(v => v.Name == input))
                            {
                                throw new VariableNotFoundException(string.Format(CultureInfo.InvariantCulture, "Region [{0}] references undefined variable [{1}] in the coupling data.", region.Name, input));
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// The subclass override creates the correct concrete object, and then the overridable
            /// copy step fills it, so both hooks run on the same instance.
            /// </summary>
            public virtual Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant GenerateDataObjects(Melmedex.Core.DataModel.DataObjects.DataObjectContainer container)
            {
                var retVal = CreateDataObject(container);
                CopyDataToDataObject(retVal, container);
                return retVal;
            }
            protected abstract Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant CreateDataObject(Melmedex.Core.DataModel.DataObjects.DataObjectContainer container);
            /// <summary>
            /// Each parsed variable and region becomes its own data object in container. The
            /// participant stores only their data references, as sets built in XML order.
            /// </summary>
            protected virtual void CopyDataToDataObject(Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant participant, Melmedex.Core.DataModel.DataObjects.DataObjectContainer container)
            {
                participant.InternalName = Name;
                participant.UnitSystem = UnitSystem;
                // The base units are derived from the unit system assigned on the line above, so
                // these two lines must stay in this order.
                participant.BaseUnits = new SystemCouplingDataTransfer.Participants.UnitSystemBaseUnitsType(UnitSystem);
                List<Melmedex.Core.DataModel.DataReference> variableReferences = new List<DataReference>();
                Melmedex.Core.DataModel.DataReference variableReference;
                foreach (Variable variable in Variables)
                {
                    Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingVariable variableObject = new SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingVariable(variable.Name, variable.DisplayName, variable.PhysicalType, variable.DataType, container);
                    variableReference = variableObject.GetDataReference();
                    variableReferences.Add(variableReference);
                }
                List<Melmedex.Core.DataModel.DataReference> regionReferences = new List<DataReference>();
                Melmedex.Core.DataModel.DataReference regionReference;
                foreach (Region region in Regions)
                {
                    Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingRegion regionObject = new SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingRegion(region.Name, region.DisplayName, region.Topology, region.Ouputs, region.Inputs, container);
                    regionReference = regionObject.GetDataReference();
                    regionReferences.Add(regionReference);
                }
                participant.VariableReferences = new DataReferenceSet(variableReferences);
                participant.RegionReferences = new DataReferenceSet(regionReferences);
            }
        }

        /// <summary>
        /// Adds the results file name and type read from the XML to the shared participant data.
        /// </summary>
        private abstract class StaticDataParticipant : Participant
        {
            public Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.StaticDataTypeEnumeration ResultsFileType;
            public string ResultsFileName = string.Empty;

            public override void Resume(XmlNode node)
            {
                base.Resume(node);
                if (node != null)
                {
                    var attribute = node.Attributes.GetNamedItem("ResultsFileName");
                    ResultsFileName = attribute.InnerText;
                    attribute = node.Attributes.GetNamedItem("ResultsFileType");
                    // The results file type is stored as an integer, parsed with the invariant
                    // culture and cast to the enumeration. Non-numeric text throws
                    // FormatException. The cast does not check that the number names a defined
                    // member.
                    ResultsFileType = (Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.StaticDataTypeEnumeration)int.Parse(attribute.InnerText, CultureInfo.InvariantCulture);
                }
            }
            protected override void CopyDataToDataObject(Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant participant, Melmedex.Core.DataModel.DataObjects.DataObjectContainer container)
            {
                base.CopyDataToDataObject(participant, container);
                // If the created object is not a SystemCouplingStaticDataParticipant, the as-cast
                // yields null and the results file is neither registered nor copied.
                var staticParticipant = participant as Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingStaticDataParticipant;
                if (staticParticipant != null)
                {
                    // Registers ResultsFileName with file management and then associates the
                    // returned file reference with the container. Both commands run synchronously
                    // through the current command context, before the reference is stored on the
                    // participant.
                    var fileReference = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, ResultsFileName, null, null);
                    Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, fileReference, container.ContainerReference);
                    staticParticipant.ResultsFile = fileReference;
                    staticParticipant.ResultsFileType = ResultsFileType;
                }
            }
        }

        /// <summary>
        /// Adds the CouplingIterationsSupported flag to the shared participant data.
        /// </summary>
        private abstract class CoSimulationParticipant : Participant
        {
            public bool CouplingIterationsSupported = true;

            public override void Resume(XmlNode node)
            {
                base.Resume(node);
                if (node != null)
                {
                    var attribute = node.Attributes.GetNamedItem("CouplingIterationsSupported");
                    // bool.Parse accepts "true" or "false" in any letter case and throws
                    // FormatException on any other text. The default of true remains only when no
                    // node is given.
                    CouplingIterationsSupported = bool.Parse(attribute.InnerText);
                }
            }

            protected override void CopyDataToDataObject(Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant participant, Melmedex.Core.DataModel.DataObjects.DataObjectContainer container)
            {
                base.CopyDataToDataObject(participant, container);
                var coSimulationParticipant = participant as Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingCoSimulationParticipant;
                if (coSimulationParticipant != null)
                {
                    coSimulationParticipant.CouplingIterationsSupported = CouplingIterationsSupported;
                }
            }
        }

        /// <summary>
        /// The steady static participant differs from the base only in the concrete data object it
        /// creates; reading and copying are inherited.
        /// </summary>
        private sealed class SteadyStaticDataParticipant : StaticDataParticipant
        {
            protected override Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant CreateDataObject(Melmedex.Core.DataModel.DataObjects.DataObjectContainer container)
            {
                return new SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingSteadyStaticDataParticipant(Name, container);
            }
        }

        private sealed class TransientStaticDataParticipant : StaticDataParticipant
        {
            /// <summary>
            /// Times and Steps are filled separately; this class does not check that the two lists
            /// have the same length.
            /// </summary>
            public List<double> Times = new List<double>();
            public List<int> Steps = new List<int>();

            public override void Resume(XmlNode node)
            {
                base.Resume(node);
                if (node != null)
                {
                    // Times and Steps child elements hold values separated by spaces.
                    // RemoveEmptyEntries lets repeated spaces pass. Example: "0.5  1.0 1.5"
                    // becomes [0.5, 1.0, 1.5]. Only the space character splits values.
                    string[] timeStrings = node.SelectSingleNode("Times").InnerText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    string[] stepStrings = node.SelectSingleNode("Steps").InnerText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    Times = new List<double>(Array.ConvertAll(timeStrings, x => Convert.ToDouble(x, CultureInfo.InvariantCulture)));
                    Steps = new List<int>(Array.ConvertAll(stepStrings, x => Convert.ToInt32(x, CultureInfo.InvariantCulture)));
                }
            }
            protected override Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant CreateDataObject(Melmedex.Core.DataModel.DataObjects.DataObjectContainer container)
            {
                return new SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingTransientStaticDataParticipant(Name, container);
            }
            protected override void CopyDataToDataObject(Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant participant, Melmedex.Core.DataModel.DataObjects.DataObjectContainer container)
            {
                base.CopyDataToDataObject(participant, container);
                // This cast targets the transient static concrete class, which CreateDataObject
                // above produces, so the times and steps are copied for objects built by this
                // parser.
                var transientParticipant = participant as Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingTransientStaticDataParticipant;
                if (transientParticipant != null)
                {
                    transientParticipant.Times = Times;
                    transientParticipant.Steps = Steps;
                }
            }
        }

        /// <summary>
        /// Steady and transient co-simulation participants differ only in the concrete data object
        /// they create.
        /// </summary>
        private sealed class SteadyCoSimulationParticipant : CoSimulationParticipant
        {
            protected override Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant CreateDataObject(Melmedex.Core.DataModel.DataObjects.DataObjectContainer container)
            {
                return new SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingSteadyCoSimulationParticipant(Name, container);
            }
        }

        private sealed class TransientCoSimulationParticipant : CoSimulationParticipant
        {
            protected override Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant CreateDataObject(Melmedex.Core.DataModel.DataObjects.DataObjectContainer container)
            {
                return new SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingTransientCoSimulationParticipant(Name, container);
            }
        }

        /// <summary>
        /// Parsed region: a name, a display name, a topology, and the names of the variables it
        /// outputs and takes as input. These names are checked against the variable list in
        /// Participant.Resume.
        /// </summary>
        private sealed class Region
        {
            public string Name = string.Empty;
            public string DisplayName = string.Empty;
            public Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.TopologyType Topology = Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.TopologyType.Curve;
            public List<string> Ouputs = new List<string>();
            public List<string> Inputs = new List<string>();

            public void Resume(XmlNode node)
            {
                if (node != null)
                {
                    var attribute = node.Attributes.GetNamedItem("Name");
                    Name = attribute.InnerText;
                    attribute = node.Attributes.GetNamedItem("DisplayName");
                    DisplayName = attribute.InnerText;
                    attribute = node.Attributes.GetNamedItem("Topology");
                    // Topology text is matched case-sensitively; any unlisted value leaves the
                    // default Curve.
                    switch (attribute.InnerText)
                    {
                        case "Point":
                            Topology = SystemCouplingDataTransfer.Participants.TopologyType.Point;
                            break;
                        case "Curve":
                            Topology = SystemCouplingDataTransfer.Participants.TopologyType.Curve;
                            break;
                        case "Surface":
                            Topology = SystemCouplingDataTransfer.Participants.TopologyType.Surface;
                            break;
                        case "Volume":
                            Topology = SystemCouplingDataTransfer.Participants.TopologyType.Volume;
                            break;
                    }
                    // Each Output or Input child contributes its text as one variable name.
                    // Duplicates are kept and order follows the XML.
                    foreach (XmlNode childNode in node.SelectNodes("Output"))
                    {
                        Ouputs.Add(childNode.InnerText);
                    }
                    foreach (XmlNode childNode in node.SelectNodes("Input"))
                    {
                        Inputs.Add(childNode.InnerText);
                    }
                }
            }
        }

        /// <summary>
        /// Parsed variable, turned into a SystemCouplingVariable data object by
        /// Participant.CopyDataToDataObject.
        /// </summary>
        private sealed class Variable
        {
            public string Name = string.Empty;
            public string DisplayName = string.Empty;
            public string PhysicalType = string.Empty;
            public Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.DataTypeEnumeration DataType = Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.DataTypeEnumeration.Scalar;

            public void Resume(XmlNode node)
            {
                if (node != null)
                {
                    var attribute = node.Attributes.GetNamedItem("Name");
                    Name = attribute.InnerText;
                    attribute = node.Attributes.GetNamedItem("DisplayName");
                    DisplayName = attribute.InnerText;
                    attribute = node.Attributes.GetNamedItem("PhysicalType");
                    PhysicalType = attribute.InnerText;
                    attribute = node.Attributes.GetNamedItem("DataType");
                    // Enum.Parse here is case-sensitive. It accepts a member name or a numeric
                    // string and throws ArgumentException for any other text.
                    DataType = (Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.DataTypeEnumeration)Enum.Parse(typeof(Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.DataTypeEnumeration), attribute.InnerText);
                }
            }
        }
    }
}
