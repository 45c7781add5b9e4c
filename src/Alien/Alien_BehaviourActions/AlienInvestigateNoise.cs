// The Xeno's reaction to a noise it hears (AlienHearsNoise): it heads for the noise at investigation speed; Alien.FixedUpdate
// ends the observation once it is there.
using Apex.AI;

public sealed class AlienInvestigateNoise : ActionBase<AlienContext>
{
    public override void Execute(AlienContext context)
    {
        context.alien.DebugExecutedAction(this, context);
        context.alien.Actor.SetNavigationSpeed(context.alien.investigationSpeed);
        context.alien.MoveTo(context.alien.NoiseObservationPosition);
    }
}
