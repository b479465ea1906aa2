/*
 * Plays a movie-like effect on a plane in one of two modes, chosen by
 * UseStaticAnimationsOnAnDroidIOS. In the static mode, PlayMovieTexture turns the absolute cue
 * times in AlternativeAnimTiming into per-step delays. Update then counts frame time against those
 * delays and pushes the matching texture from AlternativeAnimTextures to the controller, while
 * TrueDurationValue bounds the whole run and either restarts or stops it. In the other mode,
 * playback is handed to the controller's play and stop calls. Sound starts and stops with
 * playback, and Loop and SliceAmount changes are forwarded when the controller is a
 * PlaneMovieTextureObjectControll.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class PlaneMovieTextureObject : PlaneObjectVisual {

    [SerializeField]
    private bool _loop = false;
    [SerializeField]
    private string _soundAudioItem = string.Empty;
    [SerializeField]
    private float _sliceAmount = 0.5f;
    [SerializeField]
    private bool _playOnStart = false;
    [SerializeField]
    private float _overridenDurationValue = 0.0f;

    [SerializeField]
    private bool _useStaticAnimationsOnAnDroidIOS = true;
    [SerializeField]
    private List<Texture2D> _alternativeAnimTextures = new List<Texture2D>();
    [SerializeField]
    private List<float> _alternativeAnimTiming = new List<float>();

    /// <summary>
    /// Per-step delays rebuilt by PlayMovieTexture from the absolute cue times, indexed in step
    /// with AlternativeAnimTextures.
    /// </summary>
    private List<float> _timingForUpdateFunction = new List<float>();

    private bool _isPlaying = false;
    /// <summary>
    /// Index of the next texture to show; -1 means every cue of the current run has fired, and no
    /// more swaps happen until it is set back to 0.
    /// </summary>
    private int _timingForUpdateIndex;

    /// <summary>
    /// Time since the last texture swap; _totalElapsedTime instead measures the whole run against
    /// TrueDurationValue.
    /// </summary>
    private float _elapsedTime;
    private float _totalElapsedTime;

    private List<float> TimingForUpdateFunction {
        get {
            if (_timingForUpdateFunction == null) {
                _timingForUpdateFunction = new List<float>();
            }
            return _timingForUpdateFunction;
        }
    }

    private int TimingForUpdateIndex {
        get {
            return _timingForUpdateIndex;
        }
        set {
            _timingForUpdateIndex = value;
        }
    }
    

    #region Getter & Setter

    public bool UseStaticAnimationsOnAnDroidIOS {
        get {
            return this._useStaticAnimationsOnAnDroidIOS;
        }
        set {
            this._useStaticAnimationsOnAnDroidIOS = value;
        }
    }

    public float TotalElapsedTime {
        get {
            return this._totalElapsedTime;
        }
        set {
            this._totalElapsedTime = value;
        }
    }

    public float ElapsedTime {
        get {
            return this._elapsedTime;
        }
        private set {
            this._elapsedTime = value;
        }
    }

    public List<Texture2D> AlternativeAnimTextures {
        get {
            if (this._alternativeAnimTextures == null) {
                this._alternativeAnimTextures = new List<Texture2D>();
            }
            return this._alternativeAnimTextures;
        }
        private set {
            this._alternativeAnimTextures = value;
        }
    }

    public List<float> AlternativeAnimTiming {
        get {
            if (this._alternativeAnimTiming == null) {
                this._alternativeAnimTiming = new List<float>();
            }
            return this._alternativeAnimTiming;
        }
        private set {
            this._alternativeAnimTiming = value;
        }
    }

    public bool IsPlaying {
        get {
            return this._isPlaying;
        }
        private set {
            this._isPlaying = value;
        }
    }

    public bool Loop {
        get {
            return this._loop;
        }
        set {
            this._loop = value;
            // Every assignment, including the self-assignment in Start, re-sends the loop flag to
            // the controller along with the current scene state.
            if (ObjectControll is PlaneMovieTextureObjectControll) {
                (ObjectControll as PlaneMovieTextureObjectControll).NewMovieTextureInit(_loop, LayerSystemCache.NowInScene);
            }
        }
    }

    public string SoundAudioItem {
        get {
            return _soundAudioItem;
        }
        set {
            if (value == null) {
                return;
            }
            _soundAudioItem = value;
        }
    }

    public float SliceAmount {
        get {
            return _sliceAmount;
        }
        set {
            // Clamped to the range 0 to 1 before storing, so 1.4 becomes 1 and -0.2 becomes 0, and
            // the controller only receives values in that range.
            _sliceAmount = Mathf.Clamp01(value);

            if (ObjectControll is PlaneMovieTextureObjectControll) {
                (ObjectControll as PlaneMovieTextureObjectControll).NewSliceAmount(_sliceAmount, LayerSystemCache.NowInScene);
            }
        }
    }

    public bool PlayOnStart {
        get {
            return this._playOnStart;
        }
        set {
            this._playOnStart = value;
        }
    }

    public float TrueDurationValue {
        get {
            return this._overridenDurationValue;
        }
        set {
            // Negative durations are stored as 0, which is the value Start warns about.
            this._overridenDurationValue = Mathf.Max(0.0f, value);
        }
    }

    #endregion

    protected override void Start() {
        base.Start();

        if (TrueDurationValue == 0.0f) {
            Debug.LogWarning("MovieTexture " + this.name + " does not have set TruDurationValue!");
        }

        if (AlternativeAnimTextures.Count != AlternativeAnimTiming.Count) {
            Debug.LogWarning("MovieTexture " + this.name + " does not have the same count in AlterAnim textures and timing!");
        }

        // Re-applies the serialized loop value through the setter so the controller is initialised
        // with it when the object starts.
        this.Loop = Loop;

        if (PlayOnStart) {
            PlayMovieTexture();
        }
    }

    protected override void Update() {
        base.Update();

        // Only the static mode is driven from here; the other mode is left to the controller.
        if (!IsPlaying) {
            return;
        }
        if (!UseStaticAnimationsOnAnDroidIOS) {
            return;
        }

        // Whole-run clock: once it reaches TrueDurationValue, a looping run restarts from the
        // first cue and a non-looping run stops. With TrueDurationValue at 0, this fires on the
        // first playing frame.
        TotalElapsedTime += Time.deltaTime;
        if (TotalElapsedTime >= TrueDurationValue) {
            if (Loop) {
                TimingForUpdateIndex = 0;
                TotalElapsedTime = 0.0f;
            }
            else {
                StopMovieTexture();
            }
        }

        // Both lists are read with the same index, so cue playback is skipped entirely while their
        // lengths differ.
        if (AlternativeAnimTextures.Count != AlternativeAnimTiming.Count) {
            return;
        }

        if (TimingForUpdateIndex >= 0 && TimingForUpdateFunction.Count > 0) {
            ElapsedTime += Time.deltaTime;
            // Subtracting the delay rather than zeroing carries a long frame's overshoot into the
            // next step. With delays 0.5, 0.7 and 0.8, the swaps land 0.5 s, 1.2 s and 2.0 s into
            // the run.
            if (ElapsedTime >= TimingForUpdateFunction[TimingForUpdateIndex]) {
                ElapsedTime -= TimingForUpdateFunction[TimingForUpdateIndex];

                PlaneMovieTextureObjectControll cont = ObjectControll as PlaneMovieTextureObjectControll;
                if (cont != null) {
                    cont.UpdateAlternativeTextureToMaterial(AlternativeAnimTextures[TimingForUpdateIndex], LayerSystemCache.NowInScene);
                }

                if (TimingForUpdateIndex == TimingForUpdateFunction.Count - 1) {
                    // After the last cue, the index becomes -1 and the check above treats the run
                    // as finished. Only a loop restart, PlayMovieTexture or StopMovieTexture sets
                    // the index back to 0.
                    TimingForUpdateIndex = -1;
                    ElapsedTime = 0.0f;
                }
                else {
                    ++TimingForUpdateIndex;
                }
             }
        }
    }

    public override bool CollisionOccured(Vector3 worldPointOfCollision) {
        return base.CollisionOccured(worldPointOfCollision);
    }

    public void PlayMovieTexture() {
        AudioManager.PlaySound(SoundAudioItem);
        if(UseStaticAnimationsOnAnDroidIOS) {

            ElapsedTime = 0.0f;
            TotalElapsedTime = 0.0f;
            TimingForUpdateIndex = 0;
            TimingForUpdateFunction.Clear();

            if (AlternativeAnimTiming.Count == 0) {

            }
            else if (AlternativeAnimTiming.Count == 1) {
                TimingForUpdateFunction.Add(AlternativeAnimTiming[0]);

            }
            else {
                // Converts absolute cue times into gaps: cues 0.5, 1.2 and 2.0 become delays 0.5,
                // 0.7 and 0.8. Cues out of ascending order produce negative delays, which fire on
                // the next frame.
                TimingForUpdateFunction.Add(AlternativeAnimTiming[0]);

                for (int cnt = 0; cnt < AlternativeAnimTiming.Count - 1; cnt++) {
                    TimingForUpdateFunction.Add(AlternativeAnimTiming[cnt + 1] - AlternativeAnimTiming[cnt]);
                }
            }

            if (ObjectControll is PlaneMovieTextureObjectControll) {
                (ObjectControll as PlaneMovieTextureObjectControll).MovieValidTexture(false, LayerSystemCache.NowInScene);
            }
        }
        else {
            if (ObjectControll is PlaneMovieTextureObjectControll) {
                (ObjectControll as PlaneMovieTextureObjectControll).MovieTexturePlay(LayerSystemCache.NowInScene);
            }
        }

        this.IsPlaying = true;
    }

    public void StopMovieTexture() {
        AudioManager.StopSound(SoundAudioItem);
        // Static mode only clears its timers and cues; the controller's stop call is reached only
        // in the other mode.
        if (UseStaticAnimationsOnAnDroidIOS) {

            ElapsedTime = 0.0f;
            TotalElapsedTime = 0.0f;
            TimingForUpdateIndex = 0;
            TimingForUpdateFunction.Clear();
        }
        else {
            if (ObjectControll is PlaneMovieTextureObjectControll) {
                (ObjectControll as PlaneMovieTextureObjectControll).MovieTextureStop(LayerSystemCache.NowInScene);
            }
        }

        this.IsPlaying = false;
    }

    /// <summary>
    /// Stop runs before play, so the sound and all timers start again from zero.
    /// </summary>
    public void ResetMovieTexture() {
        StopMovieTexture();
        PlayMovieTexture();
    }

    public float GetMovieTextureDuration() {
        // A looping movie with no duration set returns a small positive value instead of 0; a
        // non-looping one returns its stored duration, even when that is 0.
        if (Loop) {
            if (TrueDurationValue == 0.0f) {
                return 0.01f;
            }
        }

        return TrueDurationValue;
    }
}
