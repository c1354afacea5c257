// Host stand-in: the data-spec attributes and enums the add-ins mark their entity members with.
using System;

namespace Melmedex.Core.DataSpecs
{
    public enum ExposureLevel
    {
        API,
        AddinOnly,
        Advanced,
        All,
        AllVaries,
        Alpha,
        AnyUser,
        ApiExposed,
        ApplicationServices,
        Assembly,
        Automation,
        Basic,
        Batch,
        Beta,
        BridgeOnly,
        Client,
        Command,
        Configuration,
        Core,
        DataExchange,
        Default,
        Deprecated,
        DeprecatedExposure,
        Detailed,
        Dev,
        Developer,
        DynamicInterface,
        Engineer,
        Enterprise,
        Essential,
        Expert,
        ExpertAdminOnly,
        Exposed,
        Framework,
        Global,
        Guaranteed,
        Hidden,
        Ignore,
        Ignored,
        Important,
        Intermediate,
        Internal,
        InternalUserAdvanced,
        Invisible,
        Layout,
        Legacy,
        Limited,
        Local,
        Low,
        Macro,
        MelmedexInternal,
        None,
        Normal,
        NotForUsers,
        OO,
        Physics,
        Platform,
        Private,
        Programmatic,
        Project,
        Proprietary,
        Protected,
        Public,
        PublicDocumented,
        PublicFinal,
        PublicImplementation,
        Public_,
        Published,
        Read,
        ReadOnly,
        Records,
        Regular,
        RemoteScriptingApi,
        ScriptableInternal,
        Scripting,
        ScriptingConsole,
        Silent,
        SolutionSetupAdvanced,
        Stable,
        Super,
        System,
        Technical,
        ToDataModel,
        Transition,
        TrueOOJournaling,
        Uncategorized,
        Undefined,
        Undocumentable,
        Undocumented,
        Unspecified,
        Unsupported,
        User,
        UserAccessibleQuiet,
        UserMacro,
        UserVisible,
        Visible,
        Workbench,
        eNormal,
    }

    [Flags]
    public enum SpecUsage : long
    {
        ActionProvider = 1L << 0,
        Active = 1L << 1,
        Advanced = 1L << 2,
        AppliesToGroup = 1L << 3,
        Attribute = 1L << 4,
        Cache = 1L << 5,
        Config = 1L << 6,
        DMInput = 1L << 7,
        DataExport = 1L << 8,
        Display = 1L << 9,
        Editable = 1L << 10,
        Expert = 1L << 11,
        Hidden = 1L << 12,
        Input = 1L << 13,
        InputAndOutput = 1L << 14,
        InputOutputOptional = 1L << 15,
        Instance = 1L << 16,
        Internal = 1L << 17,
        InternalOutput = 1L << 18,
        Legacy = 1L << 19,
        Local = 1L << 20,
        LocalCode = 1L << 21,
        MergeInput = 1L << 22,
        Mission = 1L << 23,
        Native = 1L << 24,
        None = 1L << 25,
        NotSaved = 1L << 26,
        Object = 1L << 27,
        Operation = 1L << 28,
        Optional = 1L << 29,
        Output = 1L << 30,
        OutputOnly = 1L << 31,
        Owned = 1L << 32,
        Provided = 1L << 33,
        Read = 1L << 34,
        ReadOnly = 1L << 35,
        Required = 1L << 36,
        Soft = 1L << 37,
    }

    [Flags]
    public enum SpecAccess : long
    {
        Advanced = 1L << 0,
        Both = 1L << 1,
        Enforceable = 1L << 2,
        Export = 1L << 3,
        Full = 1L << 4,
        Hidden = 1L << 5,
        Input = 1L << 6,
        Internal = 1L << 7,
        Local = 1L << 8,
        Modify = 1L << 9,
        None = 1L << 10,
        Out = 1L << 11,
        Output = 1L << 12,
        Private = 1L << 13,
        Protected = 1L << 14,
        Provide = 1L << 15,
        Public = 1L << 16,
        Publish = 1L << 17,
        Read = 1L << 18,
        ReadOnly = 1L << 19,
        ReadWrite = 1L << 20,
        Standard = 1L << 21,
        System = 1L << 22,
        User = 1L << 23,
        Write = 1L << 24,
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Enum)]
    public partial class SpecAttribute : Attribute
    {
        public SpecUsage Usage { get; set; }
        public SpecAccess Access { get; set; }
        public bool IsPersistent { get; set; } = true;
        public string Label { get; set; }
        public string Group { get; set; }
        public ExposureLevel Exposure { get; set; }
        public object Default { get; set; }
        public string QuantityName { get; set; }
        public object Min { get; set; }
        public object Max { get; set; }
        public bool IsParameterizable { get; set; }
        public bool IsOptional { get; set; }
        public bool Polynomial { get; set; }
        public bool SerialOnly { get; set; }
        public bool IsDesignPointInvariant { get; set; }
        public string Context { get; set; }
    }
}
