/*
 * Gives Apex AI a context that wraps this GameObject's NavMeshAgent, which scorers such as
 * IsNotMoving read through navAgent.
 */
using UnityEngine;
using UnityEngine.AI;
using Apex.AI.Components;
using Apex.AI;

namespace Apex.GettingStarted.AI
{
    public sealed class NavMeshContext : IAIContext
    {
        public NavMeshContext(NavMeshAgent navMeshAgent)
        {
            navAgent = navMeshAgent;
        }

        public NavMeshAgent navAgent { get; private set; }
    }

    [RequireComponent(typeof(NavMeshAgent))]
    public sealed class NavMeshContextProvider : MonoBehaviour, IContextProvider
    {
        NavMeshContext _context;

        void OnEnable()
        {
            _context = new NavMeshContext(gameObject.GetComponent<NavMeshAgent>());
        }

        /// <summary>
        /// The same context serves every AI id, and OnEnable builds a new one each time the
        /// component is enabled; before the first OnEnable this returns null.
        /// </summary>
        public IAIContext GetContext(System.Guid aiId)
        {
            return _context;
        }
    }
}
