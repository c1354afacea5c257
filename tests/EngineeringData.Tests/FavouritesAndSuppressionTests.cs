/*
 * Checks suppression, the default solid material, favourites, project defaults and unlinking,
 * mostly as Python journals run by EngineeringDataHost.Run after its Prologue, so `container`,
 * `name` and `names` exist and a failing assert fails the test. All tests share one host
 * application and its add-in state. That is why the first test resets the favourites manager in a
 * finally block, and why the project-defaults journal removes what it added before it ends.
 */
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Material;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>First steps of favourites (project defaults) and suppression (default material, unlink).</summary>
    public class FavouritesAndSuppressionTests
    {
        [Fact]
        public void SuppressionDefaultsFavouritesAndUnlink()
        {
            // The reset has to run even when the journal fails; otherwise every later test on the
            // shared host would start with the altered favourite.
            try
            {
                // Suppression is switched on and off and checked after each switch. The favourite
                // and project-default calls only have to run without raising. After
                // UnlinkMaterialFromSource, the journal expects the material's NameInSource
                // property to be ''.
                EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                    "steel = GetMaterial(Container=container, Name='Structural Steel')\n" +
                    "SetSuppression(Entity=steel, Suppressed=True)\n" +
                    "assert IsEntitySuppressed(Entity=steel)\n" +
                    "SetSuppression(Entity=steel, Suppressed=False)\n" +
                    "assert not IsEntitySuppressed(Entity=steel)\n" +
                    "SetAsDefaultSolidForModel(Material=steel)\n" +
                    "AddToFavorites(Material=steel)\n" +
                    "AddToProjectDefaults(Name='Aluminum Alloy', Source='General_Materials.xml')\n" +
                    "RemoveFromProjectDefaults(Name='Aluminum Alloy', Source='General_Materials.xml')\n" +
                    "UnlinkMaterialFromSource(Material=steel)\n" +
                    "assert GetEntityProperty(Entity=steel, PropertyName='NameInSource') == ''\n");
            }
            finally
            {
                // The cell's steel is the configured favourite: added again it becomes the user's own, which hides the
                // configured one with its default flags (new cells would get no material). Back to the configuration,
                // as opening another project does.
                Addin.Favorite.ResetManager(EngineeringDataHost.App.RootContext);
            }
        }

        [Fact]
        public void ProjectDefaultsAreReadIntoNewCells()
        {
            // `cell` is a lambda, so each call makes a fresh system from the EngData template.
            // This shows that defaults are read when a cell is created. The Python finally removes
            // Aluminum Alloy even if the first assert fails, and the last assert then expects a
            // new cell to hold only ['Structural Steel'].
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "cell = lambda: GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName='EngData'), ComponentName='Engineering Data')\n" +
                "AddToProjectDefaults(Name='Aluminum Alloy', Source='General_Materials.xml')\n" +
                "try:\n    assert names(cell()) == ['Aluminum Alloy', 'Structural Steel'], names(cell())\n" +
                "finally:\n    RemoveFromProjectDefaults(Name='Aluminum Alloy', Source='General_Materials.xml')\n" +
                "assert names(cell()) == ['Structural Steel'], names(cell())\n");
        }

        [Fact]
        public void SetAsDefaultSolidWithoutDefaultSetsIt()
        {
            var container = EngineeringDataHost.NewEngineeringDataContainer();
            var steel = (DataReference)EngineeringDataHost.Invoke("GetMaterial", new Dictionary<string, object> { { "Container", container }, { "Name", "Structural Steel" } });
            // Clearing the default first means the assert below can only pass if the call without
            // a Default argument sets it again.
            EngineeringDataHost.Invoke("SetAsDefaultSolidForModel", new Dictionary<string, object> { { "Material", steel }, { "Default", false } });
            // Default is declared true: left out, it sets the default
            EngineeringDataHost.Invoke("SetAsDefaultSolidForModel", new Dictionary<string, object> { { "Material", steel } });
            // The container's DefaultSolidMaterial holds the material's DataTransferID, bound
            // through the project, not the reference itself.
            Assert.Equal(EngineeringDataHost.App.Project.Bind<IMaterial>(steel).DataTransferID, Util.GetEDContainer(EngineeringDataHost.App.Project, container).DefaultSolidMaterial);
        }

        [Fact]
        public void LibraryMaterialAddedToFavouritesIsLoadedAndDeleted()
        {
            // A material from the opened General library is added to favourites and found again
            // through the container LoadFavoriteItems returns. After DeleteFromFavorites,
            // GetMaterial on a fresh favourites container must raise, which the except turns into
            // gone = True.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "lib = OpenLibrary(Name='General', Source='General_Materials.xml')\n" +
                "AddToFavorites(Material=GetMaterial(Container=lib, Name='Aluminum Alloy'))\n" +
                "found = GetMaterial(Container=LoadFavoriteItems(), Name='Aluminum Alloy')\n" +
                "assert name(found) == 'Aluminum Alloy'\n" +
                "DeleteFromFavorites(Material=found)\n" +
                "try:\n    GetMaterial(Container=LoadFavoriteItems(), Name='Aluminum Alloy')\n    gone = False\n" +
                "except Exception:\n    gone = True\n" +
                "assert gone\n" +
                "CloseLibrary(Library=lib)\n");
        }
    }
}
