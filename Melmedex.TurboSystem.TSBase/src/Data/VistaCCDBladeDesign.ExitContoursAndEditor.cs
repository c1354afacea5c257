using System.Collections.Generic;
using System.Linq;
using Melmedex.TurboSystem.CCDInterface;
using static Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.CCDGUI;
using Melmedex.CFX.Foundation.Events;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class VistaCCDBladeDesign : VistaToolsDataObject, IVistaCCDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
    {
        /// <summary>
        ///  The exit static pressure
        /// </summary>
        [Spec(Label = "RMS static pressure", Group = "Impeller exit", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true, QuantityName = "Pressure")]
        public Quantity P5rms
        {
            get { return _p5rms; }
            set { _p5rms = value; }
        }

        /// <summary>
        /// The exit total temperature
        /// </summary>
        [Spec(Label = "RMS total temperature", Group = "Impeller exit", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true, QuantityName = "Temperature")]
        public Quantity T05rms
        {
            get { return _t05rms; }
            set { _t05rms = value; }
        }

        /// <summary>
        /// The exit total enthalpy
        /// </summary>
        [Spec(Label = "Total enthalpy", Group = "Impeller exit", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true, QuantityName = "Specific Enthalpy")]
        public Quantity H05
        {
            get { return _h05; }
            set { _h05 = value; }
        }

        /// <summary>
        ///  The exit specific entropy
        /// </summary>
        [Spec(Label = "Specific entropy", Group = "Impeller exit", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true, QuantityName = "Specific Entropy")]
        public Quantity S5
        {
            get { return _s5; }
            set { _s5 = value; }
        }

        /// <summary>
        ///  The blade tip speed
        /// </summary>
        [Spec(Label = "Blade tip speed", Group = "Impeller exit", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true, QuantityName = "Velocity")]
        public Quantity U5
        {
            get { return _u5; }
            set { _u5 = value; }
        }

        /// <summary>
        /// The tip U Mach number
        /// </summary>
        [Spec(Label = "Blade tip Mach number", Group = "Impeller exit", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true)]
        public float MachU5
        {
            get { return _machU5; }
            set { _machU5 = value; }
        }

        /// <summary>
        /// The RMS Mach number
        /// </summary>
        [Spec(Label = "RMS Mach number", Group = "Impeller exit", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true)]
        public float M5rms
        {
            get { return _m5rms; }
            set { _m5rms = value; }
        }

        /// <summary>
        /// RMS relative velocity
        /// </summary>
        [Spec(Label = "RMS relative velocity", Group = "Impeller exit", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true, QuantityName = "Velocity")]
        public Quantity W5rms
        {
            get { return _w5rms; }
            set { _w5rms = value; }
        }

        /// <summary>
        /// RMS absolute velocity
        /// </summary>
        [Spec(Label = "RMS absolute velocity", Group = "Impeller exit", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true, QuantityName = "Velocity")]
        public Quantity V5rms
        {
            get { return _v5rms; }
            set { _v5rms = value; }
        }

        /// <summary>
        /// The RMS absolute flow angle
        /// </summary>
        [Spec(Label = "RMS absolute flow angle", Group = "Impeller exit", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true, QuantityName = "Angle")]
        public Quantity Alpha5rms
        {
            get { return _alpha5rms; }
            set { _alpha5rms = value; }
        }

        /// <summary>
        /// The RMS relative flow angle
        /// </summary>
        [Spec(Label = "RMS relative flow angle", Group = "Impeller exit", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true, QuantityName = "Angle")]
        public Quantity Beta5rms
        {
            get { return _beta5rms; }
            set { _beta5rms = value; }
        }

        /// <summary>
        /// The modified relative velocity ratio
        /// </summary>
        [Spec(Label = "Modified relative velocity ratio", Group = "Impeller exit", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true)]
        public float RelVelRatioMod
        {
            get { return _relVelRatioMod; }
            set { _relVelRatioMod = value; }
        }

        /// <summary>
        /// The non dimensional specific speed
        /// </summary>
        [Spec(Label = "Specific speed", Group = "Overall performance", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true)]
        public float Ns
        {
            get { return _ns; }
            set { _ns = value; }
        }

        /// <summary>
        /// The impeller flow coefficient
        /// </summary>
        [Spec(Label = "Flow coefficient", Group = "Overall performance", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true)]
        public float SzrFlowCoeff
        {
            get { return _szrFlowCoeff; }
            set { _szrFlowCoeff = value; }
        }

        /// <summary>
        /// The Loading factor
        /// </summary>
        [Spec(Label = "delH/U^2", Group = "Overall performance", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true)]
        public float Loading
        {
            // The label gives the definition as delH/U^2, the total enthalpy rise divided by the
            // square of the tip speed. For example, a rise of 50000 J/kg at U5 = 400 m/s gives
            // 50000 / 160000 = 0.3125.
            get { return _loading; }
            set { _loading = value; }
        }

        /// <summary>
        /// The choking ratio
        /// </summary>
        [Spec(Label = "Choke ratio", Group = "Overall performance", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true)]
        public float ChkRatio
        {
            get { return _chkRatio; }
            set { _chkRatio = value; }
        }

        /// <summary>
        /// The annulus choking ratio
        /// </summary>
        [Spec(Label = "Annulus choke ratio", Group = "Overall performance", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true)]
        public float AnChkRatio
        {
            get { return _anChkRatio; }
            set { _anChkRatio = value; }
        }

        /// <summary>
        /// The power
        /// </summary>
        [Spec(Label = "Power", Group = "Overall performance", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true, QuantityName = "Power")]
        public Quantity Power
        {
            get { return _power; }
            set { _power = value; }
        }

        /// <summary>
        /// The tip width Reynolds number
        /// </summary>
        [Spec(Label = "Tip width Reynolds number", Group = "Overall performance", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true)]
        public float Reb5
        {
            get { return _reb5; }
            set { _reb5 = value; }
        }

        /// <summary>
        /// The tip diameter Reynolds number
        /// </summary>
        [Spec(Label = "Tip diameter Reynolds number", Group = "Overall performance", Access = SpecAccess.ReadWrite, Usage = SpecUsage.Advanced, IsPersistent = true)]
        public float Red5
        {
            get { return _red5; }
            set { _red5 = value; }
        }

        /// <summary>
        /// The X Coordinate of the hub leading edge
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, QuantityName = "Length", IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public Quantity HubLE_X
        {
            get { return _hubLE_X; }
            set { _hubLE_X = value; }
        }

        /// <summary>
        /// The y Coordinate of the hub leading edge
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, QuantityName = "Length", IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public Quantity HubLE_Y
        {
            get { return _hubLE_Y; }
            set { _hubLE_Y = value; }
        }

        /// <summary>
        /// The X Coordinate of the shroud leading edge
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, QuantityName = "Length", IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public Quantity ShrLE_X
        {
            get { return _shrLE_X; }
            set { _shrLE_X = value; }
        }

        /// <summary>
        /// The y Coordinate of the shroud leading edge
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, QuantityName = "Length", IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public Quantity ShrLE_Y
        {
            get { return _shrLE_Y; }
            set { _shrLE_Y = value; }
        }

        /// <summary>
        /// The X Coordinate of the splitter hub leading edge
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, QuantityName = "Length", IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public Quantity SplitterHubLE_X
        {
            get { return _splitterHubLE_X; }
            set { _splitterHubLE_X = value; }
        }

        /// <summary>
        /// The y Coordinate of the splitter hub leading edge
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, QuantityName = "Length", IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public Quantity SplitterHubLE_Y
        {
            get { return _splitterHubLE_Y; }
            set { _splitterHubLE_Y = value; }
        }

        /// <summary>
        /// The X Coordinate of the splitter shroud leading edge
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, QuantityName = "Length", IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public Quantity SplitterShrLE_X
        {
            get { return _splitterShrLE_X; }
            set { _splitterShrLE_X = value; }
        }

        /// <summary>
        /// The y Coordinate of the splitter shroud leading edge
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, QuantityName = "Length", IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public Quantity SplitterShrLE_Y
        {
            get { return _splitterShrLE_Y; }
            set { _splitterShrLE_Y = value; }
        }

        /// <summary>
        /// List of X-Coordinates of all the control points from the input to the fillet end 
        /// if there would be no fillet
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> HubInCtrlX
        {
            get { return _hubInCtrlX; }
            set { _hubInCtrlX = value; }
        }

        /// <summary>
        /// List of Y-Coordinates of all the control points from the input to the fillet end 
        /// if there would be no fillet
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> HubInCtrlY
        {
            get { return _hubInCtrlY; }
            set { _hubInCtrlY = value; }
        }

        /// <summary>
        /// List of X-Coordinates of all the control points on the heightline
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> HubCtrlX
        {
            get { return _hubCtrlX; }
            set { _hubCtrlX = value; }
        }

        /// <summary>
        /// List of Y-Coordinates of all the control points on the heightline
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> HubCtrlY
        {
            get { return _hubCtrlY; }
            set { _hubCtrlY = value; }
        }

        /// <summary>
        /// List of X-Coordinates of all the control points after the heightline
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> HubOutCtrlX
        {
            get { return _hubOutCtrlX; }
            set { _hubOutCtrlX = value; }
        }

        /// <summary>
        /// List of Y-Coordinates of all the control points after the heightline
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> HubOutCtrlY
        {
            get { return _hubOutCtrlY; }
            set { _hubOutCtrlY = value; }
        }

        /// <summary>
        /// List of X-coordinates of all the control points from the input to the fillet end 
        /// if there would be no fillet
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> ShrInCtrlX
        {
            get { return _shrInCtrlX; }
            set { _shrInCtrlX = value; }
        }

        /// <summary>
        /// List of Y-coordinates of all the control points from the input to the fillet end 
        /// if there would be no fillet
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> ShrInCtrlY
        {
            get { return _shrInCtrlY; }
            set { _shrInCtrlY = value; }
        }

        /// <summary>
        /// List of X-coordinates of all the control points on the heightline
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> ShrCtrlX
        {
            get { return _shrCtrlX; }
            set { _shrCtrlX = value; }
        }

        /// <summary>
        /// List of Y-coordinates of all the control points on the heightline
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> ShrCtrlY
        {
            get { return _shrCtrlY; }
            set { _shrCtrlY = value; }
        }

        /// <summary>
        /// List of X-coordinates of all the control points after the heightline
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> ShrOutCtrlX
        {
            get { return _shrOutCtrlX; }
            set { _shrOutCtrlX = value; }
        }

        /// <summary>
        /// List of Y-coordinates of all the control points after the heightline
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> ShrOutCtrlY
        {
            get { return _shrOutCtrlY; }
            set { _shrOutCtrlY = value; }
        }

        /// <summary>
        /// List of X-Coordinates of all the control points of the B-spline fit to the heightline
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> HubCtrlBsplineX
        {
            get { return _hubCtrlBsplineX; }
            set { _hubCtrlBsplineX = value; }
        }

        /// <summary>
        /// List of Y-Coordinates of all the control points of the B-spline fit to the heightline
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> HubCtrlBsplineY
        {
            get { return _hubCtrlBsplineY; }
            set { _hubCtrlBsplineY = value; }
        }

        /// <summary>
        /// List of X-Coordinates of all the control points of the B-spline fit to the heightline
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> ShrCtrlBsplineX
        {
            get { return _shrCtrlBsplineX; }
            set { _shrCtrlBsplineX = value; }
        }

        /// <summary>
        /// List of Y-Coordinates of all the control points of the B-spline fit to the heightline
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<Quantity> ShrCtrlBsplineY
        {
            get { return _shrCtrlBsplineY; }
            set { _shrCtrlBsplineY = value; }
        }

        /// <summary>
        /// List of X-coordinates of the theta control points of the hub
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<float> HubThetaCtrlX
        {
            get { return _hubThetaCtrlX; }
            set { _hubThetaCtrlX = value; }
        }

        /// <summary>
        /// List of Y-coordinates of the theta control points of the hub
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<float> HubThetaCtrlY
        {
            get { return _hubThetaCtrlY; }
            set { _hubThetaCtrlY = value; }
        }

        /// <summary>
        /// List of X-coordinates of the beta control points of the shroud
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<float> ShrBetaCtrlX
        {
            get { return _shrBetaCtrlX; }
            set { _shrBetaCtrlX = value; }
        }

        /// <summary>
        /// List of Y-coordinates of the beta control points of the shroud
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public List<float> ShrBetaCtrlY
        {
            get { return _shrBetaCtrlY; }
            set { _shrBetaCtrlY = value; }
        }

        /// <summary>
        /// The theta coordinate of the shroud leading edge
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite, Usage = SpecUsage.Input, IsPersistent = true, Exposure = ExposureLevel.Expert)]
        public float ShrThetaLE
        {
            get { return _shrThetaLE; }
            set { _shrThetaLE = value; }
        }

        /// <summary>
        /// Gets the installation folder for Vista CCD
        /// </summary>
        /// <returns>string - installation folder</returns>
        public override string GetAddinDirectory()
        {
            // This is a fixed folder name, the same for every instance. Add-in resources are
            // looked up under this name.
            return "TS";
        }

        /// <summary>
        /// Used to bring up help topic associated with this object
        /// </summary>
        public override string HelpIDPrefix
        {
            // The help prefix is a constant string. Help topic lookups depend on this exact text,
            // so renaming it changes which topic opens.
            get { return "VistaCCD_BladeDesign"; }
        }

        /// <summary>
        /// Opens the blade design editor for Vista CCD
        /// </summary>
        /// <param name="context">The context in which to look for the data</param>
        public override void Edit(IFullContext context)
        {
            // PopupOpen guards against a second editor for the same object. The flag is set before
            // the dialog is shown and cleared only after it returns, so while the dialog is up any
            // further Edit call takes the else branch instead of building another GUIForm.
            if (!this.PopupOpen)
            {
                // Set before the form is constructed so that a re-entrant Edit call during
                // construction also sees the editor as open.
                this.PopupOpen = true;
                // The form gets this object and the root context rather than the context passed
                // in, so it sees the whole data tree.
                GUIForm bladeDesignform = new GUIForm(this, context.RootContext);
                // The title observer is attached before the dialog blocks, so it is active for the
                // whole time the editor is open.
                EditorTitleObserver.Attach(context, this);
                // ShowDialog is modal and returns only when the form closes, so the cleanup below
                // runs after the user has finished editing, not when the form opens.
                bladeDesignform.ShowDialog();
                // The editor lifetime observers are removed before PopupOpen is cleared, so they
                // do not outlive the dialog. If ShowDialog throws, neither this line nor the reset
                // below runs, and PopupOpen stays true.
                this.RemoveEditorLifetimeObservers();
                this.PopupOpen = false;
            }
            else
            {
                // A second Edit call while the editor is open only raises the existing window. It
                // does not reload or reset what is being edited.
                this.BringEditorToFront();
            }
        }
    }
}
