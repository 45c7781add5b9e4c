/*
 * Picks uniformly distributed random points on the NavMesh. The constructor triangulates the
 * NavMesh once and caches each triangle's area and axis-aligned box. Both sampling methods filter
 * triangles by area mask and optional bounds, choose one with probability proportional to its
 * area, and place a uniform point inside it. The cache is never rebuilt, so NavMesh changes after
 * construction are not seen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class NavMeshSampler
{
    private NavMeshTriangulation m_triangulation;
    private Bounds[] m_triangleBounds;
    private float[] m_triangleGeometricAreas;

    /// <summary>
    /// Scratch list that SampleRandomPositions clears and refills on each call.
    /// </summary>
    private readonly List<int> m_validTriangleIndices = new List<int>();

    public NavMeshSampler()
    {
        m_triangulation = NavMesh.CalculateTriangulation();
        // The triangulation stores three vertex indices per triangle, so triangle i uses indices
        // 3i to 3i+2, and its area index is areas[i].
        int trianglesCount = m_triangulation.indices.Length / 3;

        m_triangleBounds = new Bounds[trianglesCount];
        m_triangleGeometricAreas = new float[trianglesCount];

        for(int i = 0; i < trianglesCount; i++)
        {
            Vector3 A = m_triangulation.vertices[m_triangulation.indices[i * 3]];
            Vector3 B = m_triangulation.vertices[m_triangulation.indices[i * 3+ 1]];
            Vector3 C = m_triangulation.vertices[m_triangulation.indices[i * 3 + 2]];

            // Calculate the geometric area of the sampled triangle
            float area = Vector3.Cross(B - A, C - A).magnitude * 0.5f;

            // Calculate bounding box of the sampled triangle
            Vector3 min = Vector3.Min(A, Vector3.Min(B, C));
            Vector3 max = Vector3.Max(A, Vector3.Max(B, C));
            // Bounds takes a centre and a size, so the box runs from min to max.
            m_triangleBounds[i] = new Bounds((max + min) / 2f, max - min);
            m_triangleGeometricAreas[i] = area;
        }
    }

    /// <summary>
    /// Returns one point, using u1 to choose a triangle by cumulative area and u2 to place the
    /// point within it; u1 and u2 are meant to lie in [0, 1]. Returns null when no triangle passes
    /// the mask and bounds.
    /// </summary>
    public Vector3? SamplePosition(float u1, float u2, int areaMask, Bounds? bounds = null)
    {
        float triangleGeometricArea = 0f;

        for(int i = 0; i < m_triangleGeometricAreas.Length; i++)
        {
            if(IsTriangleValid(i, areaMask, bounds))
            {
                triangleGeometricArea += m_triangleGeometricAreas[i];
            }
        }

        // Example: valid areas 2, 3 and 5 give a total of 10, and u1 0.45 yields 4.5. The first
        // triangle leaves 2.5, and 2.5 < 3 picks the second with a local u1 of 2.5 / 3 ≈ 0.83.
        float outstandingAreaUnits = u1 * triangleGeometricArea;
        int lastValidTriangleIndex = -1;

        for(int i = 0; i < m_triangleGeometricAreas.Length; i++)
        {
            if(!IsTriangleValid(i, areaMask, bounds))
            {
                continue;
            }

            float triangleGeometricAreaCurrent = m_triangleGeometricAreas[i];

            if(outstandingAreaUnits < triangleGeometricAreaCurrent)
            {
                return SamplePositionOnTriangle(i, outstandingAreaUnits / triangleGeometricAreaCurrent, u2);
            }
            else
            {
                outstandingAreaUnits -= triangleGeometricAreaCurrent;
                lastValidTriangleIndex = i;
            }
        }

        if(lastValidTriangleIndex < 0)
        {
            return null;
        }

        // This is reached when outstandingAreaUnits never drops below a triangle's area, as with
        // u1 = 1 where it equals the total. The last valid triangle is then used with the raw u1
        // and u2.
        return SamplePositionOnTriangle(lastValidTriangleIndex, u1, u2);
    }

    /// <summary>
    /// Appends count points to positions without clearing it. The valid triangles and their total
    /// area are found once and reused for every draw, each draw taking a fresh pair of
    /// Random.value. With no valid triangle, or a count of zero or less, nothing is added.
    /// </summary>
    public void SampleRandomPositions(List<Vector3> positions, int count, int areaMask, Bounds? bounds = null)
    {
        m_validTriangleIndices.Clear();
        List<int> validTriangleIndices = m_validTriangleIndices;
        float triangleGeometricArea = 0f;

        for(int i = 0; i < m_triangleGeometricAreas.Length; i++)
        {
            if(IsTriangleValid(i, areaMask, bounds))
            {
                triangleGeometricArea += m_triangleGeometricAreas[i];
                validTriangleIndices.Add(i);
            }
        }

        for(int i = 0; i < count; i++)
        {
            float u1 = Random.value;
            float u2 = Random.value;
            float outstandingAreaUnits = u1 * triangleGeometricArea;
            int lastValidTriangleIndex = -1;
            bool sampled = false;

            foreach(int triangleIndex in validTriangleIndices)
            {
                float triangleGeometricAreaCurrent = m_triangleGeometricAreas[triangleIndex];

                if(outstandingAreaUnits < triangleGeometricAreaCurrent)
                {
                    positions.Add(SamplePositionOnTriangle(triangleIndex, outstandingAreaUnits / triangleGeometricAreaCurrent, u2));
                    sampled = true;
                    break;
                }
                else
                {
                    outstandingAreaUnits -= triangleGeometricAreaCurrent;
                    lastValidTriangleIndex = triangleIndex;
                }
            }

            if(!sampled && lastValidTriangleIndex >= 0)
            {
                positions.Add(SamplePositionOnTriangle(lastValidTriangleIndex, u1, u2));
            }
        }
    }

    /// <summary>
    /// Pairs summing to 1 or more lie in the far half of the parallelogram and are reflected back,
    /// so (0.8, 0.6) becomes (0.2, 0.4). The point is then A + u1·AB + u2·AC.
    /// </summary>
    private Vector3 SamplePositionOnTriangle(int index, float u1, float u2)
    {
        if(u1 + u2 >= 1f)
        {
            u1 = 1f - u1;
            u2 = 1f - u2;
        }

        Vector3 A = m_triangulation.vertices[m_triangulation.indices[index * 3]];
        Vector3 Vab = m_triangulation.vertices[m_triangulation.indices[index * 3 + 1]] - A;
        Vector3 Vac = m_triangulation.vertices[m_triangulation.indices[index * 3 + 2]] - A;
        return A + Vab * u1 + Vac * u2;
    }

    private bool IsTriangleValid(int index, int areaMask, Bounds? bounds = null)
    {
        int area = m_triangulation.areas[index];
        // An area index of 5 gives mask 32, so the triangle passes only if that bit is set in
        // areaMask.
        int mask = 1 << area;

        // Is the area of the sampled triangle in the area mask?
        if((areaMask & mask) == 0)
        {
            return false;
        }

        // Is the sampled triangle within the bounding box?
        if(bounds != null)
        {
            Bounds boundsValue = bounds.Value;

            // Only the triangle's box has to overlap the query bounds, so a triangle partly
            // outside still passes and its sampled point can fall outside the bounds.
            if(!boundsValue.Intersects(m_triangleBounds[index]))
            {
                return false;
            }
        }

        return true;
    }
}
