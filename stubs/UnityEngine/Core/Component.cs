// Stand-in for UnityEngine's Component and Behaviour (engine not available here).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
            internal set { _gameObject = value; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public Rigidbody rigidbody
        {
            get { return _gameObject.GetComponent<Rigidbody>(); }
        }

        public Renderer renderer
        {
            get { return _gameObject.GetComponent<Renderer>(); }
        }

        public AudioSource audio
        {
            get { return _gameObject.GetComponent<AudioSource>(); }
        }

        public bool CompareTag(string tag)
        {
            // A tag that is not defined simply compares unequal in this stub, where Unity reports
            // an error for it.
            return _gameObject.tag == tag;
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return _gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            _gameObject.SendMessage(methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            _gameObject.SendMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            _gameObject.BroadcastMessage(methodName, parameter, options);
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        // Switching a MonoBehaviour on or off calls OnEnable/OnDisable when its object is active.
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (this is MonoBehaviour && (object)gameObject != null)
                    Engine.RefreshOne((MonoBehaviour)this);
            }
        }
    }
}
