/*
 * Four quarter-turn states whose values equal their angle in degrees, so (int)Rotation_270 gives
 * 270.
 */
using UnityEngine;

public enum FourRotationStateEnum {

	Rotation_0 	= 0,

	Rotation_90 	= 90,

	Rotation_180 	= 180,

	Rotation_270 	= 270
}
