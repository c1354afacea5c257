# TurboSystem journal (part 005). Start the host with MELMEDEX_PLATFORM=Win64 (the Vista, Setup and PerformanceMap
# templates and the Windows code paths need it), placeholder sc90c68.dll and CCM.dll beside the add-in (Load only
# checks they exist) and MONO_IOMAP=all. Helpers 005a/005c add their jobs below under their own "# 005x:" headers.

# 005b: the Vista blade-design systems and their cells; property queries; applicability; editors; duplicating a cell
import clr
clr.AddReference("Melmedex.Framework")
from Melmedex.Core.Commands import Output
from Melmedex.Core.DataModel.ProjectSystem import DataContainerReference
queries = {"Blade Design": None, "Blade Design CCM": GetVistaCCMProperties, "Meanline": GetVistaAFDMeanlineProperties, "Design": GetVistaAFDDesignProperties,
           "Analysis": GetVistaAFDAnalysisProperties, "Turbo Setup": GetTurboSetupProperties, "Performance Map": GetPerformanceMapProperties}
bladeDesign = {"VistaRTD": GetVistaRTDProperties, "VistaCCD": GetVistaCCDProperties, "VistaCCD (with CCM)": GetVistaCCDProperties, "VistaCPD": GetVistaCPDProperties}
cells = {}
for template, components in (("VistaRTD", ["Blade Design"]), ("VistaCCD", ["Blade Design"]), ("VistaCCD (with CCM)", ["Blade Design", "Blade Design CCM"]),
                             ("VistaCPD", ["Blade Design"]), ("VistaAFD", ["Meanline", "Design", "Analysis"]), ("TurboSetup", ["Turbo Setup"]), ("PerformanceMap", ["Performance Map"])):
    system = CreateSystemFromTemplate(TemplateName=template, Name=template.replace(" ", "").replace("(", "").replace(")", ""))
    for component in components:
        container = GetContainerForSystemComponent(System=system, ComponentName=component)
        entity = (queries[component] or bladeDesign[template])(Container=container)
        cells[template + "/" + component] = (container, entity)
        print(template, "/", component, "->", container.Name, entity)

# property queries and entity properties (job 15)
container, cpd = cells["VistaCPD/Blade Design"]
print("CPD inputs:", GetEntityProperty(Entity=cpd, PropertyName="VolFlow"), GetEntityProperty(Entity=cpd, PropertyName="Speed"), GetEntityProperty(Entity=cpd, PropertyName="Head"))
print("AFD design entity:", GetVistaAFDDesignProperties(Container=cells["VistaAFD/Design"][0]), "type", GetEntityProperty(Entity=cells["VistaAFD/Design"][1], PropertyName="IGV"))

# applicability handlers show and hide members by option (job 18)
meanline = cells["VistaAFD/Meanline"][1]
print("AFD meanline members:", len(GetApplicableMembers(Entity=meanline)))
analysis = cells["VistaAFD/Analysis"][1]
before = GetApplicableMembers(Entity=analysis)
SetEntityProperty(Entity=analysis, PropertyName="OGV", Value=False)
after = GetApplicableMembers(Entity=analysis)
print("AFD analysis without OGV hides:", sorted(set(before) - set(after)))

# editors (job 6): each Edit command opens the object's editor (headless: the form returns at once)
for key, command in (("VistaRTD/Blade Design", EditVistaToolsBladeDesign), ("VistaAFD/Design", EditVistaToolsBladeDesign), ("VistaCCD (with CCM)/Blade Design CCM", EditVistaToolsBladeDesign),
                     ("TurboSetup/Turbo Setup", EditTurboSetup), ("PerformanceMap/Performance Map", EditPerformanceMap)):
    command(Container=cells[key][0])
    print("edited", key)

# duplicating a cell copies its data objects into a new container (job 16)
SetEntityProperty(Entity=cpd, PropertyName="Head", Value="32 [m]")
created = Output[DataContainerReference]()
DuplicateTSBaseContainer(Name="VistaCPD copy", Container=container, UpstreamContainerMap={}, AllSystemProperties=None, CreatedContainer=created)
copied = GetVistaCPDProperties(Container=created.Get())
print("duplicate:", copied, "Head", GetEntityProperty(Entity=copied, PropertyName="Head"))
