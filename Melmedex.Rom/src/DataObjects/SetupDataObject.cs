/*
 * Keeps a global ROM setup tied to one solver name. Loading reads a configuration file into a new
 * Setup and rewrites names through converters registered for that solver. It then stores the
 * result through SetProperty while holding the container write lock.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Rom.Data;

namespace Melmedex.Rom.DataObjects
{
    // Change that this object is marked as global as the DataEntityAttribute does not yet support the 
    // notion of a Global dependent on the associated systems
    [DataEntity("ROMSetup", IsGlobal=true, Exposure=default(ExposureLevel))]
    public class SetupDataObject : DataObject
    {
        public const string EntityTypeString = "ROMSetup";

        protected SetupDataObject() { }
        public SetupDataObject(string name, DataObjectContainer owningContainer, string solverName) : base(name, owningContainer)
        {
            this.Solver = solverName;
        }

        [Spec(Label = "Solver", Group = "ROM",Access=SpecAccess.Read)]
        public string Solver;

        [Spec(Label = "Setup", Group = "ROM")]
        public Data.Setup Setup = new Data.Setup();
        public void LoadSetupConfiguration(IFullContext context, string setupCfgPath)
        {
            // Parsing and conversion happen on a fresh object outside the lock. If loading throws,
            // SetProperty is never reached and the previous Setup stays in place.
            Data.Setup setup = new Data.Setup();
            setup.LoadSetupConfiguration(setupCfgPath);
            setupPostProcessing(setup);

            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                SetProperty("Setup", setup);
            }
        }
        /// <summary>
        /// Converters are looked up by Solver, and a solver with no registered converter leaves the
        /// values unchanged. Only Field results are rewritten.
        /// </summary>
        private void setupPostProcessing(Data.Setup setup)
        {
            if (Templates.GetQuantityConversionMethods.TryGetValue(Solver, out Templates.QuantityNameConverter quantityNameConverter))
            {
                foreach (Result result in setup.Results)
                {
                    if (result.ResultType==ResultType.Field)
                    {
                        result.QuantityName = quantityNameConverter(result.QuantityName);
                    }
                }
            }
            if (Templates.GetUnitConversionMethods.TryGetValue(Solver, out Templates.UnitNameConverter unitNameConverter))
            {
                foreach (Result result in setup.Results)
                {
                    if (result.ResultType == ResultType.Field)
                    {
                        result.Unit = unitNameConverter(result.Unit);
                    }
                }
                // The mesh unit is converted only when a unit converter exists, whether or not a
                // quantity converter was found.
                setup.MeshUnit = unitNameConverter(setup.MeshUnit);
            }
        }
    }
}
