using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Rom.Data
{
    using Melmedex.Core.DataSpecs;
    using Melmedex.Rom.Interop.Configuration;

    /// <summary>
    /// Internal representation of a ROM region.
    /// This object is not supposed to be visible in the UI, hence the exposure setting.
    /// Any edit to its fields must be communicated to the ROM project otherwise it will not be saved to disk.
    /// However, this class serves as a persistable object, and then the workbench engine serializes it perfectly if it changes because its fields are persistable.
    /// </summary>
    [TypeSpec(Exposure = ExposureLevel.None)]
    public class Region
    {
        /// <summary>
        /// The ID of the region.
        /// </summary>
        [Spec(Label = "Identifier", Group = "ROM")]
        public SolverIdentifier Identifier;

        /// <summary>
        /// Supports in the region.
        /// </summary>
        [Spec(Label = "Supports", Group = "ROM")]
        public List<Support> Supports;

        /// <summary>
        /// Initializes a blank new instance of the <see cref="Region"/> class.
        /// </summary>
        public Region()
        {
            // The parameterless constructor lets the persistence engine create a Region. Supports
            // starts as an empty list, so it is never null.
            this.Identifier = new SolverIdentifier();
            this.Supports = new List<Support>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Region"/> class.
        /// </summary>
        /// <param name="id">The ID of the region.</param>
        /// <param name="caption">An optional caption.</param>
        public Region(string id, string caption = "")
        {
            this.Identifier = new SolverIdentifier(id, caption);
            this.Supports = new List<Support>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Region"/> class from a ROM project configuration.
        /// </summary>
        /// <param name="regionCfg">Region section in a ROM project configuration.</param>
        internal Region(RegionCfg regionCfg)
            : this(regionCfg.SolverId, regionCfg.Caption)
        {
            // The supports are copied in the configuration's order, each one wrapped as a Support.
            this.Supports.AddRange(regionCfg.SupportCfgs.Select(cfg => new Support(cfg)));
        }

        /// <summary>
        /// Writes the representation of the region in a ROM project configuration.
        /// </summary>
        /// <param name="regionCfg">Region section in a ROM project configuration.</param>
        internal void FillRegionConfiguration(RegionCfg regionCfg)
        {
            regionCfg.Caption = this.Identifier.Caption;
            regionCfg.SolverId = this.Identifier.Id;

            // Supports are appended with AddSupport, so regionCfg is expected to hold no supports
            // yet. Filling the same configuration twice would duplicate them.
            foreach (Support support in this.Supports)
            {
                SupportCfg supportCfg = regionCfg.AddSupport();
                support.FillSupportConfiguration(supportCfg);
            }
        }
    }
}
