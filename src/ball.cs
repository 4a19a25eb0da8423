using UnityEngine;

public class ball : MonoBehaviour {

	/// <summary>
	/// Shared by every cue ball. next is raised once a shot has come to rest.
	/// </summary>
	public static bool next,foul;
	private bool shot,touched;
	private string[] colours = {"yellow(Clone)","green(Clone)","brown(Clone)","blue(Clone)","pink(Clone)","black(Clone)"};

	// The cue starts a shot; the first ball touched then must be on
	public void OnCollisionEnter(Collision col)
	{
		string other = col.gameObject.name;
		if(other == "danda") {shot = true; touched = false; return;}
		// Reds are 1 and colours 2 to 7 in the order of colours. Any other name is 0 and ignored.
		int hit = value(other);
		if(!shot || touched || hit == 0) return;
		touched = true;
		// While any colour is on, the first colour touched becomes the chosen one, and a red is a
		// foul.
		if(Controller.any && hit > 1)
		{
			if(hit == 2) Controller.tyel = true;
			if(hit == 3) Controller.tgre = true;
			if(hit == 4) Controller.tbro = true;
			if(hit == 5) Controller.tblu = true;
			if(hit == 6) Controller.tpin = true;
			if(hit == 7) Controller.tbla = true;
		}
		else if(Controller.any || hit != on())
		{
			foul = true;
			// A foul is worth at least 4, or the higher of the ball on and the ball hit.
			Controller.minus = Mathf.Max(Controller.minus,4,on(),hit);
		}
	}
	
	// Update is called once per frame
	public void Update()
	{
		if(shot && resting())
		{
			// missing every ball is a foul too
			if(!touched) {foul = true; Controller.minus = Mathf.Max(Controller.minus,4,on());}
			shot = false; next = true;
		}
	}
	
	bool resting()
	{
		foreach(Rigidbody body in FindObjectsOfType(typeof(Rigidbody)))
			if(body.velocity.magnitude > 0.01f) return false;
		return true;
	}
	
	int value(string name)
	{
		if(name.StartsWith("red")) return 1;
		int i = System.Array.IndexOf(colours,name);
		return i < 0 ? 0 : i + 2;
	}
	
	// the value of the ball on, 0 while any colour is
	int on()
	{
		if(Controller.red) return 1;
		if(Controller.yel) return 2;
		if(Controller.gre) return 3;
		if(Controller.bro) return 4;
		if(Controller.blu) return 5;
		if(Controller.pin) return 6;
		if(Controller.bla) return 7;
		return 0;
	}
}
