/*
 * Queues removal of a number block: the slice cooldown is pushed ten seconds out at once, and the
 * block is destroyed when the action starts if its object still exists.
 */
using UnityEngine;

public class Act_DestroyNumb : ActionDelegate
{
    public Act_DestroyNumb(GameObject _Ninja)
    {
        var cam = GameObject.FindObjectOfType<SliceManager>();
        var bgi = _Ninja.GetComponentInChildren<BT_Generic_Item>();
        bgi.UpdateNextAllowedSliceTime(Time.time + 10);
        StartActionEvent += () =>
        {
            if (_Ninja != null)
                _Ninja.GetComponentInChildren<BT_Generic_Item>().Destroy(false);
        };
    }
}
