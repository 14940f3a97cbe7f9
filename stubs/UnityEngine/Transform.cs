// Stand-in for the Unity engine (Transform, RectTransform): written from the game's callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        internal Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value.normalized; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }

        public Vector3 lossyScale => parent_ == null ? m_LocalScale : Vector3.Scale(parent_.lossyScale, m_LocalScale);
        public Vector3 position
        {
            get => parent_ == null ? m_LocalPosition : parent_.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = parent_ == null ? value : parent_.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parent_ == null ? m_LocalRotation : parent_.rotation * m_LocalRotation;
            set => localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }

        public Transform parent { get => parent_; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parent_ != null) t = t.parent_; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parent_) return;
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            DetachFromParent();
            parent_ = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }
        static float Div(float a, float b) => b == 0 ? a : a / b;
        internal void DetachFromParent() { if (parent_ != null) parent_.children.Remove(this); parent_ = null; }

        /// <summary>
        /// With no parent this stub leaves the order alone, whereas Unity also moves a root object
        /// to the end of the scene's root objects.
        /// </summary>
        public void SetAsLastSibling() { if (parent_ != null) { parent_.children.Remove(this); parent_.children.Add(this); } }

        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                Transform found = null;
                foreach (var c in t.children) if (c.gameObject.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Translate(Vector3 t) => Translate(t, Space.Self);
        public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.Self ? rotation * t : t;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);

        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            var q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }

    /// <summary>Every GameObject of this stand-in carries a RectTransform as its transform (3D objects just ignore the rect part).</summary>
    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform() { }

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
        /// <summary>
        /// This stub has no anchors, so anchoredPosition is just localPosition's x and y, whereas
        /// Unity measures it from the anchors' reference point.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        /// <summary>
        /// rect is built from sizeDelta alone; in Unity sizeDelta is only the size when the anchors
        /// meet at one point, and otherwise the anchors' span in the parent adds to it.
        /// </summary>
        public Rect rect => new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);
    }
}
