using Melmedex.Core.Locale;

namespace Melmedex.Addins.Infrastructure.Solving.Sec.Localization
{
    /// <summary>
    /// The SecStringLocalizer can be used to localize strings intended to be used in conjunction with the SEC control file.
    /// 
    /// Normally, these would simply be used with venting on the client - but since we have venting and companion citizens - a
    /// better approach is to write out a generic case as part of the SEC output to be consumed by the client as a companion string
    /// whenever we're in a mode that envolves transfer.  
    /// 
    /// NOTE: Venting and companion citizens can both be used by the client in the same way.  The cases for which we use venting vs companion
    /// would be mainly for ease of use in the rsmerrdlg standalone app.
    /// </summary>
    internal class SecStringLocalizer
    {
        /// <summary>
        /// These calls run for their side effect only; the results are discarded, so the texts
        /// exist to be registered with Message.Format in this exact wording.
        /// </summary>
        internal SecStringLocalizer()
        {
            //
            // General Rsm related notifications
            //
            Message.Format("The MPI_ROOT environment variable is set on the compute server. This will override the default MPI installation.");
            Message.Format("Your credentials are not cached with the MPI service on the remote host.  This may cause the update to fail.  If it does, please check the RSM log for more details.");
            Message.Format("There were one or more MPI errors that may cause your update to fail: Unable to contact remote service or mpid.");
            Message.Format("There were one or more MPI errors that may cause your update to fail: Unable to start all mpid processes.");
            // This text is the same as the second message above; editing one without the other
            // makes them diverge.
            Message.Format("Your credentials are not cached with the MPI service on the remote host.  This may cause the update to fail.  If it does, please check the RSM log for more details.");

            // The custom-executable messages match the CustomApplication input, whose path this
            // writer passes through without checking.
            Message.Format("Custom Executable Path does not exist. Please specify a valid path.");
            Message.Format("The solve failed. Custom Executable does not exist. Please make sure you use the full path to the executable.");
        }
    }
}
