// Stand-in for the Unity engine: transforms, where a child follows its parent's position and rotation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Quaternion localRotation = Quaternion.identity;

        public Vector3 localPosition;
        /// <summary>
        /// Scale never enters position here, while Unity scales a child's position by its parent's
        /// scale.
        /// </summary>
        public Vector3 localScale = new Vector3(1, 1, 1);

        internal Transform Root => parentTransform == null ? this : parentTransform.Root;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        /// <summary>
        /// Only a direct child's exact name matches; Unity also accepts a path such as a/b.
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude < 1e-10f) return;
            float flat = System.MathF.Sqrt(d.x * d.x + d.z * d.z);
            rotation = Quaternion.Euler(new Vector3(-System.MathF.Atan2(d.y, flat), System.MathF.Atan2(d.x, d.z), 0) * Mathf.Rad2Deg);
        }

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(new Vector3(x, y, z));
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
        public void Translate(Vector3 translation) => position += rotation * translation;

        internal override void ResetCopy() { children = new List<Transform>(); }
    }

    public class RectTransform : Transform { }
}
