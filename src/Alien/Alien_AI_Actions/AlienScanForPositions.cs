// The Xeno looking around for where to roam: random positions of its areas (the floor, and the ducts above it) within the sampling
// radius, into AlienContext.sampledPositions for AlienMoveToBestPosition's scorers.
using UnityEngine;
using Apex.AI;
using Apex.Serialization;

public sealed class AlienScanForPositions : ActionBase<AlienContext>
{
    [ApexSerialization, FriendlyName("Sample Count", "The number of positions sampled")]
    public int sampleCount = 16;

    [ApexSerialization, FriendlyName("Sampling Radius", "The range in which the Scanner will sample positions")]
    public float samplingRadius = 8f;

    public override void Execute(AlienContext context)
    {
        context.alien.DebugExecutedAction(this, context);
        context.sampledPositions.Clear();
        Vector3 origin = context.self.position;
        origin.y = 0f;
        Bounds bounds = new Bounds(origin, new Vector3(samplingRadius * 2f, 8f, samplingRadius * 2f));
        context.alien.navMeshSampler.SampleRandomPositions(context.sampledPositions, sampleCount, context.navAgent.areaMask, bounds);
    }
}
