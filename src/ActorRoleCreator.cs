/*
 * Spawns actors and keeps a count of the counted ones. Start puts one or two actors at each
 * eligible booth's watch position up to the limit, then adds 15 uncounted actors in a fixed area.
 * Every two seconds, Update may add an uncounted actor at a random create point, and it adds a
 * counted actor while the count is under a target. The count rises in CreatActor and falls through
 * the onDestroy callback each actor receives. The bus methods tween a bus in, release 50 actors
 * from it, then tween it out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ActorRoleCreator : MonoBehaviour
{
    public GameObject[] gob_actor;
    int actorNum = 0;

    int _actorNumLimmit = 50;
    public int ActorNumLimmit
    {
        set
        {
            _actorNumLimmit = value;
        }
        get
        {
            return _actorNumLimmit;
        }
    }

    [SerializeField]
    Transform[] createTrans = null;
    [SerializeField]
    Transform[] destroyTrans = null;

    const float createdelay = 2f;
    float timeCount = 0;

    [SerializeField]
    GameObject bus = null;

    void Start()
    {
        List<Booth> booths = SingleTonBase<BoothManager>.Instance.booths;
        for (int i = 0; i < booths.Count; ++i)
        {
            // This skips booths with an id above exhibitionId, and also the booth equal to it when
            // the exhibition has no items. With exhibitionId 3 and no items, booths 0 to 2 are
            // seeded and 3 is skipped.
            if (booths[i].id >= MainGame.Instance.ExhibitionInfo.exhibitionId
                && (booths[i].id > MainGame.Instance.ExhibitionInfo.exhibitionId || MainGame.Instance.ExhibitionInfo.items.Count == 0))
            {
                continue;
            }

            if (actorNum >= ActorNumLimmit)
            {
                continue;
            }

            // The integer Random.Range excludes its maximum, so each booth gets one or two actors.
            int num = UnityEngine.Random.Range(1, 3);
            for (int j = 0; j < num; ++j)
            {
                if (actorNum >= ActorNumLimmit)
                {
                    break;
                }
                CreatActor(booths[i].GetWatchPos());
            }
        }

        for (int i = 0; i < 15; ++i)
        {
            CreatActor(new Vector3(UnityEngine.Random.Range(-5.1f, 5.1f), -0.094f, UnityEngine.Random.Range(-10.4f, -11f)), true);
        }
    }

    void Update()
    {
        timeCount += Time.deltaTime;
        // The timer is reset to zero rather than reduced by the delay, so leftover time from the
        // frame is dropped.
        if (timeCount > createdelay)
        {
            timeCount = 0;

            // The integer range 0 to 2 gives 0 or 1, a 50% chance per tick.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                CreatActor(createTrans[UnityEngine.Random.Range(0, createTrans.Length)].position, true);
            }

            // The target is max(exhibitionId, min(limit, CoinRes)). With exhibitionId 5 and limit
            // 50, 20 coins gives 20 and 2 coins gives 5. At most one counted actor is added per
            // tick.
            if (actorNum < Mathf.Max(MainGame.Instance.ExhibitionInfo.exhibitionId, Mathf.Min(ActorNumLimmit, SingleTonBase<CoinManager>.Instance.CoinRes)))
            {

                CreatActor(createTrans[UnityEngine.Random.Range(0, createTrans.Length)].position);
            }
        }
    }

    public void BusMoveIn()
    {
        bus.transform.localPosition = new Vector3(8f, 0f, 0f);
        // The bus slides from local x 8 to 0 over four seconds and only starts releasing actors
        // when the tween completes.
        bus.transform.DOLocalMoveX(0, 4f).OnComplete(delegate ()
        {
            StartCoroutine(CreateBusActor());
        });
    }

    public void CreateRole()
    {
        for (int i = 0; i < 5; ++i)
        {
            CreatActor(new Vector3(UnityEngine.Random.Range(-5.1f, 5.1f), -0.094f, UnityEngine.Random.Range(-10.4f, -11f)));
        }
    }

    IEnumerator CreateBusActor()
    {
        // This local counter is separate from the actorNum field. The 50 actors come 0.2 seconds
        // apart, are counted, and are not checked against the limit.
        int actorNum = 50;
        while (actorNum > 0)
        {
            actorNum--;
            yield return new WaitForSeconds(0.2f);
            // Each actor appears within 0.5 on x and up to 0.5 ahead on z of the bus position.
            CreatActor(bus.transform.position + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), 0, UnityEngine.Random.Range(0f, 0.5f)));
        }

        yield return new WaitForSeconds(1f);
        BusMoveOut();
    }

    public void BusMoveOut()
    {
        bus.transform.localPosition = new Vector3(0f, 0f, 0f);
        bus.transform.DOLocalMoveX(-8, 4f);
    }

    void CreatActor(Vector3 position, bool bucanguan = false)
    {
        // Actors are parented under this creator.
        GameObject gob = Instantiate(gob_actor[UnityEngine.Random.Range(0, gob_actor.Length)], transform);
        gob.transform.position = position;
        ActorRoleBase roleBase = gob.GetComponent<ActorRoleBase>();
        roleBase.Bucanguan = bucanguan;
        // The callback lets the actor's move state lower actorNum; it receives the same flag so
        // uncounted actors are not subtracted.
        roleBase.onDestroy = OnActorDestroy;

        // Each actor gets its own randomly chosen exit point.
        roleBase.destroyPos = destroyTrans[UnityEngine.Random.Range(0, destroyTrans.Length)].position;

        if (!bucanguan)
        {
            actorNum++;
        }
    }

    void OnActorDestroy(bool bucanguan)
    {
        if (!bucanguan)
        {
            actorNum--;
        }
    }
}
