/*
 * Computes per-vertex tangents for a Unity mesh from its positions, UVs and normals. For each
 * triangle, it solves for the directions in which U and V increase across the surface. It adds
 * these to each of the triangle's three vertices. Each vertex's summed tangent is then made
 * perpendicular to its normal, and w records the UV handedness.
 */
using UnityEngine;

class TangentSolver
{
    public TangentSolver() { }

    public static Vector4[] Solve(Mesh mesh) {
        // Despite the name, this is the length of the index array, three entries per triangle; the
        // loop steps by 3.
        int triangleCount = mesh.triangles.Length;
        int vertexCount = mesh.vertices.Length;

        Vector3[] meshTangents = new Vector3[vertexCount];
        Vector3[] meshBitangents = new Vector3[vertexCount];

        Vector4[] tangents = new Vector4[vertexCount];

        for (long i = 0; i < triangleCount; i = i + 3) {
            long i1 = mesh.triangles[i];
            long i2 = mesh.triangles[i + 1];
            long i3 = mesh.triangles[i + 2];

            Vector3 v1 = mesh.vertices[i1];
            Vector3 v2 = mesh.vertices[i2];
            Vector3 v3 = mesh.vertices[i3];

            Vector2 w1 = mesh.uv[i1];
            Vector2 w2 = mesh.uv[i2];
            Vector2 w3 = mesh.uv[i3];

            float x1 = v2.x - v1.x;
            float x2 = v3.x - v1.x;
            float y1 = v2.y - v1.y;
            float y2 = v3.y - v1.y;
            float z1 = v2.z - v1.z;
            float z2 = v3.z - v1.z;

            float s1 = w2.x - w1.x;
            float s2 = w3.x - w1.x;
            float t1 = w2.y - w1.y;
            float t2 = w3.y - w1.y;

            // The determinant of the triangle's UV edge matrix. It is zero when the three UVs are
            // collinear or repeated; oneOverR then becomes 0, so such a triangle adds zero vectors
            // instead of infinities.
            float r = (s1 * t2 - s2 * t1);
            float oneOverR = r == 0 ? 0.0f : 1.0f / r;

            Vector3 sdir = new Vector3((t2 * x1 - t1 * x2) * oneOverR, (t2 * y1 - t1 * y2) * oneOverR,
                    (t2 * z1 - t1 * z2) * oneOverR);
            Vector3 tdir = new Vector3((s1 * x2 - s2 * x1) * oneOverR, (s1 * y2 - s2 * y1) * oneOverR,
                    (s1 * z2 - s2 * z1) * oneOverR);

            // Directions are added without normalizing, so a vertex shared by several triangles
            // gets their sum. A triangle's contribution grows with its surface size relative to
            // its UV size.
            meshTangents[i1] += sdir;
            meshTangents[i2] += sdir;
            meshTangents[i3] += sdir;

            meshBitangents[i1] += tdir;
            meshBitangents[i2] += tdir;
            meshBitangents[i3] += tdir;
        }

        for (long a = 0; a < vertexCount; a++) {
            Vector3 n = mesh.normals[a];
            Vector3 t = meshTangents[a];

            // Gram-Schmidt orthogonalize
            Vector3 temp = (t - n * Vector3.Dot(n, t)).normalized;
            // The three-argument Vector4 constructor leaves w at 0; the next line sets it.
            tangents[a] = new Vector4(temp.x, temp.y, temp.z);
            // Calculate handedness
            tangents[a].w = (Vector3.Dot(Vector3.Cross(n, t), meshBitangents[a]) < 0.0f) ? -1.0f : 1.0f;
        }

        return tangents;
    }
}
