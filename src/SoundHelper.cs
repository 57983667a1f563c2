using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// musiclerimiz
/// </summary>
public class SoundHelper : MonoBehaviour {

	public static SoundHelper Instance;
	
    public AudioClip[] headPhoneList;

    public AudioClip gameLevelCompleteSound;   //rational  , after role special obstacle sound  or level complete
    public AudioClip gameLevelStartSound;//energetic           this
    public AudioClip gameOverSound; //hit , catch enemy
    public AudioClip infoSound; // catch black sphere or info popup sound
    public AudioClip popupSound; // catch black sphere or info popup sound

    public AudioClip explosionSound;
    public AudioClip playerGoldSound;//emotional 
    public AudioClip loseSound;//sentimental
    public AudioClip winSound;//absractr    
    public AudioClip playerSwipeSound;//inspring
    public AudioClip wallHitSound;//charmin
    public AudioClip enemyExplosionSound;//luxurios

    [SerializeField] private GameObject headMusicGameObject;//musiclerimiz editor dan set edilecek

    [SerializeField] private float headMusicTime = 30f;
    public float time;

    /// <summary>
    /// A second instance only logs an error, and the latest Awake still takes over Instance.
    /// </summary>
    private void Awake()
	{
        if (Instance != null)
        {
            Debug.LogError("Multiple instances of SoundEffectsHelper!");
        }
        Instance = this;
	}

    public void MakeWallHitSound()
	{
		MakeSound(wallHitSound); 
	}
    public void MakePlayerSwipeSound()
	{
		MakeSound(playerSwipeSound); 
	}
    public void MakeWinSound()
	{
		MakeSound(winSound); 
	}
    public void MakeExplosionSound()
	{
		MakeSound(explosionSound);
	}
	public void MakeEnemyExplosionSound()
	{
		MakeSound(enemyExplosionSound); 
	}
	public void MakeSplashSound()
	{
		// Splash reuses the enemy explosion clip.
		MakeSound(enemyExplosionSound);
	}
	public void MakePlayerGoldSound()
	{
		MakeSound(playerGoldSound);
	}
    public void MakeLoseSound(){
        MakeSound(loseSound); 
    }
    public void MakeGameInitialSound(){
        MakeSound(gameLevelStartSound); 
    }
    public void MakeGameOverSound()
	{
		MakeSound(gameOverSound);
	}
    public void MakeInfoSound(){
        MakeSound(infoSound); 
    }

    public void MakeHeadPhoneSound()
    {
        StartCoroutine(HeadPhoneMusicPlay());
    }

    /// <summary>
    /// Every start overwrites the public time field, so a later call changes the value that earlier
    /// waiting coroutines compare against.
    /// </summary>
    IEnumerator HeadPhoneMusicPlay(){
        time = Time.time;
        float startTime = time;
        AudioSource source = headMusicGameObject.GetComponent<AudioSource>();
        // Stopping first cuts any track still playing before its clip is swapped.
        source.Stop();
        // The int overload of Random.Range excludes the upper bound, so every index can be picked.
        // An empty list throws.
        source.clip = headPhoneList[Random.Range(0,headPhoneList.Length)];
        source.volume = 0.3f;
        source.Play();

        // The wait is headMusicTime seconds. Only the latest start stops the track: a later call
        // has moved time past startTime.
        yield return new WaitForSeconds(headMusicTime);
        if(startTime >= time){
            // The AudioSource can be destroyed during the wait. Unity's == null reports a
            // destroyed component as null.
            if(source != null){
                source.Stop();
            }
        }
        
    }



    //kesik
    public void MakeLevelKeySound()
    {
        // With 0 seconds the muting runs at once, before the clip below starts, so the clip is
        // heard.
        StopAllAudio(0f);
        MakeSound(gameLevelCompleteSound);
    }

    public void StopAllAudio(float time){
        StartCoroutine(StopAllAudioSub(time));
    }
    IEnumerator StopAllAudioSub(float time)
    {
        if(time > 0){
            yield return new WaitForSeconds(time);
        }
        // FindObjectsOfType returns only active sources. Sources created later keep their own
        // volume, and nothing here restores the zeroed ones.
        var audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource a in audios)
        {
            a.volume=0;
        }
    }
 
    /// <summary>
    /// This mutes through the global listener volume. Clips keep playing silently, and per-source
    /// volumes zeroed by StopAllAudio are not restored.
    /// </summary>
    public void PauseUnpauseSounds(bool isOpen)
    {
        if (isOpen)
        {
            AudioListener.volume = 1;//unpause
        }
        else
        {
            AudioListener.volume = 0;//pause
        }
    }

    private void MakeSound(AudioClip originalClip)
	{
		// PlayClipAtPoint makes a temporary object at this object's position that removes itself
		// after the clip, so overlapping calls layer instead of cutting each other.
		AudioSource.PlayClipAtPoint(originalClip, transform.position);
	}
}
