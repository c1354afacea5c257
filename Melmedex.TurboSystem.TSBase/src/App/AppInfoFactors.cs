namespace Melmedex.TurboSystem.TSBase.App
{
    using Melmedex.CFX.Foundation.Utils;

    /// <summary>
    /// Launch settings for the cfxtg executable.
    /// </summary>
    public class TGAppInfo : TGAppInfoBase
    {
        public TGAppInfo(string workingDir)
            : base(workingDir, "cfxtg")
        {
        }

        /// <summary>
        /// If this environment variable is set, it overrides the executable that would otherwise be
        /// used.
        /// </summary>
        protected override string OverrideExecutableVariable
        {
            get
            {
                // Variable to check for to determine the executable
                return "WB_CFX_TURBOGRID_PATH";
            }
        }
    }

    /// <summary>
    /// Installation and environment variable names that the AppInfoBase members use to locate and
    /// configure the product.
    /// </summary>
    public class TGAppInfoBase : AppInfoBase
    {
        public TGAppInfoBase(string workingDir, string exec)
            : base(workingDir, exec)
        {
        }

        #region AppInfoBase Members

        /// <summary>
		/// The sub directory the product is stored under in the installation.
		/// </summary>
		/// <returns>The installation path relative to $CFXROOT</returns>
		public override string ProductSubdirectory() 
		{
			// This folder is joined to the value of the root variable below.
			return "TurboGrid";
		}
		
		/// <summary>
		/// The environment variable the MELMEDEX installation path is stored in.
		/// </summary>
		/// <returns>The environment variable for MELMEDEX Installation path.</returns>
		public override string RootVariable() 
		{
			return "CFXTGROOT";
		}

        /// <summary>
        /// The environment variable that defines the "local root" for an apps build directory.
        /// </summary>
        /// <returns>The environment variable for the build root</returns>
        public override string LocalRootVariable()
        {
            // This variable names a local build root for the app.
            return "TGLOCALROOT";
        }
		
		/// <summary>
		/// The environment variable that is used to trigger the debug mode in the product.
		/// Must evaluate to true of [Tt][Rr][Uu][Ee] or 1 to be true
		/// </summary>
		/// <returns>Debug mode environment variable.</returns>
		public override string DebugVariable() 
		{
			return "RUNTGDEBUG";
		}
		
		/// <summary>
		/// The environment variable that is used to trigger the product to run without GUI components 
		/// Must evaluate to true of [Tt][Rr][Uu][Ee] or 1 to be true
		/// </summary>
		/// <returns>No Gui environment variable.</returns>
		public override string NoGuiModeVariable() 
		{
			return "RUNTGNOGUI";
		}

        #endregion
    }
}
