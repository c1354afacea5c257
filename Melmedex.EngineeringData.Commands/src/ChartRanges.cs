using System;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// This Class holds range data (along x and y axes) from an associated chart
    /// and can also serialize and deserialize the ranges.
    /// </summary>
    public class ChartRanges
    {
        #region Constructor

        /// <summary>
        /// Initializes a ChartRanges object with all X and Y Range extents to be max values of double.
        /// </summary>
        public ChartRanges()
        {
            // double.MaxValue is the "unset" marker for every extent. The HasDefault checks
            // compare against it exactly, so a real range must never use this value.
            _xMin = _xMax = _yMin = _yMax = double.MaxValue;
        }

        #endregion

        #region Range Fields and Properties

        /// <summary>
        /// The X range Minimum value of the associated chart axis
        /// </summary>
        protected double _xMin = double.MaxValue;

        /// <summary>
        /// The X range Minimum value of the associated chart axis
        /// </summary>
        public double xMin
        {
            get { return _xMin; }
        }

        /// <summary>
        /// The X range Maximum value of the associated chart axis
        /// </summary>
        protected double _xMax = double.MaxValue;

        /// <summary>
        /// The X range Maximum value of the associated chart axis
        /// </summary>
        public double xMax
        {
            get { return _xMax; }
        }

        /// <summary>
        /// The Y range Minimum value of the associated chart axis
        /// </summary>
        protected double _yMin = double.MaxValue;

        /// <summary>
        /// The Y range Minimum value of the associated chart axis
        /// </summary>
        public double yMin
        {
            get { return _yMin; }
        }

        /// <summary>
        /// The Y range Maximum value of the associated chart axis
        /// </summary>
        protected double _yMax = double.MaxValue;

        /// <summary>
        /// The Y range Maximum value of the associated chart axis
        /// </summary>
        public double yMax
        {
            get { return _yMax; }
        }

        /// <summary>
        /// Boolean check on X and Y Range values.
        /// </summary>
        public bool DefaultValues
        {
            get
            {
                // True only when all four extents are unset. A chart with just its X range set
                // still reports false here.
                return HasDefaultYRanges && HasDefaultXRanges;
            }
        }

        /// <summary>
        /// Boolean check on X Min range value.
        /// </summary>
        public bool HasDefaultXMin
        {
            // Exact equality is intended, because the marker is only ever assigned directly and
            // never computed.
            get { return xMin == double.MaxValue; }
        }

        /// <summary>
        /// Boolean check on X Max range value.
        /// </summary>
        public bool HasDefaultXMax
        {
            get { return xMax == double.MaxValue; }
        }

        /// <summary>
        /// Boolean check on Y Min range value.
        /// </summary>
        public bool HasDefaultYMin
        {
            get { return yMin == double.MaxValue; }
        }

        /// <summary>
        /// Boolean check on Y Max range value.
        /// </summary>
        public bool HasDefaultYMax
        {
            get { return yMax == double.MaxValue; }
        }

        /// <summary>
        /// Boolean check on Y Range values.
        /// </summary>
        public bool HasDefaultYRanges
        {
            // Both ends must be unset. Setting one end alone counts as a user or computed Y range.
            get { return HasDefaultYMin && HasDefaultYMax; }
        }

        /// <summary>
        /// Boolean check on X Range values.
        /// </summary>
        public bool HasDefaultXRanges
        {
            get { return HasDefaultXMin && HasDefaultXMax; }
        }
        #endregion

        /// <summary>
        /// Sets the Range of the y-axis.
        /// </summary>
        /// <param name="min">Minimum Y Value.</param>
        /// <param name="max">Maximum Y Value.</param>
        public void SetYRange(double min, double max)
        {
            // Values are stored as given, with no min <= max check. A caller that swaps them gets
            // an inverted range.
            _yMin = min;
            _yMax = max;
        }

        /// <summary>
        /// Sets the Range of the X-axis.
        /// </summary>
        /// <param name="min">Minimum X Value.</param>
        /// <param name="max">Maximum X Value.</param>
        public void SetXRange(double min, double max)
        {
            _xMin = min;
            _xMax = max;
        }

        /// <summary>
        /// Resets the range values.
        /// </summary>
        public void Reset()
        {
            // Y and X are independent, so the order of these two calls does not matter.
            ResetY();
            ResetX();
        }

        /// <summary>
        /// Resets the range values of the y-axis.
        /// </summary>
        public void ResetY()
        {
            // Restores the unset marker, so HasDefaultYRanges becomes true again.
            _yMin = _yMax = double.MaxValue;
        }

        /// <summary>
        /// Resets the range values of the x-axis.
        /// </summary>
        public void ResetX()
        {
            _xMin = _xMax = double.MaxValue;
        }
    }
}
