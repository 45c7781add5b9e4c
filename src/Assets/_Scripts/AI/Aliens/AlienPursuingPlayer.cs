/*
 * Scores pursuit of the player from the alien's amandaInterest, which each call decays and a
 * scripted attack tick can raise to 100; an attack cooldown, a recent kill or the debug switch
 * forces zero.
 */
using UnityEngine;

using Apex;
using Apex.Serialization;
using Apex.AI;
using TalvaTix;

public class AlienPursuingPlayer : ContextualScorerBase
{

  [ApexSerialization]
  public float decreasePerTick = 0.0025f;
  public override float Score(IAIContext context)
  {
    AlienContext alienContext = (AlienContext)context;

    // The decay runs before every early return, so interest keeps falling during cooldowns: 0.5
    // reaches zero after 200 calls at the default 0.0025.
    alienContext.alien.amandaInterest -= decreasePerTick;
    if (alienContext.alien.amandaInterest < 0.0f)
      alienContext.alien.amandaInterest = 0.0f;

    if (alienContext.alien.amandaAttackCooldownTimer > 0.0f)
      return 0.0f;

    if(alienContext.alien.ScriptedAmandaAttackTick())
    {
        Debug.Log(string.Format("{0} {1} t: {2}", GetType().Name, "player is amanda attack lottery winner", Time.time));
        alienContext.alien.amandaInterest = 100;
    }

    if (alienContext.alien.HasKilled)
      return 0.0f; // Cool down.

    if (ActorDebugGUI.instance != null && ActorDebugGUI.instance.amandaAttacksDisabled)
      return 0.0f;

    return alienContext.alien.amandaInterest;
  }
}
