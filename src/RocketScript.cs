/*
 * Flies the rocket up to the number the player paid, then back down, and turns that number into a
 * new item. OnUserPay takes the value from a block or ball and calls Launch. Update animates the
 * climb with an eased height and camera zoom, holds at the top until clicked, and reports the
 * reached planet to PlanetManager. On landing it spawns the item and returns to edit mode; an
 * m_TimeStart of zero means the rocket is idle.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RocketScript : MonoBehaviour {

    float m_Distance = 0f;
    public float m_TimeStart = 0f;
    static public RocketScript CurrentSelected = null;
    static public List<RocketScript> m_LShop = new List<RocketScript>();

    public GameObject m_GO;
    NumFactory.NumType m_Type;
   
    float inity;
    public bool AllowBackward = false;
    public bool isOnTop = false;
    public float isOntopTimeStamp = 0f;
    public float AllowBackwardTimeStamp = 0f;
    public float m_Duration = 7f;


	void Start () {
        m_LShop.Add(this);
        inity = transform.position.y;

	}

    void Update()
    {
        if (m_TimeStart != 0f)
        {

            float fix = 0f;

            // fix is the time spent parked at the top. While waiting for a click it grows with the
            // clock, freezing progress just above 1. After the click it stays at the length of the
            // wait, so the descent continues where the climb stopped.
            if (AllowBackwardTimeStamp != 0f && isOntopTimeStamp != 0f)
            {
               fix = AllowBackwardTimeStamp - isOntopTimeStamp;
            }


            if (AllowBackwardTimeStamp == 0f && isOntopTimeStamp != 0f)
            {
                fix = Time.time - isOntopTimeStamp;
            }
            
            
            float f = (Time.time -fix- m_TimeStart );
            f /= m_Duration;

            // Progress from 0 to 1 is the climb, from 1 to 2 the descent, and 2 or more the
            // landing.
            if (f >= 2f)
            {
                m_TimeStart = 0f;

                BT_Zoom.Instance.isEditionMode = true;

                Vector3 pos = transform.position + new Vector3(0f, 2f, 0f);
                pos.z = 0f;

                BT_Generic_Item bgi = null;

                if (m_Type == NumFactory.NumType.BALL)
                {
                    bgi = NumFactory.Instance.Create<BT_Ball_Item>((int)m_Distance, pos,false);
                }
                else if (m_Type == NumFactory.NumType.BLOC)
                {
                    bgi = NumFactory.Instance.Create<BT_TetriBlock_Item>((int)m_Distance, pos, true);
                }

                // The new item holds the flown distance and pops out two units above the rocket
                // with a random sideways push.
                bgi.GetComponentInChildren<Rigidbody>().AddForce(new Vector3((Random.value-0.5f) * 300f , 300f, 0f));

                {// new goal
                    List<Planet_Script> l = PlanetManager.Instance.GetUnreachedList();

                    if (l.Count == 0 )
                    {
                        PlanetManager.Instance.NewGoal(1);
                    }


                }
                return;
            }
            else if (f > 1f)
            {
                // On the first frame past the top, the arrival time is stored and the planet with
                // this value is marked reached.
                if (!isOnTop)
                {
                    isOntopTimeStamp = Time.time;
                    isOnTop = true;
                    PlanetManager.Instance.JustReach((int)m_Distance);

                }


                if (AllowBackward)
                {           
                    // Mirrors progress for the descent, so 1.3 becomes 0.7.
                    f--;
                    f = 1f - f;
                }
            }


            if (!AllowBackward && f>1f)
            {
                return;
            }



            float r = InterpolateFct.QuintEaseInOut(f, 0f, 1f, 1f);
            
            Vector3 v = transform.position;


            // Half of this frame's height change per second, used as the zoom target near the top.
            float speed = 0.5f * Mathf.Abs(r * m_Distance - (v.y - inity)) / Time.deltaTime;



            v.y =  r * m_Distance;

            BT_Zoom.Instance.isEditionMode = false;

            float zoom_center_2 = Mathf.Max(speed, 10f);
            SpaceManager.Instance.m_ZoomCoeff = Mathf.Max(  6f, r * m_Distance);

          



            SpaceManager.Instance.m_ZoomCoeff = Mathf.Min(SpaceManager.Instance.m_ZoomCoeff, SpaceManager.Instance.MaxScale);

            SpaceManager.Instance.m_ZoomCenter = 0f;

            float max_zoom = 0.5f;

            // In the upper half of the flight, the zoom blends toward the speed-based value with
            // weight (1-(f-0.5)/0.5)^3. At f 0.75 the weight is 0.125, giving 12.5% height-based
            // zoom and 87.5% speed-based, with a floor of 10.
            if (f > max_zoom)
            {

                float ff = 1f;
                 ff =  1f-(f - max_zoom) / (1f - max_zoom);
                ff = Mathf.Pow(ff, 3f);

                float ld = SpaceManager.Instance.m_ZoomCoeff* ff + ( 1f - ff)*zoom_center_2;
                SpaceManager.Instance.m_ZoomCoeff = Mathf.Max(ld, 10f);
            }




            // The zoom centre follows the rocket's height above its start, and the base height is
            // added back for the position.
            SpaceManager.Instance.m_ZoomCenter = v.y;
            v.y += inity;
            transform.position = v;
            
        }

    }

    void OnMouseDown()
    {
        if (AllowBackward == false && isOnTop == true)
        {
            AllowBackwardTimeStamp = Time.time;
            AllowBackward = true;
        }
    }

    public void Launch(float v)
    {
        AllowBackwardTimeStamp = 0f;
        isOntopTimeStamp = 0f; 
        AllowBackward = false;
        isOnTop = false;
        // The tiny offset keeps the start time nonzero, since zero marks an idle rocket.
        m_TimeStart = Time.time + 0.0001f;
        m_Distance = v;

        int tenpow = 0;
        // Duration grows by 3 seconds per extra digit: 2500 reduces to 2.5 in three steps, giving
        // 3 + 9 = 12 seconds each way.
        while (v >= 10f)
        {
            v = v / 10f;
            tenpow++;
        }
        m_Duration = 3 + tenpow * 3;

        TrailManager.Instance.NewTrail();
       
    }

    public void OnUserPay(GameObject g)
    {
        BT_TetriBlock_Item btb = g.GetComponentInChildren<BT_TetriBlock_Item>();
        BT_Ball_Item bb = g.GetComponentInChildren<BT_Ball_Item>();

        // When an object carries both a block and a ball, the ball launch runs last, so its value
        // and type win.
        if (btb)
        {
            Launch(btb.GetFullValue());

            btb.DestroyAllChain();
            m_Type = NumFactory.NumType.BLOC;
        }

        if (bb)
        {
            Launch(bb.GetTotalValueRecursivly());
            bb.DestroyAllChain();
            m_Type = NumFactory.NumType.BALL;
        }


    }

}
