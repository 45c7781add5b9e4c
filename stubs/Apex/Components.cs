// Stand-in for Apex.AI.Components (Apex Utility AI): the component that runs a GameObject's AIs on their intervals.
using System;
using System.Collections.Generic;
using Apex.LoadBalancing;
using UnityEngine;

namespace Apex.AI.Components
{
    public interface IContextProvider
    {
        IAIContext GetContext(Guid aiId);
    }

    // One AI of a UtilityAIComponent: every interval it asks the provider for the context and runs the selected action.
    public class UtilityAIClient
    {
        public IUtilityAI ai;
        public float interval;
        public float nextTime;

        public UtilityAIClient(IUtilityAI ai, float interval)
        {
            this.ai = ai;
            this.interval = interval;
        }

        public void Execute(IContextProvider provider)
        {
            IAIContext context = provider.GetContext(ai.id);
            if (context != null)
            {
                ai.Select(context)?.Execute(context);
            }
        }
    }

    public class UtilityAIComponent : MonoBehaviour, ILoadBalanced
    {
        public List<UtilityAIClient> clients = new List<UtilityAIClient>();

        public UtilityAIClient AddClient(IUtilityAI ai, float interval)
        {
            UtilityAIClient client = new UtilityAIClient(ai, interval);
            clients.Add(client);
            return client;
        }

        private void OnEnable()
        {
            LoadBalancer.Add(this);
        }

        private void OnDisable()
        {
            LoadBalancer.Remove(this);
        }

        public void ExecuteUpdate(float time)
        {
            IContextProvider provider = GetComponent<IContextProvider>();
            foreach (UtilityAIClient client in clients.ToArray())
            {
                if (time + 0.0001f >= client.nextTime && provider != null)
                {
                    client.nextTime = time + client.interval;
                    client.Execute(provider);
                }
            }
        }
    }
}
