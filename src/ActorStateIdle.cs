/*
 * A brief pause: on entry it stops the agent and faces up, and once more than one second has built
 * up from frame times, it switches the actor to the stand state.
 */
using UnityEngine;

public class ActorStateIdle : IActorState
{
    ActorRoleAIController actorRole;
    float timeCount;

    public ActorStateIdle(ActorRoleAIController actorRole)
    {
        this.actorRole = actorRole;
    }

    public void Enter()
    {
        actorRole.actorAnimator.Idle();

        actorRole.actorAnimator.SetForward(ActorAnimator.Forward.up);

        timeCount = 0;
    }

    public void Exit()
    {
        
    }

    public void Update()
    {
        timeCount += Time.deltaTime;
        if (timeCount > 1f)
        {
            actorRole.Stand();
        }
    }
}
