// Host stand-in: the physics, solver and analysis type of a system.
using System;

namespace Melmedex.ProjectSchematic
{
    [Serializable]
    public class SystemEnvironmentInformation
    {
        public SystemEnvironmentInformation(string physics, string solver, string analysisType) { Physics = physics; Solver = solver; AnalysisType = analysisType; }
        public string Physics { get; private set; }
        public string Solver { get; private set; }
        public string AnalysisType { get; private set; }
    }
}
