/*
 * Tests material properties, tables, validation, variable options, undo of property creation and
 * mixtures, all as journals on the Prologue's cell. One journal binds property data to
 * IMaterialPropertyData through the host to fill table rows, then reads a single row back by its
 * temperature. The undo test first saves and reopens the project, so its undo stack holds only the
 * journal's own steps.
 */
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>First steps of properties (Hooke's law, options), tables, validation and mixtures.</summary>
    public class PropertyAndMixtureTests
    {
        [Fact]
        public void PropertiesTablesAndValidation()
        {
            // The steel's density data returns [7850.0, 22.0] from GetValues. A new Density
            // property without a value makes both the material and the property invalid, and
            // deleting that property makes the material valid again.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "steel = GetMaterial(Container=container, Name='Structural Steel')\n" +
                "assert ValidateMaterial(Material=steel)\n" +
                "density = GetMaterialPropertyData(MaterialProperty=GetMaterialProperty(Material=steel, Name='Density'), Name='Density')\n" +
                "assert list(GetValues(thisObject=density)) == [7850.0, 22.0], list(GetValues(thisObject=density))\n" +
                "m = CreateMaterial(EngDataContainer=container, Name='Property Alloy')\n" +
                "p = CreateMaterialProperty(Material=m, Name='Density')\n" +
                "d = GetMaterialPropertyData(MaterialProperty=p, Name='Density')\n" +
                "assert d is not None\n" +
                "# a density without a value is not valid\n" +
                "assert not ValidateMaterial(Material=m)\n" +
                "assert not ValidateMaterialProperty(Material=m, MaterialProperty=p)\n" +
                "assert CreatePropertyDataVariable(PropertyData=d, Name='Temperature') is not None\n" +
                "DeleteMaterialProperty(MaterialProperty=p)\n" +
                "assert ValidateMaterial(Material=m)\n");
        }

        [Fact]
        public void HookesLawUnknownPropertiesAndOptions()
        {
            // An isotropic Elasticity exposes Young's modulus and Poisson's ratio as optional
            // inputs and hides bulk and shear moduli. The unknown property raises, and the later
            // list shows it added nothing beside Appearance and Elasticity. The interpolation
            // option is checked on the adapted object's 'AlgorithmType' qualifier.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "m = CreateMaterial(EngDataContainer=container, Name='Hooke Alloy')\n" +
                "d = GetMaterialPropertyData(MaterialProperty=CreateMaterialProperty(Material=m, Name='Elasticity', Behavior='Isotropic'), Name='Elasticity')\n" +
                "usage = lambda v: str(GetEntityProperty(Entity=GetMaterialVariable(MaterialPropertyData=d, Name=v), PropertyName='TypeSpec').Usage)\n" +
                "# derived from Young's modulus and Poisson's ratio: the bulk and shear moduli are not entered\n" +
                "assert [usage(v) for v in [\"Young's Modulus\", \"Poisson's Ratio\", 'Bulk Modulus', 'Shear Modulus']] == ['InputOutputOptional'] * 2 + ['Hidden'] * 2\n" +
                "try:\n    CreateMaterialProperty(Material=m, Name='No Such Property')\n    assert False, 'accepted'\n" +
                "except Exception as e:\n    assert 'Failed to include property No Such Property' in str(e), e\n" +
                "assert [GetEntityProperty(Entity=p, PropertyName='TypeName') for p in GetEntityProperty(Entity=m, PropertyName='MaterialProperties')] == ['Appearance', 'Elasticity']\n" +
                "tc = GetMaterialPropertyData(MaterialProperty=CreateMaterialProperty(Material=m, Name='Isotropic Thermal Conductivity'), Name='Thermal Conductivity')\n" +
                "opt = GetMaterialVariable(MaterialPropertyData=tc, Name='Interpolation Options')\n" +
                "SetOption(DrVaraible=opt, OptionName='AlgorithmType', OptionValue='Linear Multivariate (Qhull)')\n" +
                "assert GetEntityProperty(Entity=opt, PropertyName='AdaptedObject').GetQualifierByName('AlgorithmType').Qualification == 'Linear Multivariate (Qhull)'\n");
        }

        [Fact]
        public void GetValuesOfARowGivenByItsValuesReadsOnlyThatRow()
        {
            // Rows are filled through the bound table with SetDatum(row, value, unit, False): row
            // 0 holds 20 C and 7900, row 1 holds 100 C and 7850, row 2 holds 200 C and 7800.
            // rowIndex 'Temperature:100[C]' picks row 1, and variableOutputs limits the result to
            // Density, giving [7850.0].
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "import clr\n" +
                "clr.AddReference('Melmedex.Framework')\n" +
                "clr.AddReference('Melmedex.EngineeringData')\n" +
                "from Melmedex.Framework import HostApplication\n" +
                "from Melmedex.EngineeringData.Material import IMaterialPropertyData\n" +
                "m = CreateMaterial(EngDataContainer=container, Name='Row Alloy')\n" +
                "d = GetMaterialPropertyData(MaterialProperty=CreateMaterialProperty(Material=m, Name='Density'), Name='Density')\n" +
                "t = HostApplication.Current.Project.TryBind[IMaterialPropertyData](d)\n" +
                "for i, (c, rho) in enumerate([(20, 7900), (100, 7850), (200, 7800)]):\n" +
                "    t.GetVariableByType('Temperature').SetDatum(i, c, 'C', False)\n" +
                "    t.GetVariableByType('Density').SetDatum(i, rho, 'kg m^-3', False)\n" +
                "v = list(GetValues(thisObject=d, rowIndex='Temperature:100[C]', variableOutputs='Density'))\n" +
                "assert v == [7850.0], v\n");
        }

        [Fact]
        public void MixturesAreMadeFilledEmptiedAndDeleted()
        {
            // The mixture is created, given the steel and listed by name. The steel is then
            // removed, the mixture deleted, and GetMixtures must return nothing.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "steel = GetMaterial(Container=container, Name='Structural Steel')\n" +
                "mix = CreateMixture(EngDataContainer=container, Name='Mix1')\n" +
                "AddMaterial(Mixture=mix, Material=steel)\n" +
                "assert [name(x) for x in GetMixtures(Container=container)] == ['Mix1']\n" +
                "RemoveMaterial(Mixture=mix, Material=steel)\n" +
                "DeleteMixture(Mixture=mix)\n" +
                "assert len(list(GetMixtures(Container=container))) == 0\n");
        }

        [Fact]
        public void UndoRemovesACreatedPropertyAndRedoBringsItBack()
        {
            // the undo stack belongs to the project: a project opened anew starts with nothing to undo
            var file = System.IO.Path.Combine(EngineeringDataHost.NewDirectory("ed-undo"), "project.xml");
            // Two property creations become two undo steps. Undo removes only the later one, Redo
            // brings it back, and two Undos leave only Appearance. A third Undo must raise with
            // 'nothing to undo', which shows the reopened project began with an empty stack.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "Save(FilePath=r'" + file + "')\n" +
                "Open(FilePath=r'" + file + "')\n" +
                "m = CreateMaterial(EngDataContainer=GetContainerForSystemComponent(System=system, ComponentName='Engineering Data'), Name='Undo Alloy')\n" +
                "props = lambda: [GetEntityProperty(Entity=p, PropertyName='TypeName') for p in GetEntityProperty(Entity=m, PropertyName='MaterialProperties')]\n" +
                "CreateMaterialProperty(Material=m, Name='Density')\n" +
                "CreateMaterialProperty(Material=m, Name='Isotropic Thermal Conductivity')\n" +
                "assert props() == ['Appearance', 'Density', 'Isotropic Thermal Conductivity'], props()\n" +
                "Undo()\n" +
                "assert props() == ['Appearance', 'Density'], props()\n" +
                "Redo()\n" +
                "assert props() == ['Appearance', 'Density', 'Isotropic Thermal Conductivity'], props()\n" +
                "Undo()\n" +
                "Undo()\n" +
                "assert props() == ['Appearance'], props()\n" +
                "try:\n    Undo()\n    assert False, 'undone'\n" +
                "except Exception as e:\n    assert 'nothing to undo' in str(e), e\n");
        }
    }
}
