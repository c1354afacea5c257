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
DeletingContainer(Container=container)
print("deleting container ok")
import clr
clr.AddReference("Melmedex.Framework")
clr.AddReference("Melmedex.EngineeringData.Commands")
from System.IO import File, Path
from Melmedex.UI import OptionsHelper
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
print("elasticity chart:", chart(steel, "Isotropic Elasticity", "Elasticity"))
# values shown in the project's units (tonne, mm, s, degree C): a new cell's charts are converted
OptionsHelper.UseProjectUnit = True
SetEntityProperty(Entity=GetProjectUnitSystem(), PropertyName="UnitSystemName", Value="Metric (tonne,mm,s,\u00b0C,mA,N,mV)")
metric = GetMaterial(Container=GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName="EngData"), ComponentName="Engineering Data"), Name="Structural Steel")
print("density chart in project units:", chart(metric, "Density", "Density"))
print("Young's modulus in project units:", chart(metric, "Isotropic Elasticity", "Elasticity")["Young's Modulus"])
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
project = Path.Combine(Path.GetTempPath(), "engineering-data-project.xml")
Save(FilePath=project)
Open(FilePath=project)
steel = GetMaterial(Container=GetContainerForSystemComponent(System=system, ComponentName="Engineering Data"), Name="Structural Steel")
print("after opening, density chart:", chart(steel, "Density", "Density"))
rubber = CreateMaterial(EngDataContainer=GetContainerForSystemComponent(System=system, ComponentName="Engineering Data"), Name="Rubber")
nh = GetMaterialPropertyData(MaterialProperty=CreateMaterialProperty(Material=rubber, Name="Neo-Hookean"), Name="Neo-Hookean")
fit = CreateCurveFitting(MaterialPropertyData=nh, Type="Neo-Hookean", Definition="")
print("after opening, curve fit:", GetCurveFitQuery(MaterialPropertyData=nh) == fit)
