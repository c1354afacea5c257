using Melmedex.Graphics.Data;
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;
using Melmedex.Graphics.Commands;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// This class associates the <see cref="Melmedex.EngineeringData.Commands.IChartPlugin">Chart Generator</see>
    /// to a <see cref="Melmedex.Core.Data.IChartable">Data Model</see> using a <see cref="DataReference"/>.  
    /// This utility class also stores other information associated with a particular 
    /// <see cref="DataReference">data reference</see> connection to a <see cref="IChartPlugin">generator</see>
    /// instance.
    /// </summary>
    public class GraphGeneratorRegistry
    {
        /// <summary>
        /// Initializes this class for the specified <paramref name="generator"/> and 
        /// <paramref name="chartableDataReference"/>
        /// </summary>
        /// <param name="generator">
        /// The <see cref="IChartPlugin">generator</see> to associate
        /// </param>
        /// <param name="chartableDataReference">
        /// The <see cref="DataReference">data reference</see> to a single <see cref="IChartable"/> data. 
        /// This is typically a dictionary of <see cref="IChartableCurve"/> object behind with the domain/range values.
        /// </param>
        public GraphGeneratorRegistry(IChartPlugin generator, DataReference chartableDataReference)
        {
            // Locking in the constructor only orders these writes with later locked reads. No
            // other thread can see this instance yet.
            lock (ClassLock)
            {
                _generator = generator;
                _chartableDataReference = chartableDataReference;
            }
        }

        #region public API
        /// <summary>
        /// Class lock available for caller use.  If accessing a non-public member, one must implement a lock to ensure thread safety.
        /// </summary>
        public readonly object ClassLock = new object();

        /// <summary>
        /// Determines if the underlying <see cref="ChartableDataReference"/> needs regenerated
        /// </summary>
        public bool NeedRegenerateChartableData
        {
            get { lock (ClassLock) { return _regenerateChartableData; } }
            internal set { lock (ClassLock) { _regenerateChartableData = value; } }
        }

        /// <summary>
        /// Gets the <see cref="IChartPlugin">associated generator</see>
        /// </summary>
        public IChartPlugin Generator
        {
            get { lock (ClassLock) { return _generator; } }
            internal set { lock (ClassLock) { _generator = value; } }
        }

        /// <summary>
        /// Gets the associated <see cref="ChartableDataReference"/>
        /// </summary>
        /// <remarks>The <see cref="IChartable"/> reference is typically dictionary of <see cref="IChartableCurve"/> references</remarks>
        public DataReference ChartableDataReference
        {
            get { lock (ClassLock) { return _chartableDataReference; } }
            internal set { lock (ClassLock) { _chartableDataReference = value; } }
        }

        /// <summary>
        /// Get and sets the set of data references of the requested chart.
        /// Usage: Use it to check if you have found all of the requested variables when iterating
        /// over sub tables within a material. Typical use is in AddPropertiesToChart method in chart extensions
        /// </summary>
        public DataReferenceSet RequestedVariables
        {
            get { lock (ClassLock) { return _requestedVariables; } }
            set { lock (ClassLock) { _requestedVariables = value; } }
        }

        /// <summary>
        /// Associated chart.
        /// </summary>
        public DataReference Chart
        {
            get { lock (ClassLock) { return _chartReference; } }
        }
        /// <summary>
        /// Associates a new chart to the property generator
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="chart">Reference to Chart</param>
        public void SetChart(IProtectedContext context, DataReference chart)
        {
            lock (ClassLock)
            {
                if (chart != null)
                {
                    // A different chart replaces the old one, and the old chart is deleted first
                    // so it is not orphaned. Passing the same reference keeps the chart. Passing
                    // null is ignored, so use RemoveChart to detach.
                    if (_chartReference != null && _chartReference != chart)
                        RemoveChart(context);

                    _chartReference = chart;
                }
            }
        }
        /// <summary>
        /// Removes the associated chart (if any)
        /// </summary>
        /// <exception cref="DataBindingException">DataBindingException</exception>
        public void RemoveChart(IProtectedContext context)
        {
            lock (ClassLock)
            {
                if (_chartReference != null)
                {
                    // A dead reference is only cleared, because there is no live chart to delete.
                    if (_chartReference.IsAlive)
                        DeleteChart.InvokeAndWait(context, _chartReference);

                    _chartReference = null;
                }
            }
        }

        /// <summary>
        /// The ranges associated with plot data
        /// </summary>
        public ChartRanges EDChartRanges
        {
            // Range getters and setters do not take ClassLock. Callers that share an instance
            // across threads must lock it themselves.
            get{ return _edChartRanges; }
        }

        /// <summary>
        /// We cache the chart ranges if the user changes them (zoom in, etc)
        /// If the user changes the units, then we disard the changes we made
        /// </summary>
        public ChartRanges UserRanges
        {
            get
            {
                return _userRanges;
            }

            set
            {
                _userRanges = value;
            }
        }

        /// <summary>
        /// The ranges associated with padded data
        /// </summary>
        public ChartRanges PaddedRanges
        {
            get
            {
                return _paddedRanges;
            }

            set
            {
                _paddedRanges = value;
            }
        }
        /// <summary>
        /// The xAxis label.
        /// </summary>
        public String xAxisLabel
        {
            get
            {
                return _xAxisLabel;
            }
            set
            {
                _xAxisLabel = value;
            }
        }

        /// <summary>
        /// The yAxis label.
        /// </summary>
        public String yAxisLabel
        {
            get
            {
                return _yAxisLabel;
            }
            set
            {
                _yAxisLabel = value;
            }
        }

        /// <summary>
        /// The title used for in the Chart.
        /// </summary>
        public String Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        /// <summary>
        /// yMin and yMax arrive in axis space, which is log10 values on a logarithmic axis.
        /// PaddedRanges and EDChartRanges store data-space values, for example -1 and 3 become 0.1
        /// and 1000.
        /// </summary>
        internal void SetYAxisRanges(AxisContinuous yAxis, double yMin, double yMax, string newUnit)
        {
            if (yAxis == null)
                return;

            double originalYMin = yMin;
            double originalYMax = yMax;

            if (yAxis.Logarithmic)
            {
                yMin = Math.Pow(10.0, yMin);
                yMax = Math.Pow(10.0, yMax);
            }
            // The padded range is always refreshed, even when a user range is kept below.
            this.PaddedRanges.SetYRange(yMin, yMax);


            // Only reset the ranges, if the userRanges are not the default (indicating user has zoomed in/out or panned), 
            // or if the units have been changed. We don't want to discard user range data
            if (this.UserRanges.HasDefaultYRanges || this._yAxisUnit != newUnit)
            {
                this.EDChartRanges.SetYRange(yMin, yMax);

                // The axis gets the incoming values back in axis space. On a log axis the
                // data-space values are log10'd back, with a data-space 0 treated as 1.
                if (yAxis.Logarithmic)
                {
                    originalYMin = (yMin == 0.0 ? 1.0 : yMin);
                    originalYMax = (yMax == 0.0 ? 1.0 : yMax);

                    originalYMin = Math.Log10(originalYMin);
                    originalYMax = Math.Log10(originalYMax);
                }
                yAxis.RangeMin = originalYMin;
                yAxis.RangeMax = originalYMax;
                // The unit is recorded only when the ranges are applied. A unit change therefore
                // forces one re-apply and then stops overriding the user range.
                this._yAxisUnit = newUnit;
            }
        }

        /// <summary>
        /// This mirrors SetYAxisRanges for the X axis, with the same log handling and the same rule
        /// for keeping the user range.
        /// </summary>
        internal void SetXAxisRanges(AxisContinuous xAxis, double xMin, double xMax, string newUnit)
        {
            if (xAxis == null)
                return;
            double originalXMin = xMin;
            double originalXMax = xMax;

            if (xAxis.Logarithmic)
            {
                xMin = Math.Pow(10.0, xMin);
                xMax = Math.Pow(10.0, xMax);
            }
            this.PaddedRanges.SetXRange(xMin, xMax);

            // Only reset the ranges, if the userRanges are not the default (indicating user has zoomed in/out or panned), 
            // or if the units have been changed. We don't want to discard user range data
            if (this.UserRanges.HasDefaultXRanges || this._xAxisUnit != newUnit)
            {
                this.EDChartRanges.SetXRange(xMin, xMax);
                if (xAxis.Logarithmic)
                {
                    originalXMin = (xMin == 0.0 ? 1.0 : xMin);
                    originalXMax = (xMax == 0.0 ? 1.0 : xMax);

                    originalXMin = Math.Log10(originalXMin);
                    originalXMax = Math.Log10(originalXMax);
                }
                xAxis.RangeMin = originalXMin;
                xAxis.RangeMax = originalXMax;
                this._xAxisUnit = newUnit;
            }
        }

        /// <summary>
        /// Check graph ranges that may have been set by the user, 
        /// if so then retain them (without padding).
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="chartXY">The chartXY.</param>
        public void CheckAndSetUserRanges(IFullContext context, ChartXY chartXY)
        {
            DataReference drAxis = chartXY.YAxis;
            if (drAxis != null)
            {
                AxisContinuous axis = context.Project.TryBind<AxisContinuous>(drAxis);
                if (axis != null)
                {
                    // A range counts as user-set only if ranges were already computed or autoscale
                    // is off. On a fresh autoscaled axis nothing is captured.
                    if (this.EDChartRanges.HasDefaultYRanges == false || axis.AutoScale == false)
                    {
                        // The comparison uses the axis range in axis space. On a log axis the
                        // data-space EDChartRanges are log10'd so both sides are in axis space.
                        if (axis.Logarithmic
                            ? (Math.Log10(this.EDChartRanges.yMin) != axis.RangeMin || Math.Log10(this.EDChartRanges.yMax) != axis.RangeMax)
                            : (this.EDChartRanges.yMin != axis.RangeMin || this.EDChartRanges.yMax != axis.RangeMax))
                        {
                            if (axis.Logarithmic)
                            {
                                // A log axis stores log10 bounds, so they are converted back to
                                // data space to match the other ChartRanges. For example, 2
                                // becomes 100.
                                this.UserRanges.SetYRange(Math.Pow(10.0, axis.RangeMin), Math.Pow(10.0, axis.RangeMax));
                            }
                            else
                            {
                                this.UserRanges.SetYRange(axis.RangeMin, axis.RangeMax);
                            }
                        }
                    }
                }
            }

            drAxis = chartXY.XAxis;
            if (drAxis != null)
            {
                AxisContinuous axis = context.Project.TryBind<AxisContinuous>(drAxis);
                if (axis != null)
                {
                    if (this.EDChartRanges.HasDefaultXRanges == false || axis.AutoScale == false)
                    {
                        if (axis.Logarithmic
                            ? (Math.Log10(this.EDChartRanges.xMin) != axis.RangeMin || Math.Log10(this.EDChartRanges.xMax) != axis.RangeMax)
                            : (this.EDChartRanges.xMin != axis.RangeMin || this.EDChartRanges.xMax != axis.RangeMax))
                        {
                            if (axis.Logarithmic)
                            {
                                this.UserRanges.SetXRange(Math.Pow(10.0, axis.RangeMin), Math.Pow(10.0, axis.RangeMax));
                            }
                            else
                            {
                                this.UserRanges.SetXRange(axis.RangeMin, axis.RangeMax);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the ranges.
        /// </summary>
        public void ResetRanges()
        {
            // Clearing both user and computed ranges makes the next SetX/YAxisRanges apply fresh
            // values unconditionally.
            this.UserRanges.Reset();
            this.EDChartRanges.Reset();
        }

        /// <summary>
        /// Resets the x ranges.
        /// </summary>
        public void ResetXRanges()
        {
            this.UserRanges.ResetX();
            this.EDChartRanges.ResetX();
        }

        /// <summary>
        /// Resets the y ranges.
        /// </summary>
        public void ResetYRanges()
        {
            this.UserRanges.ResetY();
            this.EDChartRanges.ResetY();
        }

        /// <summary>
        /// To set the VariableXY Object's X and Y Data Properties.
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="drCurve">The VariableXY Object's reference</param>
        /// <param name="drXVariable">The X Values for the Curve (VariableObject)</param>
        /// <param name="drYVariable">The Y Values for the Curve (VariablwObject)</param>
        public void SetCurveXYVariables(IFullContext context, DataReference drCurve, DataReference drXVariable, DataReference drYVariable)
        {
            // The curve is flagged while its container write lock is held, before XData and YData
            // change. That way a redraw cannot miss the new data.
            using (Utilities.Locking.LockHelper.ContainerWriteLock(context, drCurve.Container))
            {
                // We need to force an update here to make sure that the ChartedValue properties are
                // updated with the new data.
                this.FlagCurveForUpdate(drCurve);
                // TryBind may return null, and a null result is dereferenced right away, so
                // drCurve must bind to a VariableXY.
                VariableXY variableXYCurve = context.Project.TryBind<VariableXY>(drCurve);
                variableXYCurve.XData = drXVariable;
                variableXYCurve.YData = drYVariable;
            }
        }

        /// <summary>
        /// The list of DataReferences to the chart curves that were generated from a particular 
        /// <see cref="IChartableCurve"/> instance in <see cref="ChartableDataReference"/>
        /// </summary>
        /// <returns>The list of chart curves handled by this property generator set up</returns>
        /// <remarks>The returned list is essentially a copy of the internal map of data to chart curves and could be empty
        /// but will never return <see langword="null"/></remarks>
        public List<KeyValuePair<string, DataReference>> GetAssociatedChartCurves()
        {
            lock (ClassLock)
                return new List<KeyValuePair<string, DataReference>>(_dataToChartCurveMap);
        }

        /// <summary>
        /// Gets the associated chart curve of charted curves based on a key retrieved in <see cref="GetAssociatedChartCurves"/> or presumably elsewhere.
        /// </summary>
        /// <param name="curveTitle">The curveTitle/Key to the chart curve data reference</param>
        /// <returns>The reference or <see langword="null"/> if not found or if the title is null or empty</returns>
        public DataReference GetAssociatedChartCurve(string curveTitle)
        {
            lock (ClassLock)
            {
                if (!string.IsNullOrEmpty(curveTitle) &&_dataToChartCurveMap.ContainsKey(curveTitle))
                    return _dataToChartCurveMap[curveTitle];
            }
            return null;
        }

        /// <summary>
        /// Records the associated curve given a chart curve title and the curve reference.  
        /// This sets up a paradigm where a chart can have 1 or more curves associated with the chart data.
        /// </summary>
        /// <param name="curveTitle">The name/key of the associated data (not to be confused with <see cref="IChartable.Title"/>)</param>
        /// <param name="curve">The chart curve data itself</param>
        /// <remarks><see cref="IProtectedContext"/> to be <see cref="IContext.Project"/>.SavePoint'ed after call.  
        /// The <paramref name="curveTitle"/> should not be null or empty.</remarks>
        public void AddAssociatedChartCurve(string curveTitle, DataReference curve)
        {
            lock (ClassLock)
            {
                // Duplicate titles and null or empty titles are rejected with only a debug assert.
                // The first curve under a title wins.
                if (!string.IsNullOrEmpty(curveTitle) && !_dataToChartCurveMap.ContainsKey(curveTitle))
                {
                    _dataToChartCurveMap.Add(curveTitle, curve);
                    // Enclosing brackets are removed only for parsing. The map key keeps the
                    // original title, so "[a:5 MPa]" is stored as-is but parsed as "a:5 MPa".
                    if (curveTitle.StartsWith("[") && curveTitle.EndsWith("]"))
                        curveTitle = curveTitle.Substring(1, curveTitle.Length - 2);
                    // The second colon-separated token becomes the curve's unique filter, for
                    // example "Stress:20 C" gives Quantity("20 C"). A title with no colon gets no
                    // filter.
                    string[] tokens = curveTitle.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                    if (tokens.Length > 1)
                    {
                        try
                        {
                            // If the Quantity parse fails, the curve is still added and flagged,
                            // just without a filter.
                            _chartCurveUniqueFilter.Add(curve, new Melmedex.Core.Units.Quantity(tokens[1]));
                        }
                        catch (System.Exception)
                        {
                            DebugAssertHelper.Assert(false, "Fix the chart");
                        }
                    }
                    FlagCurveForUpdate(curve);
                }
                else
                    DebugAssertHelper.Assert(false, "The curve being added to the chart must have a unique and valid name!");
            }
        }


        /// <summary>
        /// Removes an associated title/curve
        /// </summary>
        /// <param name="curveTitle">curveTitle/key</param>
        /// <remarks>
        /// <see cref="IProtectedContext"/> to be <see cref="IContext.Project"/>.SavePoint'ed after call
        /// </remarks>
        public void RemoveAssociatedChartCurve(string curveTitle)
        {
            lock (ClassLock)
            {
                if (!string.IsNullOrEmpty(curveTitle) && _dataToChartCurveMap.ContainsKey(curveTitle))
                {
                    // All three maps are cleaned together, so no flag or filter outlives its
                    // curve.
                    DataReference curve = _dataToChartCurveMap[curveTitle];
                    _dataToChartCurveMap.Remove(curveTitle);
                    _dataToChartCurveFlagMap.Remove(curve);
                    _chartCurveUniqueFilter.Remove(curve);
                }
            }
        }

        /// <summary>
        /// Removes an associated curve
        /// </summary>
        /// <param name="curve">The curve reference to find and remove</param>
        /// <remarks>
        /// <see cref="IProtectedContext"/> to be <see cref="IContext.Project"/>.SavePoint'ed after call
        /// </remarks>
        public void RemoveAssociatedChartCurve(DataReference curve)
        {
            lock (ClassLock)
            {
                if (curve != null)
                {
                    foreach (var associatedCurve in _dataToChartCurveMap)
                    {
                        if (curve == associatedCurve.Value)
                        {
                            // Removing inside the foreach is allowed only because of the immediate
                            // break. Without it, the next MoveNext would throw. Only the first
                            // matching title is removed.
                            RemoveAssociatedChartCurve(associatedCurve.Key);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unknown curves report false, and so do curves whose flags were cleared by ClearFlagMap.
        /// </summary>
        public bool IsCurveFlaggedForUpdate(DataReference curve)
        {
            lock (ClassLock)
            {
                if (_dataToChartCurveFlagMap.ContainsKey(curve))
                    return _dataToChartCurveFlagMap[curve];

                return false;
            }
        }

        public void FlagCurveForUpdate(DataReference curve)
        {
            lock (ClassLock)
            {
                _dataToChartCurveFlagMap[curve] = true;
            }
        }

        /// <summary>
        /// Clearing flags for every curve at once is used once all flagged curves have been
        /// redrawn.
        /// </summary>
        public void ClearFlagMap()
        {
            lock(ClassLock)
            {
                _dataToChartCurveFlagMap.Clear();
            }
        }

        /// <summary>
        /// This method and SetCurveUniqueFilter do not take ClassLock, unlike the other map
        /// accessors. A curve without a filter returns null.
        /// </summary>
        public Quantity GetCurveUniqueFilter(DataReference curve)
        {
            Quantity filter;
            _chartCurveUniqueFilter.TryGetValue(curve, out filter);
            return filter;
        }

        public void SetCurveUniqueFilter(DataReference curve, Quantity quantity)
        {
            _chartCurveUniqueFilter[curve] = quantity;
        }

        #endregion // public API
        #region private members
        private IChartPlugin _generator;
        private DataReference _chartableDataReference;
        private DataReference _chartReference;
        private bool _regenerateChartableData;
        private DataReferenceSet _requestedVariables;
        private ChartRanges _edChartRanges = new ChartRanges();
        /// <summary>
        /// This holds data-space ranges captured from user zoom or pan. double.MaxValue in every
        /// extent means the user has not changed the range.
        /// </summary>
        private ChartRanges _userRanges = new ChartRanges();
        /// <summary>
        /// This holds the last data-space range passed to SetX/YAxisRanges, and it is updated
        /// whether or not the axis itself was changed.
        /// </summary>
        private ChartRanges _paddedRanges = new ChartRanges();
        private String _xAxisLabel = String.Empty;
        private String _yAxisLabel = String.Empty;
        private String _title = string.Empty;
        /// <summary>
        /// This is the unit last applied to the axis. A different unit on the next call discards
        /// the kept user range.
        /// </summary>
        private String _xAxisUnit = String.Empty;
        private String _yAxisUnit = string.Empty;
        /// <summary>
        /// the DataReference to the curve for each object in the chartable data set
        /// </summary>
        /// <remarks>Protected by <see cref="ClassLock"/></remarks>
        private Dictionary<string, DataReference> _dataToChartCurveMap = new Dictionary<string, DataReference>();
        /// <summary>
        /// This maps each curve to the Quantity parsed from its title, or one set through
        /// SetCurveUniqueFilter.
        /// </summary>
        private Dictionary<DataReference, Quantity> _chartCurveUniqueFilter = new Dictionary<DataReference, Quantity>();

        /// <summary>
        /// True means the curve needs redrawing. A missing entry is read as false.
        /// </summary>
        private Dictionary<DataReference, bool> _dataToChartCurveFlagMap = new Dictionary<DataReference, bool>();

        #endregion // private members
    }
}
