/*
 * Spins its transform and moves it each frame, using per-second rates scaled by deltaTime. With
 * randomFlg set, Start replaces each rotation rate with a random value between its negative and
 * its positive.
 */
using UnityEngine;
using System;

[Serializable]
public partial class ParticleAction : MonoBehaviour
{
	public Transform thisTrs;
	public bool randomFlg;
	public bool rotOffFlg;
	public bool moveRndFlg;
	public bool moveOnFlg;
	public Vector3 setRot;
	public Vector3 spdVec3;
	public float speed;
	
	public virtual void Start() {
		thisTrs = this.transform;
		if (randomFlg) {
			setRot.x = UnityEngine.Random.Range(-setRot.x, setRot.x);
			setRot.y = UnityEngine.Random.Range(-setRot.y, setRot.y);
			setRot.z = UnityEngine.Random.Range(-setRot.z, setRot.z);
		}
	}
	
	public virtual void Update() {
		if (!rotOffFlg) {
			thisTrs.Rotate(new Vector3(
				setRot.x * Time.deltaTime,
				setRot.y * Time.deltaTime,
				setRot.z * Time.deltaTime));
		}
		if (moveRndFlg) {
			thisTrs.Translate(new Vector3(
				spdVec3.x * Time.deltaTime,
				spdVec3.y * Time.deltaTime,
				spdVec3.z * Time.deltaTime));
		}
		else {
			if (moveOnFlg) {
				// Translate uses local axes, so at the default speed of 5 the object advances 5
				// units per second in the direction it faces.
				thisTrs.Translate(new Vector3(0, 0, Time.deltaTime * speed));
			}
		}
	}
	
	public virtual void Main() {
	}
	
	public ParticleAction() {
		speed = 5;
	}
}
