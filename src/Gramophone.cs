/*
 * A prop that starts its configured music in Start and, on each click-up of its draggable item,
 * toggles the music and its particles. Its config adds the music name to the base Props settings.
 */
using UnityEngine;

public class GramonPhoneConfig : PropsConfig
{
	public GramonPhoneConfig() {
		PrefabName = "Gramophone";
	}
	public string Sound { get; set; } 
}

public class Gramophone : Props
{
	[SerializeField] Dragable_Item	m_DgbItm;
	[SerializeField] private string m_MusiqueName = string.Empty;
	[SerializeField] private ParticleSystem m_Particles;
	private AudioSource	m_Sound;
	private bool m_IsPlaying = false;
	
	void Start () 
	{
		m_DgbItm.m_ClickedUp += () => { PlaySound(!m_IsPlaying); };
		m_Sound = this.PlaySound(m_MusiqueName, 0.5f, true);
		m_IsPlaying = true;
	}

	void PlaySound(bool _value)
	{
		// Without an audio source nothing changes, m_IsPlaying included.
		if (m_Sound != null) {
			if (_value){
				m_Sound.Play();
				m_Particles.Play();
			}
			else {
				m_Sound.Stop();
				m_Particles.Stop();
			}
			m_IsPlaying = _value;
		}
	}

	protected override void Config_LL(IConfig _config)
	{
		base.Config_LL(_config);

		// Read only in Start, so a change after Start doesn't affect the sound already created.
		if (_config is GramonPhoneConfig)
			m_MusiqueName = (_config as GramonPhoneConfig).Sound;
	}

	protected override bool CanConfig_LL(IConfig _conf)
	{
		return (_conf as GramonPhoneConfig) != null;
	}

	protected override IConfig GetConfig_LL()
	{
		IConfig commonConf = base.GetConfig_LL();

		GramonPhoneConfig conf = IConfigExtensions.Merge(new GramonPhoneConfig(), commonConf, new string[]{}) as GramonPhoneConfig;
		conf.Sound = m_MusiqueName;

		return conf;
	}

	/// <summary>
	/// Removes the audio source's whole object.
	/// </summary>
	void OnDestroy()
	{
		if (m_Sound != null)
			Destroy(m_Sound.gameObject);
	}
}
