/*
 * Scrolls the camera horizontally when the right mouse button drags over this object, and loads a
 * next scene when the camera passes a marker. A right-button press on the collider records the
 * start position. Each Update then turns the screen movement between frames into a world-space
 * delta, keeps the last five deltas, and passes the delta to move. move damps the delta, reverses
 * it at the Min and Max markers, and shifts both the camera and the basket. The drag state lives
 * in static fields, and move returns zero until Start has set Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Linq;

//Script de scrolling du decors et de la position de la camera
public class FloorScrollScript : MonoBehaviour {

    /// <summary>
    /// These hold the screen positions of the current and previous frame; zero means no drag is in
    /// progress.
    /// </summary>
    public static Vector3 MousePos = Vector3.zero;
    public static Vector3 MousePosOld = Vector3.zero;
    public static bool isHold = false;

    public static Transform PosMin = null;
    public static Transform PosMax = null;
    public static Vector3 delta = Vector3.zero;
    public Camera cam;
    public GameObject World;
    public static int m_LastNumTouch;
	void Start () {
        Instance = this;
        World = GameObject.Find("World");
        cam = Camera.main;
        PosMin = GameObject.Find("Min").transform;
        PosMax = GameObject.Find("Max").transform;
    }

    /// <summary>
    /// Holds the world deltas recorded during a drag; Update caps it at five entries and each new
    /// press clears it.
    /// </summary>
    public static List<Vector3> m_LastPos = new List<Vector3>();

    void OnMouseOver() {
        if(Input.GetMouseButtonDown(1)) {
            MouseDown();
        }
    }
    /// <summary>
    /// When true, Update returns at once and move returns zero, which freezes scrolling.
    /// </summary>
    public bool m_BlocScroll;

    void MouseDown() {
        MousePosOld = MousePos;
        MousePos = Input.mousePosition;
        isHold = true;
        m_LastPos.Clear();
        delta = Vector3.zero;
    }

    public static FloorScrollScript Instance = null;

    /// <summary>
    /// Returns the delta actually applied. With isSimulation true it only computes the delta,
    /// without moving the camera or the basket.
    /// </summary>
    public static Vector3 move(Vector3 _delta, bool isSimulation = false) {
        if(Instance == null) {
            return Vector3.zero;
        }
        if(Instance.m_BlocScroll) {
            return Vector3.zero;
        }

        // The colliders of Cube_Left and Cube_Right are disabled whenever a move is computed;
        // Cube_Right is looked up only when Cube_Left exists.
        if(GameObject.Find("Cube_Left")) {
            GameObject.Find("Cube_Left").GetComponent<Collider>().enabled = false;
            GameObject.Find("Cube_Right").GetComponent<Collider>().enabled = false;
        }
        bool bMur = false;
        // The camera moves by minus delta, so the test uses the position it would reach. Past Max,
        // a delta pushing further right (negative x) is reversed and scaled to 3%; for example, -2
        // becomes 0.06, nudging the camera back.
        if((Camera.main.transform.position - _delta).x > PosMax.position.x) {
            if(_delta.x < 0) {
                _delta.x = -_delta.x * 0.03f;
            }
            bMur = true;
        }
        if((Camera.main.transform.position - _delta).x < PosMin.position.x) {
            if(_delta.x > 0) {
                _delta.x = -_delta.x * 0.03f;
            }
            bMur = true;
        }
        // The vertical limits test the camera's bottom and top edges, which are the centre minus
        // or plus orthographicSize.
        if((Camera.main.transform.position - _delta).y - Camera.main.orthographicSize < PosMin.position.y) {
            if(_delta.y > 0) {
                _delta.y = -_delta.y * 0.03f;
            }
            bMur = true;
        }
        float bonus = 0f;
        // When both markers share a height, the upper limit is raised by 14 units.
        if(PosMax.position.y == PosMin.position.y) {
            bonus = 14;
        }
        if((Camera.main.transform.position - _delta).y + Camera.main.orthographicSize > PosMax.position.y + bonus) {
            if(_delta.y < 0) {
                _delta.y = -_delta.y * 0.03f;
            }
            bMur = true;
        }
        // Inside the limits the delta loses 3% on each call, which gives inertia after release: a
        // delta of 1 drops to about 0.5 after 23 frames.
        if(!bMur) {
            _delta *= 0.97f;
        }
        
        if(!isSimulation) {
            Basket.MoveBasket(-_delta);
            Camera.main.transform.position += -_delta;
        }
        return _delta;
    }

    void MouseRelease() {
        isHold = false;
        MousePos = Vector3.zero;
        MousePosOld = Vector3.zero;
    }
    //Logique globale de scrolling en fonction des inputs
	void Update () {
        if(m_BlocScroll) {
            return;
        }
        // A drag is tracked only while SliceManager.canbeSlided is false and a press has been
        // recorded.
        if(!SliceManager.canbeSlided && MousePos != Vector3.zero) {
            MousePosOld = MousePos;
            MousePos = Input.mousePosition;

            // Both positions are converted to world space so the delta is in world units.
            delta = Camera.main.ScreenToWorldPoint(MousePos) - Camera.main.ScreenToWorldPoint(MousePosOld);
            delta.z = 0f;
            if(MousePos != Vector3.zero && MousePosOld != Vector3.zero) {
                bool bInterupt = false;
                // Releasing the right button ends the drag, and the last delta keeps decaying
                // through move.
                if(!Input.GetMouseButton(1)) {
                    bInterupt = true;
                }
                else {
                    bInterupt = false;
                }

                if(bInterupt) {
                    MouseRelease();
                }
                else {

                    m_LastPos.Add(delta);
                    while(m_LastPos.Count > 5) {
                        m_LastPos.RemoveAt(0);
                    }
                }
            }

        }
       
        // Vertical movement is discarded, so scrolling is horizontal only.
        delta.y = 0f;
        delta = move(delta);
            
       
        // This applies only in scenes whose name contains _Pyramid, Moss or Ice, and only while
        // Fade reports an In fade with m_StartTime still -1.
        if(SceneManager.GetActiveScene().name.Contains("_Pyramid") || SceneManager.GetActiveScene().name.Contains("Moss") || SceneManager.GetActiveScene().name.Contains("Ice")) {
            if(Fade.Instance.m_FadeType == Fade.FadeType.In && Fade.Instance.m_StartTime == -1f) {
                if(Camera.main.transform.position.x > GameObject.Find("Max2").transform.position.x) {
                    // CurrentMapX modulo 3 picks the scene variant and CurrentMapZ picks the
                    // biome; for example, X = 4 and Z = 1 give ScNumbers_Moss_2.
                    int SceneId = LevelGenerator.CurrentMapX % 3;
                    string Biom = string.Empty;
                    if(LevelGenerator.CurrentMapZ == 0) {
                        Biom = "Pyramid";
                    }
                    else if(LevelGenerator.CurrentMapZ == 1) {
                        Biom = "Moss";
                    }
                    else {
                        Biom = "Ice";
                    }
                    switch(SceneId) {
                        case 0: MapLoader.NextScene = "ScNumbers_" + Biom; break;
                        case 1: MapLoader.NextScene = "ScNumbers_" + Biom + "_2"; break;
                        case 2: MapLoader.NextScene = "ScNumbers_" + Biom + "_3"; break;
                    }
                    MapLoader.ExitScene(1);
                }
            }
        }
        // Disables the cube colliders again every frame, as move does.
        activecol = false;
        if(GameObject.Find("Cube_Left")) {
            
            GameObject.Find("Cube_Left").GetComponent<Collider>().enabled = activecol;
            GameObject.Find("Cube_Right").GetComponent<Collider>().enabled = activecol;
            
        }

        // Stores this frame's touch count for later reads.
        m_LastNumTouch = Input.touchCount;
    }
    public static bool activecol = false;
}
