/*
 * Makes a critter wander. Every three seconds it picks a random navigable point inside a box ahead
 * of the actor and sends the actor there through MoveTo.
 */
using System;
using UnityEngine;
using TalvaTix.Utilities;
using TalvaTix;

namespace TalvaTix
{
    public class CritterAI : AIController
    {
        public float moveRadius;
        public float moveBias;

        private TickTimer sparseUpdate = new TickTimer();

        private NavMeshSampler _navMeshSampler;

        public override void Initialize()
        {
            base.Initialize();
            _navMeshSampler = new NavMeshSampler();
        }

        public void Update()
        {
            if (!sparseUpdate.Running)
            {
                sparseUpdate.Start(3f);
            }

            //NOTE: Sparse updates are used to not have every critter make AI decisions during the same frame. This prevents spikes in frame time.
            if (sparseUpdate.Tick(Time.deltaTime))
            {
                // The box center sits moveRadius * moveBias ahead of the actor, with its height
                // set to zero. For example, moveRadius 10 and moveBias 0.5 put it 5 units ahead in
                // a 20 by 0.5 by 20 box. The area mask drops area bit 5 from the agent's areas.
                Vector3 offset = (Actor.transform.position + Actor.transform.forward * moveRadius * moveBias);
                offset.y = 0;
                float width = moveRadius * 2;
                Vector3 size = new Vector3(width, .5f, width);
                Vector3? position = _navMeshSampler.SamplePosition(UnityEngine.Random.value, UnityEngine.Random.value, Actor.NavMeshAgent.areaMask & ~(1 << 5), new Bounds(offset, size));
                if (position.HasValue)
                {
                    MoveTo(position.Value);
                }

                // Without the restart, the timer would stay finished and the critter would make no
                // further decisions.
                sparseUpdate.Restart();
            }
        }

    }
}
