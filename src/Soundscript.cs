/*
 * Weapon sound components, one class per player weapon plus one for enemy fire. Each creates its
 * AudioSource objects in Awake and plays clips when its methods are called. Reload sounds are
 * chained with Invoke by method name, and every step checks GameData.isSound first, so turning
 * sound off stops a chain at its next step. The sniper classes keep the shot on its own source so
 * that bolt and reload clips on the second source do not cut it. AugSoundController and
 * M4a1SoundController play everything on one source and throttle rapid shots.
 */
using UnityEngine;

//武器音效
public class AugSoundController : MonoBehaviour {
    public AudioClip Shoot;
    /// <summary>
    /// This single source plays shots and reload clips alike, so each Play replaces whatever was
    /// sounding.
    /// </summary>
    AudioSource augAudio;//枪支音效源
    public AudioClip clipin;//装弹
    public AudioClip clipout;//卸弹
    public AudioClip forearm;//装弹之前，枪托落枪膛
    public AudioClip boltslap;
    public AudioClip boltpull;

    float ShootVolume = 1.0f;


    void Awake()
    {
        // The sources are added at runtime, so the prefab needs none of its own.
        augAudio = gameObject.AddComponent<AudioSource>();
        augAudio.loop = false;
        augAudio.playOnAwake = false;
        augAudio.clip = Shoot;
        augAudio.volume = 1.0f;
    }
    void Update()
    {
        
    }
    public void ShootSound()
    {
        
        if (!GameData.isSound)
            return;

        // A shot restarts the sound only when nothing is playing or the current clip is past 0.11
        // seconds; a call 0.05 seconds into a shot is dropped.
        if (!augAudio.isPlaying || augAudio.time > 0.11)
        {


            augAudio.clip = Shoot;
            augAudio.Play();
        }


    }
    /// <summary>
    /// Starts the reload chain without a sound check: forearm at 0.3 s, clip out at 1.3 s, clip in
    /// at 2.7 s and bolt slap at 3.7 s after this call.
    /// </summary>
    public void ClipSound()
    {        
        Invoke("ForearmSound", 0.3f);//枪托落枪膛
    }

    public void ClipSound2()
    {
        if (!GameData.isSound)
            return;
        augAudio.clip = clipout;
        augAudio.Play();

        Invoke("ClipInSound", 1.4f);//装弹
    }

    public void ClipInSound()
    {
        if (!GameData.isSound)
            return;
        augAudio.clip = clipin;
        augAudio.Play();
        Invoke("BoltslapSound", 1f);

    }

    public void ForearmSound()
    {
        if (!GameData.isSound)
            return;
        augAudio.clip = forearm;
        augAudio.Play();

        Invoke("ClipSound2", 1f);
    }

    public void BoltslapSound()
    {
        if (!GameData.isSound)
            return;
        augAudio.clip = boltslap;
        augAudio.Play();
    }

    /// <summary>
    /// Not part of the reload chain; it plays only when called directly.
    /// </summary>
    public void BoltpullSound()
    {
        if (!GameData.isSound)
            return;
        augAudio.clip = boltpull;
        augAudio.Play();
    }
}
//------------------------------------------------------------------------------------------------------    
public class Juji1SoundController : MonoBehaviour
{
    public AudioClip Shoot;
    private AudioSource shootAudio;//开枪音效源
    /// <summary>
    /// Reload and bolt clips swap on this source, while shootAudio keeps the Shoot clip set in
    /// Awake.
    /// </summary>
    private AudioSource gunAudio;//枪支音效源
    public AudioClip clipin;
    public AudioClip clipout;
    public AudioClip boltpull;
   
    void Awake()
    {
        gunAudio = gameObject.AddComponent<AudioSource>();
        gunAudio.loop = false;
        gunAudio.playOnAwake = false;
        gunAudio.clip = Shoot;
        gunAudio.volume = 1.0f;



        shootAudio = gameObject.AddComponent<AudioSource>();
        shootAudio.loop = false;
        shootAudio.playOnAwake = false;
        shootAudio.clip = Shoot;
        shootAudio.volume = 1.0f;
    }
    void Update()
    {

        
    }
    
 

    public void ShootSound()
    {
        if (!GameData.isSound)
            return;
        // No throttle here: each call restarts the shot and schedules its own bolt pull 0.6 s
        // later, so two shots 0.3 s apart give two bolt pulls.
        shootAudio.Play();

        Invoke("JujiBoltpullSound",0.6f);//螺栓拉回指
    }
    /// <summary>
    /// Plays clip out now and clip in 1.1 s later, with no bolt pull after the reload.
    /// </summary>
    public void ClipSound()//按下换弹夹
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = clipout;
        gunAudio.Play();

        Invoke("ClipInSound", 1.1f);//枪支归位
    }
    public void ClipInSound()
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = clipin;
        gunAudio.Play();
    }
    public void JujiBoltpullSound()//螺栓拉回指
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = boltpull;
        gunAudio.Play();
    }
    
    public void BoltpullSound()
    {

    }
}
//------------------------------------------------------------------------------------------------------    
public class Juji2SoundController : MonoBehaviour
{
    public AudioClip Shoot;
    private AudioSource shootAudio;//开枪音效源
    private AudioSource gunAudio;//枪支音效源
    public AudioClip clipin;
    public AudioClip clipout;
    public AudioClip boltpull;

    void Awake()
    {
        gunAudio = gameObject.AddComponent<AudioSource>();
        gunAudio.loop = false;
        gunAudio.playOnAwake = false;
        gunAudio.clip = Shoot;
        gunAudio.volume = 1.0f;



        shootAudio = gameObject.AddComponent<AudioSource>();
        shootAudio.loop = false;
        shootAudio.playOnAwake = false;
        shootAudio.clip = Shoot;
        shootAudio.volume = 1.0f;
    }
    void Update()
    {


    }



    public void ShootSound()
    {
        if (!GameData.isSound)
            return;
        shootAudio.Play();

        Invoke("JujiBoltpullSound", 0.6f);//螺栓拉回指
    }
    public void ClipSound()//换弹夹
    {
        // Reload plays clip out at 0.1 s, clip in at 1.3 s and a bolt pull at 2.3 s after this
        // call; a shot's bolt pull on gunAudio during that time replaces whichever reload clip is
        // playing.
        Invoke("ClipSound2",0.1f);

    }

    /// <summary>
    /// Private, but Invoke reaches it by name.
    /// </summary>
    void ClipSound2()//卸弹音效
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = clipout;
        gunAudio.Play();

        Invoke("ClipInSound", 1.2f);//枪支归位
    }
    public void ClipInSound()
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = clipin;
        gunAudio.Play();
        Invoke("JujiBoltpullSound",1.0f);

    }
    public void JujiBoltpullSound()//螺栓拉回指
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = boltpull;
        gunAudio.Play();
    }

    public void BoltpullSound()
    {

    }
}
//------------------------------------------------------------------------------------------------------    
public class Juji3SoundController : MonoBehaviour
{
    public AudioClip Shoot;
    private AudioSource shootAudio;//开枪音效源
    private AudioSource gunAudio;//枪支音效源
    public AudioClip clipin;
    public AudioClip clipout;
    public AudioClip boltpull;

    void Awake()
    {
        gunAudio = gameObject.AddComponent<AudioSource>();
        gunAudio.loop = false;
        gunAudio.playOnAwake = false;
        gunAudio.clip = Shoot;
        gunAudio.volume = 1.0f;



        shootAudio = gameObject.AddComponent<AudioSource>();
        shootAudio.loop = false;
        shootAudio.playOnAwake = false;
        shootAudio.clip = Shoot;
        shootAudio.volume = 1.0f;
    }
    void Update()
    {


    }



    public void ShootSound()
    {
        if (!GameData.isSound)
            return;
        shootAudio.Play();

        Invoke("JujiBoltpullSound", 0.6f);//螺栓拉回指
    }
    public void ClipSound()//换弹夹
    {
        // Same timings as Juji2SoundController: clip out at 0.1 s, clip in at 1.3 s, bolt pull at
        // 2.3 s.
        Invoke("ClipSound2", 0.1f);

    }

    void ClipSound2()//卸弹音效
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = clipout;
        gunAudio.Play();

        Invoke("ClipInSound", 1.2f);//枪支归位
    }
    public void ClipInSound()
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = clipin;
        gunAudio.Play();
        Invoke("JujiBoltpullSound", 1.0f);

    }
    public void JujiBoltpullSound()//螺栓拉回指
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = boltpull;
        gunAudio.Play();
    }

    public void BoltpullSound()
    {

    }
}
//------------------------------------------------------------------------------------------------------    
public class Juji4SoundController : MonoBehaviour
{
    public AudioClip Shoot;
    private AudioSource shootAudio;//开枪音效源
    private AudioSource gunAudio;//枪支音效源
    public AudioClip clipin;
    public AudioClip clipout;
    public AudioClip boltpull;

    void Awake()
    {
        gunAudio = gameObject.AddComponent<AudioSource>();
        gunAudio.loop = false;
        gunAudio.playOnAwake = false;
        gunAudio.clip = Shoot;
        gunAudio.volume = 1.0f;



        shootAudio = gameObject.AddComponent<AudioSource>();
        shootAudio.loop = false;
        shootAudio.playOnAwake = false;
        shootAudio.clip = Shoot;
        shootAudio.volume = 1.0f;
    }
    void Update()
    {


    }



    public void ShootSound()
    {
        if (!GameData.isSound)
            return;
        shootAudio.Play();

        Invoke("JujiBoltpullSound", 0.6f);//螺栓拉回指
    }
    public void ClipSound()//换弹夹
    {
        // Reload timings match Juji2SoundController and Juji3SoundController.
        Invoke("ClipSound2", 0.1f);

    }

    void ClipSound2()//卸弹音效
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = clipout;
        gunAudio.Play();

        Invoke("ClipInSound", 1.2f);//枪支归位
    }
    public void ClipInSound()
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = clipin;
        gunAudio.Play();
        Invoke("JujiBoltpullSound", 1.0f);

    }
    public void JujiBoltpullSound()//螺栓拉回指
    {
        if (!GameData.isSound)
            return;
        gunAudio.clip = boltpull;
        gunAudio.Play();
    }

    public void BoltpullSound()
    {

    }
}
//------------------------------------------------------------------------------------------------------    
//敌人枪声
public class M4a1SoundController : MonoBehaviour
{
    public AudioClip Shoot;
    public AudioClip clipin;
    AudioSource m4a1Audio;//敌人枪支音效源

    void Awake()
    {
        m4a1Audio = gameObject.AddComponent<AudioSource>();
        m4a1Audio.loop = false;
        m4a1Audio.playOnAwake = false;
        m4a1Audio.clip = Shoot;
        m4a1Audio.volume = 1.0f;
    }

    public void M4a1ShootSound()
    {
        if (!GameData.isSound)
            return;

        // The enemy fires ten shots a second; a shot restarts the sound only past 0.11 seconds.
        if (!m4a1Audio.isPlaying || m4a1Audio.time > 0.11)
        {
            m4a1Audio.clip = Shoot;
            m4a1Audio.Play();
        }
    }

    public void M4a1ClipSound()
    {
        if (!GameData.isSound)
            return;
        // Shares the shot's source, so a reload sound cuts an enemy shot in progress, and the next
        // shot cuts the reload sound once it is past 0.11 seconds.
        m4a1Audio.clip = clipin;
        m4a1Audio.Play();
    }
}
