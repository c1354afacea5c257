using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Polyflow {
    /// <summary>
    /// Starts the editor (Polydata) given a Polyflow Setup Container
    /// <example> 
    /// <code>
    ///     setup1.Edit()
    /// </code>
    ///     This command will launch the editor (Polydata) of the selected Setup cell. 
    /// </example>
    /// </summary>
    [Command("Edit", Namespace = "Polyflow", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "Edit")]
    public partial class Edit : ICommand {

        /// <summary>
        ///  Command argument giving the Polyflow Setup Container
        /// </summary>
        [Parameter]
        public DataContainerReference SetupContainer;
        
        public bool _IsArgListProcessed_ = false;
        
        private List<string> _argumentsList_;
        
        public void Execute(IFullContext context) {
            // Run the  method contained in the 'Edit' function with templateMode to false and ConsoleFilePath to null
            bool templateMode = false;
            // A null console path keeps the editor interactive, because batch mode runs only for a
            // non-null console file.
            string ConsoleFilePath = null;
            // Delegating to EditSetup keeps one launch path for both commands. Edit passes no
            // template and no console file, so it always opens the editor interactively. The
            // result of InvokeAsync is neither awaited nor read, and Edit has no return flag of
            // its own.
            EditSetup.InvokeAsync(context, SetupContainer, templateMode, ConsoleFilePath);
        }
    }
}
