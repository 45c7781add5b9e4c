/*
 * An action that only reports its own execution through the alien's debug hook.
 */
using Apex.AI;

public sealed class DoingXenoKillProxy : ActionBase
{
    public override void Execute(IAIContext context)
    {
        (context as AlienContext).alien.DebugExecutedAction(this, context);
    }
}
