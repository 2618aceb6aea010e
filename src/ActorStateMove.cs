/*
 * Chooses booths for an actor to visit, one per move state. The list is built once, when the
 * controller registers this state in Start. CreatActor sets Bucanguan right after Instantiate,
 * before Start runs, so the flag is already in place here. Each Enter walks to a random remaining
 * booth's watch position and goes idle on arrival. When none remain, it walks to destroyPos and
 * destroys the actor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActorStateMove : IActorState
{
    ActorRoleAIController actorRole;

    List<Booth> targets;
    Booth currentTarget;

    public ActorStateMove(ActorRoleAIController actorRole)
    {
        this.actorRole = actorRole;

        targets = new List<Booth>();
        if (!actorRole.Bucanguan)
        {
            targets.AddRange(SingleTonBase<BoothManager>.Instance.booths);
            for (int i = targets.Count - 1; i >= 0; --i)
            {
                // This is the same eligibility rule the creator uses: booths above exhibitionId,
                // and the current booth when it has no items, are dropped.
                if (targets[i].id > MainGame.Instance.ExhibitionInfo.exhibitionId
                    || (targets[i].id == MainGame.Instance.ExhibitionInfo.exhibitionId && MainGame.Instance.ExhibitionInfo.items.Count == 0))
                {
                    targets.RemoveAt(i);
                }
            }
            targets.Sort(delegate (Booth t1, Booth t2)
            {
                return UnityEngine.Random.Range(-1, 2);
            });
        }
    }

    public void Enter()
    {
        if (targets.Count > 0)
        {
            int rand = UnityEngine.Random.Range(0, targets.Count);
            actorRole.boothId = targets[rand].id;
            actorRole.actorAnimator.Run(targets[rand].GetWatchPos(), delegate ()
            {
                actorRole.Idle();
            });
            currentTarget = targets[rand];
            // Removing the booth means each booth is visited at most once before the actor leaves.
            targets.RemoveAt(rand);
        }
        else
        {
            // The creator's count drops as soon as the exit walk begins, not when the object is
            // destroyed.
            actorRole.onDestroy?.Invoke(actorRole.Bucanguan);

            actorRole.actorAnimator.Run(actorRole.destroyPos, delegate ()
            {
                actorRole.Destroy();
            });

            currentTarget = null;
        }
    }

    public void Exit()
    {
        if (currentTarget != null)
        {
            actorRole.actorAnimator.SetForward(currentTarget.transform.position);
        }
    }

    public void Update()
    {
        
    }
}
