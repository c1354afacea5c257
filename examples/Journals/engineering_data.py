system = CreateSystemFromTemplate(TemplateName="EngData")
container = GetContainerForSystemComponent(System=system, ComponentName="Engineering Data")
name = lambda m: GetEntityProperty(Entity=m, PropertyName="DisplayName")
steel = GetMaterial(Container=container, Name="Structural Steel")
print("steel:", steel, name(steel))
for bad in ["", "a\nb", "trail ", " lead", "Structural Steel"]:
    try:
        CreateMaterial(EngDataContainer=container, Name=bad)
        print("accepted:", repr(bad))
    except Exception as e:
        print("rejected:", repr(bad), "-", e)
copy = DuplicateMaterial(Material=steel, TargetContainer=container)
print("duplicate:", name(copy))
SetMaterialColor(Material=copy, Red=10, Green=20, Blue=30)
DeleteMaterial(Material=copy)
print("after delete:", [name(m) for m in GetMaterials(Container=container)])
UpdateEngineeringDataLibrary(Container=container)
print("updated")
lib = CreateLibrary(Name="MyLib", FilePath="/tmp/engineering-data-mylib.xml", Format="MatML31")
print("library:", lib)
al = CreateMaterial(EngDataContainer=lib, Name="Lib Material")
SaveLibrary(Library=lib, FilePath="/tmp/engineering-data-mylib.xml")
CloseLibrary(Library=lib)
lib2 = OpenLibrary(Name="MyLib2", Source="/tmp/engineering-data-mylib.xml")
print("reopened:", [name(m) for m in GetMaterials(Container=lib2)])

steel = GetMaterial(Container=container, Name="Structural Steel")
print("material state:", GetMaterialState(Material=steel))
UpdateMaterial(Material=steel, Source="General_Materials.xml")
print("updated material:", name(steel))
print("formats:", list(GetStorageFormats()))
print("formats for write:", list(GetStorageFormats(ForRead=False)))
EnableFilter(Enable=True)
EnableFilter(Enable=False)
lib = CreateLibrary(Name="L3", FilePath="/tmp/engineering-data-l3.xml")
m = CreateMaterial(EngDataContainer=lib, Name="Copper Alloy")
SaveLibrary(Library=lib, FilePath="/tmp/engineering-data-l3.xml")
RefreshLibraryFromSource(Library=lib)
print("library after refresh:", [name(x) for x in GetMaterials(Container=lib)])
CloseLibrary(Library=lib)
rubber = CreateMaterial(EngDataContainer=container, Name="Rubber")
test = CreateMaterialProperty(Material=rubber, Name="Uniaxial Test Data")
nh = GetMaterialPropertyData(MaterialProperty=CreateMaterialProperty(Material=rubber, Name="Neo-Hookean"), Name="Neo-Hookean")
fit = CreateCurveFitting(MaterialPropertyData=nh, Type="Neo-Hookean", Definition="")
AddCurveFittingTestData(CurveFitting=fit, TestData=test)
SolveCurveFitting(CurveFitting=fit)
print("curve fit:", GetCurveFitQuery(MaterialPropertyData=nh) == fit)
DeleteCurveFitting(CurveFitting=fit)
# a Mooney-Rivlin fit of test data (entered through the data model, as the table editor would) copied into its
# property: the coefficients carry the project's stress unit, so asked for in MPa they come in MPa
import clr
clr.AddReference("Melmedex.Framework")
clr.AddReference("Melmedex.EngineeringData")
from Melmedex.Framework import HostApplication
from Melmedex.EngineeringData.Material import IMaterialPropertyData
data = HostApplication.Current.Project.TryBind[IMaterialPropertyData](GetMaterialPropertyData(MaterialProperty=test, Name="Uniaxial Test Data"))
for i, e in enumerate([0.1, 0.2, 0.4, 0.6, 0.8, 1.0]):
    for v, x, u in [("Temperature", 22, "C"), ("Strain", e, "m m^-1"), ("Stress", 2 * (1 + e - (1 + e) ** -2) * (0.5e6 + 0.2e6 / (1 + e)), "Pa")]:
        data.GetVariableByType(v).SetDatum(i, x, u, False)
mr = GetMaterialPropertyData(MaterialProperty=CreateMaterialProperty(Material=rubber, Name="Mooney-Rivlin"), Name="Mooney-Rivlin")
fit = CreateCurveFitting(MaterialPropertyData=mr, Type="Mooney-Rivlin", Definition="")
AddCurveFittingTestData(CurveFitting=fit, TestData=test)
SolveCurveFitting(CurveFitting=fit)
CopyCurveFittingCoefficients(CurveFitting=fit, Destination=mr)
print("Mooney-Rivlin C10, C01 in MPa:", list(GetValues(thisObject=mr, variableOutputs="Material Constant C10: [MPa];Material Constant C01: [MPa]")))
DeleteCurveFitting(CurveFitting=fit)
# the library written above imported as a new Engineering Data system, made from the template the schematic lists
from Melmedex.ProjectSchematic.Queries import GetAllSystemsQuery
ImportEngineeringData(FilePath="/tmp/engineering-data-mylib.xml")
imported = [s for s in GetAllSystemsQuery.InvokeAndWait() if s.Name == "Engineering Data"][0]
print("imported:", [name(m) for m in GetMaterials(Container=GetContainerForSystemComponent(System=imported, ComponentName="Engineering Data"))])
DeletingContainer(Container=container)
print("deleting container ok")
import clr
clr.AddReference("Melmedex.Framework")
clr.AddReference("Melmedex.EngineeringData.Commands")
from System.IO import File, Path
from Melmedex.UI import OptionsHelper
from Melmedex.Framework import HostApplication
from Melmedex.EngineeringData.Commands.Deportment import DeportmentManager
# charts: the chart plug-in the configuration names charts each property data table, one curve per dependent variable
def chart(material, prop, table):
    c = GetChartDataQuery(SourceData=GetMaterialPropertyData(MaterialProperty=GetMaterialProperty(Material=material, Name=prop), Name=table))
    return dict((curve, dict((v, list(c[curve][v])) for v in c[curve].Keys)) for curve in c)
system = CreateSystemFromTemplate(TemplateName="EngData")
container = GetContainerForSystemComponent(System=system, ComponentName="Engineering Data")
steel = GetMaterial(Container=container, Name="Structural Steel")
# the cell's default solid unset, then set again with Default left out (declared True)
from Melmedex.EngineeringData.Commands import Util
from Melmedex.Framework import HostApplication
SetAsDefaultSolidForModel(Material=steel, Default=False)
SetAsDefaultSolidForModel(Material=steel)
print("default solid set:", Util.GetEDContainer(HostApplication.Current.Project, container).DefaultSolidMaterial != "")
print("density chart:", chart(steel, "Density", "Density"))
print("elasticity chart:", chart(steel, "Elasticity", "Elasticity"))
# values shown in the project's units (tonne, mm, s, degree C): a new cell's charts are converted
OptionsHelper.UseProjectUnit = True
SetEntityProperty(Entity=GetProjectUnitSystem(), PropertyName="UnitSystemName", Value="Metric (tonne,mm,s,\u00b0C,mA,N,mV)")
metric = GetMaterial(Container=GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName="EngData"), ComponentName="Engineering Data"), Name="Structural Steel")
print("density chart in project units:", chart(metric, "Density", "Density"))
print("Young's modulus in project units:", chart(metric, "Elasticity", "Elasticity")["Young's Modulus"])
OptionsHelper.UseProjectUnit = False
# preferences and metadata: the preference file, the toolbox categories read from their XML
folder = Path.Combine(Path.GetTempPath(), "engineering-data-preferences")
GenerateEngDataPreferenceFile(ExportDirectory=folder)
print(File.ReadAllText(Path.Combine(folder, "EngDataPreferences.xml")))
def categories(list, indent="  "):
    for c in list:
        print(indent + c.Name, "(" + "|".join(c.Target) + "):", [str(p) for p in c.Properties])
        categories(c.SubCategories, indent + "  ")
print("toolbox categories:")
categories(DeportmentManager.Instance.GetCategories())
print("toolbox index of Specific Heat, Constant Pressure:", DeportmentManager.Instance.GetDefinitionIndex("Specific Heat", "Constant Pressure", "", ""))
# opening another project: the add-in's session containers (charts, curve fits, favourites) are made again in it
project = Path.Combine(HostApplication.Current.Project.FileManager.ProjectDirectory, "engineering-data-project.xml")
Save(FilePath=project)
Open(FilePath=project)
steel = GetMaterial(Container=GetContainerForSystemComponent(System=system, ComponentName="Engineering Data"), Name="Structural Steel")
print("after opening, density chart:", chart(steel, "Density", "Density"))
rubber = CreateMaterial(EngDataContainer=GetContainerForSystemComponent(System=system, ComponentName="Engineering Data"), Name="Rubber")
nh = GetMaterialPropertyData(MaterialProperty=CreateMaterialProperty(Material=rubber, Name="Neo-Hookean"), Name="Neo-Hookean")
fit = CreateCurveFitting(MaterialPropertyData=nh, Type="Neo-Hookean", Definition="")
print("after opening, curve fit:", GetCurveFitQuery(MaterialPropertyData=nh) == fit)
# Hooke's law: Young's modulus and Poisson's ratio are entered, the bulk and shear moduli derived (hidden); unknown properties are refused
container = GetContainerForSystemComponent(System=system, ComponentName="Engineering Data")
alloy = CreateMaterial(EngDataContainer=container, Name="Hooke Alloy")
elasticity = GetMaterialPropertyData(MaterialProperty=CreateMaterialProperty(Material=alloy, Name="Elasticity", Behavior="Isotropic"), Name="Elasticity")
print("elasticity inputs:", [(v, str(GetEntityProperty(Entity=GetMaterialVariable(MaterialPropertyData=elasticity, Name=v), PropertyName="TypeSpec").Usage)) for v in ["Young's Modulus", "Bulk Modulus"]])
try:
    CreateMaterialProperty(Material=alloy, Name="No Such Property")
except Exception as e:
    print("refused:", e)
# a table's interpolation options
options = GetMaterialVariable(MaterialPropertyData=GetMaterialPropertyData(MaterialProperty=CreateMaterialProperty(Material=alloy, Name="Isotropic Thermal Conductivity"), Name="Thermal Conductivity"), Name="Interpolation Options")
SetOption(DrVaraible=options, OptionName="AlgorithmType", OptionValue="Linear Multivariate (Qhull)")
print("interpolation:", GetEntityProperty(Entity=options, PropertyName="AdaptedObject").GetQualifierByName("AlgorithmType").Qualification)
# uniaxial test data imported from a delimited file and given to a response function
csv = Path.Combine(Path.GetTempPath(), "engineering-data-uniaxial.csv")
File.WriteAllText(csv, "Strain [m m^-1],Stress [MPa]\n0.1,0.5\n0.2,0.9\n")
rubber = CreateMaterial(EngDataContainer=container, Name="Test Rubber")
test = CreateMaterialProperty(Material=rubber, Name="Uniaxial Test Data")
provider = CreateDataProvider(MaterialPropertyData=GetMaterialPropertyData(MaterialProperty=test, Name="Uniaxial Test Data"), Format="Delimited Text")
SetEntityProperty(Entity=provider, PropertyName="FileName", Value=csv)
ImportDelimitedText(DelimitedText=provider)
print("uniaxial test data:", list(GetValues(thisObject=GetMaterialPropertyData(MaterialProperty=test, Name="Uniaxial Test Data"))))
response = CreateMaterialProperty(Material=rubber, Name="Response Function")
AddResponseTestData(ResponseFunction=response, TestData=test)
print("response function test data:", list(GetValues(thisObject=GetMaterialPropertyData(MaterialProperty=response, Name="Experimental Data"))))
# a project default is read into each new cell
AddToProjectDefaults(Name="Aluminum Alloy", Source="General_Materials.xml")
print("new cell:", sorted(name(m) for m in GetMaterials(Container=GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName="EngData"), ComponentName="Engineering Data"))))
RemoveFromProjectDefaults(Name="Aluminum Alloy", Source="General_Materials.xml")
# materials read from an upstream MatML source linked to the cell
upstream = Path.Combine(Path.GetTempPath(), "engineering-data-upstream.xml")
lib = CreateLibrary(Name="Upstream", FilePath=upstream)
CreateMaterial(EngDataContainer=lib, Name="Upstream Alloy")
SaveLibrary(Library=lib, FilePath=upstream)
CloseLibrary(Library=lib)
source = GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName="MatMLSource"), ComponentName="Materials")
SetMatMLSourceFile(Container=source, FilePath=upstream)
AddSourceToComponent(SourceComponent=GetComponentsForContainer(Container=source)[0], TargetComponent=GetComponentsForContainer(Container=container)[0])
UpdateEngineeringDataLibrary(Container=container)
print("after linking the MatML source:", sorted(name(m) for m in GetMaterials(Container=container)))
# the cell's state as the host reports it (its status query, given the host's own state): valid, then with a Density without a value
cell = GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName="EngData"), ComponentName="Engineering Data")
state = lambda: GetComponentState(Component=GetComponentsForContainer(Container=cell)[0])
print("cell state:", state())
CreateMaterialProperty(Material=CreateMaterial(EngDataContainer=cell, Name="Unset Alloy"), Name="Density")
print("cell state, a Density without a value:", state())
# a library material added to the favourites is read back from its library into the favourites container, then removed
from Melmedex.EngineeringData.Commands import Addin
general = OpenLibrary(Name="General", Source="General_Materials.xml")
AddToFavorites(Material=GetMaterial(Container=general, Name="Aluminum Alloy"))
favourite = GetMaterial(Container=LoadFavoriteItems(), Name="Aluminum Alloy")
print("favourite:", favourite, name(favourite))
DeleteFromFavorites(Material=favourite)
print("favourites after deletion:", [r.Name for r in Addin.Favorite.Materials])
CloseLibrary(Library=general)
# a journal written by version 17.0: its calls pass through the script migration handlers of later versions, so
# the temperature field variable gets the default data, units and limits it has had since
SetScriptVersion(Version="17.0")
v = CreatePropertyDataVariable(PropertyData=nh, Name="Temperature", CustomData={"Independent": "True"}, Qualifiers={"Field Variable": "Temperature"})
print("17.0 field variable qualifiers:", sorted((q.Name, q.Qualification) for q in HostApplication.Current.Project.TryBind(v).AdaptedObject.QualifierColl))
# undo and redo: the host keeps each command that can be undone; Undo reverses the last one, Redo does it again.
# The stack belongs to the project: the project opened again here has nothing to undo.
undoable = Path.Combine(HostApplication.Current.Project.FileManager.ProjectDirectory, "engineering-data-undo.xml")
Save(FilePath=undoable)
Open(FilePath=undoable)
alloy = CreateMaterial(EngDataContainer=GetContainerForSystemComponent(System=system, ComponentName="Engineering Data"), Name="Undo Alloy")
properties = lambda: [GetEntityProperty(Entity=p, PropertyName="TypeName") for p in GetEntityProperty(Entity=alloy, PropertyName="MaterialProperties")]
CreateMaterialProperty(Material=alloy, Name="Density")
print("created:", properties())
Undo()
print("after Undo:", properties())
Redo()
print("after Redo:", properties())
Undo()
try:
    Undo()
except Exception as e:
    print("Undo with nothing left:", e)
