/*
 * Builds the mesh for the outline material, which pushes each vertex out along its normal by
 * _Width. The vertices and triangles stay the same. Each vertex's normal is the normalised sum of
 * the face normals of the triangles that touch any vertex at its position, so corners whose
 * vertices are split stay closed.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MeshProcessor
{
    public static Mesh processForOutlineMesh(Mesh mesh)
    {
        Vector3[] vertices = mesh.vertices;
        int[] triangles = mesh.triangles;
        Dictionary<Vector3, Vector3> sums = new Dictionary<Vector3, Vector3>();
        for (int i = 0; i < triangles.Length; i += 3)
        {
            Vector3 a = vertices[triangles[i]];
            Vector3 faceNormal = Vector3.Cross(vertices[triangles[i + 1]] - a, vertices[triangles[i + 2]] - a).normalized;
            for (int j = i; j < i + 3; j++)
            {
                sums.TryGetValue(vertices[triangles[j]], out Vector3 sum);
                sums[vertices[triangles[j]]] = sum + faceNormal;
            }
        }

        Vector3[] normals = new Vector3[vertices.Length];
        for (int i = 0; i < vertices.Length; i++)
        {
            sums.TryGetValue(vertices[i], out Vector3 sum);
            normals[i] = sum.normalized;
        }
        return new Mesh { vertices = vertices, triangles = triangles, normals = normals };
    }
}
