/*
 * Each frame, casts a ray from the mouse position and, when it hits a mesh collider with a mesh,
 * draws a debug ray along the smoothed surface normal at the hit point.
 */
using UnityEngine;

[System.Serializable]
public class HitTest : MonoBehaviour
{

    public virtual void Update()
    {
        RaycastHit hit = default(RaycastHit);

        if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            return;
        }

        MeshCollider meshCollider = hit.collider as MeshCollider;
        if (meshCollider == null || meshCollider.sharedMesh == null)
            return;

        Mesh mesh = meshCollider.sharedMesh;
        Vector3[] normals = mesh.normals;
        int[] triangles = mesh.triangles;
        // The vertex indices of triangle t sit at positions 3t to 3t+2; for triangle 4, these are
        // entries 12, 13 and 14.
        Vector3 n0 = normals[triangles[hit.triangleIndex * 3 + 0]];
        Vector3 n1 = normals[triangles[hit.triangleIndex * 3 + 1]];
        Vector3 n2 = normals[triangles[hit.triangleIndex * 3 + 2]];
        Vector3 baryCenter = hit.barycentricCoordinate;

        // Barycentric weights blend the three vertex normals. The result stays in mesh space until
        // TransformDirection converts it to world space.
        Vector3	interpolatedNormal = n0 * baryCenter.x + n1 * baryCenter.y + n2 * baryCenter.z;
	    interpolatedNormal = interpolatedNormal.normalized;

        Transform hitTransform = hit.collider.transform;
        interpolatedNormal = hitTransform.TransformDirection(interpolatedNormal);
        Debug.DrawRay(hit.point, interpolatedNormal);
    }

    public virtual void Main()
    {

    }

}
