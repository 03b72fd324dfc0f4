// Small working replacement of ExtensityMethodLibrary: list clean-up, lookup by type name and object helpers.
using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    public static class ExtensityMethod
    {
        /// <summary>Removes null and destroyed items.</summary>
        public static void ClearNullItem<T>(ref List<T> list)
        {
            if (list == null) return;
            list.RemoveAll(item => item == null || (item is Object o && o == null));
        }

        /// <summary>The first component under root (root included) whose type is named typeName.</summary>
        public static Component GetComponentInChildren(GameObject root, string typeName, bool includeInactive)
        {
            List<Component> found = GetComponentsInChildren(root, typeName, includeInactive);
            return found.Count > 0 ? found[0] : null;
        }

        /// <summary>Every component under root (root included) whose type is named typeName.</summary>
        public static List<Component> GetComponentsInChildren(GameObject root, string typeName, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            if (root == null || string.IsNullOrEmpty(typeName)) return found;
            foreach (Component c in root.GetComponentsInChildren<Component>(includeInactive))
                if (c != null && (c.GetType().Name == typeName || c.GetType().FullName == typeName))
                    found.Add(c);
            return found;
        }

        /// <summary>Destroys the object: at the end of the frame while playing, at once otherwise.</summary>
        public static void DestroyObject(this GameObject go)
        {
            if (go == null) return;
            if (Application.isPlaying) Object.Destroy(go);
            else Object.DestroyImmediate(go);
        }

        /// <summary>Destroys the object of every item, then empties the list.</summary>
        public static void ClearListItemGameObject<T>(ref List<T> list) where T : Component
        {
            if (list == null) return;
            foreach (T item in list)
                if (item != null) DestroyObject(item.gameObject);
            list.Clear();
        }

        /// <summary>Puts the object (and its children when includeChildren) on layer; an unknown layer (-1) changes nothing.</summary>
        public static void SetGameObjectLayer(this GameObject go, int layer, bool includeChildren)
        {
            if (go == null || layer < 0 || layer > 31) return;
            go.layer = layer;
            if (!includeChildren) return;
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; i++)
                SetGameObjectLayer(t.GetChild(i).gameObject, layer, true);
        }
    }
}
