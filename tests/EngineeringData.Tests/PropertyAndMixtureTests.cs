using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>Beyond jobs 1, 2, 3 and 7: first steps of jobs 4 (properties), 5 (tables), 6 (validation) and 9 (mixtures).</summary>
    public class PropertyAndMixtureTests
    {
        [Fact]
        public void PropertiesTablesAndValidation()
        {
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
        public void MixturesAreMadeFilledEmptiedAndDeleted()
        {
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "steel = GetMaterial(Container=container, Name='Structural Steel')\n" +
                "mix = CreateMixture(EngDataContainer=container, Name='Mix1')\n" +
                "AddMaterial(Mixture=mix, Material=steel)\n" +
                "assert [name(x) for x in GetMixtures(Container=container)] == ['Mix1']\n" +
                "RemoveMaterial(Mixture=mix, Material=steel)\n" +
                "DeleteMixture(Mixture=mix)\n" +
                "assert len(list(GetMixtures(Container=container))) == 0\n");
        }
    }
}
