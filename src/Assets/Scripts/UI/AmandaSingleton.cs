/*
 * Exposes the last-awakened instance through current and returns the alternative location nearest
 * the alien, or its own position when none qualifies.
 */
using UnityEngine;

public class AmandaSingleton : MonoBehaviour {
	public static AmandaSingleton current;
	// Use this for initialization
	void Awake () {
		current = this;
	}
	public Transform[] alternativeLocations;
	public Vector3 GetNearestLocation() {
		if(alternativeLocations.Length == 0) {
			return transform.position;
		}
		// Locations 9000 or more away never beat this start, so index stays -1.
		float dist = 9000;
		int index = -1;
		for(int i = 0; i < alternativeLocations.Length; i++) {
            float id = Vector3.Distance(Alien.current.transform.position, alternativeLocations[i].transform.position); 

            if (id < dist) {
                dist = id;
                index = i;
            }
        }
        if (index != -1) {
        	return alternativeLocations[index].position;
        }
		return transform.position;
	}
}
