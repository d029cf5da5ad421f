// Stand-in for the engine's UnityEngine.UI (not the real engine): UI components that hold their values; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float m_Fill = 1f;
        public float fillAmount { get { return m_Fill; } set { m_Fill = Mathf.Clamp01(value); } }
    }

    public class Slider : MonoBehaviour
    {
        public float minValue = 0f, maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float m_Value;
        // Setting clamps to [minValue, maxValue] and fires onValueChanged when the value changes.
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
        protected internal override void OnCloned(Component source) { base.OnCloned(source); onValueChanged = onValueChanged.Clone<UnityEvent<float>>(); }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        protected internal override void OnCloned(Component source) { base.OnCloned(source); onClick = onClick.Clone<UnityEvent>(); }
    }
}
