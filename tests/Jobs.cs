/*
 * xUnit tests that play the game only through Host.Run commands and check the printed drawing and
 * events, object positions and static fields. All game state is static, so the tests run one at a
 * time and the constructor resets what a scene load does not. Helpers reach the practice table or
 * a two-player match and play whole shots.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the host in example/ does and plays it with the host's commands.
public class Jobs
{
	public Jobs()
	{
		// A fresh file for each test keeps saved settings from leaking between tests; PlayerPrefs
		// reads the file again whenever the path changes.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		Controller.splash = false;
		Screen.width = 1280; Screen.height = 800;
		ball.next = ball.foul = pocket.pot = pocket.foul = false;
		Host.Start();
	}

	// what the last command shows
	static string Do(params string[] commands)
	{
		string shown = "";
		foreach (string c in commands) shown = Host.Run(c);
		return shown;
	}

	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	static string Practice() { return Do("wait 3", "tap 628 287", "tap 640 600"); }

	/// <summary>
	/// Each name is followed by a tap on next; the taps at 375 310 and 875 310 pick countries 4 and
	/// 7, and the last next loads the table.
	/// </summary>
	static string TwoPlayers()
	{
		return Do("wait 3", "tap 628 392", "type Alice", "tap 640 600", "tap 375 310", "type Bob", "tap 640 600", "tap 875 310", "tap 640 600");
	}

	// the cue strikes the cue ball, which touches a ball first; one ball drops; all comes to rest
	static string Shot(string first, string potted)
	{
		Do("hold 1216 736 0.2", "wait 0.5", "collide danda manna(Clone)");
		if (first != null) Do("collide manna(Clone) " + first);
		if (potted != null) Do("pocket " + potted);
		return Do("rest", "wait 0.1");
	}

	[Fact]
	public void Launch_shows_the_splash_then_the_menu_with_its_music()
	{
		// wait 1.9 is 95 frames and still shows the splash; 0.7 s more reaches the menu.
		Assert.Contains("texture splash", Do("wait 1.9"));
		string menu = Do("wait 0.7");
		foreach (string button in new[] { "btn_practice", "btn_play", "btn_privacy", "music_on", "sound_on", "help" })
			Assert.Contains("button " + button + " ", menu);
		Assert.Contains("* play bg_music\n", menu);
	}

	[Fact]
	public void Music_setting_stops_the_music_until_it_is_turned_on_again()
	{
		// 495 620 toggles music, and the setting survives a restart. The stored value is 0 while
		// music is on, and sound stores 1 while off.
		Assert.Contains("* stop bg_music\n", Do("wait 3", "tap 495 620"));
		Host.Start();
		string menu = Do("wait 3");
		Assert.DoesNotContain("* play", menu);
		Assert.Contains("* play bg_music\n", Do("tap 495 620"));
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
	}

	[Fact]
	public void Sound_setting_silences_the_clicks()
	{
		Do("wait 3", "tap 641 620");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		// 787 620 opens help, which clicks only while sound is on; 1007 292 closes it.
		Assert.DoesNotContain("* sound", Do("tap 787 620"));
		Do("tap 1007 292", "tap 641 620");
		Assert.Contains("* sound click_sound\n", Do("tap 787 620"));
	}

	[Fact]
	public void Help_shows_its_card_until_closed()
	{
		Assert.Contains("texture help_bg", Do("wait 3", "tap 787 620"));
		Assert.Contains("button btn_practice", Do("tap 1007 292"));
	}

	[Fact]
	public void Privacy_opens_the_privacy_page()
	{
		Assert.Contains("* open http://games.example/privacy.html\n", Do("wait 3", "tap 628 497"));
	}

	[Fact]
	public void Back_key_asks_before_quitting()
	{
		Assert.Contains("texture quit_bg", Do("wait 3", "key Escape"));
		Assert.Contains("button btn_practice", Do("tap 845 575"));
		Assert.Contains("* quit\n", Do("key Escape", "tap 425 575"));
	}

	[Fact]
	public void Practice_shows_the_player_info_then_loads_the_table()
	{
		Assert.Contains("texture pbg", Do("wait 3", "tap 628 287"));
		Assert.Contains("* scene Play\n", Do("tap 640 600"));
		Assert.Equal(0, Global.mode);
	}

	[Fact]
	public void Two_players_give_names_and_countries_then_meet_on_the_VS_card()
	{
		Do("wait 3", "tap 628 392");
		// Two letters show no next button; a longer name is cut to nine letters.
		Assert.DoesNotContain("button next", Do("type Al"));
		Assert.Contains("label Select Alexandri Country...", Do("type Alexandrina", "tap 640 600"));
		string vs = Do("tap 375 310", "type Bob", "tap 640 600", "tap 875 310");
		foreach (string shown in new[] { "texture flags[4] (300,254,256,256)", "texture flags[7] (715,254,256,256)", "label VS", "label Alexandri\n", "label Bob\n" })
			Assert.Contains(shown, vs);
		Assert.Contains("* scene Play\n", Do("tap 640 600"));
		Assert.Equal(1, Global.mode);
		Host.Start();
		Assert.Contains("field Alexandri\n", Do("wait 3", "tap 628 392"));
	}

	[Fact]
	public void Match_starts_with_the_balls_set_out_and_the_reds_held()
	{
		string table = Practice();
		Assert.Contains("label Place The CueBall...", table);
		Assert.Contains("* play bg\n", table);
		Assert.Contains("frozen", Do("look red1"));
		Assert.Equal("(-5.9, -1.54, 6.15)", At("blue(Clone)").ToString());
	}

	[Fact]
	public void Cue_ball_is_placed_inside_the_D_then_play_begins()
	{
		Practice();
		// A drag right leaves x at -20.3. A long drag up and left stops 3.9 to 4.01 from brown's
		// spot (-20.3, 6.15) and never goes beyond x -20.3.
		Do("drag 640 400 10 0 40");
		Assert.Equal(-20.3f, At("manna(Clone)").x, 3);
		Do("drag 640 400 -10 -10 100");
		Vector3 cue = At("manna(Clone)");
		Assert.InRange(Vector3.Distance(cue, new Vector3(-20.3f, -1.535591f, 6.15f)), 3.9f, 4.01f);
		Assert.True(cue.x <= -20.3f);
		Do("tap 1150 70");
		Assert.DoesNotContain("frozen", Do("look red1"));
		Assert.DoesNotContain("hidden", Do("look danda"));
	}

	[Fact]
	public void Dragging_turns_the_view_and_the_cue_around_the_cue_ball()
	{
		Practice();
		Do("tap 1150 70", "wait 0.1");
		LineRenderer line = GameObject.Find("lr").GetComponent<LineRenderer>();
		// The line starts at manna(Clone), and its second point lies 0.36, one ball radius, below
		// x -20.3.
		Assert.Equal(At("manna(Clone)"), line.points[0]);
		Assert.Equal(-20.3f - 0.36f, line.points[1].x, 2);
		Do("drag 640 600 0 -10 40");
		Assert.InRange(At("camera").y, 10, 10.21f);
		// Dragging right turns the camera. danda's yaw stays 180° beyond the camera's, and the
		// camera stays 12 across from manna(Clone).
		Do("drag 640 400 10 0 20");
		Transform cam = GameObject.Find("camera").transform;
		Assert.InRange(cam.eulerAngles.y, 100, 180);
		Assert.Equal(cam.eulerAngles.y + 180, GameObject.Find("danda").transform.eulerAngles.y, 2);
		Vector3 away = cam.position - At("manna(Clone)");
		Assert.Equal(12, Math.Sqrt(away.x * away.x + away.z * away.z), 2);
	}

	[Fact]
	public void Camera_button_switches_between_top_and_3D_views()
	{
		Practice();
		Do("tap 1150 70");
		Assert.Contains("button camu_t", Do("tap 65 471"));
		Assert.NotNull(GameObject.Find("top_cam"));
		Assert.Contains("button camu_3d", Do("tap 65 471"));
		Assert.Null(GameObject.Find("top_cam"));
	}

	[Fact]
	public void Spin_card_sets_the_bounce_from_the_dot()
	{
		Practice();
		// The dot starts at (610,370); a 100-pixel drag up moves it to (640,240), and tapping 80
		// 730 applies bounce 0.93. At 1920×1200 the same steps, scaled by 1.5, land the dot on the
		// same rect.
		Assert.Contains("texture dot (610,370,60,60)", Do("tap 1150 70", "tap 60 600"));
		Assert.Contains("texture dot (640,240,60,60)", Do("drag 640 400 0 -10 10"));
		Do("tap 80 730");
		Assert.Equal(0.93f, GameObject.Find("manna(Clone)").GetComponent<Collider>().material.bounciness, 3);
		Screen.width = 1920; Screen.height = 1200;
		Assert.Contains("texture dot (640,240,60,60)", Do("tap 90 900", "drag 960 600 0 -15 10"));
	}

	[Fact]
	public void Shot_strikes_with_the_power_held_and_moves_to_the_overhead_view()
	{
		Practice();
		// Holding for 0.5 s, which is 25 still frames, gives power 2.6, so danda's x velocity is
		// 600 × 2.6 × cos 20°, about 1466.
		Do("tap 1150 70", "hold 1216 736 0.5");
		Assert.Equal(2.6f, Controller.power, 3);
		Do("wait 3.5");
		Assert.Equal("(-6.5, 40, -30)", At("camera").ToString());
		Assert.Equal(600 * 2.6 * Math.Cos(Math.PI / 9), GameObject.Find("danda").rigidbody.velocity.x, 0);
		Assert.Equal(800, Controller.clevel);
	}

	[Fact]
	public void Chalk_brings_the_level_back_to_full()
	{
		Practice();
		Do("tap 1150 70");
		// One shot drops the chalk level to l2; tapping 65 740 brings back l1.
		Assert.Contains("button l2 ", Shot(null, null));
		Assert.Equal(At("manna(Clone)").x - 12, At("camera").x, 3);
		string chalked = Do("tap 65 740");
		Assert.Contains("* sound chalk\n", chalked);
		Assert.Contains("button l1 ", chalked);
	}

	[Fact]
	public void Red_then_colour_score_and_the_colour_is_spotted_again()
	{
		Practice();
		Do("tap 1150 70");
		Assert.Contains("label 1\n", Shot("red1", "red1"));
		Assert.Null(GameObject.Find("red1"));
		Assert.Contains("label 3\n", Shot("yellow(Clone)", "yellow(Clone)"));
		Assert.Equal("(-20.3, -1.54, 2.15)", At("yellow(Clone)").ToString());
	}

	[Fact]
	public void Wrong_ball_touched_first_is_a_foul_of_the_highest_value()
	{
		Practice();
		Do("tap 1150 70");
		Assert.Contains("label 1\n", Shot("red1", "red1"));
		string foul = Shot("red2", null);
		Assert.Contains("texture fool", foul);
		Assert.Contains("label -3\n", foul);
		Assert.Contains("label -9\n", Shot("pink(Clone)", null));
		Assert.Contains("label -13\n", Shot(null, null));
	}

	[Fact]
	public void Wrong_ball_potted_is_a_foul_and_the_colour_comes_back()
	{
		Practice();
		Do("tap 1150 70");
		// Potting yellow while red is on costs 4, giving −4, and yellow is spotted again. Touching
		// pink first then costs 6, giving −10, and the potted red scores nothing.
		string foul = Shot("red1", "yellow(Clone)");
		Assert.Contains("texture fool", foul);
		Assert.Contains("label -4\n", foul);
		Assert.Equal("(-20.3, -1.54, 2.15)", At("yellow(Clone)").ToString());
		Assert.Contains("label -10\n", Shot("pink(Clone)", "red1"));
		Assert.Contains("label -10\n", Shot("yellow(Clone)", null));
	}

	[Fact]
	public void Cue_ball_potted_is_a_foul_then_back_in_hand_after_2_s()
	{
		Practice();
		Do("tap 1150 70", "hold 1216 736 0.2", "wait 0.5", "collide danda manna(Clone)");
		Assert.Contains("texture fool", Do("pocket manna(Clone)"));
		// The place prompt is absent at 1.9 s and shown at 2.1 s; resuming shows −4.
		Assert.DoesNotContain("Place The CueBall", Do("wait 1.9"));
		Assert.Contains("label Place The CueBall...", Do("wait 0.2"));
		Assert.Contains("label -4\n", Do("tap 1150 70"));
	}

	[Fact]
	public void Two_players_take_turns_and_answer_after_a_foul()
	{
		TwoPlayers();
		string table = Do("tap 1150 70");
		foreach (string shown in new[] { "label Alice Turn...", "label Alice\n", "label Bob\n", "texture flags[4] (165,18,60,60)", "texture flags[7] (1050,18,60,60)", "texture nred (480,16,60,60)" })
			Assert.Contains(shown, table);
		// A red touched but not potted passes the turn. After a foul the other player is asked:
		// 850 492 lets the fouler go again, and 430 492 passes the turn.
		Assert.Contains("label Bob Turn...", Shot("red1", null));
		Assert.Contains("label Do you Want Bob to Play Again?", Shot("pink(Clone)", null));
		string again = Do("tap 850 492");
		Assert.Contains("label Bob Turn...", again);
		Assert.Contains("label -6\n", again);
		Assert.Contains("label Do you Want Bob to Play Again?", Shot("pink(Clone)", null));
		Assert.Contains("label Alice Turn...", Do("tap 430 492"));
	}

	[Fact]
	public void Pause_stops_the_game_until_resumed_restarted_or_left()
	{
		Practice();
		// 1205 55 pauses with timeScale 0, so frames add no game time. 940 512 resumes, 640 512
		// reloads the table, and 340 512 leaves for the menu.
		Assert.Contains("texture gamepaused", Do("tap 1150 70", "tap 1205 55"));
		Assert.Equal(0, Time.timeScale);
		Do("tap 940 512");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("* scene Play\n", Do("tap 1205 55", "tap 640 512"));
		string menu = Do("tap 1150 70", "tap 1205 55", "tap 340 512");
		Assert.Contains("* scene main_menu\n", menu);
		Assert.Contains("button btn_practice", menu);
		Assert.DoesNotContain("splash", menu);
	}

	[Fact]
	public void Colours_go_in_order_after_the_reds_and_the_black_ends_the_match()
	{
		TwoPlayers();
		Do("tap 1150 70");
		// Ten reds, each followed by yellow, make 10 × 3 = 30. Green potted off yellow is a foul,
		// and the fouler plays on. Yellow through pink and then black add 2+3+4+5+6+7 = 27, so the
		// total is 30 + 27 − 4 = 53 against 0. Tapping 790 512 reloads the table.
		for (int i = 1; i <= 10; i++)
		{
			Shot("red" + i, "red" + i);
			Shot("yellow(Clone)", "yellow(Clone)");
		}
		Assert.Contains("label Do you Want Alice to Play Again?", Shot("yellow(Clone)", "green(Clone)"));
		Do("tap 850 492");
		foreach (string colour in new[] { "yellow", "green", "brown", "blue", "pink" }) Shot(colour + "(Clone)", colour + "(Clone)");
		string over = Shot("black(Clone)", "black(Clone)");
		Assert.Contains("texture gameover", over);
		Assert.Contains("label Alice : 53   Bob : 0\n", over);
		Assert.Contains("label Alice Wins\n", over);
		Assert.Contains("* scene Play\n", Do("tap 790 512"));
	}
}
