// Stand-in for Unity's Transform, RectTransform and Rect (UnityEngine): a real hierarchy; missing children come into being by name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        internal Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var (pos, rot, s) = (position, rotation, lossyScale);
                Attach(value);
                position = pos;
                rotation = rot;
                var ps = parentTransform is null ? Vector3.one : parentTransform.lossyScale;
                localScale = new Vector3(SafeDivide(s.x, ps.x), SafeDivide(s.y, ps.y), SafeDivide(s.z, ps.z));
            }
        }

        internal void Attach(Transform newParent)
        {
            bool scene = go.InScene;
            Unlink();
            parentTransform = newParent;
            if (newParent is not null) newParent.children.Add(this);
            else if (scene) Host.roots.Add(go);
        }

        internal void Unlink()
        {
            if (parentTransform is null) Host.roots.Remove(go);
            else parentTransform.children.Remove(this);
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            var w = localRotation * Vector3.Scale(localScale, position) + localPosition;
            return parentTransform is null ? w : parentTransform.TransformPoint(w);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            var l = Quaternion.Inverse(localRotation) * ((parentTransform is null ? position : parentTransform.InverseTransformPoint(position)) - localPosition);
            return new Vector3(SafeDivide(l.x, localScale.x), SafeDivide(l.y, localScale.y), SafeDivide(l.z, localScale.z));
        }

        static float SafeDivide(float a, float b) => b == 0 ? 0 : a / b;

        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers);
        public void Rotate(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle, axis);

        public int childCount => children.Count;
        public int GetChildCount() => children.Count;

        /// <summary>
        /// An index past the last child adds empty children until that index exists, whereas Unity
        /// throws an out-of-bounds exception.
        /// </summary>
        public Transform GetChild(int index)
        {
            while (children.Count <= index) new GameObject().transform.Attach(this);
            return children[index];
        }

        /// <summary>
        /// A name part with no matching child creates an empty object of that name under the
        /// current transform, whereas Unity's Find returns null, so this stub never returns null.
        /// </summary>
        public Transform Find(string n)
        {
            var t = this;
            foreach (var s in n.Split('/'))
            {
                var c = t.children.FirstOrDefault(x => x.name == s);
                if (c is null) (c = new GameObject(s).transform).Attach(t);
                t = c;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        /// <summary>
        /// The width here is sizeDelta.x alone, while Unity also derives rect width from the
        /// anchors and the parent size; they agree only when the horizontal anchors coincide.
        /// </summary>
        public Rect rect => new Rect { width = sizeDelta.x };
    }

    public struct Rect
    {
        public float width;
    }
}
