/*
 * Holds the user-entered gas inputs of TurboSetup (gas constant, specific heat ratio, viscosity,
 * critical-point values, acentric factor, and a Cp polynomial with its temperature limits) as
 * persisted Spec properties, and turns them into input for a flow calculation. TFInputData builds
 * a string-keyed dictionary from these inputs and the class's rotation, mass flow and inlet
 * fields. For gas properties it calls MaterialProps, which either packs the user values into an
 * ordered object list or loads a named material from an XML file, then wraps the result in a
 * gasProps object. Update calls Refresh, then marks the project entry Updated under the container
 * write lock. Edit opens a modal setup dialog, and PopupOpen stops a second one from opening.
 */
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic;
using Melmedex.TurboSystem.TurboSetupGUI;
using Melmedex.TurboSystem.VistaCommonTools;
using static Melmedex.TurboSystem.VistaCommonTools.GasPropsTypes;
using static Melmedex.VistaTF.DataModel.Data.Setup;
using Melmedex.Utilities;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Events;

namespace Melmedex.TurboSystem.TSBase.Data
{
    public partial class TurboSetup : VistaToolsDataObject
    {
        #region Public Properties

        /// <summary>
        /// User supplied gas constant [J kg-1 K-1]
        /// </summary>
        [Spec(Label = "Gas constant", Group = "Gas properties", Access = SpecAccess.Full, Usage = SpecUsage.Input, QuantityName = "Specific Heat Capacity", Default = "287.053 [J kg^-1 K^-1]", Min = "0.0 [J kg^-1 K^-1]", IsPersistent = true)]
        public Quantity RUser
        {
            get
            {
                return this._rUser;
            }
            set
            {
                // The setter stores the value as given; it does not check the Min declared in the
                // Spec attribute.
                this._rUser = value;
            }
        }

        /// <summary>
        /// User supplied specific heat ratio
        /// </summary> 
        [Spec(Label = "Gamma", Group = "Gas properties", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, Default = 1.4f, Min = 0f)]
        public float GammaUser
        {
            get
            {
                return this._gammaUser;
            }
            set
            {
                this._gammaUser = value;
            }
        }

        /// <summary>
        /// User supplied viscosity [Pas]
        /// </summary> 
        [Spec(Label = "Dynamic viscosity", Group = "Gas properties", Access = SpecAccess.Full, Usage = SpecUsage.Input, QuantityName = "Dynamic Viscosity", Default = "1.789e-5 [Pa s]", Min = "0.0 [Pa s]", IsPersistent = true)]
        public Quantity MuUser
        {
            get
            {
                return this._muUser;
            }
            set
            {
                this._muUser = value;
            }
        }

        /// <summary>
        ///  Critical Pressure [Pa]
        /// </summary> 
        [Spec(Label = "Critical pressure", Group = "Real gas properties", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Pressure", Default = "3758000.0 [Pa]", Min = "0.0 [Pa]")]
        public Quantity CriticalPressure
        {
            get
            {
                return this._criticalPressure;
            }
            set
            {
                this._criticalPressure = value;
            }
        }

        /// <summary>
        /// Ciritical Temperature [K]
        /// </summary>
        [Spec(Label = "Critical temperature", Group = "Real gas properties", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Temperature", Default = "132.3 [K]", Min = "0.0 [K]")]
        public Quantity CriticalTemp
        {
            get
            {
                return this._criticalTemp;
            }
            set
            {
                this._criticalTemp = value;
            }
        }

        /// <summary>
        /// Ciritical Volume [m^3 kg-1]
        /// </summary>
        [Spec(Label = "Critical volume", Group = "Real gas properties", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, QuantityName = "Specific Volume", Default = "0.002857 [m^3 kg^-1]", Min = "0.0 [m^3 kg^-1]")]
        public Quantity CriticalVol
        {
            get
            {
                return this._criticalVol;
            }
            set
            {
                this._criticalVol = value;
            }
        }

        /// <summary>
        /// Acentric factor
        /// </summary>
        [Spec(Label = "Acentric factor", Group = "Real gas properties", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, Default = 0.033f)]
        public float Acentric
        {
            get
            {
                return this._acentric;
            }
            set
            {
                // Unlike the other numeric inputs, this property's Spec attribute sets no Min, so
                // it declares no lower bound.
                this._acentric = value;
            }
        }

        /// <summary>
        /// minimum of the User supplied Temperature for CPx ()
        /// </summary> 
        [Spec(Label = "Lower temperature limit", Group = "Cp Polynomial = fn(T(K))", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, Default = 100f, Min = 0f)]
        public float Cp_Amin
        {
            get
            {
                return this._cpAmin;
            }
            set
            {
                // Cp_Amin and Cp_Amax are passed unchanged into both the gasProps list and the
                // TFInputData dictionary, and nothing here checks that the minimum is below the
                // maximum.
                this._cpAmin = value;
            }
        }

        /// <summary>
        /// maximum of the User supplied Temperature for CPx ()
        /// </summary> 
        [Spec(Label = "Upper temperature limit", Group = "Cp Polynomial = fn(T(K))", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, Default = 1000f, Min = 0f)]
        public float Cp_Amax
        {
            get
            {
                return this._cpAmax;
            }
            set
            {
                this._cpAmax = value;
            }
        }

        /// <summary>
        /// User supplied Coefficient A0 for CPx ()
        /// </summary> 
        [Spec(Label = "Coefficient 0", Group = "Cp Polynomial = fn(T(K))", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, Default = 1076.6)]
        public double Cp_A0
        {
            get
            {
                return this._cpA0;
            }
            set
            {
                // Cp_A0 to Cp_A4 are the only user coefficients; MaterialProps and TFInputData
                // each pad them with three zeros to make eight entries.
                this._cpA0 = value;
            }
        }

        /// <summary>
        /// User supplied Coefficient A1 for CPx ()
        /// </summary> 
        [Spec(Label = "Coefficient 1", Group = "Cp Polynomial = fn(T(K))", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, Default = -0.5986)]
        public double Cp_A1
        {
            get
            {
                return this._cpA1;
            }
            set
            {
                this._cpA1 = value;
            }
        }

        /// <summary>
        /// User supplied Coefficient A2 for CPx ()
        /// </summary> 
        [Spec(Label = "Coefficient 2", Group = "Cp Polynomial = fn(T(K))", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, Default = 0.001529)]
        public double Cp_A2
        {
            get
            {
                return this._cpA2;
            }
            set
            {
                this._cpA2 = value;
            }
        }

        /// <summary>
        /// User supplied Coefficient A3 for CPx ()
        /// </summary> 
        [Spec(Label = "Coefficient 3", Group = "Cp Polynomial = fn(T(K))", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, Default = -1.203e-06)]
        public double Cp_A3
        {
            get
            {
                return this._cpA3;
            }
            set
            {
                this._cpA3 = value;
            }
        }

        /// <summary>
        /// User supplied Coefficient A4 for CPx ()
        /// </summary> 
        [Spec(Label = "Coefficient 4", Group = "Cp Polynomial = fn(T(K))", Access = SpecAccess.Full, Usage = SpecUsage.Input, IsPersistent = true, Default = 3.364e-10)]
        public double Cp_A4
        {
            get
            {
                return this._cpA4;
            }
            set
            {
                this._cpA4 = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Spec update method.
        /// </summary>
        /// <param name="context">The context object</param>         
        public override void Update(IFullContext context)
        {
            // Refresh runs before the write lock is taken, so the refreshed signal goes out before
            // the state change below.
            this.Refresh(context);
            // The lock is scoped by the using block. Both the State change and SignalUpdated
            // happen while the container is write-locked, and the lock is released when the block
            // ends.
            using (((IWriteLockContainer)context).ContainerWriteLock(this.Container.ContainerReference))
            {
                // Sets the project entry's "State" property to Updated, identified by this
                // object's data reference.
                context.Project.SetProperty(GetDataReference(), "State", Melmedex.ProjectSchematic.State.Updated);
                this.Container.SignalUpdated();
            }
        }

        /// <summary>
        /// Spec refresh method.
        /// </summary>
        /// <param name="context">The context object</param>         
        public override void Refresh(IFullContext context)
        {
            // Refresh does no recalculation here; it only issues the refreshed signal.
            IssueSignalRefreshed(context, false);
        }

        /// <summary>
        /// Spec edit method. Open up the selection dialog.
        /// </summary>
        /// <param name="context">The context object</param>  
        public override void Edit(IFullContext context)
        {
            // PopupOpen is set before the dialog opens and cleared after it closes, so a second
            // Edit call made while the dialog is open brings the existing editor forward instead
            // of creating another form.
            if (!this.PopupOpen)
            {
                this.PopupOpen = true;
                // Ensure a title is given to any windows opened based on the contents of this context.
                EditorTitleObserver.Attach(context, this);

                // Show the dialog
                var myForm = new SetupForm(this, context.RootContext);
                // ShowDialog is modal and blocks until the form is closed, so the cleanup below
                // runs only after the user is done editing.
                myForm.ShowDialog();

                // The lifetime observers are removed before the flag is cleared, so the next Edit
                // call starts again from Attach.
                RemoveEditorLifetimeObservers();
                this.PopupOpen = false;
            }
            else
            {
                this.BringEditorToFront();
            }
        }

        /// <summary>
        /// Gas Properties.
        /// </summary> 
        private gasProps MaterialProps()
        {
            // The list holds mixed types in a fixed order. The gasProps constructor receives it
            // with no names, so the position of each Add is what gives it meaning.
            List<object> props = new List<object>();
            if (this.MaterialPropsOption == MaterialPropsType.USER_INPUT)
            {
                // Eight matches the length of each coefficient and exponent list. The five user
                // coefficients fill positions 0 to 4, and zeros fill 5 to 7. Exponents 0 to 7 line
                // up with the coefficients by index.
                int cPAmax = 8;
                List<double> cPAmaxPos = new List<double>() { this._cpA0, this._cpA1, this._cpA2, this._cpA3, this._cpA4, 0.0, 0.0, 0.0 };
                List<double> cPExpPos = new List<double>() { 0, 1, 2, 3, 4, 5, 6, 7 };
                int cPAmaxNeg = 8;
                // The negative-side coefficient and exponent lists are built exactly like the
                // positive-side ones, so both sides carry the same polynomial.
                List<double> cPAmaxNegPos = new List<double>() { this._cpA0, this._cpA1, this._cpA2, this._cpA3, this._cpA4, 0.0, 0.0, 0.0 };
                List<double> cPExpNeg = new List<double>() { 0, 1, 2, 3, 4, 5, 6, 7 };
                // Both range bounds passed later are taken from the upper temperature limit.
                var cPMax_Pos = _cpAmax;
                var cPMax_Neg = _cpAmax;

                // Each Quantity is converted to the SI unit named in the call and narrowed to
                // float before it is stored, so the list holds plain numbers whatever unit the
                // user entered.
                props.Add((float)this._rUser.GetConvertedValue("J kg^-1 K^-1"));
                props.Add(this._gammaUser);
                // The viscosity type is fixed to CONSTANT for user input, and the fixed float
                // added next sits between it and the user viscosity.
                props.Add(ViscosityType.CONSTANT);
                props.Add(1.48e-05f);
                props.Add((float)this._muUser.GetConvertedValue("Pa s"));
                props.Add((float)this._criticalPressure.GetConvertedValue("Pa"));
                props.Add((float)this._criticalTemp.GetConvertedValue("K"));
                props.Add((float)this._criticalVol.GetConvertedValue("m^3 kg^-1"));
                props.Add((float)this._acentric);
                props.Add((float)this._cpAmin);
                props.Add((float)this._cpAmax);
                // From here the list holds the positive-side count, coefficients, exponents and
                // the two bounds, followed by the negative-side count, coefficients and exponents.
                props.Add(cPAmax);
                props.Add(cPAmaxPos);
                props.Add(cPExpPos);
                props.Add(cPMax_Pos);
                props.Add(cPMax_Neg);
                props.Add(cPAmaxNeg);
                props.Add(cPAmaxNegPos);
                props.Add(cPExpNeg);
            }
            else
            {
                // The material file is found under the add-in's etc folder of the module root, and
                // it is read again on every call instead of being cached.
                string fileName = Path.Combine(ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/TurboSystem/etc"), "vistaFluids.xml");
                var builtinMaterials = gasProps.ReadMaterials(fileName);
                // The selected material's enum name, from ToString, is the key into the loaded
                // materials. The list stored under that key replaces the empty list.
                props = builtinMaterials[this._materialNameSelection.ToString()];
            }

            // The gas model enum is passed as its integer value, together with whichever list was
            // built above.
            return new gasProps((int)this._gasModel, props);
        }

        /// <summary>
        /// Get the data for TurboFlowData.
        /// </summary>
        /// <returns>A Dictionary containing the turbo flow input data</returns>
        public Dictionary<string, object> TFInputData()
        {
            Dictionary<string, object> tfDict = new Dictionary<string, object>();
            
            tfDict.Add("RotationalDirection", this._rotationalDirection);
            tfDict.Add("RotationalSpeed", this._omega);
            tfDict.Add("FlowOption", FlowType.FULL_2D);

            // Only ONE_ZONE maps to the calorically perfect fluid; every other gas model maps to
            // REALGAS.
            if (this.GasModel == GasModelType.ONE_ZONE) tfDict.Add("FluidOption", FluidType.CPERFECT);
            else tfDict.Add("FluidOption", FluidType.REALGAS);

            // For a material selection, each listed MaterialNamesList member maps to the RealGas
            // member of the same name. Any member not listed falls back to user_defined.
            // User-input mode uses DATA instead.
            if (this.MaterialPropsOption == MaterialPropsType.MATERIAL_SELECTION)
            {
                switch (this.MaterialNameSelection)
                {
                    case MaterialNamesList.user_defined:
                        tfDict.Add("RealGasOption", RealGas.user_defined);
                        break;
                    case MaterialNamesList.air_zabaras:
                        tfDict.Add("RealGasOption", RealGas.air_zabaras);
                        break;
                    case MaterialNamesList.benxene_argonne:
                        tfDict.Add("RealGasOption", RealGas.benxene_argonne);
                        break;
                    case MaterialNamesList.ccl4_argonne:
                        tfDict.Add("RealGasOption", RealGas.ccl4_argonne);
                        break;
                    case MaterialNamesList.cycloxane_argonne:
                        tfDict.Add("RealGasOption", RealGas.cycloxane_argonne);
                        break;
                    case MaterialNamesList.flutec15_argonne:
                        tfDict.Add("RealGasOption", RealGas.flutec15_argonne);
                        break;
                    case MaterialNamesList.hexane_argonne:
                        tfDict.Add("RealGasOption", RealGas.hexane_argonne);
                        break;
                    case MaterialNamesList.methanol_argonne:
                        tfDict.Add("RealGasOption", RealGas.methanol_argonne);
                        break;
                    case MaterialNamesList.n2_er:
                        tfDict.Add("RealGasOption", RealGas.n2_er);
                        break;
                    case MaterialNamesList.n2_zabaras:
                        tfDict.Add("RealGasOption", RealGas.n2_zabaras);
                        break;
                    case MaterialNamesList.octane_argonne:
                        tfDict.Add("RealGasOption", RealGas.octane_argonne);
                        break;
                    case MaterialNamesList.pentane_argonne:
                        tfDict.Add("RealGasOption", RealGas.pentane_argonne);
                        break;
                    case MaterialNamesList.r11_aga:
                        tfDict.Add("RealGasOption", RealGas.r11_aga);
                        break;
                    case MaterialNamesList.speedway:
                        tfDict.Add("RealGasOption", RealGas.speedway);
                        break;
                    case MaterialNamesList.water_2_phase:
                        tfDict.Add("RealGasOption", RealGas.water_2_phase);
                        break;
                    default:
                        tfDict.Add("RealGasOption", RealGas.user_defined);
                        break;
                }
            }
            else tfDict.Add("RealGasOption", RealGas.DATA);

            // MaterialProps is called here, so in material-selection mode every TFInputData call
            // reads the XML file again.
            gasProps props = this.MaterialProps();

            // RGas comes from gasProps, so it reflects the selected material in material-selection
            // mode. The critical values, acentric factor and Cp entries below always come from the
            // user fields, whichever mode is active.
            tfDict.Add("RGas", new Quantity(props.R, "J kg^-1 K^-1"));
            tfDict.Add("CriticalPressure", this._criticalPressure);
            tfDict.Add("CriticalTemp", this._criticalTemp);
            tfDict.Add("CriticalVol", this._criticalVol);
            tfDict.Add("Acentric", this._acentric);
            tfDict.Add("CpMin", this._cpAmin);
            tfDict.Add("CpMax", this._cpAmax);

            // The coefficients are padded to eight entries in the same way as the list in
            // MaterialProps.
            List<double> cpA = new List<double>();
            cpA.Add(this._cpA0);
            cpA.Add(this._cpA1);
            cpA.Add(this._cpA2);
            cpA.Add(this._cpA3);
            cpA.Add(this._cpA4);
            cpA.Add(0.0);
            cpA.Add(0.0);
            cpA.Add(0.0);
            tfDict.Add("CpCoeff", cpA);

            // Mass flow, inlet stagnation pressure and temperature, and inlet swirl angle are
            // added as stored, with no conversion.
            tfDict.Add("MassFlow", this._massFlow);
            tfDict.Add("InletPt", this._stagPressure);
            tfDict.Add("InletTt", this._stagTemp);
            tfDict.Add("InletSwirlAngle", this._alpha3);

            // Cp = R·γ/(γ−1). For example, R = 287.053 and γ = 1.4 give 287.053 × 1.4 / 0.4 ≈
            // 1004.69 J kg^-1 K^-1. With γ = 1 the float division gives infinity.
            float cpGas = (props.R * props.Gamma / (props.Gamma - 1));
            tfDict.Add("CpGas", new Quantity(cpGas, "J kg^-1 K^-1"));
            tfDict.Add("GammaGas", props.Gamma);
            // The viscosity is taken from gasProps rather than from the user field, so in
            // material-selection mode it is the loaded material's value.
            tfDict.Add("DynamicViscosity", new Quantity(props.MuUser, "Pa s"));
                       
            return tfDict;
        }
        #endregion
    }
}
