// Stand-in for the Unity engine: the UI components (UnityEngine.UI), pointer events (UnityEngine.EventSystems)
// and UnityAction (UnityEngine.Events). Values only: nothing is drawn or laid out.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchScreenKeyboardType
    {
        Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5,
        NamePhonePad = 6, EmailAddress = 7, Social = 9, Search = 10
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.EventSystems
{
    [RequireComponent(typeof(RectTransform))]
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour { }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is dropped, while Unity's BaseEventData keeps it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public GameObject pointerPress { get; set; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        Sprite mOverrideSprite;
        public Sprite sprite { get; set; }
        /// <summary>Shown instead of sprite while set.</summary>
        public Sprite overrideSprite { get => mOverrideSprite != null ? mOverrideSprite : sprite; set => mOverrideSprite = value; }
        /// <summary>Placeholder sprites have no pixel size: nothing to match.</summary>
        public void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic
    {
    }

    public class Slider : UIBehaviour
    {
        float mValue;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        /// <summary>
        /// Only setting value clamps it: a later change of minValue or maxValue leaves the stored
        /// value where it was, unlike Unity's Slider, whose range setters clamp the value again; no
        /// onValueChanged event is raised here either.
        /// </summary>
        public float value { get => mValue; set => mValue = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class ScrollRect : UIBehaviour
    {
        public Vector2 velocity { get; set; }
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; }
    }

    public class InputField : UIBehaviour
    {
        public TouchScreenKeyboardType keyboardType { get; set; }
    }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth { get; set; } = -1;
    }

    public class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
    }

    public class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
