#pragma warning disable 1591
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.TurboSystem.TSBase.Queries
{
	using System.ComponentModel;
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetVistaCCDPropertiesInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "GetVistaCCDProperties";
		/// <summary>
		/// Initializes a new instance of the <see cref="GetVistaCCDPropertiesInvoker"/> class.
		/// </summary>
		public GetVistaCCDPropertiesInvoker()
		{
		}
		/// <summary>
		/// Invokes the query asynchronously.
		/// </summary>
		/// <param name="Container">The Project Container that holds the CCD Properties</param>
		/// <returns>The output from the Get VISTA CCD Properties query that contains the CCD Properties data entity.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			var queryCommand = new GetVistaCCDPropertiesInvoker();
			queryCommand.SetContainer(Container);
			Output<DataReference> PropertiesEntity = new Output<DataReference>();
			queryCommand.SetPropertiesEntity(PropertiesEntity);
			context.InvokeAsync(Name, queryCommand._args);
			return PropertiesEntity;
		}

		/// <summary>
		/// Invokes the query and waits for it to finish.
		/// </summary>
		/// <param name="Container">The Project Container that holds the CCD Properties</param>
		/// <returns>A reference to the CCD Properties data entity that stores CCD Properties</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			var queryCommand = new GetVistaCCDPropertiesInvoker();
			queryCommand.SetContainer(Container);
			Output<DataReference> PropertiesEntity = new Output<DataReference>();
			queryCommand.SetPropertiesEntity(PropertiesEntity);
			context.InvokeAsync(Name, queryCommand._args).Wait();
			return PropertiesEntity.Get();
		}

		/// <summary>
		/// Creates a new instance of <see cref="GetVistaCCDPropertiesInvoker"/>.
		/// </summary>
		/// <returns>A new instance of <see cref="GetVistaCCDPropertiesInvoker"/></returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public static GetVistaCCDPropertiesInvoker Create()
		{
			return new GetVistaCCDPropertiesInvoker();
		}

		/// <summary>
		/// Sets the value for <c>Container</c> parameter and returns the current instance of <see cref="GetVistaCCDPropertiesInvoker"/>".
		/// </summary>
		/// <param name="Container">The Project Container that holds the CCD Properties</param>
		/// <returns>The current instance of <see cref="GetVistaCCDPropertiesInvoker"/></returns>
		public GetVistaCCDPropertiesInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		/// <summary>
		/// Sets the value for <c>PropertiesEntity</c> parameter and returns the current instance of <see cref="GetVistaCCDPropertiesInvoker"/>".
		/// </summary>
		/// <param name="PropertiesEntity">The Data Entity reference that returns the CCD properties.</param>
		/// <returns>The current instance of <see cref="GetVistaCCDPropertiesInvoker"/></returns>
		public GetVistaCCDPropertiesInvoker SetPropertiesEntity(Output<DataReference> PropertiesEntity)
		{
			_args["PropertiesEntity"] = PropertiesEntity;
			return this;
		}

		/// <summary>
		/// Invokes the query and waits for it to finish.
		/// </summary>
		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Executes the query using the specified context and supplied arguments. To check the status of query use the wait, progress or polling methods on the returned context.
		/// </summary>
		/// <param name="context">Context in which the query is to be executed</param>
		/// <returns>An instance of ICommandAsyncResult containing the context on which method was called.</returns>
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
		    return context.InvokeAsync(Name, _args);
		}
	}

}
#pragma warning restore 1591
