/*
 * Schedules this object's destruction time seconds after Start, then disables the component.
 */
using UnityEngine;
using System;

[Serializable]
public partial class ThisDestroy : MonoBehaviour
{
	public float time;
	
	public virtual void Start() {
		Destroy(this.gameObject, time);
		this.enabled = false;
	}
	
	public virtual void Update() {
	}
	
	public virtual void Main() {
	}
	
	public ThisDestroy() {
		time = 1;
	}
}
