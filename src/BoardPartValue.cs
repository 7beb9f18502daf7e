/*
 * Each frame, the height label is scaled or faded by the camera zoom, with coefCam being the
 * orthographic size divided by 8. On a board, multiples of 10 grow with the camera and stay
 * opaque, while other heights fade as 1/coefCam. The alpha is then multiplied by 0.6, so a size of
 * 16 gives 0.5 × 0.6 = 0.3.
 */
using UnityEngine;

public class BoardPartValue : MonoBehaviour {

    int m_Value ;
    Vector3 oriscale = Vector3.zero; 

	// Use this for initialization
	void Start () {

        oriscale = this.transform.localScale;
        m_Value = (int)transform.position.y;
	}

    void LateUpdate()
    {
        float Alpha = 1;
        float coefCam = Camera.main.orthographicSize / 8f;

        Color final = Color.white;


            if (GooseBoard.Instance != null)
            {

                if (m_Value % 10 == 0)
                {
                    transform.localScale = oriscale * coefCam * 1.33f;

                    final = Color.white;
                }
                else
                {
                    Alpha = 1f / coefCam;

                    Alpha = Mathf.Clamp01(Alpha);
                }
            }
            else
            {
                Alpha = 1f / coefCam;

                Alpha = Mathf.Clamp01(Alpha);
            }
        
        Alpha *= 0.6f;
        final.a = Alpha;
        transform.GetComponentInChildren<TextMesh>().color = final;
    }
}
