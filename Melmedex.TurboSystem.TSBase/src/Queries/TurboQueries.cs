#pragma warning disable 1591

namespace Melmedex.TurboSystem.TSBase.Queries
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.CodeDom.Compiler;

	using Melmedex.Core;
	using Melmedex.Core.Units;


	using Melmedex.Utilities;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.ProgressMonitoring;




/// <summary>
/// This query takes a container reference and returns the Data Entity which contains user settings and properties for the VistaCCD Performance Map container.
/// </summary>
[Query("GetVistaCCMProperties", Namespace="Turbo", Exposure=ExposureLevel.Internal)]
[DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCM", "GetVistaCCMBladeDesignProperties")]
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class GetCCMPropertiesQuery : IQuery
{
	/// <summary>
	/// Reference to a VistaCCD Performance Map container
	/// </summary>
	[Parameter]
	public DataContainerReference Container;

	/// <summary>
	/// Reference to the requested Data Entity
	/// </summary>
	[Parameter(IsReturnValue = true)]
	public Output<DataReference>  PropertiesEntity;

	/// <summary>
	/// Executes the Query's computing logic
	/// </summary>
	public void Execute(IQueryContext context)
	{
		using (context.ContainerReadLock(Container))
		{
			PropertiesEntity.Set(ListOperations.First(context.Project.GetDataReferencesByType(Container, "VistaCCMBladeDesign")));
		}
	}

	/// <summary>
	/// Executes the Query and returns an Output which can be used to obtain the result
	/// </summary>
	public static Output<DataReference> InvokeAsync(IQueryContext context,DataContainerReference Container)
	{
		GetCCMPropertiesQuery query = new GetCCMPropertiesQuery();
		query.SetContainer(Container);
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		
		context.InvokeAsync(query);
		return  PropertiesEntity;
	}

	/// <summary>
	/// Executes the Query and returns the result
	/// </summary>
	public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
	{
		GetCCMPropertiesQuery query = new GetCCMPropertiesQuery();
		query.SetContainer(Container);
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		
		context.InvokeAsync(new InvokeConfiguration() {WillBeWaitedFor = true}, query).Wait();
		return PropertiesEntity.Get();
	}

    /// <summary>
    /// Executes the Query and returns an Output which can be used to obtain the result
    /// </summary>
    public static Output<DataReference> InvokeAsync( IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
    {
        GetCCMPropertiesQuery query = new GetCCMPropertiesQuery();
        query.SetContainer(Container);
        
        Output<DataReference> PropertiesEntity = new Output<DataReference>();
        query.SetPropertiesEntity(PropertiesEntity);
        
        context.InvokeAsync(progressMonitor, query);
        return  PropertiesEntity;
    }

    /// <summary>
    /// Executes the Query and returns the result
    /// </summary>
    public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
    {
        GetCCMPropertiesQuery query = new GetCCMPropertiesQuery();
        query.SetContainer(Container);
        
        Output<DataReference> PropertiesEntity = new Output<DataReference>();
        query.SetPropertiesEntity(PropertiesEntity);
        
        context.InvokeAsync(new InvokeConfiguration() {WillBeWaitedFor = true, ProgressMonitor = progressMonitor}, query).Wait();
        return PropertiesEntity.Get();
    }

    /// <summary>
    /// Executes the Query and returns an Output which can be used to obtain the result
    /// </summary>
    public static Output<DataReference> InvokeAsync( IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
        GetCCMPropertiesQuery query = new GetCCMPropertiesQuery();
        query.SetContainer(Container);
        
        Output<DataReference> PropertiesEntity = new Output<DataReference>();
        query.SetPropertiesEntity(PropertiesEntity);
        
        context.InvokeAsync(invokeConfiguration, query);
        return  PropertiesEntity;
    }

    /// <summary>
    /// Executes the Query and returns the result
    /// </summary>
    public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
        GetCCMPropertiesQuery query = new GetCCMPropertiesQuery();
        query.SetContainer(Container);
        
        Output<DataReference> PropertiesEntity = new Output<DataReference>();
        query.SetPropertiesEntity(PropertiesEntity);
        
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfiguration, query).Wait();
        return PropertiesEntity.Get();
    }

	/// <summary>
	/// Executes the Query and returns an Output which can be used to obtain the result
	/// </summary>
	public static Output<DataReference> InvokeAsync(DataContainerReference Container)
	{
		GetCCMPropertiesQuery query = new GetCCMPropertiesQuery();
		query.SetContainer(Container);
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		
		CurrentContext.AsQueryContext.InvokeAsync(query);
		return  PropertiesEntity;
	}

	/// <summary>
	/// Executes the Query and returns the result
	/// </summary>
	public static DataReference InvokeAndWait(DataContainerReference Container)
	{
		GetCCMPropertiesQuery query = new GetCCMPropertiesQuery();
		query.SetContainer(Container);
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		
		CurrentContext.AsQueryContext.InvokeAsync(new InvokeConfiguration() {WillBeWaitedFor = true}, query).Wait();
		return PropertiesEntity.Get();
	}


	/// <summary>
	/// Executes the Query and returns an Output which can be used to obtain the result
	/// </summary>
	public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
	{
		GetCCMPropertiesQuery query = new GetCCMPropertiesQuery();
		query.SetContainer(Container);
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		
		CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
		return  PropertiesEntity;
	}

	/// <summary>
	/// Executes the Query and returns the result
	/// </summary>
	public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
	{
		GetCCMPropertiesQuery query = new GetCCMPropertiesQuery();
		query.SetContainer(Container);
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		
		invokeConfiguration = invokeConfiguration.Clone();
		invokeConfiguration.WillBeWaitedFor = true;
		CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
		return PropertiesEntity.Get();
	}

	public static GetCCMPropertiesQuery Create()
	{
		return new GetCCMPropertiesQuery();
	}

	public static GetCCMPropertiesQuery Create(DataContainerReference Container)
	{
		GetCCMPropertiesQuery query = new GetCCMPropertiesQuery();
		query.SetContainer(Container);	
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		return query;
	}


	public GetCCMPropertiesQuery SetContainer(DataContainerReference new_Container)
	{
		Container = new_Container;
		_arguments_.Add("Container");
		return this;
	}
	public GetCCMPropertiesQuery SetPropertiesEntity(Output<DataReference> new_PropertiesEntity)
	{
		PropertiesEntity = new_PropertiesEntity;
		_arguments_.Add("PropertiesEntity");
		return this;
	}

	/// <summary>
	/// Executes the Query and returns the result
	/// </summary>
	public DataReference InvokeAndWait(IQueryContext context)
	{
		if (PropertiesEntity == null)
		{
			SetPropertiesEntity(new Output<DataReference>());
		}
		context.InvokeAsync(this).Wait();
		return PropertiesEntity.Get();
	}
	/// <summary>
	/// Executes the Query and returns an Output which can be used to obtain the result
	/// </summary>
	public Output<DataReference> InvokeAsync(IQueryContext context)
	{
		if (PropertiesEntity == null)
		{
			SetPropertiesEntity(new Output<DataReference>());
		}
		context.InvokeAsync(this);
		return PropertiesEntity;
	}
	public DataReference InvokeAndWait(IProgressMonitor progressMonitor,IQueryContext context)
	{
		if (PropertiesEntity == null)
		{
			SetPropertiesEntity(new Output<DataReference>());
		}
		context.InvokeAsync(progressMonitor, this).Wait();
		return PropertiesEntity.Get();
	}
	/// <summary>
	/// Executes the Query and returns an Output which can be used to obtain the result
	/// </summary>
	public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor,IQueryContext context)
	{
		if (PropertiesEntity == null)
		{
			SetPropertiesEntity(new Output<DataReference>());
		}
		context.InvokeAsync(progressMonitor, this);
		return PropertiesEntity;
	}



	public bool _IsArgListProcessed_;

	/// <summary>
	/// Gets a list of Query's parameters which have been specified or was transfered to the queryContext
	/// </summary>
	public IEnumerable<string> _SpecifiedArguments_ {
		get { return _argumentsList_; }
		set { _argumentsList_ = new List<string>(value); }
	}


	List<string> _argumentsList_;

	List<string> _arguments_
	{
		get
		{
			if (_argumentsList_ == null)
			{
				_argumentsList_ = new List<string>();
			}
			return _argumentsList_;
		}
	}

	/// <summary>
	/// A static method for retrieving this Query's documentation
	/// </summary>
	public static string _GetDocumentation_(string paramName)
	{
		if(paramName.Length == 0)
		{
			return @"<summary>
 This query takes a container reference and returns the Data Entity which contains user settings and properties for the VistaCCD Performance Map container.
 </summary>";
		}
		else if(paramName == "Container")
		{
			return @"Reference to a VistaCCD Performance Map container";
		}
		else if(paramName == "PropertiesEntity")
		{
			return @"Reference to the requested Data Entity";
		}
		return null;
	}
}

/// <summary>
/// This query takes a container reference and returns the Data Entity which contains user settings and properties for the VistaCPD Blade Design container.
/// </summary>
[Query("GetVistaCPDProperties", Namespace="Turbo", Exposure=ExposureLevel.Internal)]
[DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD", "GetVistaCPDBladeDesignProperties")]
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class GetCPDPropertiesQuery : IQuery
{
	/// <summary>
	/// Reference to a VistaCPD Blade Design container
	/// </summary>
	[Parameter]
	public DataContainerReference Container;

	/// <summary>
	/// Reference to the requested Data Entity
	/// </summary>
	[Parameter(IsReturnValue = true)]
	public Output<DataReference>  PropertiesEntity;

	/// <summary>
	/// Executes the Query's computing logic
	/// </summary>
	public void Execute(IQueryContext context)
	{
		using (context.ContainerReadLock(Container))
		{
			PropertiesEntity.Set(ListOperations.First(context.Project.GetDataReferencesByType(Container, "VistaCPDBladeDesign")));
		}
	}

	/// <summary>
	/// Executes the Query and returns an Output which can be used to obtain the result
	/// </summary>
	public static Output<DataReference> InvokeAsync(IQueryContext context,DataContainerReference Container)
	{
		GetCPDPropertiesQuery query = new GetCPDPropertiesQuery();
		query.SetContainer(Container);
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		
		context.InvokeAsync(query);
		return  PropertiesEntity;
	}

	/// <summary>
	/// Executes the Query and returns the result
	/// </summary>
	public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
	{
		GetCPDPropertiesQuery query = new GetCPDPropertiesQuery();
		query.SetContainer(Container);
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		
		context.InvokeAsync(new InvokeConfiguration() {WillBeWaitedFor = true}, query).Wait();
		return PropertiesEntity.Get();
	}

    /// <summary>
    /// Executes the Query and returns an Output which can be used to obtain the result
    /// </summary>
    public static Output<DataReference> InvokeAsync( IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
    {
        GetCPDPropertiesQuery query = new GetCPDPropertiesQuery();
        query.SetContainer(Container);
        
        Output<DataReference> PropertiesEntity = new Output<DataReference>();
        query.SetPropertiesEntity(PropertiesEntity);
        
        context.InvokeAsync(progressMonitor, query);
        return  PropertiesEntity;
    }

    /// <summary>
    /// Executes the Query and returns the result
    /// </summary>
    public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
    {
        GetCPDPropertiesQuery query = new GetCPDPropertiesQuery();
        query.SetContainer(Container);
        
        Output<DataReference> PropertiesEntity = new Output<DataReference>();
        query.SetPropertiesEntity(PropertiesEntity);
        
        context.InvokeAsync(new InvokeConfiguration() {WillBeWaitedFor = true, ProgressMonitor = progressMonitor}, query).Wait();
        return PropertiesEntity.Get();
    }

    /// <summary>
    /// Executes the Query and returns an Output which can be used to obtain the result
    /// </summary>
    public static Output<DataReference> InvokeAsync( IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
        GetCPDPropertiesQuery query = new GetCPDPropertiesQuery();
        query.SetContainer(Container);
        
        Output<DataReference> PropertiesEntity = new Output<DataReference>();
        query.SetPropertiesEntity(PropertiesEntity);
        
        context.InvokeAsync(invokeConfiguration, query);
        return  PropertiesEntity;
    }

    /// <summary>
    /// Executes the Query and returns the result
    /// </summary>
    public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
        GetCPDPropertiesQuery query = new GetCPDPropertiesQuery();
        query.SetContainer(Container);
        
        Output<DataReference> PropertiesEntity = new Output<DataReference>();
        query.SetPropertiesEntity(PropertiesEntity);
        
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfiguration, query).Wait();
        return PropertiesEntity.Get();
    }

	/// <summary>
	/// Executes the Query and returns an Output which can be used to obtain the result
	/// </summary>
	public static Output<DataReference> InvokeAsync(DataContainerReference Container)
	{
		GetCPDPropertiesQuery query = new GetCPDPropertiesQuery();
		query.SetContainer(Container);
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		
		CurrentContext.AsQueryContext.InvokeAsync(query);
		return  PropertiesEntity;
	}

	/// <summary>
	/// Executes the Query and returns the result
	/// </summary>
	public static DataReference InvokeAndWait(DataContainerReference Container)
	{
		GetCPDPropertiesQuery query = new GetCPDPropertiesQuery();
		query.SetContainer(Container);
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		
		CurrentContext.AsQueryContext.InvokeAsync(new InvokeConfiguration() {WillBeWaitedFor = true}, query).Wait();
		return PropertiesEntity.Get();
	}


	/// <summary>
	/// Executes the Query and returns an Output which can be used to obtain the result
	/// </summary>
	public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
	{
		GetCPDPropertiesQuery query = new GetCPDPropertiesQuery();
		query.SetContainer(Container);
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		
		CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
		return  PropertiesEntity;
	}

	/// <summary>
	/// Executes the Query and returns the result
	/// </summary>
	public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
	{
		GetCPDPropertiesQuery query = new GetCPDPropertiesQuery();
		query.SetContainer(Container);
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		
		invokeConfiguration = invokeConfiguration.Clone();
		invokeConfiguration.WillBeWaitedFor = true;
		CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
		return PropertiesEntity.Get();
	}

	public static GetCPDPropertiesQuery Create()
	{
		return new GetCPDPropertiesQuery();
	}

	public static GetCPDPropertiesQuery Create(DataContainerReference Container)
	{
		GetCPDPropertiesQuery query = new GetCPDPropertiesQuery();
		query.SetContainer(Container);	
		
		Output<DataReference> PropertiesEntity = new Output<DataReference>();
		query.SetPropertiesEntity(PropertiesEntity);
		return query;
	}


	public GetCPDPropertiesQuery SetContainer(DataContainerReference new_Container)
	{
		Container = new_Container;
		_arguments_.Add("Container");
		return this;
	}
	public GetCPDPropertiesQuery SetPropertiesEntity(Output<DataReference> new_PropertiesEntity)
	{
		PropertiesEntity = new_PropertiesEntity;
		_arguments_.Add("PropertiesEntity");
		return this;
	}

	/// <summary>
	/// Executes the Query and returns the result
	/// </summary>
	public DataReference InvokeAndWait(IQueryContext context)
	{
		if (PropertiesEntity == null)
		{
			SetPropertiesEntity(new Output<DataReference>());
		}
		context.InvokeAsync(this).Wait();
		return PropertiesEntity.Get();
	}
	/// <summary>
	/// Executes the Query and returns an Output which can be used to obtain the result
	/// </summary>
	public Output<DataReference> InvokeAsync(IQueryContext context)
	{
		if (PropertiesEntity == null)
		{
			SetPropertiesEntity(new Output<DataReference>());
		}
		context.InvokeAsync(this);
		return PropertiesEntity;
	}
	public DataReference InvokeAndWait(IProgressMonitor progressMonitor,IQueryContext context)
	{
		if (PropertiesEntity == null)
		{
			SetPropertiesEntity(new Output<DataReference>());
		}
		context.InvokeAsync(progressMonitor, this).Wait();
		return PropertiesEntity.Get();
	}
	/// <summary>
	/// Executes the Query and returns an Output which can be used to obtain the result
	/// </summary>
	public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor,IQueryContext context)
	{
		if (PropertiesEntity == null)
		{
			SetPropertiesEntity(new Output<DataReference>());
		}
		context.InvokeAsync(progressMonitor, this);
		return PropertiesEntity;
	}



	public bool _IsArgListProcessed_;

	/// <summary>
	/// Gets a list of Query's parameters which have been specified or was transfered to the queryContext
	/// </summary>
	public IEnumerable<string> _SpecifiedArguments_ {
		get { return _argumentsList_; }
		set { _argumentsList_ = new List<string>(value); }
	}


	List<string> _argumentsList_;

	List<string> _arguments_
	{
		get
		{
			if (_argumentsList_ == null)
			{
				_argumentsList_ = new List<string>();
			}
			return _argumentsList_;
		}
	}

	/// <summary>
	/// A static method for retrieving this Query's documentation
	/// </summary>
	public static string _GetDocumentation_(string paramName)
	{
		if(paramName.Length == 0)
		{
			return @"<summary>
 This query takes a container reference and returns the Data Entity which contains user settings and properties for the VistaCPD Blade Design container.
 </summary>";
		}
		else if(paramName == "Container")
		{
			return @"Reference to a VistaCPD Blade Design container";
		}
		else if(paramName == "PropertiesEntity")
		{
			return @"Reference to the requested Data Entity";
		}
		return null;
	}
}

}
#pragma warning restore 1591
