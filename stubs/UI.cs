// A stand-in for the Unity engine's UI packages (UnityEngine.UI, TextMesh Pro's TMPro and
// UnityEngine.Video): only the members that src/ calls. Nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        /// <summary>
        /// A copied button has its own onClick.
        /// </summary>
        internal override Component Clone(GameObject owner)
        {
            var copy = (Button)base.Clone(owner);
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }

        public class ButtonClickedEvent
        {
            private readonly List<Action> m_Listeners = new List<Action>();

            public void AddListener(Action call)
            {
                m_Listeners.Add(call);
            }

            public void Invoke()
            {
                foreach (var listener in m_Listeners.ToList())
                {
                    listener();
                }
            }
        }
    }

    public class Text : Component
    {
        public string text { get; set; }
        public int fontSize { get; set; }
    }

    public class Image : Component
    {
        public Sprite sprite { get; set; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Component
    {
    }
}
