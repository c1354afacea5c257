// Engineering Data stand-in: mixtures (a named list of member materials).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Mixture
{
    public interface IMixture
    {
        uint ID { get; }
        string DisplayName { get; set; }
        string NameInSource { get; set; }
        string Source { get; set; }
        IMaterialColl MaterialList { get; }
        void Add(IMaterial material);
        void Remove(IMaterial material);
    }

    public class MixtureClass : EDBaseClass, IMixture
    {
        public string DisplayName { get; set; } = string.Empty;
        public string NameInSource { get; set; } = string.Empty;
        public string Source { get; set; } = string.Empty;
        public IMaterialColl MaterialList { get; } = new MaterialCollClass();
        public void Add(IMaterial material) { MaterialList.Add(material); }
        public void Remove(IMaterial material) { MaterialList.Remove(material); }
    }

    public interface IMixtureColl : IEnumerable<IMixture>
    {
        int Count { get; }
        IMixture Get(int index);
        IMixture GetByName(string name);
        void Add(IMixture mixture);
        void Remove(IMixture mixture);
    }

    public class MixtureCollClass : List<IMixture>, IMixtureColl
    {
        public IMixture Get(int index) => index >= 0 && index < Count ? this[index] : null;
        public IMixture GetByName(string name) => this.FirstOrDefault(m => m.DisplayName == name);
        void IMixtureColl.Remove(IMixture m) { Remove(m); }
    }
}
