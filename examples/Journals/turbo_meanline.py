# TurboSystem meanline journal: updating each Vista blade-design cell converts its inputs, runs
# its meanline core (the pump core of part 007, the turbine, compressor and fan cores of stubs/TurboTools) and stores
# the results as its properties. Run with MELMEDEX_PLATFORM=Win64.
def cell(system, component):
    return GetContainerForSystemComponent(System=system, ComponentName=component)
def show(label, entity, names):
    print(label + ": " + ", ".join("%s=%s" % (n, GetEntityProperty(Entity=entity, PropertyName=n)) for n in names))

cpd = cell(CreateSystemFromTemplate(TemplateName="VistaCPD"), "Blade Design")
UpdateVistaToolsBladeDesign(Container=cpd)
show("VistaCPD pump", GetVistaCPDProperties(Container=cpd), ["Speed", "VolFlow", "Head", "D2", "B2", "U2", "HydEff", "PumpEff", "NPSHr"])

rtd = cell(CreateSystemFromTemplate(TemplateName="VistaRTD"), "Blade Design")
UpdateVistaToolsBladeDesign(Container=rtd)
show("VistaRTD turbine", GetVistaRTDProperties(Container=rtd), ["Omega", "ExpRatio", "D2", "TipWidth", "U2", "Mach2", "EtaStageTS", "Power"])

compressor = CreateSystemFromTemplate(TemplateName="VistaCCD (with CCM)")
UpdateVistaToolsBladeDesign(Container=cell(compressor, "Blade Design"))
show("VistaCCD compressor", GetVistaCCDProperties(Container=cell(compressor, "Blade Design")), ["Omega", "PressureRatio", "D5", "B5", "U5", "MachU5", "EtaPoly"])
UpdateVistaToolsBladeDesign(Container=cell(compressor, "Blade Design CCM"))
show("VistaCCM (from the CCD design)", GetVistaCCMProperties(Container=cell(compressor, "Blade Design CCM")), ["PressureRatio", "D5", "B5", "EtaPoly", "MachU5"])

fan = CreateSystemFromTemplate(TemplateName="VistaAFD")
for component in ("Meanline", "Design", "Analysis"):
    UpdateVistaToolsBladeDesign(Container=cell(fan, component))
show("VistaAFD meanline", GetVistaAFDMeanlineProperties(Container=cell(fan, "Meanline")), ["Omega", "Diameter", "Power", "Torque", "EtaTT", "EtaTS"])
show("VistaAFD analysis", GetVistaAFDAnalysisProperties(Container=cell(fan, "Analysis")), ["Power", "EtaTT", "EtaTS", "State"])
