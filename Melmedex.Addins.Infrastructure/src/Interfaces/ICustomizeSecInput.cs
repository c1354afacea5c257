using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using System;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Provide an object an opportunity to modify SEC inputs.
    /// </summary>
    public interface ICustomizeSecInput
    {
        /// <summary>
        /// When true this will suppress writing the jrnfile.txt and any secInput outside of that
        /// for the purpose of this interface in favor of using the three args passed through the interface.
        /// </summary>
        bool UseDirectArgumentWriting { get; }
        /// <summary>
        /// Write arguments that would have by default been written by a JournalFile object.
        /// </summary>
        /// <param name="task">The current solver task</param>
        /// <param name="startTag">The start tag to for the current action being executed</param>
        /// <param name="isComponentRsmUpdate">Whether the current action is being run via design point update RSM processes</param>
        /// <param name="writeArgumentFunction">Function pointer that should be used to write arguments to the journal file.</param>
        void WriteArguments(SolverTask task, SolverTaskStartTag startTag, bool isComponentRsmUpdate, Action<string> writeArgumentFunction);
        
        /// <summary>
        /// Add any additional SecInput sections this object may want.
        /// </summary>
        /// <param name="task">The current solver task</param>
        /// <param name="startTag">The start tag to for the current action being executed</param>
        /// <param name="secInputWriter">Input writer for adding things to the sec file.</param>
        /// <param name="solutionSettings">Object that provides settings for processes (Post Processing, Database saving) that can submitted as separate after processes.</param>
        /// <param name="expertProperties">Object that provides API for user-set advanced solves settings</param>
        /// <param name="uadpInformation">Object that provides API for UADP "optional" tests specified by the user.</param>
        void AddAdditionalSecInputs(SolverTask task, SolverTaskStartTag startTag, AddinSecInputWriter secInputWriter,
                                    ISolutionSettingsEntityProvider solutionSettings,
                                    ExpertProperties expertProperties,
                                    IUadpInformationProvider uadpInformation);
    }
}
