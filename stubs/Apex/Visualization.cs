// Stand-in for Apex.AI.Visualization (Apex): the debug view of an ActionWithOptions' scored options; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Apex.AI.Visualization
{
    public abstract class ActionWithOptionsVisualizerComponent<T, TOption> : MonoBehaviour where T : ActionWithOptions<TOption>
    {
        protected abstract IList<TOption> GetOptions(IAIContext context);

        protected abstract void DrawGUI(IList<ScoredOption<TOption>> data);

        protected abstract void DrawGizmos(IList<ScoredOption<TOption>> data);
    }
}
