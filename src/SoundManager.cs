/*
 * A single music and volume controller that lasts across scenes. The first instance becomes
 * SoundManager.Mixer and is kept on scene loads, and later copies destroy their GameObject. It
 * swaps looping clips on one AudioSource, and FimScene plays clip 0 once. It sets the mixer's
 * "MasterVol" and "FXVol" parameters, and muting saves the current volume so that unmuting can
 * restore it.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour{

    public static SoundManager Mixer;

    private AudioSource _source;

    /// <summary>
    /// [0] is the -80 dB mute level, [1] the saved master volume and [2] the saved FX volume.
    /// </summary>
    private float[] _vols = new float[3];

    [SerializeField]
    private AudioMixer _master;
    [SerializeField]

    private AudioMixerSnapshot[] _audioSnaps;

    [SerializeField]
    private AudioClip[] _clips;



    void Awake(){
        if (Mixer == null)
        {
            Mixer = this;
            DontDestroyOnLoad(this);

        }else{
            Destroy(gameObject);
        }
        _vols[0] = -80f;
        _source = GetComponent<AudioSource>();
    }

    public void PlayClip(int clip){

        if (clip == -1)
        {
            _source.loop = true;
            _source.Stop();
            // Random.Range with int arguments excludes the maximum, so this picks clip 2 or clip
            // 3.
            _source.clip = _clips[Random.Range(2, 4)];
            _source.Play();
        }else{
            _source.loop = true;
            _source.Stop();
            _source.clip = _clips[clip];
            _source.Play();
        }
    }

    public void FimScene(){
        _source.loop = false;
        _source.Stop();
        _source.clip = _clips[0];
        _source.Play();
    }

    public void SetMasterVol(float _vol){
        _master.SetFloat("MasterVol", _vol);
    }

    public void SetFXVol(float _vol){
        _master.SetFloat("FXVol", _vol);
    }

    public void MuteMaster(bool _isMute, float _vol){

        if (_isMute){
            _vols[1] = _vol;
            _master.SetFloat("MasterVol", _vols[0]);
        }else{
            // Unmuting ignores _vol and restores the value saved at the last mute. If nothing was
            // ever muted, the saved value is 0, so the volume is set to 0 dB.
            _master.SetFloat("MasterVol", _vols[1]);
        }
    }

    public void MuteFX(bool _isMute, float _vol){

        if (_isMute){
            _vols[2] = _vol;
            _master.SetFloat("FXVol", _vols[0]);
        }else{
            
            _master.SetFloat("FXVol", _vols[2]);
        }
    }
}
