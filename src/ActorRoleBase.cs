/*
 * A string-keyed state machine for actors: states are registered by name, SetState exits the
 * current one and enters the new one, and Update forwards each frame to the current state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActorRoleBase : MonoBehaviour
{
    /// <summary>
    /// Set by the creator right after instantiation. When true, the actor is not counted against
    /// the creator's actor number and gets no booth targets.
    /// </summary>
    public bool Bucanguan { get; set; }

    private Dictionary<string, IActorState> states = new Dictionary<string, IActorState>();
    private IActorState currentState;

    public System.Action<bool> onDestroy;
    public Vector3 destroyPos;

    public void RegisterState(string stateName, IActorState state)
    {
        // Dictionary.Add throws if the same name is registered twice.
        states.Add(stateName, state);
    }

    protected virtual void Update()
    {
        currentState.Update();
    }

    protected void SetState(string stateName)
    {
        IActorState state;
        // An unknown name leaves the current state unchanged, and neither Exit nor Enter is
        // called.
        if (states.TryGetValue(stateName, out state))
        {
            if (currentState != null)
            {
                currentState.Exit();
            }
            currentState = state;
            currentState.Enter();
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        
    }
}
