# TurboSystem GUI journal: the context-menu entries of a selected component or file, and the entries invoked on
# them as a user's menu choice would (InvokeGuiOperation; FilePath and Choice answer the dialogs they open).
import System
from System.IO import Path, File

system = CreateSystemFromTemplate(TemplateName="EngData")
container = GetContainerForSystemComponent(System=system, ComponentName="Engineering Data")
shown = GetGuiOperations(Component=container)
print("entries shown on the Engineering Data component:", [n for n in shown["Visible"] if n in ("Create New", "Import File", "Import File/Import onto Schematic")])
print("invoked:", InvokeGuiOperation(Name="Create New", Component=container))

bgd = Path.Combine(Path.GetTempPath(), "turbo_gui_rotor.bgd")
File.WriteAllText(bgd, "")
bladegen = GetFileType(FileTypeName="BladeGen")
if bladegen is None:
    print("no BladeGen file type registered (the TurboSystem add-in is not loaded): Import onto Schematic is not offered")
else:
    file = RegisterFile(FilePath=bgd, FileType=bladegen)
    print("entries enabled on", file.Name, ":", GetGuiOperations(Component=file)["Enabled"])
    print("invoked:", InvokeGuiOperation(Name="Import onto Schematic", Component=file))
