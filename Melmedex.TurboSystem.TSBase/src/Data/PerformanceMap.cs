/*
 * Holds the settings and persisted working state of a performance map: title, unit choice, base
 * duty speed and point, selected flow system and result fields, tracked design points and the
 * mass-flow and speed parameters. Construction picks a base duty design point, either the active
 * one or a newly created one. Edit creates the base duty parameters and refreshes the state, then
 * runs a modal editor form bound to this object. On deletion or reset,
 * CleanUpDesignPointsAndParameters removes the design points and parameters the map tracks, first
 * turning dependent expressions into fixed values so the deletes can go through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.Preference.Queries;
using Melmedex.TurboSystem.PerformanceMapGUI;
using Melmedex.TurboSystem.TSBase.Commands;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [DataEntity("PerformanceMapProperties",
       MemberApplicabilityHandler = typeof(PerformanceMapMemberApplicabilityHandler),
       Exposure = ExposureLevel.None,
       JournalVariableName = "performanceMapProperties",
       ContainerTypes = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS PerformanceMap")]
    public class PerformanceMap :  VistaToolsDataObject
    {
        private string _performanceMapTitle;
        private bool _siUnits;
        private bool _imperialUnits;

        [SpecAttribute(Group = "General", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, Exposure = ExposureLevel.Low, IsPersistent = true)]
        public string PerformanceMapTitle
        {
            get { return _performanceMapTitle; }
            set { _performanceMapTitle = value; }
        }

        /// <summary>
        /// SIunits and ImperialUnits are stored as two independent flags, defaulting to true and
        /// false; switching unit systems means setting both.
        /// </summary>
        [SpecAttribute(Label = "SI", Group = "Units", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Default = true)]
        public bool SIunits 
        {
            get { return _siUnits; }
            set { _siUnits = value; }
        }

        [SpecAttribute(Label = "Imperial", Group = "Units", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Default = false)]
        public bool ImperialUnits
        {
            get { return _imperialUnits; }
            set { _imperialUnits = value; }
        }

        public PerformanceMap(string name, DataObjectContainer container)
            : base(name, container)
        {
            // The new map is marked up to date and the container is signalled at once, before any
            // of the fields below are set.
            this.State = ProjectSchematic.State.UpToDate;
            this.Container.SignalUpdated();

            _speedParam = null;
            _massParam = null;

            // Base duty speed starts at zero, in rev min^-1, until the editor supplies a value.
            _baseDutySpeed = new Quantity(0, "rev min^-1");

            // Counts every system in the project whose base name is "PerfMap"; the count picks the
            // base duty point below. With one such system the active design point is reused; with
            // two or more a new design point is created through CreateDesignPointCommand.
            int perfMapCount = 0;
            foreach(DataReference sysRef in GetAllSystemsQuery.InvokeAndWait())
            {
                if(sysRef.BaseName == "PerfMap")
                {
                    perfMapCount++;
                }
            }

            //don't create a design point for perfMaps already made, no need for it
            _baseDutyPoint = perfMapCount > 1 ? CreateDesignPointCommand.InvokeAndWait(false, true) : GetActiveDesignPointQuery.InvokeAndWait();

            // Collections start empty rather than null, so callers can add to them on a new map
            // without a null check.
            _designPoints = new List<DataReference>();

            _inputParams = new Dictionary<DataReference, List<DataReference>>();

            _flowSysResults = new List<string>();
        }

        public override string GetAddinDirectory()
        {
            return "TS";
        }

        public override string HelpIDPrefix
        {
            get { return "Turbo Setup"; }
        }

        public override void SetEditorTitle(string title)
        {
            // The parts are joined with no separator: a title "X" gives "XTurbomachinery
            // Performance Map " followed by TSBaseAddin.Release. This overwrites the persisted
            // PerformanceMapTitle.
            this._performanceMapTitle = title + "Turbomachinery Performance Map " + TSBaseAddin.Release;
        }

        private Quantity _baseDutySpeed;

        [SpecAttribute(Access = SpecAccess.Private, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false, QuantityName = "Angular Velocity")]
        public Quantity BaseDutySpeed
        {
            get { return _baseDutySpeed; }
            set { _baseDutySpeed = value; }
        }

        //The rest of this functionality we do not want the user to see, but we want to save it to disk in
        //case they open the map again after fiddling

        private DataReference _baseDutyPoint; //this represents the point on the performance map that corresponds to the user's baseline design
        private bool _exitCorrected;

        [SpecAttribute(Access = SpecAccess.Provide, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false)]
        public DataReference BaseDutyPoint
        {
            get { return _baseDutyPoint; }
            set { _baseDutyPoint = value; }
        }

        internal void CleanUpDesignPointsAndParameters(IFullContext context)
        {
            // The base duty point is deleted only when it is not the active design point; when the
            // constructor reused the active point and it is still active, it survives this step.
            if (_baseDutyPoint != GetActiveDesignPointQuery.InvokeAndWait(context))
            {
                DeleteDesignPointCommand.InvokeAndWait(context, _baseDutyPoint);
            }

            //delete working point design points that remain
            List<DataReference> allDesignPoints = new List<DataReference>();
            // Snapshot of the project's design points; each deleted entry is also removed from it,
            // so the list keeps matching what still exists.
            allDesignPoints.AddRange(GetAllDesignPointsQuery.InvokeAndWait(context));
            for (int i = 0; i < _designPoints.Count; i++)
            {
                // A tracked point is deleted only if the project still has it and it is not the
                // active one; the active point is queried again on every pass. Example: tracked
                // [A, B], project has [A], active is A: nothing is deleted.
                if (allDesignPoints.Contains(_designPoints[i]) && _designPoints[i] != GetActiveDesignPointQuery.InvokeAndWait(context))
                {
                    DeleteDesignPointCommand.InvokeAndWait(context, _designPoints[i]);
                    allDesignPoints.Remove(_designPoints[i]);
                }
            }

            //delete base duty params
            List<DataReference> baseParams = new List<DataReference>();
            // Both base parameter references are checked; one that is not found in the project's
            // parameter list is skipped.
            baseParams.Add(_massParam);
            baseParams.Add(_speedParam);

            List<DataReference> allParams = new List<DataReference>();
            allParams.AddRange(GetAllParametersQuery.InvokeAndWait(context));

            foreach (DataReference baseParam in baseParams)
            {
                if (allParams.Contains(baseParam))
                {
                    //delete all expressions that use the base param
                    foreach (DataReference param in allParams)
                    {
                        // Every other parameter that depends on the base parameter has its
                        // expression replaced by the string form of its current Quantity value.
                        // This cuts the dependency so the base parameter can then be deleted.
                        if (param != baseParam && GetParameterDependenciesQuery.InvokeAndWait(context, param).Contains(baseParam))
                        {
                            Quantity quant = (Quantity)GetParameterValueQuery.InvokeAndWait(context, param);
                            SetParameterCommand.InvokeAndWait(context, param, ((Object)quant).ToString());
                        }
                    }
                    //delete the base params themselves, which may now be possible
                    DeleteParameterCommand.InvokeAndWait(context, baseParam);
                    // Dropping the deleted parameter keeps allParams in step with the project for
                    // the second base parameter's pass.
                    allParams.Remove(baseParam);
                }
            }
        }

        [SpecAttribute(Access = SpecAccess.Private, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false)]
        public bool ExitCorrected
        {
            get { return _exitCorrected; }
            set { _exitCorrected = value; }
        }

        /// <summary>
        /// Keyed by data reference, each entry is a list of parameter references; it is persisted
        /// with the map so the state is kept across reopening.
        /// </summary>
        private Dictionary<DataReference, List<DataReference>> _inputParams;

        [SpecAttribute(Access = SpecAccess.Private, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false)]
        public Dictionary<DataReference, List<DataReference>> InputParams
        {
            get { return _inputParams; }
            set { _inputParams = value; }
        }

        private string _flowSysSelected;

        [SpecAttribute(Access = SpecAccess.Provide, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false)]
        public string FlowSysSelected
        {
            get { return _flowSysSelected; }
            set { _flowSysSelected = value; }
        }

        private List<string> _flowSysResults;

        [SpecAttribute(Access = SpecAccess.Provide, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false)]
        public List<string> FlowSysResults
        {
            get { return _flowSysResults; }
            set { _flowSysResults = value; }
        }

        private string _xField;

        [SpecAttribute(Access = SpecAccess.Provide, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false)]
        public string XField
        {
            get { return _xField; }
            set { _xField = value; }
        }

        private string _yField;

        [SpecAttribute(Access = SpecAccess.Provide, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false)]
        public string YField
        {
            get { return _yField; }
            set { _yField = value; }
        }

        private bool _includeOutOfDate;

        [SpecAttribute(Access = SpecAccess.Provide, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false)]
        public bool IncludeOutOfDate
        {
            get { return _includeOutOfDate; }
            set { _includeOutOfDate = value; }
        }

        private DataReference _speedParam;

        [SpecAttribute(Access = SpecAccess.Provide, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false)]
        public DataReference SpeedParam
        {
            get { return _speedParam; }
            set { _speedParam = value; }
        }

        private DataReference _massParam;

        [SpecAttribute(Access = SpecAccess.Provide, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false)]
        public DataReference MassParam
        {
            get { return _massParam; }
            set { _massParam = value; }
        }

        /// <summary>
        /// Design points created for working points on the map; CleanUpDesignPointsAndParameters
        /// deletes those still present, except the active one.
        /// </summary>
        private List<DataReference> _designPoints;

        [SpecAttribute(Access = SpecAccess.Private, Usage = SpecUsage.Input, IsPersistent = true, IsParameterizable = false)]
        public List<DataReference> DesignPoints
        {
            get { return _designPoints; }
            set { _designPoints = value; }
        }

        public override void Update(IFullContext context)
        {
            // Refresh only issues a refreshed signal; the state change and the container signal
            // then happen together under the container write lock.
            Refresh(context);
            using (context.ContainerWriteLock(this.Container.ContainerReference))
            {
                context.Project.SetProperty(GetDataReference(), "State", ProjectSchematic.State.UpToDate);
                this.Container.SignalUpdated();
            }
        }

        public override void Refresh(IFullContext context)
        {
            IssueSignalRefreshed(context, false);
        }

        /// <summary>
        /// Creates two input parameters in this container: MassParam with the expression "0.0 [kg
        /// s^-1]", whose quantity name is then set to "Mass Flow", and SpeedParam with "100"
        /// labelled "Percent Speed". Edit calls this each time, before the editor is shown.
        /// </summary>
        public void InitializeBaseDutyParameters(IFullContext context)
        {
            DataReference massParam = CreateInputParameterForPerformanceMapCommand.InvokeAndWait(
                context, 
                this.Container.ContainerReference, 
                "MassParam", "0.0 [kg s^-1]", 
                "Mass Flow");
            SetParameterQuantityNameCommand.InvokeAndWait(context, massParam, "Mass Flow");

            CreateInputParameterForPerformanceMapCommand.InvokeAndWait(
                context,
                this.Container.ContainerReference,
                "SpeedParam", "100", "Percent Speed");
        }

        public override void Edit(IFullContext context)
        {
            // Parameter creation and Update run before the PopupOpen check, so they also run when
            // Edit is called while the editor is already open.
            InitializeBaseDutyParameters(context); 
            Update(context);
            // PopupOpen keeps a second editor from opening. ShowDialog blocks until the form
            // closes, after which the observers are removed and the flag is cleared; while the
            // flag is set, Edit only brings the open editor forward.
            if (!PopupOpen)
            {
                PopupOpen = true;
                EditorTitleObserver.Attach(context, this);

                PerformanceMapForm editor = new PerformanceMapForm(this, context.RootContext);
                editor.ShowDialog();

                RemoveEditorLifetimeObservers();


                PopupOpen = false;
            }
            else
            {
                BringEditorToFront();
            }
        }

        internal override void PrepareForDeletion(IFullContext context)
        {
            // Base cleanup runs first, then the map's own design points and parameters are
            // removed; ResetData follows the same order.
            base.PrepareForDeletion(context);
            CleanUpDesignPointsAndParameters(context);
        }

        public override void ResetData(IFullContext context)
        {
            base.ResetData(context);
            CleanUpDesignPointsAndParameters(context);
        }
    }
}
