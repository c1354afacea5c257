// Engineering Data stand-in: a library (the material and mixture collections of one container).
using System;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;

namespace Melmedex.EngineeringData.Library
{
    public interface ILibrary : IDisposable
    {
        IMaterialColl GetMaterials();
        IMaterial GetMaterialByName(string name);
        IMixtureColl GetMixtures();
        bool IsCADLibrary { get; set; }
        int Level { get; set; }
    }

    public class Library : ILibrary
    {
        IMaterialColl _materials = new MaterialCollClass();
        IMixtureColl _mixtures = new MixtureCollClass();
        public IMaterialColl GetMaterials() => _materials;
        public IMaterial GetMaterialByName(string name) => _materials.GetByName(name);
        public IMixtureColl GetMixtures() => _mixtures;
        public void SetMaterials(IMaterialColl materials) { _materials = materials ?? new MaterialCollClass(); }
        public void SetMixtures(IMixtureColl mixtures) { _mixtures = mixtures ?? new MixtureCollClass(); }
        public bool IsCADLibrary { get; set; }
        public int Level { get; set; }
        public void Dispose() { }
    }
}
