// Stand-in for Unity's UI, EventSystems and Events: the components keep their state (colour, sprite,
// text, enabled); nothing is drawn and no input arrives except through the handlers' callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        internal float alpha = 1f;
    }
}

namespace UnityEngine.UI
{
    public class Canvas : Behaviour { }

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.textureRect.width, sprite.textureRect.height); }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Outline : Behaviour { }

    public class Button : Behaviour { }

    public class AspectRatioFitter : Behaviour
    {
        public float aspectRatio = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
    /// <summary>One call the editor stores in an event: a method by name on a target, with an optional argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object m_Target;
        public string m_MethodName = "";
        public string m_Argument = "";
    }

    /// <summary>
    /// A serialized event: Invoke calls each stored call's method on its target (a component, or the
    /// first component of a GameObject that has the method). The argument, where the method takes
    /// one, is converted from its text.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public void Invoke()
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.m_Target == null) continue;
                IEnumerable<object> targets = call.m_Target is GameObject go ? new object[] { go }.Concat(go.m_Components) : new object[] { call.m_Target };
                foreach (object target in targets)
                {
                    MethodInfo m = target.GetType().GetMethod(call.m_MethodName, BindingFlags.Instance | BindingFlags.Public);
                    if (m == null) continue;
                    ParameterInfo[] p = m.GetParameters();
                    object[] args = p.Length == 0 ? new object[0] : new[] { Convert.ChangeType(call.m_Argument, p[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
                    EngineHost.Call(target, m, args);
                    break;
                }
            }
        }
    }
}
