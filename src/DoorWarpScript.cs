/*
 * Links doors between scenes. Clicking a door stores its name in the static CurrentDoor and exits
 * to m_SceneToOpen. In the next scene, the door with the same name centres the camera on itself
 * and starts the basket.
 */
using UnityEngine;

public class DoorWarpScript : MonoBehaviour {

    static public string CurrentDoor = string.Empty;


    public string m_DoorName = string.Empty;
    public string m_SceneToOpen = string.Empty;

    void Start () {

        Vector3 camera_pos = Camera.main.transform.position;

        if (m_DoorName == CurrentDoor)
        {
            GameObject g2 = GameObject.Find("World/Min");
            GameObject g3 = GameObject.Find("World/Max");

            // The camera x follows the door, but it is clamped to the World/Min and World/Max
            // markers when those exist.
            if (g2 != null && transform.position.x < g2.transform.position.x)
            {
                camera_pos.x = g2.transform.position.x;
            }
            else if (g3 != null && transform.position.x > g3.transform.position.x)
            {
                camera_pos.x = g3.transform.position.x;
            }
            else
            {
                camera_pos.x = transform.position.x;
            }

            Camera.main.transform.position = camera_pos;

            Basket.StartScene();
        }


	}
	
	void Update () {
	
	}

    void OnMouseDown(){
        CurrentDoor = m_DoorName;
        MapLoader.NextScene = m_SceneToOpen;
        MapLoader.ExitScene(1);
    }
}
