using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// Pool manager class used to lookup pools.
    /// </summary>
    public static class PoolManager
    {
        /// <summary>
        /// The single registry shared by all callers; readonly keeps the reference fixed, though
        /// its contents may change.
        /// </summary>
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }
}
