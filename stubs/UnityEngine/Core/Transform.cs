// Stand-in for UnityEngine's Transform (engine not available here): a real parent/child tree with local and world values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 _localPosition = Vector3.zero;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            // A plain per-axis product of the scales, so a rotated parent with non-uniform scale
            // gives other values than Unity, which derives lossyScale from the world matrix.
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if ((object)parent == _parent)
                return;
            for (Transform t = parent; t != null; t = t._parent)
            {
                if (t == this)
                    return;
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (_parent != null)
                _parent.children.Remove(this);
            _parent = parent;
            if (parent != null)
                parent.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                _localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.Refresh(gameObject);
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
                child.SetParent(null, true);
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, whereas Unity reorders root objects within
            // their scene.
            if (_parent == null)
                return;
            _parent.children.Remove(this);
            _parent.children.Insert(Mathf.Clamp(index, 0, _parent.children.Count), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        // Path of child names ("A/B"), inactive children included.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                {
                    if (child.name == part && !child.destroyed)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = _localRotation * Vector3.Scale(_localScale, p) + _localPosition;
            return _parent == null ? local : _parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = _parent == null ? p : _parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(_localRotation) * (inParent - _localPosition);
            return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self)
                _localRotation = _localRotation * q;
            else
                rotation = q * rotation;
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self)
                _localRotation = _localRotation * q;
            else
                rotation = q * rotation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero)
                rotation = Quaternion.LookRotation(dir, worldUp);
        }
    }

    // anchoredPosition3D is the local position here (anchors meet at the parent's pivot).
    public sealed class RectTransform : Transform
    {
        private Vector2 _sizeDelta = new Vector2(100f, 100f);
        private Vector2 _pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set { _sizeDelta = value; }
        }

        public Vector2 pivot
        {
            get { return _pivot; }
            set { _pivot = value; }
        }

        public Rect rect
        {
            // The size is sizeDelta alone and anchorMin and anchorMax are never read, while Unity
            // adds the anchor spread times the parent rect's size, so stretched anchors give a
            // smaller rect here.
            get { return new Rect(-_pivot.x * _sizeDelta.x, -_pivot.y * _sizeDelta.y, _sizeDelta.x, _sizeDelta.y); }
        }
    }
}
