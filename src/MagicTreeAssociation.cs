/*
 * Serializable settings record holding a count that defaults to 1 and four flags.
 */
using System;
using UnityEngine;

[Serializable]
public class MagicTreeAssociation
{
	public int times=1;
	public bool assocOuterRing;
	public bool assocMiddleRing;
	public bool assocInnderRing;
	public bool moveOppositeToRotation;
}
