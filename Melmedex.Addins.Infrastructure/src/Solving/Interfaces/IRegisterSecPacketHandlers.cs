/*
 * Supplies SEC packet handlers to register, each paired with a string key: one method yields
 * ISecPacketHandler objects and the other yields PacketHandlerFunction delegates. Both receive the
 * same inputs, namely the SolverTask, its SolverTaskStartTag, the component solve settings and the
 * ExpertProperties, so an implementer can choose its handlers per task.
 */
#region

using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Sec.Communication;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;

#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface IRegisterSecPacketHandlers
    {
        IEnumerable<KeyValuePair<string, ISecPacketHandler>> GetPacketHandlerObjectsToRegister(Data.SolverTask task,
            SolverTaskStartTag startTag, ISolutionSettingsEntityProvider componentSolveSettings, Data.ExpertProperties expertProperties);

        IEnumerable<KeyValuePair<string, PacketHandlerFunction>>
            GetPacketHandlerFunctionsToRegister(Data.SolverTask task, SolverTaskStartTag startTag,
                ISolutionSettingsEntityProvider componentSolveSettings, Data.ExpertProperties expertProperties);
    }
}
