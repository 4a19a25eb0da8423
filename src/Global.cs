using UnityEngine;

public class Global {

	// the players' names and countries (indexes into flags)
	public static string name1,name2;
	public static int p1,p2;
	
	// 0 practice, 1 two players
	public static int mode;
	
	// whose turn
	public static bool player1;
	public static bool mnum;
}
