/*
 * Renders m_Cam once into a temporary render texture and copies the pixels into a new RGB24
 * texture. That texture is kept in m_Txt and returned.
 */
using UnityEngine;


public class CamScreenShooter : MonoBehaviour
{
	[SerializeField]
	Camera m_Cam;

	public Texture2D m_Txt;

	RenderTexture PrepareRenderTexture()
	{
		int _minSize = 512;

		float _ratio = (float)Screen.width / (float)Screen.height;

		// Height is fixed at 512 and width follows the screen's aspect, so a 1920 by 1080 screen
		// gives 910 by 512.
		RenderTexture _renderTexture = new RenderTexture((int)(_minSize * _ratio), (int)_minSize, 0);
		_renderTexture.wrapMode = TextureWrapMode.Clamp;

		return _renderTexture;
	}

	public Texture2D TakeScreenShot()
	{
		RenderTexture _renderTexture = PrepareRenderTexture();
		m_Cam.targetTexture = _renderTexture;
		// ReadPixels reads from the active render texture, so the previous one is saved here and
		// restored after the copy.
		RenderTexture _buffer = RenderTexture.active;
		RenderTexture.active = m_Cam.targetTexture;
		m_Cam.Render();
		Texture2D _tex = new Texture2D(m_Cam.targetTexture.width, m_Cam.targetTexture.height, TextureFormat.RGB24, false);
		_tex.ReadPixels(new Rect(0, 0, m_Cam.targetTexture.width, m_Cam.targetTexture.height), 0, 0);
		_tex.Apply();
		RenderTexture.active = _buffer;
		// Each call creates a new render texture, which is destroyed once the pixels are read.
		m_Cam.targetTexture = null;
		Destroy(_renderTexture);
		m_Txt = _tex;
		return _tex;
	}
}
