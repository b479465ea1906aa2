/*
 * Holds the selected category, item and sub item indices for AudioManager.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioManagerSelection
{
	public int AudioCategoryIndex = 0;
	public int AudioItemIndex = 0;
	public int AudioSubItemIndex = 0;
}
