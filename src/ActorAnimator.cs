/*
 * Moves a character along a NavMeshAgent path by copying the agent's next position onto gob_trans
 * each frame, and drives the Animator integer parameters "state", "forward" and "biaoqing". Run
 * resumes the agent toward a point at a random speed and stores a callback. Update then steps the
 * transform until the XZ distance to the target is 0.1 or less. At that point it stops the agent
 * and invokes the callback, which does not fire again until another Run or an un-stop. Idle stops
 * the agent and sets state 0.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

public class ActorAnimator : MonoBehaviour
{
    public enum Forward
    {
        up = 0,
        down,
        left,
        right,
    }

    [SerializeField]
    Animator _animator = null;

    [SerializeField]
    NavMeshAgent _navAgent = null;

    [SerializeField]
    Transform gob_trans = null;

    System.Action callback;
    Vector3 targetPos;

    public void Run(Vector3 position, System.Action callback)
    {
        _navAgent.isStopped = false;
        this.callback = callback;
        targetPos = position;
        _navAgent.SetDestination(position);
        _animator.SetInteger("state", 1);
        // Random.Range with float arguments gives a speed between 0.2 and 0.4, picked afresh on
        // every Run.
        _navAgent.speed = UnityEngine.Random.Range(0.2f, 0.4f);
    }

    public void SetForward(Forward forward)
    {
        _animator.SetInteger("forward", (int)forward);
    }

    public void RandomBiaoqing(int biaoqing = 0)
    {
        _animator.SetInteger("biaoqing", biaoqing);
    }

    public void Idle()
    {
        _navAgent.isStopped = true;
        _animator.SetInteger("state", 0);
    }

    void Start()
    {
        // The agent does not rotate the object, so facing is shown only through the "forward"
        // Animator parameter.
        _navAgent.updateRotation = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!_navAgent.isStopped)
        {
            // Only x and z are compared, so a height difference between target and object cannot
            // keep the actor walking.
            if (Vector3.Distance(new Vector2(targetPos.x, targetPos.z), new Vector2(gob_trans.position.x, gob_trans.position.z)) > 0.1f)
            {
                Vector3 forward = _navAgent.nextPosition - gob_trans.position;
                SetForward(forward);
                gob_trans.position = _navAgent.nextPosition;
            }
            else
            {
                _navAgent.isStopped = true;
                callback?.Invoke();
            }
        }
    }

    public void SetForward(Vector3 forward)
    {
        // A dot product above 0.7 means within about 45 degrees of that axis. The checks run in
        // order up, down, left, and anything else falls to right. For example, a step of (0,0,1)
        // with transform.forward (0,0,1) gives 1, so the result is up. A zero step normalizes to
        // zero, matches none of the checks and gives right.
        if (Vector3.Dot(transform.forward, forward.normalized) > 0.7f)
        {
            SetForward(Forward.up);
            return;
        }
        else if (Vector3.Dot(-transform.forward, forward.normalized) > 0.7f)
        {
            SetForward(Forward.down);
            return;
        }
        else if (Vector3.Dot(-transform.right, forward.normalized) > 0.7f)
        {
            SetForward(Forward.left);
            return;
        }
        SetForward(Forward.right);
    }

    public Vector3 GetPosition()
    {
        return gob_trans.position;
    }
}
