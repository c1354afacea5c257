// Host stand-in: the physics, solver and analysis type of a system.
using System;
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic
{
    [Serializable]
    public class SystemEnvironmentInformation
    {
        public SystemEnvironmentInformation(IEnumerable<string> physics, IEnumerable<string> solver, string analysisType)
        {
            Physics = new List<string>(physics ?? new string[0]); Solver = new List<string>(solver ?? new string[0]); AnalysisType = analysisType;
        }
        public List<string> Physics { get; private set; }
        public List<string> Solver { get; private set; }
        public string AnalysisType { get; private set; }
    }
}
