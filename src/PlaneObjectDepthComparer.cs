using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Orders plane objects by world z, smallest first. The camera sits at negative z looking toward +z, so the object nearest to the camera comes first.
/// </summary>
public class PlaneObjectDepthComparer: IComparer< PlaneObject > {
	public int Compare( PlaneObject x, PlaneObject y ) {
		return x.transform.position.z.CompareTo( y.transform.position.z );
	}
	
	public static IComparer< PlaneObject > SortPlaneObjectsByRealDepthAscendant() {
		return new PlaneObjectDepthComparer();
	}
}
