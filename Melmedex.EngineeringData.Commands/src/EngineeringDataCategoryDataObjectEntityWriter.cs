using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EngineeringDataCategoryDataObjectEntityWriter : EngineeringDataCategoryDataObjectEntityReader
    {
        #region Fields

        private readonly Project _project;

        #endregion
        #region Constructors
        /// <summary>
        ///     Writer class for <see cref = "EngineeringDataCategoryDataObject" />
        /// </summary>
        public EngineeringDataCategoryDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
        #endregion
    } 
}
