/*
 * Spawns sounds as copies of the Resources prefab Prefab/Sound, which is loaded once and cached.
 * Each PlaySound overload goes through CreateSound and then either places the copy at a world
 * position or parents it at the origin of a given object. The PlaySoundOnCam overloads use the
 * main camera as that parent. Overloads taking a path load the clip from Resources, and they log
 * and return null when it is missing. Music is one tracked looping source whose volume is its
 * specific volume times PrefMgr.m_MusicVolume. MusicVolumeHasChanged has to be called to reapply
 * that product after the preference changes.
 */
using UnityEngine;

public static class SoundMgr
{

    static AudioSource m_MusicAudio;
    static float m_MusicSpecificVolume;


    static GameObject m_PrefabSound = null;


    static GameObject GetSoundBase()
    {
        if( m_PrefabSound == null )
            m_PrefabSound = Resources.Load< GameObject >( "Prefab/Sound" );

        return m_PrefabSound;
    }

    static GameObject CreateSound( AudioClip _sound , float _volume = 0.4f , bool _loop = false)
    {
        GameObject Go = (GameObject)GameObject.Instantiate( GetSoundBase() );
        Go.GetComponent<AudioSource>().clip = _sound;
        // Copies remove themselves a little after the clip ends, so a 2 s clip gets 2.4 s. Looping
        // sounds switch this off and stay until they are destroyed.
        Go.GetComponent<TimedAutodestroy>().m_Duration = _sound.length * 1.2f;
        if( _loop )
        {
            Go.GetComponent<TimedAutodestroy>().enabled = false;
        }
        Go.name = "Sound : " + _sound.name;

        Go.GetComponent<AudioSource>().Play();
        Go.GetComponent<AudioSource>().volume = _volume;
        Go.GetComponent<AudioSource>().loop = _loop;

        return Go;
    }

    public static AudioSource PlaySound( string _sound , Vector3 _position , float _volume = 0.4f , bool _loop = false)
    {

        AudioClip Clip = Resources.Load< AudioClip >( _sound );
        if( Clip != null )
        {
            GameObject Go = CreateSound( Clip ,_volume , _loop );
            Go.transform.position = _position;
            return Go.GetComponent<AudioSource>();

        }

        Debug.Log( _sound + " : does not exist" );

        return null;
    }

    public static AudioSource PlaySound( string _sound , GameObject _Parent , float _volume = 0.4f , bool _loop = false)
    {

        AudioClip Clip = Resources.Load< AudioClip >( _sound );
        if( Clip != null )
        {
            GameObject Go = CreateSound( Clip , _volume , _loop );

            Go.transform.parent = _Parent.transform;
            // After parenting, a local position of zero puts the sound exactly on the parent, so
            // it follows the parent.
            Go.transform.localPosition = Vector3.zero;
            return Go.GetComponent<AudioSource>();

        }

        Debug.Log( _sound + " : does not exist" );

        return null;
    }
         
    public static AudioSource PlaySound( AudioClip _sound , Vector3 _position , float _volume = 0.4f , bool _loop = false)
    {

        GameObject Go = CreateSound( _sound , _volume , _loop );
        Go.transform.position = _position;
        return Go.GetComponent<AudioSource>();
    }

    public static AudioSource PlaySound( AudioClip _sound , GameObject _Parent , float _volume = 0.4f , bool _loop = false)
    {

        GameObject Go = CreateSound( _sound , _volume , _loop );


        Go.transform.parent = _Parent.transform;
        Go.transform.localPosition = Vector3.zero;

        return Go.GetComponent<AudioSource>();
    }


    public static AudioSource PlaySoundOnCam( AudioClip _sound , float _volume = 0.4f , bool _loop = false)
    {


        GameObject Cam = Camera.main.gameObject;

        return PlaySound( _sound , Cam , _volume , _loop );
    }

    public static AudioSource PlaySoundOnCam( string _sound , float _volume = 0.4f , bool _loop = false)
    {


        AudioClip Clip = Resources.Load< AudioClip >( _sound );
        if( Clip != null )
        {
            GameObject Cam = Camera.main.gameObject;

            return PlaySound( Clip , Cam , _volume , _loop );      
        }

        Debug.Log( _sound + " : does not exist" );

        return null;
    }

    public static AudioSource PlayMusic(string _sound ,float _volume)
    {
        if( m_MusicAudio )
        { 
            // Only one music source is tracked, so the previous one is stopped before it is
            // replaced.
            StopMusic();
        }
        m_MusicSpecificVolume = _volume;
        m_MusicAudio = PlaySoundOnCam(_sound, m_MusicSpecificVolume * PrefMgr.m_MusicVolume , true);
        return m_MusicAudio;
    }
    public static void StopMusic()
    {
        if( m_MusicAudio )
        {
            // Destroys the AudioSource component. The field is cleared in every case, so later
            // calls see no music.
            GameObject.Destroy(m_MusicAudio);
        }
        m_MusicAudio = null;
    }

    public static void ChangeSpecificMusicVolume( float _Specifvolume )
    {
        m_MusicSpecificVolume = _Specifvolume;
        MusicVolumeHasChanged();
    }


    /// <summary>
    /// Uses the stored specific volume, so 0.5 with a music preference of 0.6 gives 0.3.
    /// </summary>
    public static void MusicVolumeHasChanged()
    {
        if( m_MusicAudio )
        { 
            m_MusicAudio.volume = m_MusicSpecificVolume * PrefMgr.m_MusicVolume;
        }
    }

}
