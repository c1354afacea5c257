/*
 * Builds a delimited-text data provider for a material property data entry and adds it to that
 * entry's container. The provider's reference is returned through the DataProvider output. Nothing
 * is created and the output stays unset when the addin has not initialized or Format is anything
 * other than "Delimited Text".
 */
using System.Security;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
	[DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialPropertyData", "CreateDataProvider")]
	[DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "MaterialPropertyData", "CreateDataProvider")]
	[Command("CreateDataProvider", Exposure = ExposureLevel.eNormal)]
	public class CreateDataProvider : ICommand
	{
		[Parameter]
		public DataReference MaterialPropertyData;

		[Parameter]
		public string Format;

		[Parameter(IsOptional = true, IsReturnValue = true, ReturnValueVariableName = "dataProvider")]
		public Output<DataReference> DataProvider;

		public void Execute(IFullContext context)
		{
			// Returns before the container lookup, so no lock is taken and the optional output is
			// never set.
			if (!Addin.hasInitialized)
			{
				return;
			}

			var container = Util.GetEDContainer(context.Project, MaterialPropertyData.Container, false);

			if (Format == "Delimited Text")
			{
				using (LockHelper.ContainerWriteLock(context, container.ContainerReference))
				{
					DataReference unitSystem;
					// The unit system query runs with this context's locks suspended, and they are
					// back in place before the new object is built and added.
					using (LockHelper.SuspendLocks(context))
					{
						unitSystem = Melmedex.Units.Queries.GetProjectUnitSystemQuery.InvokeAndWait(context);
					}

					// The provider is built with the project's unit system and added to the
					// container before its reference is published.
					var dataProviderObj = new DelimitedDataObject(context, MaterialPropertyData, unitSystem);
					container.AddDataObject(dataProviderObj);
					this.DataProvider.Set(dataProviderObj.GetDataReference());
				}
			}
		}
	}
}
