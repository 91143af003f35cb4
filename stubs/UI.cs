// Stand-in for the engine's UI controls, event system and UnityEvent: values kept, a changed value sends onValueChanged, Return clicks the selected button.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
    }

    public class Toggle : Selectable
    {
        bool current;
        public UnityEngine.Events.UnityEvent<bool> onValueChanged = new UnityEngine.Events.UnityEvent<bool>();

        public bool isOn
        {
            get { return current; }
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(current);
            }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    // Clamped to its bounds; a changed value sends onValueChanged.
    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1;
        float current;
        public Transform fillRect;
        public UnityEngine.Events.UnityEvent<float> onValueChanged = new UnityEngine.Events.UnityEvent<float>();

        public float value
        {
            get { return current; }
            set
            {
                float clamped = value < minValue ? minValue : value > maxValue ? maxValue : value;
                if (current == clamped) return;
                current = clamped;
                onValueChanged.Invoke(current);
            }
        }

        public float normalizedValue
        {
            set { this.value = minValue + (maxValue - minValue) * value; }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
        }

        public List<OptionData> options = new List<OptionData>();
        int current;
        public UnityEngine.Events.UnityEvent<int> onValueChanged = new UnityEngine.Events.UnityEvent<int>();

        public int value
        {
            get { return current; }
            // Any int is stored as given; Unity's Dropdown clamps the value to the range of its
            // options.
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(current);
            }
        }

        public void ClearOptions() { options.Clear(); }

        public void AddOptions(List<string> list)
        {
            // Each option is added empty, so the strings are dropped; Unity's OptionData keeps
            // each one as its text.
            foreach (string s in list) options.Add(new OptionData());
        }

        // The shown caption is drawn by the engine; nothing to keep here.
        public void RefreshShownValue() { }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public GameObject currentSelectedGameObject;

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        // The input module: Return clicks the selected button.
        void Update()
        {
            if (!Input.GetKeyDown(KeyCode.Return) || !currentSelectedGameObject || !currentSelectedGameObject.activeInHierarchy) return;
            UnityEngine.UI.Button button = currentSelectedGameObject.GetComponent<UnityEngine.UI.Button>();
            if (button && button.interactable) button.onClick.Invoke();
        }
    }
}
