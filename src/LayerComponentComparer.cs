/*
 * Orders layer components by ascending LayerIndex; the static factory only returns a new comparer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LayerComponentComparer: IComparer< BaseLayerComponent > {
	public int Compare( BaseLayerComponent x, BaseLayerComponent y ) {
		return x.LayerIndex.CompareTo( y.LayerIndex );
	}
	
	public static LayerComponentComparer SortLayerComponentsByLayerIndexAscendant() {
		return new LayerComponentComparer();
	}
}
