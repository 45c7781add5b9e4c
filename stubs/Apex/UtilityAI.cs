// Stand-in for Apex.AI (Apex Utility AI): contexts, scorers, qualifiers, selectors and actions of a small utility AI.
using System;
using System.Collections.Generic;

namespace Apex.AI
{
    public interface IAIContext
    {
    }

    public interface IAction
    {
        void Execute(IAIContext context);
    }

    public interface IContextualScorer
    {
        float Score(IAIContext context);
    }

    public interface IOptionScorer<TOption>
    {
        float Score(IAIContext context, TOption option);
    }

    public interface IQualifier
    {
        IAction action { get; }
        float Score(IAIContext context);
    }

    public interface IUtilityAI
    {
        Guid id { get; }
        string name { get; }
        IAction Select(IAIContext context);
    }

    public abstract class ActionBase : IAction
    {
        public abstract void Execute(IAIContext context);
    }

    public abstract class ActionBase<TContext> : IAction where TContext : class, IAIContext
    {
        public abstract void Execute(TContext context);

        void IAction.Execute(IAIContext context)
        {
            Execute((TContext)context);
        }
    }

    // Runs its actions in order.
    public class CompositeAction : IAction
    {
        public List<IAction> actions = new List<IAction>();

        public CompositeAction(params IAction[] actions)
        {
            this.actions.AddRange(actions);
        }

        public void Execute(IAIContext context)
        {
            foreach (IAction action in actions)
            {
                action.Execute(context);
            }
        }
    }

    public abstract class ContextualScorerBase : IContextualScorer
    {
        public float score;

        public abstract float Score(IAIContext context);
    }

    public abstract class ContextualScorerBase<TContext> : IContextualScorer where TContext : class, IAIContext
    {
        public float score;

        public abstract float Score(TContext context);

        float IContextualScorer.Score(IAIContext context)
        {
            return Score((TContext)context);
        }
    }

    public abstract class OptionScorerBase<TOption> : IOptionScorer<TOption>
    {
        public abstract float Score(IAIContext context, TOption option);
    }

    public struct ScoredOption<TOption>
    {
        public ScoredOption(TOption option, float score)
        {
            this.option = option;
            this.score = score;
        }

        public TOption option { get; }
        public float score { get; }
    }

    // An action that picks the best of a set of options by the summed scores of its option scorers.
    public abstract class ActionWithOptions<TOption> : IAction
    {
        public List<IOptionScorer<TOption>> scorers = new List<IOptionScorer<TOption>>();

        public abstract void Execute(IAIContext context);

        public float GetScore(IAIContext context, TOption option)
        {
            float sum = 0f;
            foreach (IOptionScorer<TOption> scorer in scorers)
            {
                sum += scorer.Score(context, option);
            }
            return sum;
        }

        public TOption GetBest(IAIContext context, IEnumerable<TOption> options)
        {
            TOption best = default(TOption);
            float bestScore = float.MinValue;
            foreach (TOption option in options)
            {
                float score = GetScore(context, option);
                if (score > bestScore)
                {
                    best = option;
                    bestScore = score;
                }
            }
            return best;
        }

        public List<ScoredOption<TOption>> GetAllScores(IAIContext context, IEnumerable<TOption> options)
        {
            List<ScoredOption<TOption>> result = new List<ScoredOption<TOption>>();
            foreach (TOption option in options)
            {
                result.Add(new ScoredOption<TOption>(option, GetScore(context, option)));
            }
            return result;
        }
    }

    // Sums its scorers; a sum below the threshold counts as 0.
    public class Qualifier : IQualifier
    {
        public List<IContextualScorer> scorers = new List<IContextualScorer>();
        public float threshold;

        public Qualifier(IAction action, params IContextualScorer[] scorers)
        {
            this.action = action;
            this.scorers.AddRange(scorers);
        }

        public IAction action { get; set; }

        public virtual float Score(IAIContext context)
        {
            float sum = 0f;
            foreach (IContextualScorer scorer in scorers)
            {
                sum += scorer.Score(context);
            }
            return sum < threshold ? 0f : sum;
        }
    }

    // Always scores its fixed score: the selector's fallback.
    public class DefaultQualifier : IQualifier
    {
        public float score;

        public DefaultQualifier(IAction action, float score = 0f)
        {
            this.action = action;
            this.score = score;
        }

        public IAction action { get; set; }

        public float Score(IAIContext context)
        {
            return score;
        }
    }

    // Picks the qualifier with the highest score above the default qualifier's; as an action it runs its pick.
    public class Selector : IAction
    {
        public List<IQualifier> qualifiers = new List<IQualifier>();
        public DefaultQualifier defaultQualifier = new DefaultQualifier(null);

        public Selector Add(IQualifier qualifier)
        {
            qualifiers.Add(qualifier);
            return this;
        }

        public Selector Add(IAction action, params IContextualScorer[] scorers)
        {
            return Add(new Qualifier(action, scorers));
        }

        public IAction Select(IAIContext context)
        {
            IQualifier best = defaultQualifier;
            float bestScore = defaultQualifier.score;
            foreach (IQualifier qualifier in qualifiers)
            {
                float score = qualifier.Score(context);
                if (score > bestScore)
                {
                    best = qualifier;
                    bestScore = score;
                }
            }
            return best.action;
        }

        public void Execute(IAIContext context)
        {
            Select(context)?.Execute(context);
        }
    }

    public class UtilityAI : IUtilityAI
    {
        public Selector rootSelector = new Selector();

        public UtilityAI(string name)
        {
            this.name = name;
        }

        public Guid id { get; } = Guid.NewGuid();
        public string name { get; }

        public IAction Select(IAIContext context)
        {
            return rootSelector.Select(context);
        }
    }
}
