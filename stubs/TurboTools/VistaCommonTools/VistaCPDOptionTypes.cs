// Stand-in for the outside VistaCommonTools library, written from its callers (007 Impeller,
// impellerGeom; 005 VistaCPDBladeDesign*, VistaCPDMemberApplicabilityHandler).
// 007 names the options Corr/Reverse/User, 005 names the same options otherwise; both sets
// are declared here with equal values.
namespace Melmedex.TurboSystem.VistaCommonTools
{
    public static partial class VistaCPDOptionTypes
    {
        /// <summary>How the impeller tip diameter D2 is found.</summary>
        public enum TipDiamType
        {
            /// <summary>From the slip factor Ks and the head ("KS").</summary>
            Corr = 0,
            KerronyStanitz = Corr,
            /// <summary>From the user head coefficient ("HC").</summary>
            Reverse = 1,
            CaseyJonnson = Reverse,
            OUTPUTHEADCOEFFUSER = Reverse,
            /// <summary>The user tip diameter.</summary>
            User = 2,
            USER = User,
        }

        /// <summary>How the shroud leading-edge blade angle is found.</summary>
        public enum ShrLEBetaType
        {
            /// <summary>From the flow angle plus the user incidence.</summary>
            Corr = 0,
            INCIDENCE = Corr,
            /// <summary>The user blade angle.</summary>
            User = 1,
            BLADE = User,
            UserDefined = User,
        }

        /// <summary>The shroud leading-edge option as 005's applicability handler reads it.</summary>
        public enum InletBetaType
        {
            INCIDENCE = ShrLEBetaType.INCIDENCE,
            BLADE = ShrLEBetaType.BLADE,
        }

        /// <summary>How the hub and mean leading-edge blade angles are found.</summary>
        public enum HubLEBetaType
        {
            /// <summary>D*tan(beta) held from the shroud.</summary>
            Corr = 0,
            COT = Corr,
            /// <summary>D*cos(beta) held from the shroud.</summary>
            Reverse = 1,
            COS = Reverse,
            /// <summary>The user hub and mean angles.</summary>
            User = 2,
            USER = User,
            INPUTHUBMEANANGLES = User,
        }
    }
}
