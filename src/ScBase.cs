/*
 * Base for scene scripts: BaseStart publishes the instance as a static singleton, and the update
 * hooks do nothing yet.
 */
using UnityEngine;

public class ScBase : MonoBehaviour {
	static public ScBase Instance = null;
	
	public void BaseStart() {
		Instance = this;
	}
	
	public void BaseUpdate() {
	}
	
	public void BaseFixedUpdate() {
	}
}
