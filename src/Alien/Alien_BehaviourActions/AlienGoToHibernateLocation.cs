// The Xeno carrying out a level's move command (CommandAlienAction Move To / Run To, scored by AlienMoveCommanded): it goes to
// the commanded location at the speed the command set, and the command ends when it is there.
using Apex.AI;

public sealed class AlienGoToHibernateLocation : ActionBase<AlienContext>
{
    public override void Execute(AlienContext context)
    {
        Alien alien = context.alien;
        alien.DebugExecutedAction(this, context);
        alien.Actor.SetNavigationSpeed(alien.goHibernateSpeed);
        alien.MoveTo(alien.hibernateLocation);
        if ((alien.hibernateLocation - alien.transform.position).sqrMagnitude <= 1f)
        {
            alien.movingTo = false;
        }
    }
}
