using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using DataModel = Melmedex.Core.DataModel;
using ProgressMonitoring = Melmedex.Core.ProgressMonitoring;
using Utilities = Melmedex.Utilities;


namespace Melmedex {
    namespace TurboSystem {
        namespace TSBase {
            namespace Queries {
                #region Class GetAFDMeanlinePropertiesQuery
                /// <summary>
                /// <para> This query takes a container reference and returns the Data Entity which contains user settings and properties for the VistaAFD Meanline container.  </para>
                /// </summary>
                [QueryAttribute("GetVistaAFDMeanlineProperties", Namespace="Turbo", Exposure=ExposureLevel.Private)]
                [DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDMeanline", "GetVistaAFDMeanlineProperties")]
                public class GetAFDMeanlinePropertiesQuery : IQuery {
                    /// <summary>
                    /// Reference to a VistaAFD Meanline container
                    /// </summary>
                    [ParameterAttribute]
                    public DataModel.ProjectSystem.DataContainerReference Container;
                    /// <summary>
                    /// Reference to the requested Data Entity
                    /// </summary>
                    [ParameterAttribute(IsReturnValue=true)]
                    public Output<DataModel.DataReference> PropertiesEntity;
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public bool _IsArgListProcessed_;
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    private List<string> _argumentsList_;
                    public void Execute(IQueryContext context)
                    {
                        using (context.ContainerReadLock(Container))
                        {
                            PropertiesEntity.Set(Utilities.ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(Container, "VistaAFDMeanline")));
                        }
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static Output<DataReference> InvokeAsync(IQueryContext context, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetAFDMeanlinePropertiesQuery query = new GetAFDMeanlinePropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        context.InvokeAsync(query);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static DataReference InvokeAndWait(IQueryContext context, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetAFDMeanlinePropertiesQuery query = new GetAFDMeanlinePropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        var invokeConfiguration = new InvokeConfiguration();
                        invokeConfiguration.WillBeWaitedFor = true;
                        context.InvokeAsync(invokeConfiguration, query).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static Output<DataReference> InvokeAsync(IQueryContext context, ProgressMonitoring.IProgressMonitor progressMonitor, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetAFDMeanlinePropertiesQuery query = new GetAFDMeanlinePropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        context.InvokeAsync(progressMonitor, query);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static DataReference InvokeAndWait(IQueryContext context, ProgressMonitoring.IProgressMonitor progressMonitor, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetAFDMeanlinePropertiesQuery query = new GetAFDMeanlinePropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        var invokeConfiguration = new InvokeConfiguration();
                        invokeConfiguration.WillBeWaitedFor = true;
                        invokeConfiguration.ProgressMonitor = progressMonitor;
                        context.InvokeAsync(invokeConfiguration, query).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetAFDMeanlinePropertiesQuery query = new GetAFDMeanlinePropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        context.InvokeAsync(invokeConfiguration, query);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetAFDMeanlinePropertiesQuery query = new GetAFDMeanlinePropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        invokeConfiguration = invokeConfiguration.Clone();
                        invokeConfiguration.WillBeWaitedFor = true;
                        context.InvokeAsync(invokeConfiguration, query).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static Output<DataReference> InvokeAsync(DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetAFDMeanlinePropertiesQuery query = new GetAFDMeanlinePropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        CurrentContext.AsQueryContext.InvokeAsync(query);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static DataReference InvokeAndWait(DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetAFDMeanlinePropertiesQuery query = new GetAFDMeanlinePropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        var invokeConfiguration = new InvokeConfiguration();
                        invokeConfiguration.WillBeWaitedFor = true;
                        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetAFDMeanlinePropertiesQuery query = new GetAFDMeanlinePropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetAFDMeanlinePropertiesQuery query = new GetAFDMeanlinePropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        invokeConfiguration = invokeConfiguration.Clone();
                        invokeConfiguration.WillBeWaitedFor = true;
                        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static GetAFDMeanlinePropertiesQuery Create()
                    {
                        return new GetAFDMeanlinePropertiesQuery();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static GetAFDMeanlinePropertiesQuery Create(DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        var query = new GetAFDMeanlinePropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        return query;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public GetAFDMeanlinePropertiesQuery SetContainer(DataModel.ProjectSystem.DataContainerReference new_Container)
                    {
                        Container = new_Container;
                        _arguments_.Add("Container");
                        return this;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public GetAFDMeanlinePropertiesQuery SetPropertiesEntity(Output<DataModel.DataReference> new_PropertiesEntity)
                    {
                        PropertiesEntity = new_PropertiesEntity;
                        _arguments_.Add("PropertiesEntity");
                        return this;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public DataModel.DataReference InvokeAndWait(IQueryContext context) {
                        if (PropertiesEntity == null) {
                            SetPropertiesEntity(new Output<DataModel.DataReference>());
                        }
                        context.InvokeAsync(this).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public Output<DataModel.DataReference> InvokeAsync(IQueryContext context) {
                        if (PropertiesEntity == null) {
                            SetPropertiesEntity(new Output<DataModel.DataReference>());
                        }
                        context.InvokeAsync(this);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public DataModel.DataReference InvokeAndWait(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context) {
                        if (PropertiesEntity == null) {
                            SetPropertiesEntity(new Output<DataModel.DataReference>());
                        }
                        context.InvokeAsync(progressMonitor, this).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public Output<DataModel.DataReference> InvokeAsync(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context) {
                        if (PropertiesEntity == null) {
                            SetPropertiesEntity(new Output<DataModel.DataReference>());
                        }
                        context.InvokeAsync(progressMonitor, this);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public IEnumerable<string> _SpecifiedArguments_ {
                        get {
                            return _argumentsList_;
                        }
                        set {
                            _argumentsList_ = new List<string>(value);
                        }
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static string _GetDocumentation_(string paramName) {
                        if (paramName.Length == 0) {
                            return "<summary>\r\n This query takes a container reference and returns the Data Entity which contains user settings and properties for the VistaAFD Meanline container.\r\n </summary>";
                        } else if (paramName == "Container") {
                            return "Reference to a VistaAFD Meanline container";
                        } else if (paramName == "PropertiesEntity") {
                            return "Reference to the requested Data Entity";
                        } else {
                            return null;
                        }
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    private List<string> _arguments_ { get { if (_argumentsList_ == null) { _argumentsList_ = new List<string>(); } return _argumentsList_; } }
                }
                #endregion
                #region Class GetCCDPropertiesQuery
                /// <summary>
                /// <para> This query takes a container reference and returns the Data Entity which contains user settings and properties for the VistaCCD Blade Design container.  </para>
                /// </summary>
                [QueryAttribute("GetVistaCCDProperties", Namespace="Turbo", Exposure=ExposureLevel.Private)]
                [DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD", "GetVistaCCDBladeDesignProperties")]
                public class GetCCDPropertiesQuery : IQuery {
                    /// <summary>
                    /// Reference to a VistaCCD Blade Design container
                    /// </summary>
                    [ParameterAttribute]
                    public DataModel.ProjectSystem.DataContainerReference Container;
                    /// <summary>
                    /// Reference to the requested Data Entity
                    /// </summary>
                    [ParameterAttribute(IsReturnValue=true)]
                    public Output<DataModel.DataReference> PropertiesEntity;
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public bool _IsArgListProcessed_;
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    private List<string> _argumentsList_;
                    public void Execute(IQueryContext context)
                    {
                        using (context.ContainerReadLock(Container))
                        {
                            PropertiesEntity.Set(Utilities.ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(Container, "VistaCCDBladeDesign")));
                        }
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static Output<DataReference> InvokeAsync(IQueryContext context, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetCCDPropertiesQuery query = new GetCCDPropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        context.InvokeAsync(query);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static DataReference InvokeAndWait(IQueryContext context, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetCCDPropertiesQuery query = new GetCCDPropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        var invokeConfiguration = new InvokeConfiguration();
                        invokeConfiguration.WillBeWaitedFor = true;
                        context.InvokeAsync(invokeConfiguration, query).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static Output<DataReference> InvokeAsync(IQueryContext context, ProgressMonitoring.IProgressMonitor progressMonitor, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetCCDPropertiesQuery query = new GetCCDPropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        context.InvokeAsync(progressMonitor, query);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static DataReference InvokeAndWait(IQueryContext context, ProgressMonitoring.IProgressMonitor progressMonitor, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetCCDPropertiesQuery query = new GetCCDPropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        var invokeConfiguration = new InvokeConfiguration();
                        invokeConfiguration.WillBeWaitedFor = true;
                        invokeConfiguration.ProgressMonitor = progressMonitor;
                        context.InvokeAsync(invokeConfiguration, query).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetCCDPropertiesQuery query = new GetCCDPropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        context.InvokeAsync(invokeConfiguration, query);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetCCDPropertiesQuery query = new GetCCDPropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        invokeConfiguration = invokeConfiguration.Clone();
                        invokeConfiguration.WillBeWaitedFor = true;
                        context.InvokeAsync(invokeConfiguration, query).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static Output<DataReference> InvokeAsync(DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetCCDPropertiesQuery query = new GetCCDPropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        CurrentContext.AsQueryContext.InvokeAsync(query);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static DataReference InvokeAndWait(DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetCCDPropertiesQuery query = new GetCCDPropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        var invokeConfiguration = new InvokeConfiguration();
                        invokeConfiguration.WillBeWaitedFor = true;
                        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetCCDPropertiesQuery query = new GetCCDPropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        GetCCDPropertiesQuery query = new GetCCDPropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        invokeConfiguration = invokeConfiguration.Clone();
                        invokeConfiguration.WillBeWaitedFor = true;
                        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static GetCCDPropertiesQuery Create()
                    {
                        return new GetCCDPropertiesQuery();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static GetCCDPropertiesQuery Create(DataModel.ProjectSystem.DataContainerReference Container)
                    {
                        var query = new GetCCDPropertiesQuery();
                        query.SetContainer(Container);
                        Output<DataReference> PropertiesEntity = new Output<DataReference>();
                        query.SetPropertiesEntity(PropertiesEntity);
                        return query;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public GetCCDPropertiesQuery SetContainer(DataModel.ProjectSystem.DataContainerReference new_Container)
                    {
                        Container = new_Container;
                        _arguments_.Add("Container");
                        return this;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public GetCCDPropertiesQuery SetPropertiesEntity(Output<DataModel.DataReference> new_PropertiesEntity)
                    {
                        PropertiesEntity = new_PropertiesEntity;
                        _arguments_.Add("PropertiesEntity");
                        return this;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public DataModel.DataReference InvokeAndWait(IQueryContext context) {
                        if (PropertiesEntity == null) {
                            SetPropertiesEntity(new Output<DataModel.DataReference>());
                        }
                        context.InvokeAsync(this).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public Output<DataModel.DataReference> InvokeAsync(IQueryContext context) {
                        if (PropertiesEntity == null) {
                            SetPropertiesEntity(new Output<DataModel.DataReference>());
                        }
                        context.InvokeAsync(this);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public DataModel.DataReference InvokeAndWait(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context) {
                        if (PropertiesEntity == null) {
                            SetPropertiesEntity(new Output<DataModel.DataReference>());
                        }
                        context.InvokeAsync(progressMonitor, this).Wait();
                        return PropertiesEntity.Get();
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public Output<DataModel.DataReference> InvokeAsync(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context) {
                        if (PropertiesEntity == null) {
                            SetPropertiesEntity(new Output<DataModel.DataReference>());
                        }
                        context.InvokeAsync(progressMonitor, this);
                        return PropertiesEntity;
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public IEnumerable<string> _SpecifiedArguments_ {
                        get {
                            return _argumentsList_;
                        }
                        set {
                            _argumentsList_ = new List<string>(value);
                        }
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    public static string _GetDocumentation_(string paramName) {
                        if (paramName.Length == 0) {
                            return "<summary>\r\n This query takes a container reference and returns the Data Entity which contains user settings and properties for the VistaCCD Blade Design container.\r\n </summary>";
                        } else if (paramName == "Container") {
                            return "Reference to a VistaCCD Blade Design container";
                        } else if (paramName == "PropertiesEntity") {
                            return "Reference to the requested Data Entity";
                        } else {
                            return null;
                        }
                    }
                    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
                    private List<string> _arguments_ { get { if (_argumentsList_ == null) { _argumentsList_ = new List<string>(); } return _argumentsList_; } }
                }
                #endregion
            }
        }
    }
}
