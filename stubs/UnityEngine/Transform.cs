// Stand-in for UnityEngine.Transform and RectTransform: the parent/child tree with local
// position and scale (a rotation is kept but not applied); the world position is the parent's
// position plus the local position scaled by the parent's world scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Transform GetChild(int index) { return children[index]; }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set { localPosition = parentTransform == null ? value : Vector3.Unscale(value - parentTransform.position, parentTransform.lossyScale); }
        }

        public void Translate(Vector3 translation) { position += translation; }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        // With worldPositionStays the object keeps its place and size in the world, else its
        // local position and scale.
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform) return;
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                localScale = newParent == null ? worldScale : Vector3.Unscale(worldScale, newParent.lossyScale);
            }
            Engine.HierarchyChanged(gameObject, was);
        }
    }

    public class RectTransform : Transform
    {
    }
}
