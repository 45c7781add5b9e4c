/*
 * Makes the alien dart a short way. Three directions 120 degrees apart are taken from a random
 * start angle, and a point one unit out along each is snapped to the NavMesh within joltRange. The
 * alien then moves to whichever candidate lies farthest from it, and its navigation speed is set
 * to joltSpeed.
 */
using UnityEngine;
using Apex.AI;
using UnityEngine.AI;
using Apex.Serialization;

public sealed class AlienJolt : ActionBase
{
    [ApexSerialization]
    public float joltRange = 4f;

    public float joltSpeed = 5f;

    /// <summary>
    /// Dividing by 180 alongside this value turns the degree angles below into radians for
    /// Mathf.Sin and Mathf.Cos.
    /// </summary>
    float piipii = 3.1415927f;

    /// Executes this action with the specified context.
    /// <param name="context">Context.</param>
    
    public override void Execute(IAIContext context)
    {
        AlienContext alienContext = (AlienContext)context;

        // Debug this executed action
        alienContext.alien.DebugExecutedAction(this, context);

        float randVal = UnityEngine.Random.Range(0f, 360f);

        // Headings wrap past 360: a start of 300 gives 420 - 360 = 60 and then 180, so the three
        // headings are 300, 60 and 180 degrees.
        float randValOne = randVal + 120f;
        if (randValOne > 360f)
        {
            randValOne = randValOne - 360f;
        }
        float randValTwo = randValOne + 120f;
        if (randValTwo > 360f)
        {
            randValTwo = randValTwo - 360f;
        }

        // Sin on x and Cos on z give flat unit vectors, so each probe point sits one unit from the
        // alien before NavMesh sampling.
        Vector3 moveToVectorOne = new Vector3(Mathf.Sin(randVal * piipii / 180f), 0f, Mathf.Cos(randVal * piipii / 180f));
        Vector3 moveToVectorTwo = new Vector3(Mathf.Sin(randValOne * piipii / 180f), 0f, Mathf.Cos(randValOne * piipii / 180f));
        Vector3 moveToVectorThree = new Vector3(Mathf.Sin(randValTwo * piipii / 180f), 0f, Mathf.Cos(randValTwo * piipii / 180f));

        NavMeshHit hitOne;
        if (NavMesh.SamplePosition(alienContext.alien.transform.position + moveToVectorOne, out hitOne, joltRange, NavMesh.AllAreas))
        {
            moveToVectorOne = hitOne.position;
        }
        else
        {
            // A failed sample leaves Vector3.zero, the world origin, as this candidate, and it
            // still takes part in the distance comparison below.
            moveToVectorOne = Vector3.zero;
        }
        
        NavMeshHit hitTwo;
        if (NavMesh.SamplePosition(alienContext.alien.transform.position + moveToVectorTwo, out hitTwo, joltRange, NavMesh.AllAreas))
        {
            moveToVectorTwo = hitTwo.position;
        }
        else
        {
            moveToVectorTwo = Vector3.zero;
        }
        
        NavMeshHit hitThree;
        if(NavMesh.SamplePosition(alienContext.alien.transform.position + moveToVectorThree, out hitThree, joltRange, NavMesh.AllAreas))
        {
            moveToVectorThree = hitThree.position;
        }
        else
        {
            moveToVectorThree = Vector3.zero;
        }

        // Keeps the candidate farthest from the alien. A tie keeps the earlier one, because only a
        // strictly greater distance replaces it.
        Vector3 longestOut = moveToVectorOne;
        if(Vector3.Distance(alienContext.alien.transform.position, moveToVectorTwo) > Vector3.Distance(alienContext.alien.transform.position, longestOut))
        {
            longestOut = moveToVectorTwo;
        }
        if (Vector3.Distance(alienContext.alien.transform.position, moveToVectorThree) > Vector3.Distance(alienContext.alien.transform.position, longestOut))
        {
            longestOut = moveToVectorThree;
        }
        
        alienContext.alien.MoveTo(longestOut);
        alienContext.alien.Actor.SetNavigationSpeed(joltSpeed);
    }
}
