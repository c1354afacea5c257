/*
 * Holds the impeller, overall performance, annulus geometry and volute results of a blade design
 * as attributed properties, and opens the object's modal editor. Each property is a plain
 * pass-through to a backing field, with no validation, unit conversion or change notification, so
 * whatever is assigned is read back unchanged. The Spec attribute on each gives its label, group
 * and exposure level, and for scalar Quantity values a quantity name. Edit uses the PopupOpen flag
 * to allow only one editor at a time: it attaches a title observer, shows the dialog modally, then
 * removes the lifetime observers once the dialog closes.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.TurboSystem.CPDGUI;

using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Events;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class VistaCPDBladeDesign : VistaToolsDataObject, IVistaToolsExport, IVistaToolsBGDImport
    {       
     
        /// <summary>
        /// Efficiencies are bare floats with no range check, so a negative value, NaN, or a value
        /// outside either 0..1 or 0..100 is stored as given; the scale in use is left to whoever
        /// writes it.
        /// </summary>
        [Spec(Label = "Mechanical efficiency",
             Group = "Impeller results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public float MechEff
        {
            get { return _mechEff; }
            set { _mechEff = value; }
        }

        /// <summary>
        /// PumpEff is stored separately from MechEff; setting either one neither recomputes nor
        /// checks the other, so keeping them consistent is up to the code that writes the results.
        /// </summary>
        [Spec(Label = "Overall pump efficiency",
             Group = "Impeller results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public float PumpEff
        {
            get { return _pumpEff; }
            set { _pumpEff = value; }
        }

        /// <summary>
        /// QuantityName declares Angle for this value, but the setter does not check the unit of
        /// the Quantity it receives; a Quantity in any unit is stored as is.
        /// </summary>
        [Spec(Label = "Trailing edge inclination to horizontal",
             Group = "Impeller results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             QuantityName = "Angle")]
        public Quantity Theta2
        {
            get { return _theta2; }
            set { _theta2 = value; }
        }

        /// <summary>
        /// Apart from the label, the only attribute setting that separates the two leading edge
        /// angular positions from Theta2 and Rake is Exposure = ExposureLevel.Advanced.
        /// </summary>
        [Spec(Label = "Angular position at hub leading edge",
             Group = "Impeller results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced,
             QuantityName = "Angle")]
        public Quantity HubThetaLE
        {
            get { return _hubThetaLE; }
            set { _hubThetaLE = value; }
        }

        [Spec(Label = "Angular position at shroud leading edge",
             Group = "Impeller results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced,
             QuantityName = "Angle")]
        public Quantity ShrThetaLE
        {
            get { return _shrThetaLE; }
            set { _shrThetaLE = value; }
        }

        [Spec(Label = "Rake (trailing edge lean) angle",
             Group = "Impeller results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             QuantityName = "Angle")]
        public Quantity Rake
        {
            get { return _rake; }
            set { _rake = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, not a copy, so a caller that adds or removes
        /// items changes this object's data directly; assigning null through the setter makes the
        /// getter return null.
        /// </summary>
        [Spec(Label = "Hub beta definition control point X-coords (%M-prime)",
             Group = "Impeller results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced)]
        public List<float> HubBetaCtrlX
        {
            get { return _hubBetaCtrlX; }
            set { _hubBetaCtrlX = value; }
        }

        /// <summary>
        /// Entries pair by index with HubBetaCtrlX (x as a plain float, y as a Quantity), but
        /// nothing here keeps the two counts equal, so the pairing holds only if every writer
        /// updates both lists together.
        /// </summary>
        [Spec(Label = "Hub beta definition control point Y-coords (Beta)",
             Group = "Impeller results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced)]
        public List<Quantity> HubBetaCtrlY
        {
            get { return _hubBetaCtrlY; }
            set { _hubBetaCtrlY = value; }
        }

        /// <summary>
        /// The shroud beta control points mirror the hub pair above: the same float x and Quantity
        /// y split, the same index pairing, and again no length check between ShrBetaCtrlX and
        /// ShrBetaCtrlY.
        /// </summary>
        [Spec(Label = "Shroud beta definition control point X-coords (%M-prime)",
             Group = "Impeller results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced)]
        public List<float> ShrBetaCtrlX
        {
            get { return _shrBetaCtrlX; }
            set { _shrBetaCtrlX = value; }
        }

        /// <summary>
        /// List-valued properties carry no QuantityName, unlike the scalar Quantity results, so the
        /// attribute declares no unit for the elements of this list.
        /// </summary>
        [Spec(Label = "Shroud beta definition control point Y-coords (Beta)",
             Group = "Impeller results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced)]
        public List<Quantity> ShrBetaCtrlY
        {
            get { return _shrBetaCtrlY; }
            set { _shrBetaCtrlY = value; }
        }

        // Overall perf

        [Spec(Label = "Specific speed (non-dimensional)",
             Group = "Overall performance",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public float OmegaS
        {
            // The three specific speeds OmegaS, Ns and Nq are separate fields, and none is derived
            // from another here, so changing one leaves the other two as they were.
            get { return _omegaS; }
            set { _omegaS = value; }
        }

        [Spec(Label = "Specific speed (US)",
             Group = "Overall performance",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public float Ns
        {
            get { return _ns; }
            set { _ns = value; }
        }

        [Spec(Label = "Specific speed (EU)",
             Group = "Overall performance",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public float Nq
        {
            get { return _nq; }
            set { _nq = value; }
        }

        [Spec(Label = "Suction specific speed (non dimensional)",
             Group = "Overall performance",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public float Nss
        {
            // Plain float results such as Nss carry no QuantityName in their attribute, so no unit
            // is declared for them; their meaning depends only on what the writer stores.
            get { return _nss; }
            set { _nss = value; }
        }

        [Spec(Label = "Shaft power",
             Group = "Overall performance",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             QuantityName = "Power")]
        public Quantity PowShaft
        {
            // Shaft power is declared as a Power quantity, but like the other Quantity results it
            // is stored exactly as assigned, with no conversion to a fixed unit on set.
            get { return _powShaft; }
            set { _powShaft = value; }
        }

        [Spec(Label = "Head coefficient",
             Group = "Overall performance",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public float HeadCoeff
        {
            get { return _headCoeff; }
            set { _headCoeff = value; }
        }

        [Spec(Label = "Flow coefficient",
             Group = "Overall performance",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public float FlowCoeff
        {
            get { return _flowCoeff; }
            set { _flowCoeff = value; }
        }

        [Spec(Label = "Stability factor",
             Group = "Overall performance",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public float Ks
        {
            get { return _ks; }
            set { _ks = value; }
        }

        /// <summary>
        /// QuantityName is Length, so this required net positive suction head is declared as a
        /// height rather than a pressure.
        /// </summary>
        [Spec(Label = "NPSHr",
             Group = "Overall performance",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             QuantityName = "Length")]
        public Quantity NPSHr
        {
            get { return _npshr; }
            set { _npshr = value; }
        }

        [Spec(Label = "Diffusion ratio",
             Group = "Overall performance",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public float DiffRatio
        {
            get { return _diffRatio; }
            set { _diffRatio = value; }
        }

        // Annulus Geometry

        [Spec(Label = "Hub control point X-coords",
             Group = "Annulus geometry",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced)]
        public List<Quantity> HubCtrlX
        {
            // Annulus control points use List<Quantity> for both x and y, unlike the beta control
            // points whose x list is plain float; HubCtrlX and HubCtrlY pair by index, with no
            // count check between them.
            get { return _hubCtrlX; }
            set { _hubCtrlX = value; }
        }

        [Spec(Label = "Hub control point Y-coords",
             Group = "Annulus geometry",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced)]
        public List<Quantity> HubCtrlY
        {
            get { return _hubCtrlY; }
            set { _hubCtrlY = value; }
        }

        [Spec(Label = "Shroud control point X-coords",
             Group = "Annulus geometry",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced)]
        public List<Quantity> ShrCtrlX
        {
            // ShrCtrlX and ShrCtrlY follow the same index pairing as the hub lists, and the getter
            // likewise hands out the live list rather than a copy.
            get { return _shrCtrlX; }
            set { _shrCtrlX = value; }
        }

        [Spec(Label = "Shroud control point Y-coords",
             Group = "Annulus geometry",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced)]
        public List<Quantity> ShrCtrlY
        {
            get { return _shrCtrlY; }
            set { _shrCtrlY = value; }
        }

        /// <summary>
        /// The four leading edge coordinates are independent Quantity values; nothing here ties
        /// them to the hub or shroud control point lists, so editing one does not update the
        /// others.
        /// </summary>
        [Spec(Label = "Hub leading edge X-coord",
             Group = "Annulus geometry",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced,
             QuantityName = "Length")]
        public Quantity HubLE_X
        {
            get { return _hubLE_X; }
            set { _hubLE_X = value; }
        }

        [Spec(Label = "Hub leading edge Y-coord",
             Group = "Annulus geometry",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced,
             QuantityName = "Length")]
        public Quantity HubLE_Y
        {
            get { return _hubLE_Y; }
            set { _hubLE_Y = value; }
        }

        [Spec(Label = "Shroud leading edge X-coord",
             Group = "Annulus geometry",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced,
             QuantityName = "Length")]
        public Quantity ShrLE_X
        {
            get { return _shrLE_X; }
            set { _shrLE_X = value; }
        }

        [Spec(Label = "Shroud leading edge Y-coord",
             Group = "Annulus geometry",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             Exposure = ExposureLevel.Advanced,
             QuantityName = "Length")]
        public Quantity ShrLE_Y
        {
            get { return _shrLE_Y; }
            set { _shrLE_Y = value; }
        }

        // Volute Results

        [Spec(Label = "Inlet width",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             QuantityName = "Length")]
        public Quantity B3
        {
            get { return _b3; }
            set { _b3 = value; }
        }

        [Spec(Label = "Base circle radius",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             QuantityName = "Length")]
        public Quantity R3
        {
            get { return _r3; }
            set { _r3 = value; }
        }

        [Spec(Label = "Tongue clearance",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             QuantityName = "Length")]
        public Quantity TongueClear
        {
            get { return _tongueClear; }
            set { _tongueClear = value; }
        }

        [Spec(Label = "Tongue thickness",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             QuantityName = "Length")]
        public Quantity TongueThk
        {
            get { return _tongueThk; }
            set { _tongueThk = value; }
        }

        /// <summary>
        /// VolA, VolR, VolRouter, RMajor, RMinor, VolHeight and VolWidth are seven separate
        /// per-section lists with no shared length, so section i lines up across them only if every
        /// writer fills all seven together.
        /// </summary>
        [Spec(Label = "X-sectional areas",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public List<Quantity> VolA
        {
            get { return _volA; }
            set { _volA = value; }
        }

        [Spec(Label = "X-section centroid radii",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public List<Quantity> VolR
        {
            get { return _volR; }
            set { _volR = value; }
        }

        [Spec(Label = "X-section outer radii",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public List<Quantity> VolRouter
        {
            get { return _volRouter; }
            set { _volRouter = value; }
        }

        /// <summary>
        /// The ellipse radii and the rectangular height and width lists are kept side by side;
        /// nothing in this class selects one cross-section shape over the other.
        /// </summary>
        [Spec(Label = "X-section ellipse major radii",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public List<Quantity> RMajor
        {
            get { return _rmajor; }
            set { _rmajor = value; }
        }

        [Spec(Label = "X-section ellipse minor radii",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public List<Quantity> RMinor
        {
            get { return _rminor; }
            set { _rminor = value; }
        }

        [Spec(Label = "X-section rectangular height",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public List<Quantity> VolHeight
        {
            get { return _volHeight; }
            set { _volHeight = value; }
        }

        [Spec(Label = "X-section rectangular width",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true)]
        public List<Quantity> VolWidth
        {
            get { return _volWidth; }
            set { _volWidth = value; }
        }

        /// <summary>
        /// AreaDiff is declared as Area, the other diffuser outlet sizes as Length and the cone
        /// angle as Angle; these are attribute metadata only, and the setters do not enforce them.
        /// </summary>
        [Spec(Label = "Diffuser outlet area",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             QuantityName = "Area")]
        public Quantity AreaDiff
        {
            get { return _areaDiff; }
            set { _areaDiff = value; }
        }

        [Spec(Label = "Diffuser length",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             QuantityName = "Length")]
        public Quantity LengthDiff
        {
            get { return _lengthDiff; }
            set { _lengthDiff = value; }
        }

        [Spec(Label = "Diffuser cone angle",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             QuantityName = "Angle")]
        public Quantity ThetaDiff
        {
            get { return _thetaDiff; }
            set { _thetaDiff = value; }
        }

        [Spec(Label = "Diffuser outlet hydraulic diameter",
             Group = "Volute results",
             Access = SpecAccess.Full,
             Usage = SpecUsage.Active,
             IsPersistent = true,
             QuantityName = "Length")]
        public Quantity DiamDiff
        {
            get { return _diamDiff; }
            set { _diamDiff = value; }
        }

        [Spec(Label = "Diffuser outlet height",
            Group = "Volute results",
            Access = SpecAccess.Full,
            Usage = SpecUsage.Active,
            IsPersistent = true,
            QuantityName = "Length")]
        public Quantity HeightDiff
        {
            get { return _heightDiff; }
            set { _heightDiff = value; }
        }

        // OVERRIDDEN METHODS
        public override string GetAddinDirectory()
        {
            // Returns a fixed name that does not depend on any state of the object, so every
            // instance reports the same add-in directory.
            return "TS";
        }

        public override string HelpIDPrefix
        {
            // The prefix is a constant shared by every instance, so changing it changes the help
            // lookup for all blade design objects at once.
            get { return "VistaCPD_BladeDesign"; }
        }

        public override void Edit(IFullContext context)
        {
            // PopupOpen stops a second modal editor from opening for the same object: a call made
            // while the dialog is still showing takes the else branch and brings the existing
            // editor forward instead.
            if (!PopupOpen)
            {
                PopupOpen = true;
                // The form is built from this object and from context.RootContext, not from the
                // context passed in.
                GUIForm form = new GUIForm(this, context.RootContext);
                // The observer is attached before ShowDialog so it is in place for as long as the
                // dialog is open; the cast requires the context to implement IProtectedContext,
                // otherwise it throws InvalidCastException before the dialog is shown.
                EditorTitleObserver.Attach((IProtectedContext) context, this);
                // ShowDialog is modal and returns only when the form closes, so the cleanup below
                // runs only after the editor has gone.
                form.ShowDialog();
                // The observers are removed before PopupOpen is cleared, so a new Edit call cannot
                // attach a fresh observer while the previous ones are still registered.
                RemoveEditorLifetimeObservers();
                PopupOpen = false;
            }
            else
                BringEditorToFront();
        }
    }
}
