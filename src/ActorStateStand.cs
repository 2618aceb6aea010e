/*
 * The watching pause at a booth. On entry it stops, faces up and sets expression 1 or 2 for booths
 * below exhibitionId, and 3 or 4 otherwise. After more than three seconds it switches to move.
 * Leaving clears the expression and spawns a coin where the actor stands.
 */
using System;
using UnityEngine;

public class ActorStateStand : IActorState
{
    ActorRoleAIController actorRole;
    float timeCount;

    public ActorStateStand(ActorRoleAIController actorRole)
    {
        this.actorRole = actorRole;
    }

    public void Enter()
    {
        actorRole.actorAnimator.Idle();

        actorRole.actorAnimator.SetForward(ActorAnimator.Forward.up);
        if (actorRole.boothId < MainGame.Instance.ExhibitionInfo.exhibitionId)
        {
            actorRole.actorAnimator.RandomBiaoqing(UnityEngine.Random.Range(1, 3));
        }
        else
        {
            actorRole.actorAnimator.RandomBiaoqing(UnityEngine.Random.Range(3, 5));
        }
        timeCount = 0;
    }

    public void Exit()
    {
        actorRole.actorAnimator.RandomBiaoqing(0);
        SingleTonBase<CoinManager>.Instance.CreateCoin(actorRole.actorAnimator.GetPosition());
    }

    public void Update()
    {
        timeCount += Time.deltaTime;
        if (timeCount > 3f)
        {
            actorRole.Move();
        }
    }
}
