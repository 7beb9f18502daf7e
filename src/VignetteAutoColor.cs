/*
 * Each frame, tints this renderer from the puzzle status of the parent's BT_LaunchPuzzle. A Closed
 * puzzle gets SWF_Ball's colour for the current category, and any other status gets white. Nothing
 * happens when there is no BT_ListPuzzle instance, in the ScQuizz scene, or when the parent has no
 * launcher.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VignetteAutoColor : MonoBehaviour {

    void Update()
    {
        if( BT_ListPuzzle.Inst == null )
            return;

        if( transform == null )
            return;

        if( SceneManager.GetActiveScene().name == "ScQuizz" )
            return;

        BT_LaunchPuzzle _Launch = transform.parent.GetComponent<BT_LaunchPuzzle>();
        if( _Launch == null )
            return;

        BT_ListPuzzle.LevelStatus _Status = _Launch.m_ListPuzzle.GetStatus( _Launch.m_PuzzleName );
        if( _Status.m_State == BT_ListPuzzle.LevelStatus.State.Closed )
        {
            GetComponent<Renderer>().material.color = SWF_Ball.getColor( BT_ListPuzzle.Inst.m_CurrentCategorie + 1 );
        }
        else
        {
            GetComponent<Renderer>().material.color = Color.white;
        }
    }
}
