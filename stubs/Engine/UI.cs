// Stand-in for Unity's UI and event system, not Unity itself: the members that src/ and the player call.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        /// <summary>True while the player's pointer is down on a UI object.</summary>
        public bool m_PointerOverUI;
        public bool IsPointerOverGameObject() { return m_PointerOverUI; }
        public bool IsPointerOverGameObject(int pointerId) { return m_PointerOverUI; }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
