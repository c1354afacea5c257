// Host stand-in: the visibility flags of GUI operations.
using System;

namespace Melmedex.UI.Attributes
{
    [Flags]
    public enum AttributeOptions
    {
        None = 0,
        ShowInGui = 1, EnableInGui = 1 << 1, AllowStop = 1 << 2, ContainerType = 1 << 3, ContextItem = 1 << 4,
        Delete = 1 << 5, Gui = 1 << 6, InAqwa = 1 << 7, InCommon = 1 << 8, InOptiSlang = 1 << 9,
        InStandard = 1 << 10, InXBeam = 1 << 11, IsContextMenuSelected = 1 << 12, IsHiddenFromGUI = 1 << 13,
        IsMenuSelected = 1 << 14, IsToolbarSelected = 1 << 15, KeystrokesDisabled = 1 << 16, MultiSelection = 1 << 17,
        NewProject = 1 << 18, OpenProject = 1 << 19, Persistence = 1 << 20, PlayBackDisabled = 1 << 21,
        ProjectIsNotRO = 1 << 22, ProjectIsSaved = 1 << 23, ReadOnly = 1 << 24, SingleSelection = 1 << 25, Undo = 1 << 26
    }
}
