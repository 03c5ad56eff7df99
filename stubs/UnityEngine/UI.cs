// Stand-in for Unity's uGUI (UnityEngine.UI): plain components keeping their values; a ScrollRect drag moves its content.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic { public Sprite sprite { get; set; } }
    public class Text : Graphic { public string text; }
    public class Slider : MonoBehaviour { public float value { get; set; } }
    public class CanvasScaler : MonoBehaviour { public Vector2 referenceResolution = new Vector2(800, 600); }

    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content { get; set; }
        public void OnBeginDrag(PointerEventData eventData) { }
        public void OnEndDrag(PointerEventData eventData) { }

        /// <summary>
        /// Shifts content only along x by the raw pointer delta; Unity's ScrollRect also scrolls
        /// vertically and applies elasticity.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (enabled) content.anchoredPosition = new Vector2(content.anchoredPosition.x + eventData.delta.x, content.anchoredPosition.y);
        }
    }
}
