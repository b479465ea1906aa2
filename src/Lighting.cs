/*
 * Pulses or fades this object's light intensity each frame, with three optional timed changes
 * launched as coroutines from Start. While flashingFlg is set, intensity ramps down to minLight
 * and back up past 1 in a loop; otherwise it fades toward zero unless the keep phase holds it.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public partial class Lighting : MonoBehaviour
{
	public Light lightPower;
	public bool flashingFlg;
	public bool lightOffFlg;
	public bool lightKeepFlg;
	public bool flashFlg;
	public float lighting;
	public float minLight;
	public float keepTime;
	public float flashTimer;
	public float revOnTime;
	public float keepOnTime;
	
	public virtual void Start() {
		lightPower = this.light as Light;
		StartCoroutine(flash());
		StartCoroutine(setRev());
		StartCoroutine(keepOn());
	}
	
	public virtual void Update() {
		if (flashingFlg) {
			if (lightOffFlg) {
				lightPower.intensity -= lighting * Time.deltaTime;
				if (!(lightPower.intensity > minLight)) {
					lightOffFlg = false;
				}
			}
			else {
				lightPower.intensity += lighting * Time.deltaTime;
				if (!(lightPower.intensity <= 1)) {
					lightOffFlg = true;
				}
			}
		}
		else {
			// Fading stops at zero and pauses while the light is disabled or the keep phase holds.
			if (!(lightPower.intensity <= 0) && (lightPower.enabled && !lightKeepFlg)) {
				lightPower.intensity -= lighting * Time.deltaTime;
			}
		}
		if (lightKeepFlg && !(keepTime <= 0)) {
			keepTime -= Time.deltaTime;
			// If keepTime starts at zero or less, this check never runs and the keep phase stays
			// on.
			if (!(keepTime > 0)) {
				lightKeepFlg = false;
			}
		}
	}
	
	public virtual IEnumerator flash() {
		if (flashFlg) {
			lightPower.enabled = false;
			yield return new WaitForSeconds(flashTimer);
			lightPower.enabled = true;
		}
	}
	
	public virtual IEnumerator setRev() {
		if (!(revOnTime <= 0)) {
			yield return new WaitForSeconds(revOnTime);
			// With a negated rate, the non-flashing branch's fade becomes a rise.
			lighting = lighting * -1;
		}
	}
	
	public virtual IEnumerator keepOn() {
		if (!(keepOnTime <= 0)) {
			yield return new WaitForSeconds(keepOnTime);
			lightKeepFlg = true;
		}
	}
	
	public virtual void Main() {
	}
	
	public Lighting() {
		lighting = 1;
		flashTimer = 0.3f;
	}
}
