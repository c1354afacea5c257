using System.IO;

using Melmedex.Addins.Infrastructure.DataObjectBaseClasses;
using Melmedex.Addins.Infrastructure.Providers.EventArgs;
using Melmedex.Addins.Infrastructure.Providers.EventArgs.Interfaces;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Polyflow;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Watches PolyflowSolutionDataObject folder for the creation of a cfx.res
    /// file. It then invokes a callback in PolyflowSolutionDataObject to set the cfx.res
    /// as a sub data object of the Polyflow solution.
    /// </summary>
    [DataEntity(EntityName, Exposure = ExposureLevel.Internal, Usage = SpecUsage.NotSaved, IsPersistent = false)]
    public class PolyflowPostUpdateWatcher : ProjectDisposedDataObject
    {
        /// <summary>
        /// The name entity
        /// </summary>
        private const string EntityName = "PolyflowPostUpdateWatcher";
        /// <summary>
        /// The path to the Polyflow solve folder to monitor.
        /// </summary>
        private readonly string outputsFolderPath;
        /// <summary>
        /// A reference to the Polyflow solution data object.
        /// </summary>
        private readonly PolyflowPost polyflowPost;
        /// <summary>
        /// The context to use for the callback watcher.
        /// </summary>
        private readonly IFullContext callbackContext;
        /// <summary>
        /// A file watcher for the cfx.res file.
        /// </summary>
        private FileSystemWatcher cfxResFileWatcher;
        /// <summary>
        /// Whether this object has been disposed of. Necessary to prevent endless recursive Dispose() calling.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Locker for same threading issue access to the file watcher.
        /// </summary>
        private readonly object watcherLock = new object();

        public PolyflowPostUpdateWatcher(DataObjectContainer container) : base(null, container) { }

        public PolyflowPostUpdateWatcher(string name, DataObjectContainer container)
        : base(name, container) { }

        public PolyflowPostUpdateWatcher(
            IFullContext context,
            DataObjectContainer container,
            PolyflowPost polyflowPost,
            string outputsFolderPath)
            : base(EntityName, container, DataObjectConstructorChooser.CreationConstructor)
        {
            // A callback context is kept because the watcher event fires on a thread-pool thread,
            // outside the caller's context.
            this.callbackContext = context.CreateCallbackContext();
            this.outputsFolderPath = outputsFolderPath;
            this.polyflowPost = polyflowPost;
        }

        /// <summary>
        /// Sets up the file watcher for the cfx.res file.
        /// </summary>
        internal void SetUpCfxResFileWatcher()
        {
            // The watcher is created and subscribed under the lock, so OnCfxResCreated cannot see
            // a half-built watcher. Calling this again replaces the field without disposing the
            // earlier watcher.
            lock (this.watcherLock)
            {
                // Watch for the appearance of a cfx.res file
                this.cfxResFileWatcher = new FileSystemWatcher()
                {
                    Path = this.outputsFolderPath,
                    Filter = "cfx.res",
                    IncludeSubdirectories = false,
                    EnableRaisingEvents = true
                };
                this.cfxResFileWatcher.Created += this.OnCfxResCreated;
            }
        }

        /// <summary>
        /// Disables the file watcher for the cfx.res file.
        /// </summary>
        internal void DisableCfxResFileWatcher()
        {            
            lock (this.watcherLock)
            {
                // Dispose of cfx.res file watcher
                if (this.cfxResFileWatcher != null)
                {
                    // Events are turned off before Dispose so no new Created callbacks start;
                    // setting the field to null is what OnCfxResCreated checks to ignore late
                    // events.
                    this.cfxResFileWatcher.EnableRaisingEvents = false;
                    cfxResFileWatcher.Dispose();
                    cfxResFileWatcher = null;
                }
            } 

        }

        protected override void Dispose(bool disposing)
        {
            // The disposed flag guards against running teardown twice; it is set even when
            // disposing is false.
            if (disposing && !disposed)
            {
                this.DisableCfxResFileWatcher();
            }
            this.disposed = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stop listening for cfx.res file updates when the parent solution is no longer a design point.
        /// </summary>
        /// <param name="eventArgs">The re-tagging event arguments.</param>
        protected override void OnDesignPointNoLongerTaggedDesignPoint(BaseDesignPointChangedProviderEventArgs eventArgs)
        {
            this.DisableCfxResFileWatcher();
        }

        /// <summary>
        /// Calls the callback in the parent solution.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">File system event arguments.</param>
        private void OnCfxResCreated(object sender, FileSystemEventArgs e)
        {
            // The update runs at most once: the null check under the lock drops events that arrive
            // after the watcher has been disabled, and the watcher is disabled right after the
            // first update. The update runs while the lock is held, so the watcher cannot be
            // disposed in the middle of it.
            lock (this.watcherLock) 
            {
                if (this.cfxResFileWatcher != null)
                {
                    this.polyflowPost.Update(this.callbackContext);
                    this.DisableCfxResFileWatcher();
                }
            }
        }
    }
}
