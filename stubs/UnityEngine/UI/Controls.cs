// Stand-in for UnityEngine.UI's Button, Slider and InputField (engine not available here).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent _onClick;

        // An Instantiate copy starts out sharing the original's event; on first use it takes its own copy of
        // the listeners, so listeners added to the copy stay off the original (as in Unity).
        public ButtonClickedEvent onClick
        {
            get
            {
                if (_onClick == null || !ReferenceEquals(_onClick.owner, this))
                {
                    ButtonClickedEvent e = new ButtonClickedEvent();
                    e.owner = this;
                    if (_onClick != null)
                        e.CopyListeners(_onClick);
                    _onClick = e;
                }
                return _onClick;
            }
        }
    }

    public class Slider : Behaviour
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        private float _value;

        public float value
        {
            get { return _value; }
            set { _value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
