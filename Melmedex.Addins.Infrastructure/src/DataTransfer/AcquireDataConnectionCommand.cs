using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
	/// <summary>
	/// Command implementation of AcquireDataConnection method: bridge to C# method of the same name.
	/// </summary>
	[Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.ApplicationServices, Namespace = "Addins.Infrastructure")]
	public class AcquireDataConnectionCommand
	{
		[Parameter]
		public DataReference Entity;
		[Parameter(IsOptional = true)]
		public string DataType;
		[Parameter(IsReturnValue = true)]
		public Output<Guid> ConnectionKey;

		public void Execute(IFullContext context)
		{
			// A null DataType is passed through unchanged to the provider bound to the entity.
			var result = context.Project.Bind<DataTransferProvider>(this.Entity).AcquireDataConnection(this.DataType);
		
			// The key is set as the command's return value only when the provider result is not
			// null.
			Output.SetIfNotNull<Guid>(this.ConnectionKey, result);
		}
	}
}
