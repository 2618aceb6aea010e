/*
 * Binds the three actor states to string keys and starts the actor moving. Idle, Move and Stand
 * are the switches the states call on one another.
 */
using UnityEngine;

public class ActorRoleAIController : ActorRoleBase
{
    public const string STATE_STAND = "STATE_STAND";
    public const string STATE_IDLE = "STATE_IDLE";
    public const string STATE_MOVE = "STATE_MOVE";

    public ActorAnimator actorAnimator;
    public int boothId;

    void Start()
    {
        actorAnimator = GetComponent<ActorAnimator>();

        RegisterState(STATE_STAND, new ActorStateStand(this));
        RegisterState(STATE_IDLE, new ActorStateIdle(this));
        RegisterState(STATE_MOVE, new ActorStateMove(this));
        // This call has to come after the registrations, because SetState silently ignores names
        // that have not been registered.
        SetState(STATE_MOVE);
    }

    public void Idle()
    {
        SetState(STATE_IDLE);
    }

    public void Move()
    {
        SetState(STATE_MOVE);
    }

    public void Stand()
    {
        SetState(STATE_STAND);
    }
}
