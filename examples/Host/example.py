# Example journal: an Engineering Data system, a new material in it, and the project saved and opened again.
system = CreateSystemFromTemplate(TemplateName="EngData")
container = GetContainerForSystemComponent(System=system, ComponentName="Engineering Data")
steel = CreateMaterial(EngDataContainer=container, Name="My Steel")
print("created:", steel)
print("materials in the cell:", len(GetMaterials(Container=container)))
Save(FilePath="example_project.xml")
Open(FilePath="example_project.xml")
print("after opening:", GetContainerForSystemComponent(System=system, ComponentName="Engineering Data"))
