/*
 * Plays the game's sound effects and its three background music tracks through one scene-wide
 * instance reached via Instance. Each public effect method passes its inspector-assigned clip to
 * MakeSound, which plays it as a one-shot at this object's position, so effects can overlap
 * freely. The music tracks play instead on AudioSources owned by scene objects that Awake finds by
 * name, so Awake must run before any music Play or Stop call. MuteSound silences effects and music
 * together through the global listener.
 */
using UnityEngine;

/// <summary>
/// Singleton to play sound effects
/// </summary>
public class SoundEffectsHelper : MonoBehaviour
{
    /// <summary>
    /// Singleton
    /// </summary>
    public static SoundEffectsHelper Instance;

    /// <summary>
    /// Clips are assigned in the inspector, and each one is played by a single public method below;
    /// a clip left unassigned is not checked before it is played.
    /// </summary>
    public AudioClip blipSound;
    public AudioClip bonusSound;
    public AudioClip cancelSound;
    public AudioClip gameoverSound;
    public AudioClip holdSound;
    public AudioClip jackpotSound;
    public AudioClip nudgesSound;
    public AudioClip reelSound;
    public AudioClip trailHeldSound;
    public AudioClip winCashSound;
    public AudioClip winCash2Sound;
    public AudioClip pickSound;
    public AudioClip thunderstorm;
    public AudioClip exchangeSound;
    public AudioClip loseSound;
    public AudioClip yesSound;
    public AudioClip addToBankSound;
    public AudioClip addToTrailSound;
    public AudioClip boardMove;
    public AudioClip noSound;
    public AudioClip extraLifeSound;
    public AudioClip questionSound;
    public AudioClip wolfWhistleSound;
    public AudioClip featureStartSound;
    public AudioClip holdActiveSound;
    public AudioClip questionPickedSound;
    public AudioClip winSelectSound;
    public AudioClip winCashPotSound;
    public AudioClip winCashTrailSound;
    public AudioClip insertCoinSound;
    public AudioClip blip3Sound;
    public AudioClip blip4Sound;
    public AudioClip dongSound;
    public AudioClip addNudgeSound;
    public AudioClip addHeartSound;
    public AudioClip startToAddNudgesSound;
    public AudioClip openCoffinSound;
    public AudioClip draculaFeatureSound;
    public AudioClip addBonusSound;
    public AudioClip startTrailAnimSound;
    public AudioClip invincibleSound;

    /// <summary>
    /// Awake fills these from the scene objects named NudgeMusic, FeatureMusic and GambleMusic, and
    /// the music methods use only the AudioSource references.
    /// </summary>
    private GameObject nudgeMusic;
    private AudioSource nudgeMusicSource;
    private GameObject featureMusic;
    private AudioSource featureMusicSource;
    private GameObject gambleMusic;
    private AudioSource gambleMusicSource;

    /// <summary>
    /// Awake runs before Start, so scripts in the same scene can use Instance from their Start
    /// methods. A second instance only logs an error and then replaces Instance, so the helper that
    /// woke most recently is the one every caller reaches.
    /// </summary>
    private void Awake()
    {
        // Register the singleton
        if (Instance != null)
        {
            Debug.LogError("Multiple instances of SoundEffectsHelper!");
        }

        Instance = this;

        // GameObject.Find locates only active objects, so the three music objects must be active
        // when this runs, and their names must match these strings exactly.
        nudgeMusic = GameObject.Find("NudgeMusic");
        nudgeMusicSource = nudgeMusic.GetComponent<AudioSource>();
        featureMusic = GameObject.Find("FeatureMusic");
        featureMusicSource = featureMusic.GetComponent<AudioSource>();
        gambleMusic = GameObject.Find("GambleMusic");
        gambleMusicSource = gambleMusic.GetComponent<AudioSource>();
    }
  
    /// <summary>
    /// Each effect method below only forwards its clip to MakeSound. Calling one repeatedly stacks
    /// overlapping copies of the sound rather than restarting it.
    /// </summary>
    public void BlipSound() {
        MakeSound(blipSound);
    }

    public void BonusSound()
    {
        MakeSound(bonusSound);
    }

    public void CancelSound()
    {
        MakeSound(cancelSound);
    }

    public void GameOverSound()
    {
        MakeSound(gameoverSound);
    }

    public void HoldSound() {
        MakeSound(holdSound);
    }

    public void JackpotSound()
    {
        MakeSound(jackpotSound);
    }

    public void NudgesSound()
    {
        MakeSound(nudgesSound);
    }

    public void ReelSound() {
        MakeSound(reelSound);
    }

    public void TrailHeldSound() {
        MakeSound(trailHeldSound);
    }

    public void WinCashSound() {
        MakeSound(winCashSound);
    }

    public void WinCash2Sound() {
        MakeSound(winCash2Sound);
    }

    public void PickSound()
    {
        MakeSound(pickSound);
    }
    
    public void ThunderStormSound()
    {
      MakeSound(thunderstorm);
    }
    
    public void ExchangeSound()
    {
      MakeSound(exchangeSound);
    }
    
    public void LoseSound()
    {
      MakeSound(loseSound);
    }
    
    public void YesSound()
    {
      MakeSound(yesSound);
    }

    public void AddToBankSound()
    {
      MakeSound(addToBankSound);
    }
    
    public void AddToTrailSound()
    {
      MakeSound(addToTrailSound);
    }

    public void BoardMoveSound()
    {
        MakeSound(boardMove);
    }

    public void NoSound()
    {
        MakeSound(noSound);
    }
    
    public void ExtraLifeSound()
    {
        MakeSound(extraLifeSound);
    }

    public void QuestionSound()
    {
        MakeSound(questionSound);
    }

    public void WolfWhistleSound()
    {
        MakeSound(wolfWhistleSound);
    }

    public void FeatureStartSound()
    {
        MakeSound(featureStartSound);
    }

    public void HoldActiveSound()
    {
        MakeSound(holdActiveSound);
    }

    public void QuestionPickedSound()
    {
        MakeSound(questionPickedSound);
    }

    public void WinSelectSound()
    {
        MakeSound(winSelectSound);
    }

    public void WinCashPotSound()
    {
        MakeSound(winCashPotSound);
    }

    public void WinCashTrailSound()
    {
        MakeSound(winCashTrailSound);
    }

    public void InsertCoinSound()
    {
        MakeSound(insertCoinSound);
    }

    public void Blip3Sound()
    {
        MakeSound(blip3Sound);
    }

    public void Blip4Sound()
    {
        MakeSound(blip4Sound);
    }

    public void DongSound()
    {
        MakeSound(dongSound);
    }

    public void AddNudgeSound()
    {
        MakeSound(addNudgeSound);
    }

    public void AddHeartSound()
    {
        MakeSound(addHeartSound);
    }

    public void StartToAddNudgesSound()
    {
        MakeSound(startToAddNudgesSound);
    }

    public void OpenCoffinSound()
    {
        MakeSound(openCoffinSound);
    }

    public void DraculaFeatureSound()
    {
        MakeSound(draculaFeatureSound);
    }

    public void AddBonusSound()
    {
        MakeSound(addBonusSound);
    }

    public void StartTrailAnimSound()
    {
        MakeSound(startTrailAnimSound);
    }

    public void InvincibleSound()
    {
        MakeSound(invincibleSound);
    }

    /// <summary>
    /// AudioSource.Play restarts the track from the beginning if it is already playing. After Stop,
    /// the next Play also starts from the beginning rather than resuming mid-track.
    /// </summary>
    public void PlayNudgesMusic()
    {
        nudgeMusicSource.Play();
    }

    public void StopNudgesMusic()
    {
        nudgeMusicSource.Stop();
    }

    public void PlayFeatureMusic()
    {
        featureMusicSource.Play();
    }

    public void StopFeatureMusic()
    {
        featureMusicSource.Stop();
    }

    public void PlayGambleMusic()
    {
        gambleMusicSource.Play();
    }

    public void StopGambleMusic()
    {
        gambleMusicSource.Stop();
    }

    /// <summary>
    /// Toggles the global listener volume between silent and audible, so it mutes effects and music
    /// together. Any nonzero volume, not just 1, counts as unmuted and is set to 0.
    /// </summary>
    public void MuteSound()
    {
        // Only an exact 0 counts as muted, and unmuting always sets 1, so an earlier volume such
        // as 0.5 becomes 1 after two toggles.
        if (AudioListener.volume == 0)
            AudioListener.volume = 1;
        else
            AudioListener.volume = 0;
    }
    /// <summary>
    /// PlayClipAtPoint creates a temporary GameObject with its own AudioSource at this helper's
    /// position, plays the clip once and destroys that object when the clip ends, so this helper
    /// needs no AudioSource and no running sound is cut off.
    /// </summary>
    private void MakeSound(AudioClip originalClip)
  {
      AudioSource.PlayClipAtPoint(originalClip, transform.position);
  }
}
