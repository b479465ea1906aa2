/*
 * Outcomes of activating a profile by name: success, empty name, or name not found.
 */
using UnityEngine;

public enum ActivateProfileResultEnum {

	Succefull = 1,


	/// <summary>
	/// Neni zadano zadne jmeno.
	/// </summary>
	EmptyName = 2,

	/// <summary>
	/// Profil nebyl nalezen.
	/// </summary>
	NameNotFound = 3
}
