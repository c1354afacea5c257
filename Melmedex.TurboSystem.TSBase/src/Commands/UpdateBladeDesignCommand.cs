/*
 * Refreshes the turbo geometry of one container and then signals that container's outputs as
 * generated. Only the last TurboGeometry found is used. A geometry with a file name but no
 * BGCaseFile only has its stored LastModified text brought up to date with the file's last write
 * time. A geometry with a BGCaseFile is updated through its own Update call.
 */
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.TSBase.Data;
using System;
using System.IO;
using System.Collections.Generic;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// This command will refresh the current container's turbo geometry and signal its outputs as generated.
    /// </summary>
    [Command("UpdateBladeDesign", Namespace = "Turbo", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    
    public partial class UpdateBladeDesignCommand
    {
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            Melmedex.Core.DataModel.DataObjects.DataObjectContainer container = (Melmedex.Core.DataModel.DataObjects.DataObjectContainer)context.Project.GetContainerObject(
                                                                   Container, TSBase.TSBaseAddin.ContainerKey);
            TurboGeometry geom = null;
            foreach(TurboGeometry item in container.GetDataObjectsByType<TurboGeometry>())
            {
                //just snag the last TurboGeometry that is there
                geom = item;
            }
            if (geom != null)
            {
                if (geom.FileName != null && geom.BGCaseFile == null)
                {
                    string path = "";
                    // The read lock is taken on the container that owns the file reference, which
                    // need not be Container.
                    using (context.ContainerReadLock(geom.FileName.Container))
                    {
                        path = (string)context.Project.GetProperty(geom.FileName, "Location");
                    }
                    FileInfo fi = new System.IO.FileInfo(path);
                    DateTime lastWrite = fi.LastWriteTime;

                    // Both sides are DateTime.ToString text, so any difference in time, earlier or
                    // later, triggers a write.
                    if (lastWrite.ToString() != geom.LastModified)
                    {
                       using (context.ContainerWriteLock(Container))
                       {
                            Dictionary<string, object> props = new Dictionary<string, object>();
                            props.Add("LastModified", lastWrite.ToString());
                            context.Project.SetProperties(geom.GetDataReference(), props);
                        }
                    }
                }
                else if (geom.BGCaseFile != null)
                {
                    geom.Update(context);
                }
            }
            // This runs even when no geometry exists or nothing changed, so outputs are signalled
            // on every call.
            using (context.ContainerWriteLock(Container))
            {
                container.SignalOutputsGenerated();
            }
        }
    }
}
