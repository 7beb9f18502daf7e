using UnityEngine;

public class BiggerZoneGoalViewer : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Shows the height truncated to a whole number, e.g. 37.9 displays as 37.
        int yposition = (int)transform.position.y;
        GetComponent<TextMesh>().text = yposition.ToString();
    }
}
