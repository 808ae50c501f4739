using System;

namespace TELRANOR
{
    /// <summary>
    /// Kept only so that old saved data holding it still loads.
    /// </summary>
    [Serializable]
    public struct LegendaryCondition
    {
    }
}
