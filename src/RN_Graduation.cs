/*
 * Builds a vertical ruler under this object with one tick per unit from -100 to +100, choosing one
 * of three tick prefabs by step. Each frame it keeps the ruler 7 units right of m_Perso.
 */
using UnityEngine;
using System.Collections.Generic;

public class RN_Graduation : MonoBehaviour {
  public GameObject m_GraduationPrefab10;
  public GameObject m_GraduationPrefab5;
  public GameObject m_GraduationPrefab1;
  public GameObject m_Perso;

  public List<GameObject> m_LGraduation = new List<GameObject>();

  // Use this for initialization
  void Start () {
    // This makes 201 ticks. Multiples of 10 take the first prefab, other multiples of 5 the second
    // and the rest the third. C# remainders keep their sign, so -15%10 is -5, but -15%5 is 0 and
    // -15 still gets the five-step prefab.
    for (int i = -100; i <= 100; ++i)
    {
      GameObject tmp;
      if(i%10==0)
      {
        tmp = GameObject.Instantiate(m_GraduationPrefab10);
        tmp.transform.parent = transform;
        tmp.transform.localPosition = new Vector3(0, i, 0);
        m_LGraduation.Add(tmp);
      }
      else if(i%5==0)
      {
        tmp = GameObject.Instantiate(m_GraduationPrefab5);
        tmp.transform.parent = transform;
        tmp.transform.localPosition = new Vector3(0, i, 0);

        m_LGraduation.Add(tmp);
      }
      else
      {
        tmp = GameObject.Instantiate(m_GraduationPrefab1);
        tmp.transform.parent = transform;
        tmp.transform.localPosition = new Vector3(0, i, 0);

        m_LGraduation.Add(tmp);
      }
      // Each tick stores its own height for RN_GraduationPart to show and compare.
      tmp.GetComponent<RN_GraduationPart>().m_Height = i;
    }
  }
	
	// Update is called once per frame
	void Update () {
     Vector3 newPos =  Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.2f, 0, 1));
     // Only x comes from the character. y and z stay where the ruler already is.
     newPos.x = m_Perso.transform.position.x + 7;
     newPos.y = transform.position.y;
     newPos.z = transform.position.z;
     transform.position = newPos;
  }


}
