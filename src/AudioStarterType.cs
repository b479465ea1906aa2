/*
 * Tells whether a started audio clip counts as music or as sound.
 */
using UnityEngine;

public enum AudioStarterType{
    Music,
    Sound,
}
