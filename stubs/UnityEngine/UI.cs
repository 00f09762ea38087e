// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events), the event system's tap
// interface (UnityEngine.EventSystems) and the ads service (UnityEngine.Advertisements): only the
// members the game's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Events keep their listeners in a list and call a snapshot of it, the Slider clamps its value
    /// and reports only real changes, and ads are never ready unless UNITY_AD_READY is 1.
    /// </summary>
    public abstract class UnityEventBase { }

    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg) { foreach (var c in calls.ToArray()) c(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }

    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine
{
    public partial class Material : Object { }

    public partial class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract partial class Graphic : Behaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public Material material;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public partial class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public partial class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public void SetNativeSize()
        {
            if (m_Sprite != null) rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
        }
    }

    public partial class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public partial class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public partial class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_Value;
        public float minValue = 0;
        public float maxValue = 1;
        public SliderEvent onValueChanged { get; } = new SliderEvent();
        public float value
        {
            get => m_Value;
            set
            {
                var v = Math.Clamp(value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public partial class ScrollRect : Behaviour
    {
    }
}

namespace UnityEngine.Advertisements
{
    using System;

    /// <summary>
    /// Stand-in for the ads service: no ad is ready unless the host says so (the player's
    /// UNITY_AD_READY setting, or a test).
    /// </summary>
    public static class Advertisement
    {
        public static bool ready = Environment.GetEnvironmentVariable("UNITY_AD_READY") == "1";
        public static bool isInitialized => ready;
        public static bool IsReady() => ready;
    }
}
