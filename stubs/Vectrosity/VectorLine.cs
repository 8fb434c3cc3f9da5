// Stand-in for the Vectrosity line kit: lines and point sets that keep their points, their
// material and width, and whether they are shown.
using UnityEngine;

namespace Vectrosity
{
	public class VectorLine
	{
		public string name;
		public bool active = true;
		internal Vector3[] points3;
		internal Material material;
		internal float width;
		internal bool drawn;

		public VectorLine(string name, Vector3[] points, Material material, float width)
		{
			this.name = name;
			points3 = (Vector3[])points.Clone();
			this.material = material;
			this.width = width;
		}

		/// <summary>Draws the line in the 3-D scene and keeps it drawn as the camera moves.</summary>
		public void Draw3DAuto() { drawn = true; }

		public static void Destroy(ref VectorLine line)
		{
			if (line != null)
				line.active = line.drawn = false;
			line = null;
		}

		public static void Destroy(ref VectorPoints points)
		{
			if (points != null)
				points.active = points.drawn = false;
			points = null;
		}
	}

	public class VectorPoints : VectorLine
	{
		public VectorPoints(string name, Vector3[] points, Material material, float width) : base(name, points, material, width) { }
	}
}
