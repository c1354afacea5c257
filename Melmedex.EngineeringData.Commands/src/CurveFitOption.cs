using System;
using System.Collections.Generic;
using System.Text;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Holds the request for the selected curvefit type, dependencies etc.
    /// </summary>
    public class CurveFitRegistry
    {
        public CurveFitOption Option
        {
            get { lock (ClassLock) return _option; }
            set { lock (ClassLock) _option = value; }
        }

        public DataReference CurveFittedDataReference
        {
            get { lock (ClassLock) return _curveFittedDataReference; }
            set { lock (ClassLock) _curveFittedDataReference = value; }
        }

        /// <summary>
        /// The lock is public so callers can hold it while reading Option and the reference
        /// together.
        /// </summary>
        public readonly object ClassLock = new object();

        private CurveFitOption _option;
        
        private DataReference _curveFittedDataReference;

        /// <summary>
        /// Preferred Constructor if curve fitting data came from a property already defined before curve fitting the data.
        /// </summary>
        /// <param name="curveFittedDataReference">CurveFitted data reference from page (either from regular tabular data or non-linear property)</param>
        public CurveFitRegistry(DataReference curveFittedDataReference)
        {
            // The setters take the same lock again; Monitor locks are re-entrant, so this nesting
            // does not deadlock.
            lock (ClassLock)
            {
                // Option stays null with this constructor until it is set later.
                this.CurveFittedDataReference = curveFittedDataReference;
            }
        }

        /// <summary>
        /// Preferred Constructor if curve fitting data came from a new variable definition whiel curve fitting the data.
        /// </summary>
        /// <param name="curveFitOption">Specific curve fit data type, dependencies etc.</param>
        /// <param name="curveFittedDataReference">CurveFitted data reference from page (either from regular tabular data or non-linear property)</param>
        public CurveFitRegistry(CurveFitOption curveFitOption, DataReference curveFittedDataReference)
        {
            lock (ClassLock)
            {
                // Both fields are set under one lock, so no reader sees the new option paired with
                // the old reference.
                this.Option = curveFitOption;
                this.CurveFittedDataReference = curveFittedDataReference;
            }
        }
    }

    /// <summary>
    /// Holds the selected curvefit type, its dependencies and its type.
    /// </summary>
    public class CurveFitOption
    {
        /// <summary>
        /// The lock is public so callers can hold it while reading several properties as one
        /// consistent set.
        /// </summary>
        public readonly object ClassLock = new object();

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CurveFitOption(ICurveFit curveFit, List<string> dependencies, string type, string definition, bool canFixSeeds)
        {
            lock (ClassLock)
            {
                this._curveFit = curveFit;
                // The caller's list is stored as given, not copied, so later changes to it alter
                // this option's hash.
                this._dependencies = dependencies;
                this._type = type;
                this._definition = definition;
                this._canFixSeeds = canFixSeeds;
            }
        }

        public override bool Equals(object obj)
        {
            lock (ClassLock)
            {
                if (obj == null)
                    return false;
                // Identical references end the check early, before any field comparison.
                if (ReferenceEquals(obj, this))
                    return true;
                CurveFitOption other = obj as CurveFitOption;
                if (other == null)
                    return false;
                // The curve fit and the dependency list compare by reference, so two options
                // holding separate lists with the same strings are unequal.
                if (!ReferenceEquals(other._curveFit, this._curveFit))
                    return false;
                if (!ReferenceEquals(other._dependencies, this._dependencies))
                    return false;
                // Type, definition and seed flag compare by string and bool value.
                if (other._type != this._type)
                    return false;
                if (other._definition != this._definition)
                    return false;
                if (other._canFixSeeds != this._canFixSeeds)
                    return false;
                return true;
            }
        }

        public override int GetHashCode()
        {
            // The hash uses only the joined dependency strings, so options that are Equal, and so
            // share one list, always hash alike. Lists ["T","P"] and ["TP"] both join to "TP" and
            // collide, which is allowed because Equals decides.
            StringBuilder builder = new StringBuilder();
            foreach (string dependency in Dependencies)
            {
                builder.Append(dependency);
            }
            return builder.ToString().GetHashCode();
        }

        private ICurveFit _curveFit;
        /// <summary>
        /// Curve fit implementation
        /// </summary>
        public ICurveFit CurveFit
        {
            get { lock (ClassLock) return _curveFit; }
        }

        private List<string> _dependencies;
        /// <summary>
        /// Dependencies for the selected curvefit type
        /// </summary>
        public List<string> Dependencies
        {
            // This returns the stored list itself; adding or removing items changes GetHashCode
            // for an option already used as a key.
            get { lock (ClassLock) return _dependencies; }
        }

        private string _type;
        /// <summary>
        /// Curvefit type that were specified in the ICurveFit interface
        /// </summary>
        public string Type
        {
            get { lock (ClassLock) return _type; }
        }

        private string _definition;
        /// <summary>
        /// Definition
        /// </summary>
        public string Definition
        {
            get { lock (ClassLock) return _definition; }
        }

        private bool _canFixSeeds;
        /// <summary>
        /// Whether the seeds can be fixed
        /// </summary>
        public bool CanFixSeeds
        {
            get { lock (ClassLock) return _canFixSeeds; }
        }
    }
}
