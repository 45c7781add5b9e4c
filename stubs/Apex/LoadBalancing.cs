// Stand-in for Apex.LoadBalancing (Apex): a scheduler of the enabled AI components, ticked by a LoadBalancerComponent.
using System.Collections.Generic;
using UnityEngine;

namespace Apex.LoadBalancing
{
    public interface ILoadBalanced
    {
        void ExecuteUpdate(float time);
    }

    public static class LoadBalancer
    {
        private static readonly List<ILoadBalanced> items = new List<ILoadBalanced>();

        public static void Add(ILoadBalanced item)
        {
            if (!items.Contains(item))
            {
                items.Add(item);
            }
        }

        public static void Remove(ILoadBalanced item)
        {
            items.Remove(item);
        }

        // Runs every item still alive; destroyed components drop out.
        public static void Update(float time)
        {
            items.RemoveAll(item => item is Object o && o == null);
            foreach (ILoadBalanced item in items.ToArray())
            {
                item.ExecuteUpdate(time);
            }
        }
    }

    public class LoadBalancerComponent : MonoBehaviour
    {
        private void Update()
        {
            LoadBalancer.Update(Time.time);
        }
    }
}
