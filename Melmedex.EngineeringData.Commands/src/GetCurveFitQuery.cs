#region Using directives

using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities;

using DataReference = Melmedex.Core.DataModel.DataReference;
using System.CodeDom.Compiler;
using Melmedex.EngineeringData.State;
using Melmedex.Core.ProgressMonitoring;

#endregion

namespace Melmedex.EngineeringData.Commands
{
    using Core = Melmedex.Core;
    /// <summary>
    /// 
    /// Query to return the DataReference to the CurveFit used by some PropertyData. 
    /// </summary>
    [QueryAttribute("GetCurveFitQuery", Exposure = ExposureLevel.Uncategorized)]
    // For Addin commands 
    [DataEntityMethodForJournalingAttribute("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialPropertyData", "GetCurveFitting")]
    [DataEntityMethodForJournalingAttribute("ignore:Engineering Data Favorite Library", "MaterialPropertyData", "GetCurveFitting")]
    public class GetCurveFitQuery : IQuery
    {

        /// <summary>
        /// DataReference of the associated PropertyData this CurveFit is used for.
        /// </summary>
        [ParameterAttribute]
        public DataReference MaterialPropertyData = null;


        /// <summary>
        /// CurveFit DataReference
        /// </summary>
        [ParameterAttribute(IsReturnValue = true, EntityType = "CurveFit", ReturnValueVariableName = "curveFit")]
        public Output<DataReference> CurveFit = null;



        #region Service Implementations


        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            CurveFit.Set(null);

            if (null != MaterialPropertyData)
            {
                //load curveFitContainer before entering Lock as CurveFitContainer can be loaded using changewrite.
                var curveFitContainer = CurveFitManager.Instance.CurveFitContainer;

                using (LockingHelper.ContainerReadLockAndGC(context, MaterialPropertyData.Container))
                {
                    CurveFit.Set(GetCurveFit(context, MaterialPropertyData));
                }
            }
        }

        /// <summary>
        /// Returns the DataReference to the CurveFit available in CurveFitMap corresponding to the passed MaterialPropertyData
        /// </summary>
        /// <param name="context"></param>
        /// <param name="MaterialPropertyData"></param>
        /// <returns>DataReference to CurveFitData</returns>
        private DataReference GetCurveFit(Melmedex.Core.Commands.IQueryContext context, DataReference MaterialPropertyData)
        {
            if (context == null || MaterialPropertyData == null)
            {
                return null;
            }

            CurveFitRegistry curveFitRegistry = CurveFitManager.Instance.GetRegisteredCurveFitter(MaterialPropertyData);
            if (null != curveFitRegistry)
            {
                return curveFitRegistry.CurveFittedDataReference;
            }
            return null;
        }

        #endregion

        #region Service Invokers


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(Core.Commands.IQueryContext context, DataReference MaterialPropertyData)
        {
            GetCurveFitQuery _commandObject_ = new global::Melmedex.EngineeringData.Commands.GetCurveFitQuery();

                        _commandObject_.SetMaterialPropertyData(MaterialPropertyData);
            var CurveFit = new Output<DataReference>();
            _commandObject_.SetCurveFit(CurveFit);
            context.InvokeAsync(_commandObject_);
            return CurveFit;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(Core.Commands.IQueryContext context, DataReference MaterialPropertyData)
        {
            GetCurveFitQuery _commandObject_ = new global::Melmedex.EngineeringData.Commands.GetCurveFitQuery();

                        _commandObject_.SetMaterialPropertyData(MaterialPropertyData);
            var CurveFit = new Output<DataReference>();
            _commandObject_.SetCurveFit(CurveFit);
            InvokeConfiguration _invokeConfiguration_ = new InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            context.InvokeAsync(_invokeConfiguration_, _commandObject_).Wait();
            return CurveFit.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(Core.Commands.IQueryContext context, IProgressMonitor progressMonitor, DataReference MaterialPropertyData)
        {
            GetCurveFitQuery _commandObject_ = new global::Melmedex.EngineeringData.Commands.GetCurveFitQuery();

                        _commandObject_.SetMaterialPropertyData(MaterialPropertyData);
            var CurveFit = new Output<DataReference>();
            _commandObject_.SetCurveFit(CurveFit);
            context.InvokeAsync(progressMonitor, _commandObject_);
            return CurveFit;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(Core.Commands.IQueryContext context, IProgressMonitor progressMonitor, DataReference MaterialPropertyData)
        {
            GetCurveFitQuery _commandObject_ = new global::Melmedex.EngineeringData.Commands.GetCurveFitQuery();

                        _commandObject_.SetMaterialPropertyData(MaterialPropertyData);
            var CurveFit = new Output<DataReference>();
            _commandObject_.SetCurveFit(CurveFit);
            InvokeConfiguration _invokeConfiguration_ = new InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            _invokeConfiguration_.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_invokeConfiguration_, _commandObject_).Wait();
            return CurveFit.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(Core.Commands.IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference MaterialPropertyData)
        {
            GetCurveFitQuery _commandObject_ = new global::Melmedex.EngineeringData.Commands.GetCurveFitQuery();

                        _commandObject_.SetMaterialPropertyData(MaterialPropertyData);
            var CurveFit = new Output<DataReference>();
            _commandObject_.SetCurveFit(CurveFit);
            context.InvokeAsync(invokeConfiguration, _commandObject_);
            return CurveFit;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(Core.Commands.IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference MaterialPropertyData)
        {
            GetCurveFitQuery _commandObject_ = new global::Melmedex.EngineeringData.Commands.GetCurveFitQuery();

                        _commandObject_.SetMaterialPropertyData(MaterialPropertyData);
            var CurveFit = new Output<DataReference>();
            _commandObject_.SetCurveFit(CurveFit);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _commandObject_).Wait();
            return CurveFit.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataReference MaterialPropertyData)
        {
            GetCurveFitQuery _commandObject_ = new global::Melmedex.EngineeringData.Commands.GetCurveFitQuery();

                        _commandObject_.SetMaterialPropertyData(MaterialPropertyData);
            var CurveFit = new Output<DataReference>();
            _commandObject_.SetCurveFit(CurveFit);
            CurrentContext.AsQueryContext.InvokeAsync(_commandObject_);
            return CurveFit;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataReference MaterialPropertyData)
        {
            GetCurveFitQuery _commandObject_ = new global::Melmedex.EngineeringData.Commands.GetCurveFitQuery();

                        _commandObject_.SetMaterialPropertyData(MaterialPropertyData);
            var CurveFit = new Output<DataReference>();
            _commandObject_.SetCurveFit(CurveFit);
            InvokeConfiguration _invokeConfiguration_ = new InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(_invokeConfiguration_, _commandObject_).Wait();
            return CurveFit.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference MaterialPropertyData)
        {
            GetCurveFitQuery _commandObject_ = new global::Melmedex.EngineeringData.Commands.GetCurveFitQuery();

                        _commandObject_.SetMaterialPropertyData(MaterialPropertyData);
            var CurveFit = new Output<DataReference>();
            _commandObject_.SetCurveFit(CurveFit);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, _commandObject_);
            return CurveFit;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference MaterialPropertyData)
        {
            GetCurveFitQuery _commandObject_ = new global::Melmedex.EngineeringData.Commands.GetCurveFitQuery();

                        _commandObject_.SetMaterialPropertyData(MaterialPropertyData);
            var CurveFit = new Output<DataReference>();
            _commandObject_.SetCurveFit(CurveFit);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, _commandObject_).Wait();
            return CurveFit.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetCurveFitQuery Create()
        {
            return new global::Melmedex.EngineeringData.Commands.GetCurveFitQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetCurveFitQuery Create(Melmedex.Core.DataModel.DataReference MaterialPropertyData)
        {
            GetCurveFitQuery _result_ = new global::Melmedex.EngineeringData.Commands.GetCurveFitQuery();

                        _result_.SetMaterialPropertyData(MaterialPropertyData);
            var CurveFit = new Output<DataReference>();
            _result_.SetCurveFit(CurveFit);
            return _result_;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetCurveFitQuery SetMaterialPropertyData(Melmedex.Core.DataModel.DataReference new_MaterialPropertyData)
        {
            MaterialPropertyData = new_MaterialPropertyData;
            _arguments_.Add("MaterialPropertyData");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetCurveFitQuery SetCurveFit(Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_CurveFit)
        {
            CurveFit = new_CurveFit;
            _arguments_.Add("CurveFit");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Core.Commands.IQueryContext context)
        {
            if (CurveFit == null)
            SetCurveFit(new Output<DataReference>());
            context.InvokeAsync(this).Wait();
            return CurveFit.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if (CurveFit == null)
                SetCurveFit(new Output<DataReference>());
            context.InvokeAsync(this);
            return CurveFit;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (CurveFit == null)
                SetCurveFit(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return CurveFit.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (CurveFit == null)
                SetCurveFit(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this);
            return CurveFit;
        }

        #endregion

        #region Helper Methods

        #region Implementation of ISpecifiedArguments

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new List<string>(value); } }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ { get { return _argumentsList_ ?? (_argumentsList_ = new List<string>()); } }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Query to return the DataReference to the CurveFit used by some PropertyData. \r\n </summary>";
            }
            if (paramName == "MaterialPropertyData")
            {
                return "DataReference of the associated PropertyData this CurveFit is used for.";
            }
            if (paramName == "CurveFit")
            {
                return "CurveFit DataReference";
            }
            return null;

        }

        #endregion


        #endregion
    }
}
