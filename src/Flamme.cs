/*
 * Shows one of three flame objects according to a power level passed to SetPow.
 */
using UnityEngine;

public class Flamme : MonoBehaviour {

    [SerializeField] GameObject m_Flamme1;
    [SerializeField] GameObject m_Flamme2;
    [SerializeField] GameObject m_Flamme3;
    [SerializeField] GameObject m_Root;


    private void ActiveFlamme(bool _f1, bool _f2, bool _f3) {
        m_Flamme1.SetActive(_f1);
        m_Flamme2.SetActive(_f2);
        m_Flamme3.SetActive(_f3);
    }

    public void SetPow(int _pow) {
        // Power 0 hides all three flames and powers 1 to 3 show only the matching one; any other
        // value leaves the current state unchanged.
        switch(_pow) {
            case 0: ActiveFlamme(false, false, false); break;
            case 1: ActiveFlamme(true, false, false); break;
            case 2: ActiveFlamme(false, true, false); break;
            case 3: ActiveFlamme(false, false, true); break;
        }
    }

	
	void Update () {
	
	}
}
