// Stand-in for Unity's rendering and audio parts (not Unity): nothing is drawn or heard; each
// part keeps the state a screen print reads.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }

        /// <summary>
        /// Sets a named colour of the shader; nothing is drawn, so only the main one, "_Color", is
        /// kept.
        /// </summary>
        public void SetColor(string propertyName, Color value)
        {
            if (propertyName == "_Color")
            {
                color = value;
            }
        }
    }

    /// <summary>
    /// Shows its object with a material; each copy made by Instantiate has its own material.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;

        internal override Component Copy()
        {
            var copy = (Renderer)base.Copy();
            copy.material = material == null ? null : new Material(material);
            return copy;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    /// <summary>
    /// A line through its points, in world space.
    /// </summary>
    public class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get { return points.Length; }
            set { System.Array.Resize(ref points, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            points[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return points[index];
        }
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// A sound: Play starts it, Stop ends it; playCount tells the host how often it was started.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public int playCount { get; private set; }

        public void Play()
        {
            isPlaying = true;
            playCount++;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
