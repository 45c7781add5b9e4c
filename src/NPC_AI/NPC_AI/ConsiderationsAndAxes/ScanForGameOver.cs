/*
 * Alien action that finds colliders in the observations layer within scanRange of the alien. For
 * each collider that is not the alien's own, it sets the actor's navigation speed to 2.2.
 */
using System;
using Apex.AI;
using Apex.AI.Components;
using Apex.Serialization;
using UnityEngine;
using UnityEngine.AI;

public sealed class ScanForGameOver : ActionBase
{
    [ApexSerialization, FriendlyName("Observations Layer", "The layer in which the scannable units reside, i.e. only game objects in this layer can be scanned.")]
    public LayerMask observationsLayer;

    [ApexSerialization, FriendlyName("Scan Range", "The scanning range used for the OverlapSphere check, i.e. only colliders within this range are scanned.")]
    public float scanRange = 1f;

    public override void Execute(IAIContext context)
    {
        AlienContext c = (AlienContext)context;

        c.alien.DebugExecutedAction(this, context);

        foreach (Collider collider in Physics.OverlapSphere(c.alien.transform.position, scanRange, observationsLayer))
        {
            // Skips the alien's own collider, so the alien alone never triggers the speed change.
            if (ReferenceEquals(collider.gameObject, c.alien.gameObject))
                continue;

            // Runs once per matching collider, with the same value each time.
            c.Actor.SetNavigationSpeed(2.2f);
        }

        
    }
}
