/*
 * Serializable record that pairs an item descriptor with collected and placed flags, both false at
 * first.
 */
using UnityEngine;
[System.Serializable]
public class FAPCurrentItemDescriptor {
	public FAPItemDescriptor fapItemDesscriptor;
	public bool collected = false;
	public bool placed = false;
	
}
