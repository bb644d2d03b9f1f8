/*
 * Thin static wrappers around Object.Instantiate that return a clone of a component's prefab, of a
 * whole GameObject, or of a component placed at a given position and rotation.
 */
using UnityEngine;

namespace SRF
{
    public static class SRInstantiate
    {
        public static T Instantiate<T>(T prefab) where T : Component
        {
            return Object.Instantiate(prefab);
        }

        public static GameObject Instantiate(GameObject prefab)
        {
            return Object.Instantiate(prefab);
        }

        public static T Instantiate<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
        {
            return Object.Instantiate(prefab, position, rotation);
        }
    }
}
