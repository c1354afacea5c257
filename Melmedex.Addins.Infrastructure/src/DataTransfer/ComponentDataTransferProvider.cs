using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ComponentDataTransferProviderEntityReader
    {
        public const string TypeString = "ComponentDataTransferProvider";

        public ComponentDataTransferProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("entityReference", $"Expected entity of type ComponentDataTransferProvider, got {entityReference.DataIdentifier}");
            this._entity = entityReference;
            this._project = project;
        }

        public DataReference TransferFile
        {
            get
            {
                return (DataReference)this._project.GetProperty(this._entity, "TransferFile");
            }
        }

        public object Files
        {
            get
            {
                return this._project.GetProperty(this._entity, "Files");
            }
        }

        public static DataReference GetTransferFile(DataReference entity, IReadDataModel project)
        {
            return new ComponentDataTransferProviderEntityReader(entity, project).TransferFile;
        }

        public static void SetTransferFile(DataReference entity, DataReference TransferFile, Project project)
        {
            new ComponentDataTransferProviderEntityWriter(entity, project).TransferFile = TransferFile;
        }

        public static object GetFiles(DataReference entity, IReadDataModel project)
        {
            return new ComponentDataTransferProviderEntityReader(entity, project).Files;
        }

        public static void SetFiles(DataReference entity, object Files, Project project)
        {
            new ComponentDataTransferProviderEntityWriter(entity, project).Files = Files;
        }

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ComponentDataTransferProviderEntityWriter : ComponentDataTransferProviderEntityReader
    {
        public ComponentDataTransferProviderEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            this._project = project;
        }

        public new DataReference TransferFile
        {
            get
            {
                return base.TransferFile;
            }
            set
            {
                this._project.SetProperties(this._entity, new Dictionary<string, object>
                {
                    {
                        "TransferFile",
                        value
                    }
                });
            }
        }

        public new object Files
        {
            get
            {
                return base.Files;
            }
            set
            {
                this._project.SetProperties(this._entity, new Dictionary<string, object>
                {
                    {
                        "Files",
                        value
                    }
                });
            }
        }

        private readonly Project _project;
    }
}
