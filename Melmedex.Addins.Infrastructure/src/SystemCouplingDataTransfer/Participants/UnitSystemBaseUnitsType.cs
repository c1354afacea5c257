/*
 * Holds the base unit name of each quantity in a unit system, as a type spec. The unit-system
 * constructor makes sure the named system exists in UnitsManager, creating it through a command if
 * needed, then reads each quantity's unit from it. The nine-string constructor stores user-chosen
 * units without any lookup, and the parameterless one leaves every unit null.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Units.Commands;
using Melmedex.Core.Units;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants
{
    /// <summary>
    /// Base units of a unit system, exposed as a type spec.
    /// </summary>
    [TypeSpec(Label = "UnitSystemBaseUnitsType")]
    public class UnitSystemBaseUnitsType
    {
        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public UnitSystemBaseUnitsType()
            : base()
        {

        }

        /// <summary>
        /// Constructor setting all quantities to the base units of 
        /// the passed unit system.
        /// </summary>
        public UnitSystemBaseUnitsType(UnitSystemType unitSystem)
        {
            // UserDefinedSystem has no name to look base units up under. Use the nine-string
            // constructor for that case instead.
            if (unitSystem != UnitSystemType.UserDefinedSystem)
            {
                // The enum member's name serves as the unit system's name in UnitsManager.
                var unitSystemName = unitSystem.ToString();
                // Must run before the lookups below so they query a system that exists.
                EnsureUnitSystemIsCreated(unitSystemName);
                // The quantity labels passed to UnitsManager differ from the property names;
                // "Solid Angle" and "Chemical Amount" contain spaces.
                Length = UnitsManager.GetQuantityUnitForUnitSystem(unitSystemName, "Length");
                Mass = UnitsManager.GetQuantityUnitForUnitSystem(unitSystemName, "Mass");
                Angle = UnitsManager.GetQuantityUnitForUnitSystem(unitSystemName, "Angle");
                SolidAngle = UnitsManager.GetQuantityUnitForUnitSystem(unitSystemName, "Solid Angle");
                Temperature = UnitsManager.GetQuantityUnitForUnitSystem(unitSystemName, "Temperature");
                ChemicalAmount = UnitsManager.GetQuantityUnitForUnitSystem(unitSystemName, "Chemical Amount");
                Time = UnitsManager.GetQuantityUnitForUnitSystem(unitSystemName, "Time");
                Current = UnitsManager.GetQuantityUnitForUnitSystem(unitSystemName, "Current");
                Luminance = UnitsManager.GetQuantityUnitForUnitSystem(unitSystemName, "Luminance");
            }
            else
            {
                // Reached only for UserDefinedSystem.
                throw new ArgumentException("This constructor cannot be used with a user-defined unit system");
            }
        }

        /// <summary>
        /// Constructor representing a user-defined unit system.
        /// </summary>
        public UnitSystemBaseUnitsType(
            string length,
            string mass,
            string angle,
            string solidAngle,
            string temperature,
            string chemicalAmount,
            string time,
            string current,
            string luminance)
        {
            // Values are stored as given, with no check against UnitsManager, and null is
            // accepted.
            Length = length;
            Mass = mass;
            Angle = angle;
            SolidAngle = solidAngle;
            Temperature = temperature;
            ChemicalAmount = chemicalAmount;
            Time = time;
            Current = current;
            Luminance = luminance;
        }

        /// <summary>
        /// Each label comes from nameof, so renaming a property also renames its spec label.
        /// </summary>
        [Spec(Label = nameof(Length))]
        public string Length
        {
            get;
            set;
        }

        [Spec(Label = nameof(Mass))]
        public string Mass
        {
            get;
            set;
        }

        [Spec(Label = nameof(Angle))]
        public string Angle
        {
            get;
            set;
        }

        [Spec(Label = nameof(SolidAngle))]
        public string SolidAngle
        {
            get;
            set;
        }

        [Spec(Label = nameof(Temperature))]
        public string Temperature
        {
            get;
            set;
        }

        [Spec(Label = nameof(ChemicalAmount))]
        public string ChemicalAmount
        {
            get;
            set;
        }

        [Spec(Label = nameof(Time))]
        public string Time
        {
            get;
            set;
        }

        [Spec(Label = nameof(Current))]
        public string Current
        {
            get;
            set;
        }

        [Spec(Label = nameof(Luminance))]
        public string Luminance
        {
            get;
            set;
        }

        /// <summary>
        /// Creates the unit system if it does not exist yet.
        /// </summary>
        /// <param name="unitSystemName">Name of the unit system.</param>
        private void EnsureUnitSystemIsCreated(string unitSystemName)
        {
            // Copies the known names into a list; the system is created only when its exact name
            // is missing, and an existing one is left untouched.
            var unitSystems = new List<string>(UnitsManager.GetUnitSystemNames());

            if (!unitSystems.Contains(unitSystemName))
            {
                // Runs the creation command in the current command context and waits for it, so
                // the unit lookups that follow see the new system.
                CreateUnitSystemCommand.InvokeAndWait(CurrentContext.AsCommandContext, unitSystemName);
            }
        }
    }
}
