/*
 * Sends the alien to a random NavMesh point near it, at most once per delayBeforeMoving seconds of
 * calls. The alien's NavMeshSampler draws the point, weighted by area, from triangles whose boxes
 * meet a square around a centre shifted along the alien's forward by moveRadius times moveBias.
 */
using UnityEngine;
using UnityEngine.AI;
using Apex.AI;
using Apex.Serialization;

public sealed class AlienRandomMove : ActionBase<AlienContext>
{
    [ApexSerialization, FriendlyName("Move Radius", "The distance at which random positions are generated at")]
    public float moveRadius = 5f;

    [ApexSerialization, FriendlyName("Move Bias", "Whether random positions are generated in front of, around, or behind the agent")]
    public float moveBias = 0f;

    [ApexSerialization, FriendlyName("Delay Before Moving", "Number of seconds to wait before moving")]
    public float delayBeforeMoving;

    [ApexSerialization, FriendlyName("Tries", "Number of times to try generating random positions")]
    public int tries = 1;

    [ApexSerialization, FriendlyName("Sampling Threshold", "Random point sampling threshold")]
    public float samplingThreshold = 1f;

    [ApexSerialization, FriendlyName("Second Layer Y", "Y coordinate of the second layer of the navigation mesh")]
    public float secondLayerY = 3f;
    
    /// <summary>
    /// previousTime is null right after a move, so the next call adds no elapsed time.
    /// remainingDelay starts at zero, so the first call moves at once.
    /// </summary>
    float? previousTime;
    float remainingDelay;

    public override void Execute(AlienContext context)
    {
        if (!context.alien.Initialized)
            return;

        // Debug this executed action
        context.alien.DebugExecutedAction(this, context);

        float currentTime = Time.time;
        float diffTime = previousTime.HasValue ? currentTime - previousTime.Value : 0f;
        previousTime = currentTime;
        // With delayBeforeMoving 2 and calls every 0.5 s, a move resets the delay to 2 and the
        // next call subtracts 0. Later calls bring it to 1.5, 1, 0.5 and 0, and the sixth call
        // moves.
        remainingDelay -= diffTime;

        if (remainingDelay > 0f)
            return;

        previousTime = null;
        remainingDelay = delayBeforeMoving;

        NavMeshAgent navAgent = context.navAgent;
        // With moveRadius 5, a moveBias of 1 centres the box 5 units ahead, -1 puts it 5 units
        // behind and 0 puts it on the alien.
        Vector3 origin = context.self.position + context.self.forward * moveRadius * moveBias;
        origin.y = 0f;
        float size = moveRadius * 2f;
        // Bounds takes a size, so the box spans moveRadius each way in x and z and 0.25 each way
        // in y around height zero.
        Vector3 extents = new Vector3(size, 0.5f, size);
        // The mask & ~32 clears bit 5, so NavMesh area 5 is excluded in addition to whatever the
        // agent's own mask leaves out.
        Vector3? randomPosition = context.alien.navMeshSampler.SamplePosition(Random.value, Random.value, navAgent.areaMask & ~32, new Bounds(origin, extents));

        if (randomPosition.HasValue)
        {
            // Airduct entrances are disabled and a move is issued only when a point was found;
            // otherwise this call changes nothing more.
            context.alien.AreAirductEntrancesEnabled = false;
            context.alien.MoveTo(randomPosition.Value);
        }
    }
}
