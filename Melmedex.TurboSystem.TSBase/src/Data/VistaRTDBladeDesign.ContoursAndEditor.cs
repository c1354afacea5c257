/*
 * Declares the editable, persisted design data for a radial turbine blade and opens its editor.
 * Nozzle sizes are single Quantity values. Hub and shroud contours, their three groups of control
 * points and the blade angle distributions are lists, and their properties hand out and accept the
 * list objects themselves. The Spec attributes mark each property as editable and persistent. The
 * constructor seeds the title text and span count, and Edit shows a modal form bound to this
 * object, using the PopupOpen flag so that a second Edit call only brings the open editor forward.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.CFX.Foundation.Events;
using Melmedex.CFX.Foundation.Data;
using Melmedex.ProjectSchematic;

using GUI = Melmedex.TurboSystem.RTDGUI.GUIForm;

using System;using System.Text;
using System.Collections.Generic;


namespace Melmedex.TurboSystem.TSBase.Data
{
    // VistaRTDBladeDesign is a  data object (point and line data) used in the VistaRTD module.
    public partial class VistaRTDBladeDesign : VistaToolsDataObject, Melmedex.TurboSystem.RTDGUI.IVistaRTDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
    {
        // Nozzle parameters stored in Radial Turbine Module in Vista RTD.
        [Spec(Group = "Nozzle geometry", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, IsPersistent = true, Label = "Exit diameter", QuantityName = "Length")]
        public Quantity NozExitDiameter
        {
            get { return _nozExitDiameter; }
            set { _nozExitDiameter = value; }
        }

        [Spec(Group = "Nozzle geometry", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, IsPersistent = true, Label = "Vaneless area/radius", QuantityName = "Length")]
        public Quantity NozVlessRatio
        {
            get { return _nozVlessRatio; }
            set { _nozVlessRatio = value; }
        }

        [Spec(Group = "Nozzle geometry", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, IsPersistent = true, Label = "Throat area", QuantityName = "Area")]
        public Quantity NozThtArea
        {
            get { return _nozThtArea; }
            set { _nozThtArea = value; }
        }

        /// <summary>
        /// Hub contour coordinates are held as two separate lists, X and Y. The getter returns the
        /// stored list reference and the setter replaces it, so editing the returned list changes
        /// this object's data directly, with no copy made here. Unlike the nozzle values, these
        /// properties have no Group or Label and have Exposure set to Super.
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> HubX
        {
            get { return _hubX; }
            set { _hubX = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> HubY
        {
            get { return _hubY; }
            set { _hubY = value; }
        }

        /// <summary>
        /// The shroud contour is stored the same way as the hub lists above. Nothing in these
        /// accessors checks that an X list and its Y list have the same length.
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> ShrX
        {
            get { return _shrX; }
            set { _shrX = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> ShrY
        {
            get { return _shrY; }
            set { _shrY = value; }
        }

        /// <summary>
        /// Hub control points come in three groups (In, plain and Out), each split into X and Y
        /// lists. The shroud repeats the same six lists below.
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> HubInCtrlX
        {
            get { return _hubInCtrlX; }
            set { _hubInCtrlX = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> HubInCtrlY
        {
            get { return _hubInCtrlY; }
            set { _hubInCtrlY = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> HubCtrlX
        {
            get { return _hubCtrlX; }
            set { _hubCtrlX = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> HubCtrlY
        {
            get { return _hubCtrlY; }
            set { _hubCtrlY = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> HubOutCtrlX
        {
            get { return _hubOutCtrlX; }
            set { _hubOutCtrlX = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> HubOutCtrlY
        {
            get { return _hubOutCtrlY; }
            set { _hubOutCtrlY = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> ShrInCtrlX
        {
            get { return _shrInCtrlX; }
            set { _shrInCtrlX = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> ShrInCtrlY
        {
            get { return _shrInCtrlY; }
            set { _shrInCtrlY = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> ShrCtrlX
        {
            get { return _shrCtrlX; }
            set { _shrCtrlX = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> ShrCtrlY
        {
            get { return _shrCtrlY; }
            set { _shrCtrlY = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> ShrOutCtrlX
        {
            get { return _shrOutCtrlX; }
            set { _shrOutCtrlX = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<Quantity> ShrOutCtrlY
        {
            get { return _shrOutCtrlY; }
            set { _shrOutCtrlY = value; }
        }

        /// <summary>
        /// Blade angle distributions use plain float lists rather than Quantity, so unlike the
        /// contour and thickness data, their values carry no unit of their own.
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<float> HubBeta
        {
            get { return _hubBeta; }
            set { _hubBeta = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<float> HubTheta
        {
            get { return _hubTheta; }
            set { _hubTheta = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<float> ShrBeta
        {
            get { return _shrBeta; }
            set { _shrBeta = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public List<float> ShrTheta
        {
            get { return _shrTheta; }
            set { _shrTheta = value; }
        }

        /// <summary>
        /// Impeller thickness is one Quantity at the hub and one at the shroud.
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public Quantity HubImpThk
        {
            get { return _hubImpThk; }
            set { _hubImpThk = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Editable, Exposure = ExposureLevel.Super, IsPersistent = true)]
        public Quantity ShrImpThk
        {
            get { return _shrImpThk; }
            set { _shrImpThk = value; }
        }
       

        /// <summary>
        /// Passes the name and container to the base constructor, then seeds the defaults below.
        /// The list and quantity fields are not assigned in this constructor.
        /// </summary>
        public VistaRTDBladeDesign(string name, DataObjectContainer container)
            : base(name, container)
        {
             // A new object starts in the NeedRefresh state of the project schematic.
             State = ProjectSchematic.State.NeedRefresh;
             // The title is a fixed, space-padded heading followed by the add-in's Release value,
             // so its text follows that value rather than being a constant.
             _vistaRTDTitle = "Example Engineering Ltd                                          Vista Radial Turbine Design " + TSBaseAddin.Release;
             // _nspan starts at 5 for every newly constructed object.
             _nspan = 5;
             
        }

        /// <summary>
        /// Always returns the fixed add-in folder name TS.
        /// </summary>
        public override string GetAddinDirectory()
        {
            return "TS";
        }

        /// <summary>
        /// A constant prefix used for this object's help identifiers.
        /// </summary>
        public override string HelpIDPrefix
        {
            get { return "VistaRTD_BladeDesign"; }
        }

        // Edit this data object using the Windows interface
        public override void Edit(IFullContext context)
        {
            // PopupOpen guards against a second editor. The first call sets it, and any call made
            // while the dialog is still open falls to the else branch.
            if (!base.PopupOpen)
            {
                // The flag is set before the form is created, so a nested Edit call made while the
                // form is showing is already routed to BringEditorToFront.
                base.PopupOpen = true;
                
                // The form is given this object itself together with the root of the context, not
                // the context passed in.
                GUI gui = new GUI(this, context.RootContext);
                // The title observer is attached to the passed context before the dialog opens.
                EditorTitleObserver.Attach(context, this);
                // ShowDialog is modal and blocks until the form closes, so the cleanup lines below
                // run only after editing ends.
                gui.ShowDialog();

                // Observers are removed before PopupOpen is cleared. After that, the next Edit
                // call creates and shows a new form.
                RemoveEditorLifetimeObservers();
                base.PopupOpen = false;
            }
            else
            {
                // An editor for this object is already open, so it is brought forward instead of
                // another being created.
                BringEditorToFront();
            }
        }
    }
}
