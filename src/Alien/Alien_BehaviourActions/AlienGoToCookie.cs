// The Xeno drawn by a lure (AlienWantsCookie): it goes to the cookie it noticed, at investigation speed; XenoCookies has it eat
// the cookie when it gets there.
using Apex.AI;

public sealed class AlienGoToCookie : ActionBase<AlienContext>
{
    public override void Execute(AlienContext context)
    {
        context.alien.DebugExecutedAction(this, context);
        if (MendelTools.XenoCookies.RecentCookie != null)
        {
            context.alien.Actor.SetNavigationSpeed(context.alien.investigationSpeed);
            context.alien.MoveTo(MendelTools.XenoCookies.RecentCookie.transform.position);
        }
    }
}
