// Host stand-in: what a chart variable holds: its quantity type and unit.
using System;

namespace Melmedex.Graphics.Data
{
    public interface IVariableInfo
    {
        string QuantityType { get; }
        string Unit { get; }
    }
}
