// A small working replacement for the ProBuilder calls HighlightNearestFace makes (not
// ProBuilder): a generated plane of quad faces, each with its own corner vertices, whose face
// colours are written into the object's vertex colours.
using System;
using System.Linq;
using UnityEngine;

namespace ProBuilder2.Common
{
    public enum Axis
    {
        Up
    }

    public static class pb_Constant
    {
        public static readonly Material DefaultMaterial = new Material { name = "Default" };
    }

    /// <summary>
    /// One face: the indices of its own vertices.
    /// </summary>
    public class pb_Face
    {
        public int[] distinctIndices;
        public Material material;
    }

    /// <summary>
    /// An editable mesh: vertices in local space, faces over them, and a colour per vertex.
    /// Edits show once the mesh is rebuilt (ToMesh, Refresh) or its colours refreshed.
    /// </summary>
    public class pb_Object : MonoBehaviour
    {
        public pb_Face[] faces;
        public Vector3[] vertices;
        private Color[] colors;

        /// <summary>
        /// The vertex colours the mesh shows.
        /// </summary>
        public Color[] meshColors { get; private set; } = new Color[0];

        internal void Build(Vector3[] points, pb_Face[] quads)
        {
            vertices = points;
            faces = quads;
            colors = Enumerable.Repeat(Color.white, points.Length).ToArray();
        }

        public void SetFaceMaterial(pb_Face[] targets, Material material)
        {
            foreach (pb_Face face in targets)
            {
                face.material = material;
            }
        }

        public void SetFaceColor(pb_Face face, Color color)
        {
            foreach (int index in face.distinctIndices)
            {
                colors[index] = color;
            }
        }

        /// <summary>
        /// Writes the vertices and colours into the shown mesh.
        /// </summary>
        public void ToMesh()
        {
            RefreshColors();
        }

        public void Refresh()
        {
            RefreshColors();
        }

        public void RefreshColors()
        {
            meshColors = (Color[])colors.Clone();
        }
    }
}

namespace ProBuilder2.MeshOperations
{
    using ProBuilder2.Common;

    public static class pb_ShapeGenerator
    {
        /// <summary>
        /// A new object holding a width by height plane centred on it, facing up (lying in x and
        /// z), cut into widthCuts by heightCuts quad faces with their own corner vertices.
        /// </summary>
        public static pb_Object PlaneGenerator(float width, float height, int widthCuts, int heightCuts, Axis axis, bool smooth)
        {
            float faceWidth = width / widthCuts;
            float faceHeight = height / heightCuts;
            var points = new Vector3[widthCuts * heightCuts * 4];
            var quads = new pb_Face[widthCuts * heightCuts];
            for (int row = 0; row < heightCuts; row++)
            {
                for (int column = 0; column < widthCuts; column++)
                {
                    int face = row * widthCuts + column;
                    float x = -width / 2 + column * faceWidth;
                    float z = -height / 2 + row * faceHeight;
                    points[face * 4] = new Vector3(x, 0, z);
                    points[face * 4 + 1] = new Vector3(x + faceWidth, 0, z);
                    points[face * 4 + 2] = new Vector3(x, 0, z + faceHeight);
                    points[face * 4 + 3] = new Vector3(x + faceWidth, 0, z + faceHeight);
                    quads[face] = new pb_Face { distinctIndices = new[] { face * 4, face * 4 + 1, face * 4 + 2, face * 4 + 3 } };
                }
            }
            pb_Object plane = new GameObject("Plane").AddComponent<pb_Object>();
            plane.Build(points, quads);
            return plane;
        }
    }
}
