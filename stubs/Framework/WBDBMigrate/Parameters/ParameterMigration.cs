// Host stand-in: the parameters of a legacy project database.
using System;
using System.Collections.Generic;

namespace Melmedex.WBDBMigrate.Parameters
{
    public class ParameterMigration
    {
        public Dictionary<string, List<ParameterR11>> Sets { get; } = new Dictionary<string, List<ParameterR11>>();
        public List<Tuple<object, string, string>> AdditionalParameters { get; } = new List<Tuple<object, string, string>>();
        public void RecordAdditionalR11Parameter(object entity, string mode, string name) { AdditionalParameters.Add(Tuple.Create(entity, mode, name)); }
        public IList<ParameterR11> GetParametersBySet(string setId) { List<ParameterR11> l; return Sets.TryGetValue(setId, out l) ? l : null; }
    }
}
