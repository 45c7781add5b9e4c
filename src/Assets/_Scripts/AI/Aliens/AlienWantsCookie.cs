/*
 * Returns the configured score when the cookie system is initialized and either a recent cookie is
 * set or a lookup at the current alien's position finds one; otherwise it returns zero.
 */
using static MendelTools;
using TalvaTix;
using TalvaTix.Utilities;
using UnityEngine;
using Apex.AI;

public class AlienWantsCookie : ContextualScorerBase
{
  public override float Score(IAIContext context)
  {
    if (MendelTools.XenoCookies.Initialized)
    {
      if (MendelTools.XenoCookies.RecentCookie != null)
      {
        if (MendelDebug.DoHeavyLogging)
        {
          // This branch logs only under heavy logging, while the lookup branch logs on every hit.
          Debug.Log("ALIEN: wants to go to cookie " + MendelTools.XenoCookies.RecentCookie.name, MendelTools.XenoCookies.RecentCookie);
        }
        return score;
      }
      else
      {
        if (MendelTools.XenoCookies.GetCookie(Alien.current.transform.position) != null)
        {
          Debug.Log("ALIEN: Seeing " + MendelTools.XenoCookies.RecentCookie.name, MendelTools.XenoCookies.RecentCookie);
          return score;
        }
      }
    }
    return 0f;
  }
}
