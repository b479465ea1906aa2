using System;
using UnityEngine;

[Serializable]
public abstract class BaseGraphPart : ScriptableObject
{
    public virtual void OnEnable()
    {
        base.hideFlags = HideFlags.NotEditable;
        InitialiseGraphPart();
    }

    public virtual void OnDisable()
    {

    }

    public virtual void OnDestroy()
    {

    }

    protected virtual void InitialiseGraphPart()
    {
       //This one will be called when OnEnable is called
    }
}
