// Host stand-in: the repository of the component and system templates the add-ins register, and their records.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ProjectSchematic
{
    /// <summary>A template's settings, kept by name; each setter returns the record for chaining.</summary>
    public abstract partial class TemplateRecord<T> where T : TemplateRecord<T>
    {
        protected TemplateRecord(string name) { Name = name; }
        public string Name { get; private set; }
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();
        public object Get(string setting) { object v; return Values.TryGetValue(setting, out v) ? v : null; }
        public T SetOutputTypes(params string[] value) { Values["OutputTypes"] = value; return (T)this; }
        public T SetDuplicateContainerCommand(Type value) { Values["DuplicateContainerCommand"] = value; return (T)this; }
        public T SetValidationCodes(params string[] value) { Values["ValidationCodes"] = value; return (T)this; }
        public T SetUpdateCommand(Type value) { Values["UpdateCommand"] = value; return (T)this; }
        public T SetSolver(string value) { Values["Solver"] = value; return (T)this; }
        public T SetRefreshCommand(Type value) { Values["RefreshCommand"] = value; return (T)this; }
        public T SetIsQaServiceProduct(bool value) { Values["IsQaServiceProduct"] = value; return (T)this; }
        public T SetDeletingCommand(Type value) { Values["DeletingCommand"] = value; return (T)this; }
        public T SetDataSourceListChangedCommand(Type value) { Values["DataSourceListChangedCommand"] = value; return (T)this; }
        public T SetCreatingCommand(Type value) { Values["CreatingCommand"] = value; return (T)this; }
        public T SetComponentTypeAbbreviation(string value) { Values["ComponentTypeAbbreviation"] = value; return (T)this; }
        public T SetComponentStatusQuery(Type value) { Values["ComponentStatusQuery"] = value; return (T)this; }
        public T SetComponentPropertyDataQuery(Type value) { Values["ComponentPropertyDataQuery"] = value; return (T)this; }
        public T SetCanUseTransferDataQuery(Type value) { Values["CanUseTransferDataQuery"] = value; return (T)this; }
        public T SetApipName(string value) { Values["ApipName"] = value; return (T)this; }
        public T SetWillBeUpdatedViaRsmQueryName(string value) { Values["WillBeUpdatedViaRsmQueryName"] = value; return (T)this; }
        public T SetWillBePendingUponUpdateQueryName(string value) { Values["WillBePendingUponUpdateQueryName"] = value; return (T)this; }
        public T SetToolboxDisplayText(string value) { Values["ToolboxDisplayText"] = value; return (T)this; }
        public T SetToolTipText(string value) { Values["ToolTipText"] = value; return (T)this; }
        public T SetSystemTypeAbbreviation(string value) { Values["SystemTypeAbbreviation"] = value; return (T)this; }
        public T SetSystemType(string value) { Values["SystemType"] = value; return (T)this; }
        public T SetSystemHelpId(string value) { Values["SystemHelpId"] = value; return (T)this; }
        public T SetShowOptionToAlwaysBePartOfDpUpdate(bool value) { Values["ShowOptionToAlwaysBePartOfDpUpdate"] = value; return (T)this; }
        public T SetResetCommand(Type value) { Values["ResetCommand"] = value; return (T)this; }
        public T SetRequiredComponentTemplateNames(params string[] value) { Values["RequiredComponentTemplateNames"] = value; return (T)this; }
        public T SetReportContentCreationCommand(Type value) { Values["ReportContentCreationCommand"] = value; return (T)this; }
        public T SetRemoteSolvePermissionsQueryName(string value) { Values["RemoteSolvePermissionsQueryName"] = value; return (T)this; }
        public T SetRefreshAfterPartialUpdate(bool value) { Values["RefreshAfterPartialUpdate"] = value; return (T)this; }
        public T SetMultiSystemDuplicateContainerCommand(Type value) { Values["MultiSystemDuplicateContainerCommand"] = value; return (T)this; }
        public T SetIsUnsupported(bool value) { Values["IsUnsupported"] = value; return (T)this; }
        public T SetIsShareable(bool value) { Values["IsShareable"] = value; return (T)this; }
        public T SetIsReplaceable(bool value) { Values["IsReplaceable"] = value; return (T)this; }
        public T SetIsPrepPost(bool value) { Values["IsPrepPost"] = value; return (T)this; }
        public T SetIsDeletable(bool value) { Values["IsDeletable"] = value; return (T)this; }
        public T SetIsBeta(bool value) { Values["IsBeta"] = value; return (T)this; }
        public T SetIncludeInPartialUpdate(bool value) { Values["IncludeInPartialUpdate"] = value; return (T)this; }
        public T SetGetRemoteUpdateMonitorFilesQueryName(string value) { Values["GetRemoteUpdateMonitorFilesQueryName"] = value; return (T)this; }
        public T SetGetEnvironmentForRsmDpUpdateQueryName(string value) { Values["GetEnvironmentForRsmDpUpdateQueryName"] = value; return (T)this; }
        public T SetEditorInitiatedRemoteUpdateInfoQueryName(string value) { Values["EditorInitiatedRemoteUpdateInfoQueryName"] = value; return (T)this; }
        public T SetDuplicateGroup(string value) { Values["DuplicateGroup"] = value; return (T)this; }
        public T SetDisplayName(string value) { Values["DisplayName"] = value; return (T)this; }
        public T SetDesignPointReportContentCreationCommand(Type value) { Values["DesignPointReportContentCreationCommand"] = value; return (T)this; }
        public T SetDefaultTransferName(string value) { Values["DefaultTransferName"] = value; return (T)this; }
        public T SetDefaultSystemName(string value) { Values["DefaultSystemName"] = value; return (T)this; }
        public T SetCreateAllProvidesConnectionsToNewSystem(bool value) { Values["CreateAllProvidesConnectionsToNewSystem"] = value; return (T)this; }
        public T SetComponentTemplateNames(params string[] value) { Values["ComponentTemplateNames"] = value; return (T)this; }
        public T SetComponentNames(params string[] value) { Values["ComponentNames"] = value; return (T)this; }
        public T SetCleanCommand(Type value) { Values["CleanCommand"] = value; return (T)this; }
        public T SetCanDuplicateQuery(Type value) { Values["CanDuplicateQuery"] = value; return (T)this; }
        public T SetCallingAddinAssembly(System.Reflection.Assembly value) { Values["CallingAddinAssembly"] = value; return (T)this; }
        public T SetApipApplicationType(string value) { Values["ApipApplicationType"] = value; return (T)this; }
        public T SetApipApplication(string value) { Values["ApipApplication"] = value; return (T)this; }
        public T SetAddinShouldHandleMultiSystemDuplicateQuery(Type value) { Values["AddinShouldHandleMultiSystemDuplicateQuery"] = value; return (T)this; }
        public T SetAboutToResetCommand(Type value) { Values["AboutToResetCommand"] = value; return (T)this; }
    }

    public partial class RequiredInput
    {
        public RequiredInput(string transferType, int count) { TransferType = transferType; Count = count; }
        public string TransferType { get; private set; }
        public int Count { get; private set; }
    }

    public partial class ComponentTemplateRecord : TemplateRecord<ComponentTemplateRecord>
    {
        public ComponentTemplateRecord(string name) : base(name) { }
        public string ComponentImageName { get; set; }
        public List<object> RequiredInputTypeSets { get; } = new List<object>();
        public ComponentTemplateRecord AddRequiredInputTypeSet(params RequiredInput[] inputs) { RequiredInputTypeSets.Add(inputs); return this; }
        public ComponentTemplateRecord AddRequiredInputTypeSet(params string[] inputs) { RequiredInputTypeSets.Add(inputs); return this; }
        public Type CreatingCommand { get { return Get("CreatingCommand") as Type; } }
        public Type UpdateCommand { get { return Get("UpdateCommand") as Type; } }
        public Type StatusQuery { get { return Get("ComponentStatusQuery") as Type; } }
    }

    public partial class SystemTemplateRecord : TemplateRecord<SystemTemplateRecord>
    {
        public SystemTemplateRecord(string name) : base(name) { }
        public string ToolboxGroup { get; set; }
        public string[] ComponentTemplateNames { get { return (Get("ComponentTemplateNames") as string[]) ?? new string[0]; } }
        public string[] ComponentNames { get { return (Get("ComponentNames") as string[]) ?? ComponentTemplateNames; } }
        public string DefaultSystemName { get { return (Get("DefaultSystemName") as string) ?? Name; } }
    }

    public partial class TemplateRepository
    {
        public TemplateCollection<ComponentTemplateRecord> ComponentTemplates { get; } = new TemplateCollection<ComponentTemplateRecord>();
        public TemplateCollection<SystemTemplateRecord> SystemTemplates { get; } = new TemplateCollection<SystemTemplateRecord>();

        public ComponentTemplateRecord AddComponentTemplate(string name) { return ComponentTemplates.Put(new ComponentTemplateRecord(name)); }
        public SystemTemplateRecord AddSystemTemplate(string name) { return SystemTemplates.Put(new SystemTemplateRecord(name)); }
        public void RemoveComponentTemplate(string name) { ComponentTemplates.Remove(name); }
        public void RemoveSystemTemplate(string name) { SystemTemplates.Remove(name); }
    }
}
