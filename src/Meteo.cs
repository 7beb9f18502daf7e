/*
 * Picks a random look for the scene at start. One of seven tint colors goes to the shader updater,
 * and a random ambiance sound is played, with rain switched on for one outcome.
 */
using UnityEngine;

public class Meteo : MonoBehaviour {

    public AudioSource music;
    public ShaderColorUpdater shader;
    public GameObject rain;
	// Use this for initialization
	void Start () {
        Color[] colors = { new Color(0.69f, 0.63f, 0.53f), new Color(0.68f, 0.31f, 0.19f), new Color(0.69f, 0.46f, 0.23f), new Color(0.93f, 0.78f, 0.26f), new Color(0.52f, 0.59f, 0.25f), new Color(0.18f, 0.49f, 0.36f), new Color(0.06f, 0.21f, 0.25f) };
        shader.m_Color = colors[UnityEngine.Random.Range(0, colors.Length)];
        string name;
        // Integer Range excludes its upper bound, so this yields 0 to 4: rain for 0, the second
        // track for 1, and the default ambiance for the other three values.
        switch (UnityEngine.Random.Range(0, 5))
        {
            case 0:
                rain.SetActive(true);
                name = "Sound/Ambiance/02 Rain On Foliage reduit";
                break;
            case 1:
                name = "Sound/Ambiance/funnymonkey-a-mp3";
                break;
            default:
                name = "Sound/Ambiance/ambiance";
                break;
        }
        SoundMgr.PlaySoundOnCam(name, 0.25f, true);
        // Called only after m_Color has been assigned, so the chosen color is the one it works
        // with.
        shader.OnManualUpdate();
    }
}
