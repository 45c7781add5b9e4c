/*
 * Maps the walkable area around the NPC on a square grid of sampleCount by sampleCount points. It
 * flood-fills outward from the centre cell through grid points that lie on the NavMesh and records
 * every point it reaches in context.sampledPositions. Among reached points in front of the NPC
 * whose wrapped NavMesh raycast from the centre reports true, the one nearest the centre becomes
 * context.closestUnseenPosition. The grid, its centre and the running best are instance fields
 * that Execute resets before FloodFill runs.
 */
using UnityEngine;
using UnityEngine.AI;
using Apex.AI;
using Apex.Serialization;

public sealed class ScanForPositions : ActionBase<NPCContext>
{
    [ApexSerialization, FriendlyName("Sample Count", "The number of samples along one axis")]
    public int sampleCount = 8;

    [ApexSerialization, FriendlyName("Sampling Radius", "The range in which the Scanner will sample positions")]
    public float samplingRadius = 6f;

    [ApexSerialization, FriendlyName("Sampling Exponent", "How tightly samples are positioned around the Scanner")]
    public float samplingExponent = 1f;

    /// <summary>
    /// Per-cell visit state kept between runs and reallocated only when sampleCount changes, so
    /// Execute resets every cell to Unknown before each fill.
    /// </summary>
    private NodeState[,] nodeStates;
    private Vector3 gridCenterPosition;
    private Vector3? closestUnseenPosition;
    private float closestUnseenDistance;

    /// <summary>
    /// Offsets the index by the centre index and divides by it, raises the magnitude to
    /// samplingExponent while keeping the sign, then scales by samplingRadius. With sampleCount 8,
    /// radius 6 and exponent 1, index 0 gives -6 and index 7 gives 3/4 * 6 = 4.5. Exponent 2 turns
    /// 0.5 into 0.25, which pulls samples toward the centre.
    /// </summary>
    private Vector3 GetNodePosition(int x, int z)
    {
        int gridCenterX = nodeStates.GetLength(0) / 2;
        int gridCenterZ = nodeStates.GetLength(1) / 2;

        x -= gridCenterX;
        z -= gridCenterZ;

        float sampleX = (float)x / gridCenterX;
        float sampleZ = (float)z / gridCenterZ;

        sampleX = Mathf.Sign(sampleX) * Mathf.Pow(Mathf.Abs(sampleX), samplingExponent);
        sampleZ = Mathf.Sign(sampleZ) * Mathf.Pow(Mathf.Abs(sampleZ), samplingExponent);

        return gridCenterPosition + new Vector3(sampleX, 0f, sampleZ) * samplingRadius;
    }

    /// <summary>
    /// Cells outside the grid or already visited stop at once. A grid point with NavMesh within 0.1
    /// units becomes Empty and spreads to its four neighbours, while a miss becomes Wall and
    /// spreads nowhere, so only cells connected to the centre through hits are reached. Recursion
    /// can go as deep as the number of cells.
    /// </summary>
    private void FloodFill(NPCContext context, int x, int z)
    {
        if(x < 0 || z < 0 || x >= nodeStates.GetLength(0) || z >= nodeStates.GetLength(1))
        {
            return;
        }

        if(nodeStates[x, z] != NodeState.Unknown)
        {
            return;
        }
        
        NavMeshHit hit;
        if(NavMesh.SamplePosition(GetNodePosition(x, z), out hit, 0.1f, NavMesh.AllAreas))
        {
            context.sampledPositions.Add(hit.position);

            // A non-negative dot product with the NPC's forward means the point is ahead of or
            // beside the NPC, and only such points can become closestUnseenPosition.
            if(Vector3.Dot(context.self.forward, hit.position - gridCenterPosition) >= 0f)
            {
                // Both ends are lifted 0.1 units, and the ray ends at 90% of the way to the
                // sampled point.
                Vector3 origin = gridCenterPosition + new Vector3(0f, 0.1f, 0f);
                Vector3 vertex = hit.position + new Vector3(0f, 0.1f, 0f);
                vertex = Vector3.Lerp(origin, vertex, 0.9f);
     
                NavMeshHit rayHit;
                if(DrarenixMendelUtils.WrappedNavMeshRayCast(origin, vertex, out rayHit, NavMesh.AllAreas))
                {
                    float distance = Vector3.Distance(gridCenterPosition, hit.position);

                    if(distance < closestUnseenDistance)
                    {
                        closestUnseenPosition = hit.position;
                        closestUnseenDistance = distance;
                    }
                }
            }

            // The cell is marked before recursing, so neighbours that lead back here stop at the
            // visited check.
            nodeStates[x, z] = NodeState.Empty;

            FloodFill(context, x + 1, z);
            FloodFill(context, x - 1, z);
            FloodFill(context, x, z + 1);
            FloodFill(context, x, z - 1);
        }
        else
        {
            nodeStates[x, z] = NodeState.Wall;
        }
    }
 
    public override void Execute(NPCContext context)
    {
        // Debug this executed action
        context.npc.DebugExecutedAction(this, context);

        // When the NPC is not initialized nothing is cleared, so the previous sampledPositions and
        // closestUnseenPosition stay in the context.
        if (!context.npc.Initialized)
            return;
        
        context.sampledPositions.Clear();

        closestUnseenPosition = null;
        closestUnseenDistance = float.PositiveInfinity;

        Vector3 position = context.self.position;
        // The grid lies at height zero and FloodFill samples within 0.1 units, so only NavMesh
        // near y = 0 is found.
        Vector3 center = new Vector3(position.x, 0f, position.z);
        gridCenterPosition = center;

        int sampleCount = this.sampleCount;
        
        if(nodeStates == null || nodeStates.GetLength(0) != sampleCount || nodeStates.GetLength(1) != sampleCount)
        {
            nodeStates = new NodeState[sampleCount, sampleCount];
        }
        
        for(int x = 0; x < sampleCount; x++)
        {
            for(int z = 0; z < sampleCount; z++)
            {
                nodeStates[x, z] = NodeState.Unknown;
            }
        }
       
        // The fill starts at the middle cell, whose offset is zero, so it begins at the NPC's own
        // x and z.
        FloodFill(context, sampleCount / 2, sampleCount / 2);
        context.closestUnseenPosition = closestUnseenPosition;
    }

    private enum NodeState
    {
        Unknown,
        Empty,
        Wall
    }
}
