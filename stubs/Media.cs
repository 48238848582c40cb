// Stand-in for the Unity engine, not the engine itself: sound and UI components. Nothing is heard
// or drawn; a play is written down for the host to show.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>The names of the clips played, in order, until the host clears it.</summary>
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public bool playOnAwake = true;

        public void Play() => played.Add(clip?.name);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}
