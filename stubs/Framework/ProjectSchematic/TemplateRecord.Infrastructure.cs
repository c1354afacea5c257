// Host stand-in: members part 001 calls: the forms in which the template loader passes settings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ProjectSchematic
{
    public abstract partial class TemplateRecord<T>
    {
        public T SetOutputTypes(IEnumerable<string> value) { return SetOutputTypes(value.ToArray()); }
        public T SetOutputTypes(List<List<string>> value) { Values["OutputTypes"] = value; return (T)this; }
        public T SetComponentTemplateNames(IEnumerable<string> value) { return SetComponentTemplateNames(value.ToArray()); }
        public T SetComponentNames(IEnumerable<string> value) { return SetComponentNames(value.ToArray()); }
        public T SetWillBePendingUponUpdateQueryName(Type value) { Values["WillBePendingUponUpdateQueryName"] = value; return (T)this; }
        public T SetGetEnvironmentForRsmDpUpdateQueryName(Type value) { Values["GetEnvironmentForRsmDpUpdateQueryName"] = value; return (T)this; }
        public T SetEditorInitiatedRemoteUpdateInfoQueryName(Type value) { Values["EditorInitiatedRemoteUpdateInfoQueryName"] = value; return (T)this; }
        public T SetRemoteSolvePermissionsQueryName(Type value) { Values["RemoteSolvePermissionsQueryName"] = value; return (T)this; }
        public T SetWillBeUpdatedViaRsmQueryName(Type value) { Values["WillBeUpdatedViaRsmQueryName"] = value; return (T)this; }
        public T SetGetRemoteUpdateMonitorFilesQueryName(Type value) { Values["GetRemoteUpdateMonitorFilesQueryName"] = value; return (T)this; }
    }
}
