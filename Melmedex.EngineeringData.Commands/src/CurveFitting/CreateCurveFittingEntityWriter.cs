namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CreateCurveFittingEntityWriter : CreateCurveFittingEntityReader
	{

		private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

		public CreateCurveFittingEntityWriter(Melmedex.Core.DataModel.DataReference entityReference , Melmedex.Core.DataModel.ProjectSystem.Project project )  : base(entityReference, project)
		{
			_project = project;
		}


	}

}
