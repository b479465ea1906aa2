/*
 * Commands for a movie texture: play, stop, reset, set looping, or set its sound audio item.
 */
using UnityEngine;

public enum ControlMovieTextureEnum {
    Play,
    Stop,
    Reset,
    SetLoop,
    SetSoundAudioItem,
}
