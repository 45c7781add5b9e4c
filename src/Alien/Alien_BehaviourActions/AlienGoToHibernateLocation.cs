// The Xeno carrying out a level's command (CommandAlienAction Move To / Run To, scored by AlienMoveCommanded; Hide, scored by
// AlienHibernating): it goes to the commanded location at the speed the command set, and a move command ends when it is there; a
// hiding Xeno stays there until told to stop. Held by Alien.WaitFor (at speed 0), it stays where it stands.
using Apex.AI;

public sealed class AlienGoToHibernateLocation : ActionBase<AlienContext>
{
    public override void Execute(AlienContext context)
    {
        Alien alien = context.alien;
        alien.DebugExecutedAction(this, context);
        if (alien.hibernating && context.navAgent.speed <= 0f)
        {
            return;
        }
        alien.Actor.SetNavigationSpeed(alien.goHibernateSpeed);
        alien.MoveTo(alien.hibernateLocation);
        if ((alien.hibernateLocation - alien.transform.position).sqrMagnitude <= 1f)
        {
            alien.movingTo = false;
        }
    }
}
