// Stand-in for Unity's UI, events, scene manager, audio mixer, event system and TextMeshPro types:
// not Unity, only the members that the game's scripts (and the host that wires them) call.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Text : Behaviour
    {
        public string text;
    }

    // Setting a control's value calls its listeners when the value changes, as a player's choice does.
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int selected;

        public int value
        {
            get { return selected; }
            // No clamp here, unlike Unity, which keeps the value within the options, so an index
            // past the list is stored as it is.
            set
            {
                if (selected == value) return;
                selected = value;
                onValueChanged.Invoke(value);
            }
        }

        public void ClearOptions() { options.Clear(); }
        public void AddOptions(List<string> texts) { foreach (string t in texts) options.Add(new OptionData(t)); }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float current;

        /// <summary>
        /// No minValue or maxValue here, unlike Unity, which clamps the value to them.
        /// </summary>
        public float value
        {
            get { return current; }
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    // LoadScene takes effect at the end of the frame; the host registers the scenes (Engine.AddScene).
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.scenes.Count; } }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene, name = Engine.scenes[Engine.activeScene].Key };
        }

        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }

        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = Engine.scenes.FindIndex(s => s.Key == sceneName);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// Always true in this stub, even for a name that is not exposed, where Unity returns
        /// false.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixerGroup(AudioMixer mixer) { audioMixer = mixer; }
        public AudioMixer audioMixer { get; private set; }
    }
}

namespace UnityEngine.EventSystems
{
    // Enough to compile: nothing is drawn, so no UI raycast ever hits.
    public class EventSystem : Behaviour
    {
        public static EventSystem current;
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { raycastResults.Clear(); }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position;
    }

    public struct RaycastResult { }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;
    }
}
