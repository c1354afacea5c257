using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingCoSimulationParticipantEntityReader
    {
        public const string TypeString = "SystemCouplingCoSimulationParticipant";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public SystemCouplingCoSimulationParticipantEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SystemCouplingCoSimulationParticipant, got " + entityReference.DataIdentifier.ToString(), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public bool CouplingIterationsSupported
        {
            get { return (bool)_project.GetProperty(_entity, "CouplingIterationsSupported"); }
        }

        public static bool GetCouplingIterationsSupported(DataReference entity, IReadDataModel project)
        {
            return new SystemCouplingCoSimulationParticipantEntityReader(entity, project).CouplingIterationsSupported;
        }

        public static void SetCouplingIterationsSupported(DataReference entity, bool CouplingIterationsSupported, Project project)
        {
            new SystemCouplingCoSimulationParticipantEntityWriter(entity, project).CouplingIterationsSupported = CouplingIterationsSupported;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingCoSimulationParticipantEntityWriter : SystemCouplingCoSimulationParticipantEntityReader
    {
        private readonly Project _project;

        public SystemCouplingCoSimulationParticipantEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new bool CouplingIterationsSupported
        {
            get { return base.CouplingIterationsSupported; }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("CouplingIterationsSupported", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
