using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingParticipantEntityReader
    {
        public const string TypeString = "SystemCouplingParticipant";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public SystemCouplingParticipantEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SystemCouplingParticipant, got " + entityReference.DataIdentifier.ToString(), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public string InternalName
        {
            get { return (string)_project.GetProperty(_entity, "InternalName"); }
        }

        public object UnitSystem
        {
            get { return _project.GetProperty(_entity, "UnitSystem"); }
        }

        public object BaseUnits
        {
            get { return _project.GetProperty(_entity, "BaseUnits"); }
        }

        public List<double> Times
        {
            get { return (List<double>)_project.GetProperty(_entity, "Times"); }
        }

        public List<int> Steps
        {
            get { return (List<int>)_project.GetProperty(_entity, "Steps"); }
        }

        public DataReferenceSet RegionReferences
        {
            get { return (DataReferenceSet)_project.GetProperty(_entity, "RegionReferences"); }
        }

        public DataReferenceSet VariableReferences
        {
            get { return (DataReferenceSet)_project.GetProperty(_entity, "VariableReferences"); }
        }

        public bool SupportsRestarts
        {
            get { return (bool)_project.GetProperty(_entity, "SupportsRestarts"); }
        }

        public string SolverName
        {
            get { return (string)_project.GetProperty(_entity, "SolverName"); }
        }

        public static string GetInternalName(DataReference entity, IReadDataModel project)
        {
            return new SystemCouplingParticipantEntityReader(entity, project).InternalName;
        }

        public static void SetInternalName(DataReference entity, string InternalName, Project project)
        {
            new SystemCouplingParticipantEntityWriter(entity, project).InternalName = InternalName;
        }

        public static object GetUnitSystem(DataReference entity, IReadDataModel project)
        {
            return new SystemCouplingParticipantEntityReader(entity, project).UnitSystem;
        }

        public static void SetUnitSystem(DataReference entity, object UnitSystem, Project project)
        {
            new SystemCouplingParticipantEntityWriter(entity, project).UnitSystem = UnitSystem;
        }

        public static object GetBaseUnits(DataReference entity, IReadDataModel project)
        {
            return new SystemCouplingParticipantEntityReader(entity, project).BaseUnits;
        }

        public static void SetBaseUnits(DataReference entity, object BaseUnits, Project project)
        {
            new SystemCouplingParticipantEntityWriter(entity, project).BaseUnits = BaseUnits;
        }

        public static List<double> GetTimes(DataReference entity, IReadDataModel project)
        {
            return new SystemCouplingParticipantEntityReader(entity, project).Times;
        }

        public static void SetTimes(DataReference entity, List<double> Times, Project project)
        {
            new SystemCouplingParticipantEntityWriter(entity, project).Times = Times;
        }

        public static List<int> GetSteps(DataReference entity, IReadDataModel project)
        {
            return new SystemCouplingParticipantEntityReader(entity, project).Steps;
        }

        public static void SetSteps(DataReference entity, List<int> Steps, Project project)
        {
            new SystemCouplingParticipantEntityWriter(entity, project).Steps = Steps;
        }

        public static DataReferenceSet GetRegionReferences(DataReference entity, IReadDataModel project)
        {
            return new SystemCouplingParticipantEntityReader(entity, project).RegionReferences;
        }

        public static void SetRegionReferences(DataReference entity, DataReferenceSet RegionReferences, Project project)
        {
            new SystemCouplingParticipantEntityWriter(entity, project).RegionReferences = RegionReferences;
        }

        public static DataReferenceSet GetVariableReferences(DataReference entity, IReadDataModel project)
        {
            return new SystemCouplingParticipantEntityReader(entity, project).VariableReferences;
        }

        public static void SetVariableReferences(DataReference entity, DataReferenceSet VariableReferences, Project project)
        {
            new SystemCouplingParticipantEntityWriter(entity, project).VariableReferences = VariableReferences;
        }

        public static bool GetSupportsRestarts(DataReference entity, IReadDataModel project)
        {
            return new SystemCouplingParticipantEntityReader(entity, project).SupportsRestarts;
        }

        public static void SetSupportsRestarts(DataReference entity, bool SupportsRestarts, Project project)
        {
            new SystemCouplingParticipantEntityWriter(entity, project).SupportsRestarts = SupportsRestarts;
        }

        public static string GetSolverName(DataReference entity, IReadDataModel project)
        {
            return new SystemCouplingParticipantEntityReader(entity, project).SolverName;
        }

        public static void SetSolverName(DataReference entity, string SolverName, Project project)
        {
            new SystemCouplingParticipantEntityWriter(entity, project).SolverName = SolverName;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingParticipantEntityWriter : SystemCouplingParticipantEntityReader
    {
        private readonly Project _project;

        public SystemCouplingParticipantEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new string InternalName
        {
            get { return base.InternalName; }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("InternalName", value);
                _project.SetProperties(_entity, properties);
            }
        }

        public new object UnitSystem
        {
            get { return base.UnitSystem; }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("UnitSystem", value);
                _project.SetProperties(_entity, properties);
            }
        }

        public new object BaseUnits
        {
            get { return base.BaseUnits; }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("BaseUnits", value);
                _project.SetProperties(_entity, properties);
            }
        }

        public new List<double> Times
        {
            get { return base.Times; }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("Times", value);
                _project.SetProperties(_entity, properties);
            }
        }

        public new List<int> Steps
        {
            get { return base.Steps; }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("Steps", value);
                _project.SetProperties(_entity, properties);
            }
        }

        public new DataReferenceSet RegionReferences
        {
            get { return base.RegionReferences; }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("RegionReferences", value);
                _project.SetProperties(_entity, properties);
            }
        }

        public new DataReferenceSet VariableReferences
        {
            get { return base.VariableReferences; }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("VariableReferences", value);
                _project.SetProperties(_entity, properties);
            }
        }

        public new bool SupportsRestarts
        {
            get { return base.SupportsRestarts; }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("SupportsRestarts", value);
                _project.SetProperties(_entity, properties);
            }
        }

        public new string SolverName
        {
            get { return base.SolverName; }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("SolverName", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
