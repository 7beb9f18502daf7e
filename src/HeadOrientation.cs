using UnityEngine;

/// <summary>
/// Yaw is clamped to [min, max] in degrees after Atan2, so min and max should lie within [-180,
/// 180] before the offset is added.
/// </summary>
public class HeadOrientation : MonoBehaviour {

    // Set in editor, specify the item retention we want to focus on
    [SerializeField]
    private TouchableRetention m_TchRt;

    // Reference to previous frame so that orientation remains smooth
    private float last;

    // Constraints
    public float min;
    public float max;

    // reference to the menu: the head only rotates while in animation state
    public Animator m_Animator;

    // Helpers for readability
    private Vector3 m_Target = Vector3.zero;
    private Vector3 v = Vector3.zero;

    // Custom animation param for retention camera
    public float offset = 25;
    public float smoothCoeff = 10;
    
    void Start () {
        // Overwrites any Animator assigned in the editor with the one found on this object or a
        // parent.
        m_Animator = GetComponentInParent<Animator>();
    }

    /// <summary>
    /// Sets the target position.
    /// </summary>
    void ComputeTarget () {
        // If there is an item retained
        BT_Generic_Item go = m_TchRt.GetTouchableAs<BT_Generic_Item>();
        if (go != null) {
            m_Target = go.transform.position;
        }
        // If there is not: set it back to 0
        else {
            // Vector3.zero doubles as the "no item" marker, so an item held exactly at the world
            // origin also leaves the head straight.
            m_Target = Vector3.zero;
        }
    }
    
    /// <summary>
    /// Makes the head look at the chosen_ one.
    /// </summary>
    void ComputeOrientation () {

        // Needed for smoothing
        float prev = last;

        // v is the vector corresponding to face -> target_item
        v = m_Target - this.transform.position;

        // Yaw deduced thanks to geometric formulae: http://www.mathopenref.com/coordvector.html
        float yaw = Mathf.Atan2(v.y, v.x);

        // Compute for degrees
        yaw *= Mathf.Rad2Deg;

        // Localize to [-180, 180] for further camping
        bool positive = false;
        // Atan2 already returns values within [-180, 180], so this branch and the matching re-add
        // never run.
        if (yaw > 180)
        {
            positive = true;
        }
        if (positive)
        {
            yaw -= 360;
        }
        yaw = Mathf.Clamp(yaw, min, max);
        if (positive)
        {
            yaw += 360;
        }

        // Gives a slight right-looking bias (adapted to our case) for an after effect of the in-game construction
        // It is difficult to orient the mouth otherwise, as Unity considers by default 0° to be facing left.
        yaw += offset;

        // If no target, we wish the Head to remain straight (it is difficult to use the ResetPose event otherwise)
        if (m_Target == Vector3.zero) {
            // Set after the offset, so with no item the target yaw is exactly 0 and the head eases
            // back to straight.
            yaw = 0;
        }

        // Finally, we here smoothen the movement to be visually pleasing
        float curr = (yaw + prev * (smoothCoeff - 1)) / smoothCoeff;

        // Check if the animator is in animation state
        bool condition = false;
        // The head follows the item only while the mouth is open, swallowing, or in the Beurk
        // state; otherwise the smoothed value keeps updating without being applied.
        if (m_Animator.GetBool("BoucheOuverte")) { condition = true; }
        if (m_Animator.GetBool("Avaler")) { condition = true; }
        if (m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Beurk")) { condition = true; }

        // If in animation state: we rotate towards the item, if any!
        if (condition)
        {
            // Finally apply the compute rotation on the concerned axis
            transform.rotation = Quaternion.Euler(0, 0, curr);
        }

        // Update history
        last = curr;
    }

    /// <summary>
    /// Late update.
    /// </summary>
    void LateUpdate() {
        // Target is read before orientation each frame, and LateUpdate lets this override the
        // animator's rotation.
        ComputeTarget();
        ComputeOrientation();
    }
}
