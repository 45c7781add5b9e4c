using System.Collections.Generic;
using UnityEngine;

using TalvaTix;
using Apex;
using Apex.Serialization;
using Apex.AI;

public class ShouldStayHiding : ContextualScorerBase<NPCContext>
{
  static readonly Dictionary<NPC, float> lastTicTimes = new Dictionary<NPC, float>();
  float minimumSelfHidingTimeInSeconds = 10f;
  float alienIsCloseTreshold = 6.1f;
  public override float Score(NPCContext context)
  {
    float result = InnerEval(context);

    // flag if we returned a sigificant score of wanting to stay locked in hiding
    context.wasLockedHidingLast = result > 0.1f;

    // ensure hiding command not backlogged and double triggering
    context.npc.Actor.hideCommandButtonPressUnProcessed = false;

    return result;
  }

  private float InnerEval(NPCContext context)
  {
    const float maxDelta = 2f;
    float lastTicTime;
    if (!lastTicTimes.TryGetValue(context.npc, out lastTicTime))
      lastTicTime = -100f;
    float delta = Time.time - lastTicTime;
    lastTicTimes[context.npc] = Time.time;
    if (delta > maxDelta)
      delta = 1.0f;


    if (context.recentHidingThought == null)
      return 0f;

    // in this case we want to get out for sure!
    if (context.recentHidingThought.chosenHidingSpot == null || context.recentHidingThought.chosenHidingSpot.currentOccupierInside == null)
    {
      if (context.recentHidingThought.gotThoughBecauseAmandaCommand) // this has priority
      {
        return 0.0f;
      }
      else
      {
        return score;
      }

    }

    // if the NPC recently wanted to hide because the human wanted to, then hide lock it
    if (context.recentHidingThought.gotThoughBecauseAmandaCommand)
    {   
      return context.npc.HideCommandFromPCActive ? score : 0.0f;
    }

    // rest is if free will hide lock behavior 
    // (going to spots and deciding ourselves to quit or stay hiding)

    float timeHiding = context.TimeBeenInHidingSpot;
    Vector3 alienPos = Alien.current.transform.position;
    Vector3 npcPos = context.npc.transform.position;
    bool alienIsClose = Vector3.Distance(alienPos, npcPos) < alienIsCloseTreshold;
    
    bool alienCanSeeExit = CheckAlienCanSeeExit(context);

    context.recentHidingThought.arbitraryResettableGetOutTimer += delta;

    // restart timer while alien is close or can see the exit
    if (alienIsClose || alienCanSeeExit)
    {
      context.recentHidingThought.arbitraryResettableGetOutTimer = 0.0f;
    }

    bool ownDecisionWantsToQuit = context.recentHidingThought.arbitraryResettableGetOutTimer > minimumSelfHidingTimeInSeconds;

    if (!context.recentHidingThought.gotThoughBecauseAmandaCommand)
      context.UpdateDangerLevel(10.1f - ( (context.recentHidingThought.arbitraryResettableGetOutTimer / minimumSelfHidingTimeInSeconds) * 4.0f), false);

    if(context.tempBlackListedHidingSpots.Contains(context.recentHidingThought.chosenHidingSpot))
    {
      Debug.Log("YO GET OUT");
      return 0.0f;
    }

    if (ownDecisionWantsToQuit == false && !context.recentHidingThought.gotThoughBecauseAmandaCommand)
    {
      return score;
    }

    if(alienIsClose)
      return score;

    if (alienCanSeeExit)
      return score;

    return 0.0f;    
  }

  

  private bool CheckAlienCanSeeExit(NPCContext inContext)
  {
    ActorMountable targetMountable = inContext.npc.Actor.Mounter.targetMountable;
    Vector3 exitPos = targetMountable.entryAnchor.position;
    bool alienCanSeeExit = Alien.current.CanYouSee(exitPos, 22f);

    return alienCanSeeExit;
  }
}
