/*
 * Describes one sampled output: its identifier, the ids of the entities it lives on, its
 * components, type, quantity and unit. It also moves that data to and from the interop
 * configuration objects. The FieldCfg constructor builds a Result from a field configuration, and
 * FillFieldConfiguration writes the same data back. FillRomSnapshotConfiguration instead registers
 * the result's supports and components in a snapshot configuration, taking support entity counts
 * from the regions passed in.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Melmedex.Core.DataSpecs;

using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;

using Newtonsoft.Json;
using System.Linq;
using System;

namespace Melmedex.Rom.Data
{
    /// <summary>
    /// This class defines an output of the ROM Builder setup
    /// </summary>
    [TypeSpec(Exposure = ExposureLevel.Expert)]
    public class Result
    {
        /// <summary>
        /// Identifer
        /// </summary>
        [Spec(Label = "Identifier", Group = "ROM")]
        public SolverIdentifier Identifier;

        /// <summary>
        /// Entity ID the result is on, e.g. list of node ids or face ids
        /// </summary>
        [Spec(Label = "Support", Group = "ROM")]
        public List<string> SupportIds;

        /// <summary>
        /// Components
        /// </summary>
        [Spec(Label = "Components", Group = "ROM")]
        public List<Component> Components;

        /// <summary>
        /// Result type
        /// </summary>
        [Spec(Label = "Result Type", Group = "ROM")]
        public ResultType ResultType;

        /// <summary>
        /// Quantity name of the result
        /// </summary>
        [Spec(Label = "Quantity", Group = "ROM")]
        public string QuantityName;

        /// <summary>
        /// Unit of the result
        /// </summary>
        [Spec(Label = "Unit", Group = "ROM")]
        public string Unit;

        /// <summary>
        /// Constructor
        /// </summary>
        public Result()
        {
            // Only Components is created here; SupportIds and Identifier stay null until assigned,
            // and both fill methods iterate SupportIds.
            Components = new List<Component>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Result(string id, ResultType resultType, string caption = "")
        {
            Identifier = new SolverIdentifier(id, caption);

            ResultType = resultType;

            Components = new List<Component>();
            SupportIds = new List<string>();
        }

        /// <summary>
        /// Constructor based on a field configuration
        /// </summary>
        /// <param name="fieldCfg"></param>
        public Result(FieldCfg fieldCfg)
            : this(fieldCfg.SolverId, Data.ResultType.Field, fieldCfg.Caption)
        {
            // Only the Id of each support identifier is kept, so support captions are not carried
            // into the Result.
            SupportIds.AddRange(fieldCfg.SupportCfgIds.Select(solverId => solverId.Id));
            Components.AddRange(fieldCfg.ComponentCfgs.Select(cfg => new Component(cfg)));
            QuantityName = fieldCfg.Quantity;
            Unit = fieldCfg.Unit;
        }

        /// <summary>
        /// For each support id, reuses the snapshot support entry with the same solver id, or
        /// creates one from the matching region support. It then links every component to that
        /// support, creating a component entry on first use. Because lookups come before adds,
        /// results that share a support or component id point to the same snapshot entry.
        /// </summary>
        internal void FillRomSnapshotConfiguration(SnapshotCfg snapshotCfg, List<Region> regions)
        {
            foreach (var supportId in SupportIds)
            {
                var supportCfg = snapshotCfg.SupportCfgs.FirstOrDefault(cfg => cfg.SolverId == supportId);
                if (supportCfg == null)
                {
                    // Supports of all regions are searched in region order and the first match
                    // wins, so an id repeated across regions resolves to the earlier region.
                    var support = regions.SelectMany(region => region.Supports).FirstOrDefault(candidate => candidate.Id == supportId);

                    if (support == null)
                    {
                        // An id found neither in the snapshot nor in any region aborts the fill,
                        // while entries added for earlier supports stay in snapshotCfg.
                        throw new Exception("A result is linked to the unknown support " + supportId + ".");
                    }

                    supportCfg = snapshotCfg.AddSupport();
                    supportCfg.SolverId = support.Id;
                    supportCfg.EntityCount = support.EntityCount;
                }
                foreach (var component in Components)
                {
                    var outputCfg = snapshotCfg.ComponentCfgs.FirstOrDefault(cfg => cfg.SolverId == component.Identifier.Id);
                    if (outputCfg == null)
                    {
                        outputCfg = snapshotCfg.AddComponent();
                        outputCfg.SolverId = component.Identifier.Id;
                    }
                    // Runs once per support and component pair; for example 2 supports and 3
                    // components give 6 calls.
                    snapshotCfg.AddComponentToSupport(outputCfg, supportCfg);
                }
            }
        }

        /// <summary>
        /// Copies identifier, quantity and unit, then adds one component entry and one support
        /// entry per list item, in list order. ResultType is not written, and existing entries in
        /// fieldCfg are not looked up first.
        /// </summary>
        internal void FillFieldConfiguration(FieldCfg fieldCfg)
        {
            fieldCfg.SolverId = this.Identifier.Id;

            fieldCfg.Caption = this.Identifier.Caption;
            fieldCfg.Quantity = this.QuantityName;
            fieldCfg.Unit = this.Unit;

            foreach (var component in this.Components)
            {
                var componentCfg = fieldCfg.AddComponent();
                component.FillRomComponentConfiguration(componentCfg);
            }

            foreach (var supportId in SupportIds)
            {
                // Only the id string is passed; entity counts are not part of the field
                // configuration.
                fieldCfg.AddSupport(supportId);
            }
        }
    }
}
