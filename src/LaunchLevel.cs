/*
 * Clicking this icon stores its levelId as the practice's current level, which Practice's hub
 * state watches for.
 */
using UnityEngine;

public class LaunchLevel : MonoBehaviour
{
    public Practice practice;
    public int levelId;

	void Start ()
    {
	
	}

	void Update ()
    {
	
	}

    void OnMouseDown()
    {
        practice.practiceAddition.m_currentLevel = levelId;
    }
}
