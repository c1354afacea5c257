using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Commands
{
	#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetParameterInDPInvoker
    {
		/// <summary>
		/// Invokes SetParameterInDP.
		/// </summary>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference DesignPoint, Melmedex.Core.DataModel.DataReference Parameter, System.String Expression)
		{
			var queryInvoker = new SetParameterInDPInvoker();
			queryInvoker.SetDesignPoint(DesignPoint);
			queryInvoker.SetParameter(Parameter);
			queryInvoker.SetExpression(Expression);
			var queryCommand = context.InvokeAsync(Name, queryInvoker._args);
			return queryCommand; 
		}
		/// <summary>
		/// Invokes SetParameterInDP and waits for completion.
		/// </summary>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference DesignPoint, Melmedex.Core.DataModel.DataReference Parameter, System.String Expression)
		{
			var queryInvoker = new SetParameterInDPInvoker();
			queryInvoker.SetDesignPoint(DesignPoint);
			queryInvoker.SetParameter(Parameter);
			queryInvoker.SetExpression(Expression);
			context.InvokeAsync(Name, queryInvoker._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of SetParameterInDPInvoker
		/// </summary>
		public static SetParameterInDPInvoker Create()
		{
			return new SetParameterInDPInvoker();
		}

		/// <summary>
		/// Returns this to allow use of the method chained invocation pattern.
		/// </summary>
		public SetParameterInDPInvoker SetDesignPoint(Melmedex.Core.DataModel.DataReference DesignPoint)
		{
			_args["DesignPoint"] = DesignPoint;
			return this;
		}

		/// <summary>
		/// Returns this to allow use of the method chained invocation pattern.
		/// </summary>
		public SetParameterInDPInvoker SetParameter(Melmedex.Core.DataModel.DataReference Parameter)
		{
			_args["Parameter"] = Parameter;
			return this;
		}

		/// <summary>
		/// Returns this to allow use of the method chained invocation pattern.
		/// </summary>
		public SetParameterInDPInvoker SetExpression(System.String Expression)
		{
			_args["Expression"] = Expression;
			return this;
		}
		/// <summary>
		/// Invokes SetParameterInDP and waits for completion.
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait(); 
		}
        
        /// <summary>
		/// Invokes SetParameterInDP.
		/// </summary>
		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			var queryCommand = context.InvokeAsync(Name, _args);
			return queryCommand; 
		}

        public static string Name = "SetParameterInDP";
		private ArgumentDictionary _args = new ArgumentDictionary();

    }
	
	#pragma warning restore 1591
}
