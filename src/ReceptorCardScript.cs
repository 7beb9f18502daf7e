/*
 * Drop targets for practice cards. Each target adds itself on Start to a static list shared by all
 * targets. Entering and leaving the trigger makes a card attracted or not and enlarges or shrinks
 * the target. On stay, a released card is snapped onto the target, the target is hidden, and the
 * Practice component on the main camera gets told whether the card's value matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReceptorCardScript : MonoBehaviour {

	public bool m_CenteredPosition = false;
	public int m_NeededNumb = 5;

	/// <summary>
	/// A static list holds the targets of every instance.
	/// </summary>
	public static List<ReceptorCardScript> m_LReceptor = new List<ReceptorCardScript>();

	//---------------------------------------------------//
	void Start () {
		m_LReceptor.Add(this);
	}

	//---------------------------------------------------//
	private void Check( int val ) {
		Camera.main.GetComponent<Practice>().NextStep( val == m_NeededNumb );
	}

	//---------------------------------------------------//
	private void OnTriggerEnter(Collider other) {
		other.gameObject.GetComponent<PracticeCard>().isAttracted = true;
		DisplayAttractionFeedback(true);
	}

	//---------------------------------------------------//
	private void OnTriggerExit(Collider other) {
		other.gameObject.GetComponent<PracticeCard>().isAttracted = false;
		DisplayAttractionFeedback(false);
	}

	//---------------------------------------------------//
	private void OnTriggerStay(Collider other) {
		Transform tr = other.transform.parent.transform;

		PracticeCard card = other.gameObject.GetComponent<PracticeCard>();

		if (card.isHold) {
			// A held card is attracted when its parent is less than 2 units above the target, or
			// anywhere below it.
			if(tr.position.y - transform.position.y < 2){
				card.isAttracted = true;
			}
		}
		// Once released, the card snaps onto the target, the target hides itself and the answer is
		// reported once: NextStep takes the target off the list, so later physics steps skip it.
		if (!card.isHold && m_LReceptor.Contains(this)) {
			DisplayAttractionFeedback(false);

			tr.position = new Vector3(transform.position.x, transform.position.y, 0);
			if (m_CenteredPosition) {
				// A centered target moves the card down by (value - 1) / 2, for example value 5
				// moves it down 2.
				tr.position += new Vector3(0, -(card.value - 1) / 2f, 0);
			}
			this.GetComponent<Renderer>().enabled = false;
			Check(card.value);
		}
	}

	//---------------------------------------------------//
	private void DisplayAttractionFeedback(bool attracted){
		if(attracted){
			// Doubling the scale and moving up one unit is undone exactly by the false case, so
			// enter and exit must come in pairs.
			transform.localScale *= 2;
			transform.position += Vector3.up;
		}
		else{
			transform.localScale /= 2;
			transform.position -= Vector3.up;
		}
	}
}
