/*
 * Drives one enemy in a number-fighting wave. It slides left, and an item that touches it either
 * destroys both, when the item's value equals m_NeededNumb, or is destroyed alone with a spark.
 * Start dresses the sibling "Skin" object according to the wave type. OnTriggerEnter decides
 * whether the value matches and sets mustDie, and the next Update destroys the whole parent
 * object. Reaching x below -7 ends the fight: the next scene is chosen from
 * LevelGenerator.CurrentMapZ and MapLoader.ExitScene is called.
 */
using UnityEngine;

public class AntiNumbScript : MonoBehaviour {
    /// <summary>
    /// Set by a matching hit in OnTriggerEnter and acted on in the next Update.
    /// </summary>
    bool mustDie = false;
    public enum AntiNumbBehaviour {
        GoForward,
        GoForwardAndStop
    }
    public float m_StartTime;
    public int m_NeededNumb = 5;
    public float m_Speed = 1.0f;
    public WaveType m_Type;
    public AntiNumbBehaviour m_Behaviour;

    void Start(){
        m_StartTime = Time.time;

        // Block waves get a tall numbered skin sized from m_NeededNumb; every other type gets the
        // enlarged round skin.
        if(m_Type == WaveType.Block){
            SetSkin();
        }else{
            SetOsmose();
        }
    }


	void Update () {
        if (mustDie){
            // Destroying the parent also removes the Skin sibling, so enemy and skin vanish
            // together; the rest of this Update still runs because Destroy takes effect at the end
            // of the frame.
            Destroy(transform.parent.gameObject);
        }
        if (m_Behaviour == AntiNumbBehaviour.GoForward)
        {
            // Moves left through the Rigidbody position at m_Speed units per second;
            // GoForwardAndStop enemies are not moved here.
            Vector3 v = GetComponent<Rigidbody>().position;
            v += new Vector3(-m_Speed * Time.deltaTime, 0f, 0f);
            GetComponent<Rigidbody>().position = v;
        }
        // Passing x -7 means the enemy got through: map 0 leads to the Pyramid scene, map 1 to
        // Moss, and any other map to Ice.
        if (transform.position.x < -7f){
            if (LevelGenerator.CurrentMapZ == 0)
                MapLoader.NextScene = "ScNumbers_Pyramid";
            else if (LevelGenerator.CurrentMapZ == 1)
                MapLoader.NextScene = "ScNumbers_Moss";
            else
                MapLoader.NextScene = "ScNumbers_Ice";
                    
            MapLoader.ExitScene(-1);
            return;
        }


	}
    void OnTriggerEnter(Collider c){
        BT_TetriBlock_Item btb = c.gameObject.GetComponent<BT_TetriBlock_Item>();
        BT_Ball_Item bb = c.gameObject.GetComponent<BT_Ball_Item>();
        BT_Generic_Item inst = null;

        // Block waves accept blocks and balls, and a block wins if an object carries both; Ball
        // waves accept only balls; any other type matches nothing.
        if (m_Type == WaveType.Block){
            if (btb != null){
                inst = btb;
            }
            else if (bb != null){
                inst = bb;
            }
        }

        else if (m_Type == WaveType.Ball)
        {
            inst = bb;
        }
       


        if (inst != null){
            // The item's value is m_Value times ten to the power m_TenPow. For example, m_Value 5
            // with m_TenPow 1 gives 50, which fails against the default m_NeededNumb of 5, while
            // m_TenPow 0 gives 5 and matches.
            if (inst.m_Value * Mathf.Pow(10f, (float)inst.m_TenPow) != m_NeededNumb)
            {
                GameObject g1 = (GameObject)Resources.Load("2D/Particules/Prefab_eclairVert");
                // Wrong number: the spark spawns halfway between item and enemy, and only the item
                // is scheduled for destruction.
                Vector3 pos2 = (inst.transform.position + transform.position) / 2f;
                Instantiate(g1, pos2, Quaternion.identity);
                inst.mustDestroyAt = Time.time;
                SoundMgr.PlaySoundOnCam("Sound/courtCircuit2", 0.4f, false);
            }
            else
            {
                // Right number: cloud and star effects appear at the enemy, the item is destroyed,
                // and mustDie removes the enemy on the next frame.
                UnityEngine.Object prefab = Resources.Load("2D/Particules/Prefab_nuageCombat");
                GameObject cube = (GameObject)prefab;
                Instantiate(cube, transform.position, Quaternion.identity);
                UnityEngine.Object prefab2 = Resources.Load("Accessoires/Star");
                cube = (GameObject)prefab2;
                cube = (GameObject)Instantiate(cube, transform.position, Quaternion.identity);

                inst.mustDestroyAt = Time.time;
                mustDie = true;
                SoundMgr.PlaySoundOnCam("Sound/punch", 0.4f, false);     
            }
        }
        
    }

    public void SetOsmose()
    {
        // Works on the Skin object under the same parent; if there is none, nothing changes.
        Transform t = (transform.parent.FindChild("Skin"));

        if (t)
        {
            Vector3 s = t.localScale;
            t.FindChild("Renderer").GetComponent<Renderer>().material = Resources.Load<Material>("2D/BadBalls/Materials/1");
            // Integer Random.Range excludes its upper bound, so the skin grows by a whole factor
            // from 11 to 14 in x and y.
            int rand = UnityEngine.Random.Range(11, 15);
            s.x *= rand;
            s.y *= rand;
            t.localScale = s;
            t.FindChild("Renderer").GetComponent<Renderer>().enabled = true;
            t.FindChild("Text").GetComponent<TextMesh>().text = m_NeededNumb.ToString();
            t.FindChild("Text").GetComponent<TextMesh>().GetComponent<Renderer>().enabled = true;
            // The skin is made kinematic so physics does not move it, and its box collider is set
            // to a third of a unit in x and y.
            t.GetComponent<Rigidbody>().isKinematic = true;
            Vector3 size = ((BoxCollider)t.GetComponent<Collider>()).size;
            size.y = 1f / 3f;
            size.x = 1f / 3f;
            ((BoxCollider)t.GetComponent<Collider>()).size = size;
        }
    }

    public void SetSkin()
    {
        Transform t = (transform.parent.FindChild("Skin"));

        if (t){
            Vector3 s = t.localScale;
            t.FindChild("Renderer").GetComponent<Renderer>().material = Resources.Load<Material>("2D/BadNumbs/Materials/" + m_NeededNumb.ToString());
            s.x *= 3f;
            // Height grows with the number. For m_NeededNumb 5 the skin becomes 7 times taller, is
            // raised by 2.5 units, and gets a collider height of 5/7. The collider's world height
            // is therefore 5 times the original y scale, and its width (1/3 times 3) equals the
            // original x scale.
            s.y *= 2+m_NeededNumb;
            t.localScale = s;
            Vector3 new_pos = t.position;
            new_pos.y +=  m_NeededNumb/2f ;
            t.position = new_pos;
            Vector3 size=  ((BoxCollider)t.GetComponent<Collider>()).size;
            size.y =  (float)m_NeededNumb / (float)(m_NeededNumb + 2);
            size.x = 1f / 3f;
            
            ((BoxCollider)t.GetComponent<Collider>()).size = size;
           
        }
    }

    void OnMouseDown(){
        SoundMgr.PlaySoundOnCam("Sound/courtCircuit2", 0.4f, false);
    }
}
