using System;

namespace Melmedex.Rom.DataObjects
{
    using System.CodeDom.Compiler;

    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// All functionality offered by the entity SetupDataObject
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupDataObjectEntityReader
    {
        /// <summary>
        /// The type of this entity
        /// </summary>
        public const string TypeString = "ROMSetup";

        /// <summary>
        /// Gets the reference used for this reader
        /// </summary>
        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public SetupDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("entityReference", "Expected entity of type SetupDataObject, got " + entityReference.DataIdentifier);
            }
            this._entity = entityReference;
            this._project = project;
        }

        /// <summary>
        /// Gets the Setup of this SetupDataObject.
        /// </summary>
        public object Setup
        {
            get
            {
                return _project.GetProperty(_entity, "Setup");
            }
        }

        /// <summary>
        /// Gets the Solver of this SetupDataObject.
        /// </summary>
        public string Solver
        {
            get
            {
                return (string)_project.GetProperty(_entity, "Solver");
            }
        }

        public static object GetSetup(DataReference entity, IReadDataModel project)
        {
            return new SetupDataObjectEntityReader(entity, project).Setup;
        }

        public static void SetSetup(DataReference entity, object Setup, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).Setup = Setup;
        }

        public static string GetSolver(DataReference entity, IReadDataModel project)
        {
            return new SetupDataObjectEntityReader(entity, project).Solver;
        }

        public static void SetSolver(DataReference entity, string Solver, Project project)
        {
            new SetupDataObjectEntityWriter(entity, project).Solver = Solver;
        }
    }

    /// <summary>
    /// Extended functionality of the SetupDataObject entity
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupDataObjectEntityWriter : SetupDataObjectEntityReader
    {
        private readonly Project _project;

        public SetupDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            this._project = project;
        }

        /// <summary>
        /// Sets the Setup of this SetupDataObject.
        /// </summary>
        public new object Setup
        {
            get
            {
                return base.Setup;
            }
            set
            {
                _project.SetProperties(this._entity, new System.Collections.Generic.Dictionary<string, object>
                {
                    {"Setup", value}
                });
            }
        }

        /// <summary>
        /// Sets the Solver of this SetupDataObject.
        /// </summary>
        public new string Solver
        {
            get
            {
                return base.Solver;
            }
            set
            {
                _project.SetProperties(this._entity, new System.Collections.Generic.Dictionary<string, object>
                {
                    {"Solver", value}
                });
            }
        }
    }
}
