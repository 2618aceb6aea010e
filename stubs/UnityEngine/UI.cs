// Stand-in for the Unity engine: UI components, events and pointer handlers (state and events, nothing drawn).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new();
        public void RemoveAllListeners() => calls.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public string text
        {
            get => m_Text;
            set
            {
                value ??= "";
                if (m_Text == value) return;
                m_Text = value;
                // Unlike Unity, a changed text on a live object is also passed to EngineHost.Show
                // unless EngineHost.building is set.
                if (go.Live && !EngineHost.building) EngineHost.Show("[text] " + go.Path + ": " + value);
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        /// <summary>
        /// Does nothing here; Unity resizes the rect to the sprite's native size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
        public Rect uvRect = new(0, 0, 1, 1);
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        [SerializeField] Image m_Image;
        /// <summary>
        /// Unity returns the target graphic as an Image and adds nothing; this stub falls back to
        /// the object's Image and adds one if none exists.
        /// </summary>
        public Image image { get => m_Image ? m_Image : m_Image = GetComponent<Image>() ?? go.AddComponent<Image>(); set => m_Image = value; }
        public bool IsActive() => isActiveAndEnabled;
        internal bool Usable => IsActive() && interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new();
        /// <summary>
        /// Ignores eventData; Unity acts only on the left button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { if (Usable) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new();
        public ToggleGroup group;
        [SerializeField] bool m_IsOn;

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (group && group.isActiveAndEnabled && isActiveAndEnabled)
                {
                    var others = EngineHost.objects.SelectMany(g => g.comps.OfType<Toggle>()).Where(t => t != this && t.group == group && t.isActiveAndEnabled).ToList();
                    if (m_IsOn || !group.allowSwitchOff && !others.Any(t => t.m_IsOn))
                    {
                        m_IsOn = true;
                        foreach (var t in others) t.isOn = false;
                    }
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public void OnPointerClick(PointerEventData eventData) { if (Usable) isOn = !isOn; }
    }

    public class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new();
        [SerializeField] float m_Value;

        public float value
        {
            get => m_Value;
            set
            {
                // Unlike Unity, the value is stored without clamping to a minimum and maximum.
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public void StopMovement() { }
    }

    public class HorizontalLayoutGroup : MonoBehaviour { }
    public class GridLayoutGroup : MonoBehaviour
    {
        public int constraintCount = 2;
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
        public Vector2 referenceResolution = new(800, 600);
    }

    public class Outline : MonoBehaviour
    {
        public Color effectColor = new(0, 0, 0, 0.5f);
    }
}
