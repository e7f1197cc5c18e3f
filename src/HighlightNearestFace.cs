/*
 * Builds a flat ProBuilder grid and aims the main camera at it. Each frame it moves this object
 * along a Perlin-noise path above the grid. It then colours blue the face whose centre is nearest
 * to the object, turning the previous face white again.
 */
using UnityEngine;
using ProBuilder2.Common;
using ProBuilder2.MeshOperations;

public class HighlightNearestFace : MonoBehaviour 
{
	pb_Object target;
	pb_Face nearest;
	public float travel = 50f;
	public float speed = 0.2f;
	
	void Start()
	{
		// The plane is travel wide in x and z with 25 subdivisions each way, and it is offset by
		// half of travel on both axes.
		target = pb_ShapeGenerator.PlaneGenerator(travel, travel, 25, 25, Axis.Up, false);
		target.SetFaceMaterial(target.faces, pb_Constant.DefaultMaterial);
		target.transform.position = new Vector3(travel * 0.5f, 0f, travel * 0.5f);
		target.ToMesh();
		target.Refresh();

		Camera cam = Camera.main;
		cam.transform.position = new Vector3(25f, 40f, 0f);
		cam.transform.localRotation = Quaternion.Euler( new Vector3(65f, 0f, 0f));
	}

	void Update() {

		float t = Time.time * speed;
		// Perlin noise of roughly 0 to 1, scaled by travel, sets x and z; the two samples are
		// offset by 1 so the axes move differently, at a fixed height of 2.
		Vector3 move = new Vector3(Mathf.PerlinNoise(t, t) * travel, 2f, Mathf.PerlinNoise(t+1, t+1) * travel );
		transform.position = move;

		if(target == null)
		{
			Debug.LogWarning("Missing the ProBuilder Mesh target!");
			return;
		}
		
		Vector3 localPos = target.transform.InverseTransformPoint(this.transform.position);

		// The earlier highlight is reset before the search, so only one face is blue at a time.
		if(nearest != null)
			target.SetFaceColor(nearest, Color.white);			

		int fc = target.faces.Length;
		float dist = Mathf.Infinity;
		// Linear scan in the mesh's local space; faces[0] is read first, so the mesh needs at
		// least one face.
		nearest = target.faces[0];
		
		for(int i = 0; i < fc; i++)
		{
			float d = Vector3.Distance(localPos, FaceCenter(target, target.faces[i]));
			if(d < dist) {
				dist = d;
				nearest = target.faces[i];
			}
		}
		
		target.SetFaceColor(nearest, Color.blue);
		target.RefreshColors();
	}

	Vector3 FaceCenter(pb_Object pb, pb_Face face)
	{
		Vector3[] v = pb.vertices;

		Vector3 center = Vector3.zero;

		foreach(int i in face.distinctIndices) {
			center.x += v[i].x;
			center.y += v[i].y;
			center.z += v[i].z;
		}

		// Mean of the face's distinct vertices, so a vertex shared by two triangles is counted
		// once.
		float c = face.distinctIndices.Length;
		center.x /= c;
		center.y /= c;
		center.z /= c;

		return center;
	}
}
