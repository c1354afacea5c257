# TurboSystem journal (part 005). Run with the TurboSystem programs stand-in and the Windows platform setting:
#   CFX_PROGRAMS_DIR=$PWD/stubs/Programs/TurboSystem/bin/Debug/cfx MELMEDEX_PLATFORM=Win64 MONO_IOMAP=all \
#     mono examples/Host/bin/Debug/Melmedex.Host.exe examples/Journals/turbo_system.py
import clr
clr.AddReference("Melmedex.Framework")
from System.IO import Path, File, Directory
from Melmedex.Framework import HostApplication
from Melmedex.ProjectSchematic.Queries import GetAllSystemsQuery

def newest_system(template):
    context = HostApplication.Current.RootContext
    return [s for s in GetAllSystemsQuery.InvokeAndWait(context) if context.Project.Bind(s).TemplateName == template][-1]

def prop(entity, name):
    return GetEntityProperty(Entity=entity, PropertyName=name)

def location(file):
    return None if file is None else prop(file, "Location")

# 005a: BladeGen import, blade design update, TurboGrid mesh (create, update, refresh, edit, reinitialize,
# INF import, user data duplication)
work = Path.Combine(Path.GetTempPath(), "turbo_system_journal")
Directory.CreateDirectory(work)
bgd = Path.Combine(work, "rotor.bgd")
File.WriteAllText(bgd, "\n".join(["BladeGen case", "Begin Model", "\tNumMainBlades = 7", "\tGeometryUnits=MM", "End Model",
    "Begin Meridional", "\tBegin HubCurve", "\t\t( 0, 10 )", "\t\t( 20, 12 )", "\tEnd HubCurve",
    "\tBegin ShroudCurve", "\t\t( 0, 30 )", "\t\t( 20, 28 )", "\tEnd ShroudCurve",
    "\tBegin LeadingEdgeCurve", "\t\t( 2, 10 )", "\t\t( 2, 30 )", "\tEnd LeadingEdgeCurve", "End Meridional", ""]))

blade = GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName="BladeGen"), ComponentName="Blade Design")
print("ImportBladeGenCase: blade rows to choose from:", list(ImportBladeGenCase(Container=blade, FilePath=bgd)))
geometry = GetTurboGeometryProperties(Container=blade)
print("BladeGen case file:", Path.GetFileName(location(prop(geometry, "BGCaseFile"))))
UpdateBladeDesign(Container=blade)

ImportBladeGenFileToNewSystemCommand(FilePath=bgd)
imported = GetContainerForSystemComponent(System=newest_system("BladeGen"), ComponentName="Blade Design")
print("ImportBladeGenFileToNewSystemCommand: new BladeGen cell", imported, "case", Path.GetFileName(location(prop(GetTurboGeometryProperties(Container=imported), "BGCaseFile"))))

CreateNewBladeMesh(Container=blade)
mesh = GetContainerForSystemComponent(System=newest_system("TurboGrid"), ComponentName="Turbo Mesh")
turboMesh = GetTurboMeshEntity(Container=mesh)
UpdateTurboGridMesh(Container=mesh)
meshFile = location(prop(turboMesh, "DEFFile"))
meshLines = File.ReadAllLines(meshFile)
print("UpdateTurboGridMesh: mesh file", Path.GetFileName(meshFile), "made from", Path.GetFileName(meshLines[1][len("Geometry: "):]), [l for l in meshLines if l.startswith("Number of Blade Sets")])
RefreshMesh(Container=mesh)
print("RefreshMesh: mesh file after the refresh:", location(prop(turboMesh, "DEFFile")))
EditMesh(Container=mesh, Interactive=False, TopologySuspended=False)
print("EditMesh: the editor made a mesh again:", prop(turboMesh, "IsMeshAvailable"))
ExitExternalApp(Container=mesh, ExitApp=True)
