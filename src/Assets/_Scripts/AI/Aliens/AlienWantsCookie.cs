using static MendelTools;
using TalvaTix;
using TalvaTix.Utilities;
using UnityEngine;
using Apex.AI;

public class AlienWantsCookie : ContextualScorerBase
{
  public override float Score(IAIContext context)
  {
    if (XenoCookies.Initialized)
    {
      if (XenoCookies.RecentCookie != null)
      {
        if (MendelDebug.DoHeavyLogging)
        {
          Debug.Log("ALIEN: wants to go to cookie " + XenoCookies.RecentCookie.name, XenoCookies.RecentCookie);
        }
        return score;
      }
      else
      {
        if (XenoCookies.GetCookie(Alien.current.transform.position) != null)
        {
          Debug.Log("ALIEN: Seeing " + XenoCookies.RecentCookie.name, XenoCookies.RecentCookie);
          return score;
        }
      }
    }
    return 0f;
  }
}
