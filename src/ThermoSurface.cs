/*
 * Builds a mesh from ThermoMath.modelData. Each vertex is the log of a point's T, P and V, with V
 * negated. Points are joined as a grid whose rows are ThermoMath.v_count long. BuildSurface and
 * BuildInvertedSurface differ only in triangle winding, so their faces point opposite ways. Both
 * set the vertices through TPVverts, which also fills mesh_uvs, before the UVs are assigned.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (MeshFilter) )]
[RequireComponent (typeof (MeshRenderer) )]
[RequireComponent (typeof (MeshCollider) )]
public class ThermoSurface : MonoBehaviour
{

	System.Collections.ArrayList modelData;
	List<int> allVerticies;
	List<int> allInvertedVerticies;
	
	Vector2[] mesh_uvs;

	/// <summary>
	/// Grid row length, taken from ThermoMath.v_count.
	/// </summary>
	int meshStripCount;
	
	//call when you wish to build the surface mesh.
	public void BuildSurface ()
	{
		MeshFilter filter = GetComponent< MeshFilter >();
		if(filter==null)
		{
			Debug.LogError("MeshFilter not found!");
			return;
		}
		
		// This must run before modelData and v_count are read.
		ThermoMath.InitializeThermoMath();
		filter.mesh = new Mesh();
		modelData = ThermoMath.modelData;
		
		meshStripCount = ThermoMath.v_count;
		
        int size = modelData.Count;

        //create triangle map
        allVerticies = new List<int> ();
        allInvertedVerticies = new List<int>();
		// Each i starts a quad, or two triangles, linking point i to the next point and to the
		// matching points in the next row. The bound keeps i+meshStripCount+1 inside the data.
		for (int i=0; i<size-meshStripCount-1; i++)
		{
			// With meshStripCount = 4, i = 3 gives (3+1)%4 == 0 and is skipped. This stops a quad
			// from joining the last point of one row to the first point of the next row.
			if((i+1)%meshStripCount != 0 || i == 0) //This assures that we never bridge the gaps between S portions.
			{
				allVerticies.Add(i);
				allVerticies.Add(i+meshStripCount);
				allVerticies.Add(i+1);
				allVerticies.Add(i+1);
				allVerticies.Add(i+meshStripCount);
				allVerticies.Add(i+meshStripCount+1);	
			}
		}

		filter.sharedMesh.Clear ();
		filter.sharedMesh.vertices = TPVverts ();
		filter.sharedMesh.SetTriangles (allVerticies.ToArray(), 0);
		filter.sharedMesh.uv = mesh_uvs;
		filter.sharedMesh.RecalculateBounds ();
		filter.sharedMesh.RecalculateNormals ();
		filter.sharedMesh.tangents = TangentSolver.Solve (filter.sharedMesh);
		filter.sharedMesh.Optimize ();
	}

	public void BuildInvertedSurface ()
	{
		MeshFilter filter = GetComponent< MeshFilter >();
		if(filter==null)
		{
			Debug.LogError("MeshFilter not found!");
			return;
		}
		
		ThermoMath.InitializeThermoMath();
		filter.mesh = new Mesh();
		modelData = ThermoMath.modelData;
		
		meshStripCount = ThermoMath.v_count;
		
        int size = modelData.Count;
		
        //create triangle map
        allInvertedVerticies = new List<int>();
		for (int i=0; i<size-meshStripCount-1; i++)
		{
			if((i+1)%meshStripCount != 0 || i == 0) //This assures that we never bridge the gaps between S portions.
			{
				allInvertedVerticies.Add(i);
				// This swaps the second and third index of each triangle relative to BuildSurface.
				// The reversed winding flips the face direction and the normals.
				allInvertedVerticies.Add(i+1);
				allInvertedVerticies.Add(i+meshStripCount);
				allInvertedVerticies.Add(i+1);
				allInvertedVerticies.Add(i+meshStripCount+1);
				allInvertedVerticies.Add(i+meshStripCount);	
			}
		}
	
		filter.sharedMesh.Clear ();
		filter.sharedMesh.vertices = TPVverts ();
		filter.sharedMesh.SetTriangles (allInvertedVerticies.ToArray (), 0);
		filter.sharedMesh.uv = mesh_uvs;
		filter.sharedMesh.RecalculateBounds ();
		filter.sharedMesh.RecalculateNormals ();
		filter.sharedMesh.tangents = TangentSolver.Solve (filter.sharedMesh);
		filter.sharedMesh.Optimize ();
	}
	
	Vector3[] TPVverts()
	{
        int size = modelData.Count;

        //create mesh vertices
        Vector3[] verts = new Vector3[size];

        mesh_uvs = new Vector2[size];

		for (int i=0; i<size; i++)
		{
			// The axes are x = ln T, y = ln P and z = −ln V, so each model point must be castable
			// to ThermoPoint.
			verts[i] = new Vector3(Mathf.Log ((float)((ThermoPoint)modelData[i]).T),Mathf.Log ((float)((ThermoPoint)modelData[i]).P),-Mathf.Log ((float)((ThermoPoint)modelData[i]).V));
			// The UVs reuse the vertex's log P and −log V, so the texture follows the P–V plane.
			mesh_uvs[i] = new Vector2(verts[i].y, verts[i].z);
		}
	
        return verts;
	}
}
