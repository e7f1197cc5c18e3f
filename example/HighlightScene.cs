using System.Globalization;
using System.Linq;
using ProBuilder2.Common;
using UnityEngine;

/// <summary>
/// The nearest-face demo scene: a main camera and an object with HighlightNearestFace.
/// </summary>
public class HighlightScene
{
    public readonly HighlightNearestFace probe;

    public HighlightScene(int seed)
    {
        Host.Reset(seed);
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        probe = new GameObject("Probe").AddComponent<HighlightNearestFace>();
        Host.Frame();
    }

    public pb_Object Plane
    {
        // Single throws unless exactly one pb_Object exists.
        get { return GameObject.FindObjectsOfType<pb_Object>().Single(); }
    }

    /// <summary>
    /// The indices of the faces the plane's mesh shows blue.
    /// </summary>
    public int[] BlueFaces()
    {
        pb_Object plane = Plane;
        return Enumerable.Range(0, plane.faces.Length)
            .Where(i => plane.faces[i].distinctIndices.All(v => plane.meshColors[v].Equals(Color.blue))).ToArray();
    }

    public string Command(string line)
    {
        // No RemoveEmptyEntries here, so "wait  4" with two spaces is refused.
        string[] words = line.Trim().Split(' ');
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Host.Run(seconds);
            return "";
        }
        return "Unknown command: " + line.Trim() + " (the demo takes: wait S)";
    }

    public string Screen()
    {
        pb_Object plane = Plane;
        string faces = string.Join(", ", BlueFaces().Select(i =>
        {
            // Dividing by 4 gives the centre only for faces with four distinct corners.
            Vector3 centre = plane.faces[i].distinctIndices.Aggregate(Vector3.zero, (sum, v) => sum + plane.vertices[v]) / 4;
            return i + " centred at " + Point(plane.transform.position + centre);
        }));
        Transform view = Camera.main.transform;
        Vector3 look = view.TransformDirection(Vector3.forward);
        // A look direction with y = -0.906 gives asin 65°, printed as looking down 65°.
        return string.Format(CultureInfo.InvariantCulture, "probe at {0}; blue face {1}; camera at {2}, looking down {3:0.#}°\n",
            Point(probe.transform.position), faces.Length > 0 ? faces : "none", Point(view.position), -System.Math.Asin(look.y) * 180 / System.Math.PI);
    }

    private static string Point(Vector3 p)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", p.x, p.y, p.z);
    }
}
