using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the game's components: the engine's messages as overridable hooks, and an Invoke that
/// takes the method itself rather than its name.
/// </summary>
public class BaseBehaviour : MonoBehaviour
{
    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    /// <summary>
    /// Calls the method after the given seconds of game time, unless this object is disabled or
    /// destroyed first.
    /// </summary>
    public void Invoke(Action method, float time)
    {
        StartCoroutine(InvokeAfter(method, time));
    }

    private IEnumerator InvokeAfter(Action method, float time)
    {
        yield return new WaitForSeconds(time);
        method();
    }
}
