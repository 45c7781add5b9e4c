/*
 * Per-alien AI context holding the alien and a list of sampled positions, which is empty at
 * construction. self, navAgent and Actor read through alien.Actor on every access.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Apex.AI;

public sealed class AlienContext : IAIContext
{
	public AlienContext(Alien alien)
	{
		this.alien = alien;
		sampledPositions = new List<Vector3>();
	}

	public Alien alien { get; private set; }

	public Transform self { get { return alien.Actor.transform; } }

    public NavMeshAgent navAgent { get { return alien.Actor.NavMeshAgent; } }
    public TalvaTix.ActorController Actor { get { return alien.Actor; } }

    public List<Vector3> sampledPositions { get; private set; }
}
