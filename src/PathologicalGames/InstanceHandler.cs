using System;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// This will handle the instantiation and destruction of instances.  By default it will
    /// use the default Unity methods to do this.  But it can be assigned delegate methods
    /// so that you can manage instantiation/destruction on your behalf.
    /// </summary>
    /// <remarks>See <see cref="PathologicalGames.InstanceHandler.InstantiateDelegate"/> 
    /// and <see cref="PathologicalGames.InstanceHandler.DestroyDelegate"/>.</remarks>
    public static class InstanceHandler
    {
        public delegate GameObject InstantiateDelegate(GameObject prefab, Vector3 pos, Quaternion rot);

        /// <summary>
        /// If set, instances will be instantiated with the InstantiateDelegate assigned here.
        /// </summary>
        public static InstantiateDelegate InstantiateDelegates;

        internal static GameObject InstantiatePrefab(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            // A delegate, when assigned, fully replaces the engine call, so it must return the
            // created instance itself.
            if (InstantiateDelegates != null)
                return InstantiateDelegates(prefab, pos, rot);

            // Takes effect only when no delegate is set.
            return UnityEngine.Object.Instantiate(prefab, pos, rot) as GameObject;
        }


        public delegate void DestroyDelegate(GameObject instance);

        /// <summary>
        /// If set, this will be use to destroy all instances instead of the normal 
        /// Object.Destroy() method.
        /// </summary>
        public static DestroyDelegate DestroyDelegates;

        /// <summary>
        /// Destroy defers removal to the end of the current frame, so the instance still exists
        /// right after this returns.
        /// </summary>
        internal static void DestroyInstance(GameObject instance)
        {
            // Any assigned delegate takes over all removal, and the engine's Destroy is then never
            // called.
            if (DestroyDelegates != null)
                DestroyDelegates(instance);
            else
                UnityEngine.Object.Destroy(instance);
        }
    }
}
