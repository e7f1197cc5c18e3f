// Stand-in for Unity's UI, EventSystems and SceneManagement namespaces (not Unity): UI parts keep
// the state a screen print reads; a raycaster finds the UI objects under a screen point.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI part on screen; one a touch can land on has a screen rectangle.
    /// </summary>
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Rect screenRect;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
    }

    /// <summary>
    /// A list of options and the picked one's index.
    /// </summary>
    public class Dropdown : Behaviour
    {
        private int picked;

        public List<OptionData> options = new List<OptionData>();

        /// <summary>
        /// The picked option, held to the options there are.
        /// </summary>
        public int value
        {
            get { return picked; }
            set { picked = System.Math.Clamp(value, 0, System.Math.Max(0, options.Count - 1)); }
        }

        public void ClearOptions()
        {
            options.Clear();
            picked = 0;
        }

        public void AddOptions(List<OptionData> newOptions)
        {
            options.AddRange(newOptions);
        }

        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }
    }

    /// <summary>
    /// Finds the active UI parts under a screen point, topmost (last made) first.
    /// </summary>
    public class GraphicRaycaster : Behaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            IEnumerable<GameObject> hits = Host.objects
                .Where(o => o.activeInHierarchy && o.components.OfType<Graphic>().Any(g => g.screenRect.Contains(eventData.position)))
                .Reverse();
            resultAppendList.AddRange(hits.Select(o => new RaycastResult { gameObject = o }));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The host runs one scene; DJ names this namespace and calls nothing in it.
    /// </summary>
    public static class SceneManager
    {
    }
}
