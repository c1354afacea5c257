using System.Linq;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.State;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.EngineeringData.Commands
{
	/// <summary>
	///     <para>Gets a FieldVariableDataObject from the specified parent. The parent determines which field
	///           variables are tied to the data object</para>
	/// </summary>
	/// 
	/// <example>
	///     <code>
	///         template1 = GetTemplate(TemplateName="EngData")
	///         system1 = template1.CreateSystem()
	///         engineeringData1 = system1.GetContainer(ComponentName="Engineering Data")
	///         structuralSteel = engineeringData1.GetMaterial(Name="Structural Steel")
	///         temperature = structuralSteel.GetFieldVariableDataObject(Name="Temperature")
	///     </code>
	/// </example>
	[Query( "GetFieldVariableDataObjectQuery", Exposure = ExposureLevel.Batch )]
	[DataEntityMethodForJournaling( "ignore:Engineering Data Favorite Library", "Material", "GetFieldVariableDataObject" )]
	[DataEntityMethodForJournaling( "Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "GetFieldVariableDataObject" )]
	[DataEntityMethodForJournaling( "ignore:Engineering Data Favorite Library", "MaterialPropertyData", "GetFieldVariableDataObject" )]
	[DataEntityMethodForJournaling( "Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialPropertyData", "GetFieldVariableDataObject" )]
	public class GetFieldVariableDataObjectQuery : IQuery
	{

	
		/// <summary>
		/// Looks up the field variable named Name on Parent, which per the journaling attributes is
		/// a Material or a MaterialPropertyData item. The result is reported as a reference, not as
		/// the object itself.
		/// </summary>
		public void Execute( IQueryContext context )
		{
			FieldVariableDataObject fieldVariableData = DataModel.Addin.GetFieldVariableDataObject( Parent, Name );
			// A null lookup result is turned into a user-readable failure, so a script sees an
			// error naming the missing variable and the output is never left empty.
			if( fieldVariableData == null )
				throw new UserReadableFailureException( Locale.FieldVariableNotFound( Name ) );
			// Only reached after the null check, so the output always holds the reference of an
			// existing field variable data object.
			FieldVariableData.Set( fieldVariableData.GetDataReference() );
		}
		
		/// <summary>
		///     <para>DataReference of the object to get the FieldVariableDataObject from.</para>
		/// </summary>
		 [Parameter]
		public DataReference Parent ;
		
		/// <summary>
		///     <para>Name of the field variable.</para>
		/// </summary>
		 [Parameter]
		public string Name ;
		
		/// <summary>
		///     <para>DataReference of the field variable.</para>
		/// </summary>
		 [Parameter(IsReturnValue=true, ReturnValueVariableName="fieldVariableData")]
		public Output< DataReference > FieldVariableData ;
}
}
