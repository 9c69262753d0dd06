// Stand-in for UnityEngine.Transform and RectTransform: a plain hierarchy of local positions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

        public Vector3 position
        {
            // World position is the sum of the local positions up the chain, ignoring parent scale
            // and rotation, unlike Unity, which applies both. For example, a child at (1, 0) under
            // a parent at (2, 0) scaled by 2 lies at (3, 0) here, not (4, 0).
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) position = world;
            if (!wasActive && gameObject.activeInHierarchy) Engine.Activate(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }
}
