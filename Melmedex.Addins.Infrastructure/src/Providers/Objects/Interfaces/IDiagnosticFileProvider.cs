using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces
{
    /// <summary>
    /// Represents a provider that defines diagnostic files and meta data
    /// used to uniquely identify the process / owning data model object.
    /// </summary>
    public interface IDiagnosticFileProvider
    {
        /// <summary>
        /// Gets the object's DataContainerReference.
        /// </summary>
        DataContainerReference DataContainerReference { get; }

        /// <summary>
        /// Returns a task unique identifier for use in file names.
        /// </summary>
        string AddinDirectoryName { get; }
        
        /// <summary>
        /// Gets a list of diagnostic files for the given data object
        /// that should be returned back to the user (in hopes of identifying
        /// a failure).
        /// </summary>
        ICollection<string> DiagnosticFiles { get; }
    }
}
