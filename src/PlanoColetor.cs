/*
 * Destroys every object that enters its trigger, whatever its tag.
 */
using UnityEngine;

public class PlanoColetor : MonoBehaviour {

   void Start () {
		
	}
	
	void Update () {
		
	}

	void OnTriggerEnter (Collider other) {
		Destroy(other.gameObject);
	}
	
}
