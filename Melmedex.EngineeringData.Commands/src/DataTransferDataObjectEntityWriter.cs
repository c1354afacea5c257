namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.EngineeringData.Commands;






    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DataTransferDataObjectEntityWriter : DataTransferDataObjectEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        public DataTransferDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
        : base(entityReference, project)
        {
            this._project = project;
        }

        public new System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference> DataTypeToTransferData
        {
            get
            {
                return base.DataTypeToTransferData;
            }
            set
            {
                var propertySetter = new System.Collections.Generic.Dictionary<string, object>();propertySetter.Add("DataTypeToTransferData", value);this._project.SetProperties(this._entity, propertySetter);
            }
        }

        public new Melmedex.Core.DataModel.DataReference TransferFile
        {
            get
            {
                return base.TransferFile;
            }
            set
            {
                var propertySetter = new System.Collections.Generic.Dictionary<string, object>();propertySetter.Add("TransferFile", value);this._project.SetProperties(this._entity, propertySetter);
            }
        }

    
    }
}
