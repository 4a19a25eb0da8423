/*
 * Handles a ball entering the pocket trigger: it records the name, sets pot, sets foul unless that
 * ball is on, and destroys the ball. Nothing here clears the three statics.
 */
using UnityEngine;

public class pocket : MonoBehaviour {

	public static bool pot,foul;
	public static string potted;

	// A ball drops into the pocket and leaves the table
	public void OnTriggerEnter(Collider other)
	{
		potted = other.gameObject.name;
		pot = true;
		if(!on(potted)) foul = true;
		Destroy(other.gameObject);
	}
	
	bool on(string n)
	{
		if(n.StartsWith("red")) return Controller.red;
		// A colour also counts while any is set if it was the first ball touched in the shot.
		if(n == "yellow(Clone)") return Controller.yel || Controller.any && Controller.tyel;
		if(n == "green(Clone)") return Controller.gre || Controller.any && Controller.tgre;
		if(n == "brown(Clone)") return Controller.bro || Controller.any && Controller.tbro;
		if(n == "blue(Clone)") return Controller.blu || Controller.any && Controller.tblu;
		if(n == "pink(Clone)") return Controller.pin || Controller.any && Controller.tpin;
		if(n == "black(Clone)") return Controller.bla || Controller.any && Controller.tbla;
		return false;
	}
}
