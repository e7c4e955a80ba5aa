// Stand-in for Unity's Transform and RectTransform: an ordered hierarchy with positions, scale and
// rotation kept as plain values (no matrices, no layout).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Vector3 m_LocalEuler;

        public Transform parent { get { return m_Parent; } }

        internal Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

        public Vector3 position
        {
            // World position is the parent's position plus the local offset, with parent rotation
            // and scale ignored, unlike Unity, where both apply.
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Quaternion localRotation { get { return Quaternion.Euler(m_LocalEuler.x, m_LocalEuler.y, m_LocalEuler.z); } set { m_LocalEuler = value.m_Euler; } }
        internal Vector3 localEulerAngles { get { return m_LocalEuler; } set { m_LocalEuler = value; } }

        /// <summary>
        /// Angles are added per axis, unlike Unity's Rotate, which composes the rotation in local
        /// space.
        /// </summary>
        public void Rotate(Vector3 eulers) { m_LocalEuler = m_LocalEuler + eulers; }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else EngineHost.RemoveRoot(gameObject);
            m_Parent = parent;
            if (parent != null) parent.m_Children.Add(this);
            else if (!gameObject.m_IsAsset) EngineHost.AddRoot(gameObject);
            if (worldPositionStays) position = world;
            EngineHost.Sync(gameObject);
        }

        public void SetAsLastSibling()
        {
            if (m_Parent == null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Add(this);
        }

    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get { return m_LocalPosition; } set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); } }
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }
}
