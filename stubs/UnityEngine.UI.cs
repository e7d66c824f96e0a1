// Stand-in for the engine's UI package (UnityEngine.UI): Button, Text and RawImage, with only
// the members that src/ calls. The host clicks a button through Engine.Click.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();
            public void AddListener(Action call) => calls.Add(call);
            public void Invoke()
            {
                foreach (var call in calls.ToArray()) call();
            }
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}
