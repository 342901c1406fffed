// Stand-in for the game engine (UnityEngine): the transform of a scene object.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Vector3 localAngles;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // Angles read back within 0 to 360, as in the engine.
        public Vector3 localEulerAngles
        {
            get { return localAngles; }
            set { localAngles = Wrap(value); }
        }

        public Vector3 eulerAngles
        {
            get { return parentTransform == null ? localEulerAngles : Wrap(parentTransform.eulerAngles + localEulerAngles); }
            set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = eulerAngles }; }
            set { eulerAngles = value.eulerAngles; }
        }

        // Setting the parent keeps the world position, as the engine does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position, angles = eulerAngles;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
                eulerAngles = angles;
            }
        }

        static Vector3 Wrap(Vector3 a)
        {
            return new Vector3((a.x % 360 + 360) % 360, (a.y % 360 + 360) % 360, (a.z % 360 + 360) % 360);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Moves in world space, whereas the engine's Translate(Vector3) moves along the object's
        /// own axes; the two agree only when neither the object nor its parents are rotated.
        /// </summary>
        public void Translate(Vector3 translation) { position = position + translation; }

        internal void CopyFrom(Transform source, Transform newParent)
        {
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            localPosition = source.localPosition;
            localEulerAngles = source.localEulerAngles;
            localScale = source.localScale;
        }
    }
}
