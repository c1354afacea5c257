using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Polyflow {
    /// <summary>
    /// Starts Polydata given a Polyflow Setup Container
    /// (More specialized version of the 'edit')
    /// </summary>
    [Command("EditSetup", Namespace = "Polyflow", Exposure = ExposureLevel.Beta)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "EditSetup")]
    public partial class EditSetup : ICommand {

        /// <summary>
        ///  Command argument giving the Polyflow Setup Container
        /// </summary>
        [Parameter]
        public DataContainerReference SetupContainer;

        /// <summary>
        ///  Boolean indicating if Polydata is run with a template (templateMode=true) or not (templateMode=false)
        /// </summary>
        [Parameter]
        public bool templateMode;

        /// <summary>
        ///  Input : console filepath (absolute path).  If non-null, Polydata will be run in batch mode to execute the console file
        /// </summary>
        [Parameter (SpecType=typeof(FilePathSpec))]
        [Optional]
        public string ConsoleFilePath;

        /// <summary>
        ///  Returns a flag indicating if the generation/update of a datafile is well done!
        /// </summary>
        [Parameter(IsReturnValue=true)]
        [Optional]
        public Output<bool> returnFlag;
        
        public bool _IsArgListProcessed_ = false;
        
        private List<string> _argumentsList_;
        
        /// <summary>
        /// The arguments are passed through unchanged, so a null ConsoleFilePath starts Polydata
        /// interactively and a non-null path runs that console file in batch mode. ConsoleFilePath
        /// is optional and is not checked here, so it reaches Start as given, null included.
        /// returnFlag is handed on so Start can report whether the data file was generated or
        /// updated. The final argument is always true from this command.
        /// </summary>
        public void Execute(IFullContext context) {
            // Run the  method contained in the 'PolyDataStarter.Start' function
            PolyDataStarter.Start(context, SetupContainer, templateMode, ConsoleFilePath, returnFlag, true);
        }
    }
}
