/*
 * Runs a cue game with ten reds and six colours on a touch screen, covering cue-ball placement,
 * aiming, striking and scoring. Start spawns the balls and opens placement, where FixedUpdate
 * drags the cue ball while every other ball stays frozen until the Done button in OnGUI releases
 * them and calls regen. Update reads static flags raised elsewhere (pocket.pot, pocket.potted,
 * ball.next, ball.foul) to stage points in plus or a penalty in minus. regen then settles those
 * against the current player, passes or keeps the turn and sets up the next aim. OnGUI draws the
 * HUD and runs the power bar, whose release starts the action coroutine that drives the cue.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Controller : MonoBehaviour {
/// <summary>
/// Prefabs cloned in Start; yellow to black are cloned again whenever a colour has to be put back
/// on the table.
/// </summary>
public GameObject ball_pre,yellow_pre,green_pre,brown_pre,blue_pre,pink_pre,black_pre;
public GameObject dup,laal,tble;
/// <summary>
/// Scene balls looked up by name each time balls are frozen or released; any that is not found
/// stays null and is skipped.
/// </summary>
private GameObject red1,red2,red3,red4,red5,red6,red7,red8,red9,red10,yellow,green,brown,blue,pink,black;
private GameObject ball_main,ball_yellow,ball_green,ball_brown,ball_blue,ball_pink,ball_black;
public GameObject danda,top_cam;
private Vector2 startPos;
private Vector2 endPos;
private Vector2 force;
private Vector3 fwd,cam_pos,cam_rot;
/// <summary>
/// Largest distance the cue ball may be dragged from the fixed placement centre used in
/// FixedUpdate.
/// </summary>
public float radius=4;
private float distance,foul_time,foul_width,foul_height;
public LineRenderer lr,blr;
public PhysicMaterial metal;
public AudioClip chalk,hit_sound;
/// <summary>
/// striking hides the aim line until regen; btn enables aiming and the shot controls; cue_point
/// opens the contact panel; fol shows the foul banner; turn_change shows the play-again prompt;
/// mycam and tcam follow the camera toggle in OnGUI.
/// </summary>
private bool striking,hit_released,shot,flik,daction,isGameOver,isGamePaused,btn,cue_point,fol,can_sink,can_rise,turn_change,tcam,mycam,camo;
private float native_width = 1280;
private float native_height = 800;
/// <summary>
/// rem_time counts the foul banner down from 5 and turn_time the turn label down from 3; both are
/// decremented and reset inside OnGUI.
/// </summary>
private float power_time,stime,svalue,hp,hph,aim_time,rem_time = 5,Radius=2,Dist,turn_time=3; 
private int inc_dec,nor; 
public GUIStyle hit_btn,point,labelStyle,cStyle,camu_t,camu_3d,done,pause,yes,no;
private int cbcount;
private RaycastHit hit,ray_hit,mid_hit;
/// <summary>
/// Shot direction copied from the main camera's forward vector, set both when the hit button is
/// released and again in action.
/// </summary>
public static Vector3 dir;
public Texture pb_bg,pb,dark,dot,nany,nred,nyellow,ngreen,nbrown,nblue,npink,nblack,patti,gpatti,spatti,teer;
/// <summary>
/// Indexed with Global.p1 and Global.p2, so those must stay within 0 to 9.
/// </summary>
public Texture[] flags = new Texture[10];
public Texture kpp,gameover,gamepaused,fool;
public static float power;
public GUIStyle l1,l2,l3,l4,pont,mainmenu,resume,restart;
/// <summary>
/// action steps this down 900, 800, 600, 400 with each shot, and the chalk button puts it back to
/// 900; OnGUI draws a chalk button only for these four values.
/// </summary>
public static float clevel;
/// <summary>
/// Penalty staged by Update; regen takes it off the current player's score, resets it and passes
/// the turn.
/// </summary>
public static int minus;
/// <summary>
/// plus holds points staged by a legal pot; regen adds them and keeps the turn.
/// </summary>
private int plus,camscene;
/// <summary>
/// red means a red is the target, any means a colour is owed after a red, and yel to bla mark the
/// colour-clearance stage. The t-prefixed flags pick which colour scores while any is set; regen
/// clears them.
/// </summary>
public static bool mset,red,any,yel,gre,bro,blu,pin,bla,tyel,tgre,tbro,tblu,tpin,tbla,splash;
private int score1,score2;
/// <summary>
/// Resets every static and per-match field, since statics keep their values when the level is
/// reloaded by the restart buttons.
/// </summary>
public void Start()
{
Time.timeScale = 1;
splash = true;
cam_pos = transform.position;
cam_rot = transform.eulerAngles;
mset = true;
clevel = 900;
power = 0;
isGameOver = false;
isGamePaused = false;
hit_released = true;
btn = false;
Global.mnum = false;
score1 = 0;
score2 = 0;
minus = 0;
plus = 0;
Global.player1 = true;
can_sink = true; 
can_rise = true;
red = true; 
any = false;
yel = false;
gre = false;
bro = false;
blu = false;
pin = false;
bla = false;
tyel = false;
tgre = false;
tbro = false;
tblu = false;
tpin = false;
tbla = false;
// Instantiate names clones with a "(Clone)" suffix, which the Find calls below rely on.
ball_main = (GameObject)Instantiate(ball_pre);
ball_yellow = (GameObject)Instantiate(yellow_pre);
ball_green = (GameObject)Instantiate(green_pre);
ball_brown = (GameObject)Instantiate(brown_pre);
ball_blue = (GameObject)Instantiate(blue_pre);
ball_pink = (GameObject)Instantiate(pink_pre);
ball_black = (GameObject)Instantiate(black_pre);
danda.SetActive(false);
		top_cam.SetActive(true);
metal.bounciness = .5f;
// Balls are frozen during cue-ball placement so that moving the cue ball cannot push them.
red1 = GameObject.Find("red1");
red2 = GameObject.Find("red2");
red3 = GameObject.Find("red3");
red4 = GameObject.Find("red4");
red5 = GameObject.Find("red5");
red6 = GameObject.Find("red6");
red7 = GameObject.Find("red7");
red8 = GameObject.Find("red8");
red9 = GameObject.Find("red9");
red10 = GameObject.Find("red10");
yellow = GameObject.Find("yellow(Clone)");
green = GameObject.Find("green(Clone)");
brown = GameObject.Find("brown(Clone)");
blue = GameObject.Find("blue(Clone)");
pink = GameObject.Find("pink(Clone)");
black = GameObject.Find("black(Clone)");
if(red1!=null)red1.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(red2!=null)red2.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(red3!=null)red3.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(red4!=null)red4.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(red5!=null)red5.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(red6!=null)red6.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(red7!=null)red7.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(red8!=null)red8.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(red9!=null)red9.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(red10!=null)red10.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(yellow!=null)yellow.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(green!=null)green.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(brown!=null)brown.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(blue!=null)blue.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(pink!=null)pink.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
if(black!=null)black.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
// Hides the device's activity indicator once the table is built.
Handheld.StopActivityIndicator();
}
/// <summary>
/// During placement, each moved touch shifts the cue ball 0.08 units per physics step along x and z
/// by the sign of the drag, then clamps it.
/// </summary>
public void FixedUpdate()
{
	if(mset)
		{	
		foreach (Touch tou in Input.touches)
			{
		if(tou.phase == TouchPhase.Moved)
			{
					if(tou.deltaPosition.x > 0)	ball_main.transform.position = new Vector3(ball_main.transform.position.x + 0.08f,ball_main.transform.position.y,ball_main.transform.position.z);
					else if(tou.deltaPosition.x < 0)	ball_main.transform.position = new Vector3(ball_main.transform.position.x - 0.08f,ball_main.transform.position.y,ball_main.transform.position.z);
						
					if(tou.deltaPosition.y > 0)	ball_main.transform.position = new Vector3(ball_main.transform.position.x,ball_main.transform.position.y,ball_main.transform.position.z + 0.08f);
					else if(tou.deltaPosition.y < 0)	ball_main.transform.position = new Vector3(ball_main.transform.position.x,ball_main.transform.position.y,ball_main.transform.position.z - 0.08f);

				distance = Vector3.Distance(ball_main.transform.position, new Vector3(-20.3f,-1.535591f,6.15f));
				// Keeps the ball on the side x ≤ -20.3 of the centre, then pulls it back onto the
				// circle of size radius. Example: at distance 5 with radius 4 it moves 1 unit
				// toward the centre and ends exactly 4 away.
				if(ball_main.transform.position.x > -20.3f)	ball_main.transform.position  = new Vector3(-20.3f,ball_main.transform.position.y,ball_main.transform.position.z);
				if(distance > radius)
					{
					var dir= new Vector3(-20.3f,-1.535591f,6.15f) - ball_main.transform.position;
                    dir =dir.normalized;
                    dir *= distance - radius;
                    ball_main.transform.position =ball_main.transform.position + dir;
					}
				}
			}
		}
}
/// <summary>
/// After a 2 second wait, spawns a new cue ball, reopens placement and freezes the other balls
/// again. With mset set, the regen call only resets the camera and toggles the player, and the Done
/// button toggles it back before the staged penalty is charged.
/// </summary>
IEnumerator cueball_back()
{
	yield return new WaitForSeconds(2);
	ball_main = (GameObject)Instantiate(ball_pre);
	mset = true;
	red1 = GameObject.Find("red1");
	red2 = GameObject.Find("red2");
	red3 = GameObject.Find("red3");
	red4 = GameObject.Find("red4");
	red5 = GameObject.Find("red5");
	red6 = GameObject.Find("red6");
	red7 = GameObject.Find("red7");
	red8 = GameObject.Find("red8");
	red9 = GameObject.Find("red9");
	red10 = GameObject.Find("red10");
	yellow = GameObject.Find("yellow(Clone)");
	green = GameObject.Find("green(Clone)");
	brown = GameObject.Find("brown(Clone)");
	blue = GameObject.Find("blue(Clone)");
	pink = GameObject.Find("pink(Clone)");
	black = GameObject.Find("black(Clone)");
	if(red1!=null)red1.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(red2!=null)red2.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(red3!=null)red3.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(red4!=null)red4.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(red5!=null)red5.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(red6!=null)red6.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(red7!=null)red7.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(red8!=null)red8.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(red9!=null)red9.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(red10!=null)red10.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(yellow!=null)yellow.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(green!=null)green.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(brown!=null)brown.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(blue!=null)blue.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(pink!=null)pink.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	if(black!=null)black.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	regen();
}
void cbb()
{
	
}
public void Update()
{
	// The cue ball was potted. This raises the foul banner and, only when minus is below 4, sets
	// it to the value owed: 4 with red, yel, gre or bro, or with any plus tyel, tgre or tbro; 5
	// for blu or any with tblu; and so on up to 7. Example: any with tblu and nothing else gives
	// 5.
	if(pocket.pot && pocket.potted =="manna(Clone)")
		{
			pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();	fol = true;
			
			if(minus<4){if(red || yel || gre || bro || any && (tyel || tgre || tbro)) {minus=4;}
			else if(minus<5){if(blu || any && tblu) {minus=5;}
			else if(minus<6){if(pin || any && tpin) {minus=6;}
			else if(bla || any && tbla) {minus=7;} else {minus=4;}}}}
			// This branch does not need ball.next; the respawn happens later in the coroutine.
			StartCoroutine(cueball_back());
		}
	// During the colour stage yellow scores 2, moves the target to green and stays off the table.
	// After a red with tyel set it scores 2, returns the target to red and is put back. Anything
	// else stages a penalty of 5, 6 or 7 when any is set with tblu, tpin or tbla, otherwise 4, and
	// the yellow is put back.
	if(pocket.pot && pocket.potted =="yellow(Clone)" && ball.next)
		{
			pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();
			if(yel) {yel = false;gre = true; plus = 2;}
			else if(any && tyel) {any = false;tyel = false;red = true; plus = 2;ball_yellow = (GameObject)Instantiate(yellow_pre);}
			else {if(any && tblu) {minus=5;} else if(any && tpin) {minus=6;} else if(any && tbla) {minus=7;} else {minus=4;}
			ball_yellow = (GameObject)Instantiate(yellow_pre);}
			// Clearing ball.next here stops the no-pot branch below from running regen a second
			// time this frame.
			ball.next = false;regen();
		}
	// Same pattern as yellow with value 3, brown as the next colour and a default penalty of 4.
	if(pocket.pot && pocket.potted =="green(Clone)" && ball.next)
		{
			pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();
			if(gre) {gre = false;bro = true; plus = 3;}
			else if(any && tgre) {any = false;tgre = false;red = true; plus = 3;ball_green = (GameObject)Instantiate(green_pre);}
			else {if(any && tblu) {minus=5;} else if(any && tpin) {minus=6;} else if(any && tbla) {minus=7;} else {minus=4;}ball_green = (GameObject)Instantiate(green_pre);}
			ball.next = false; regen();
		}
	// Same pattern with value 4, blue as the next colour and a default penalty of 4.
	if(pocket.pot && pocket.potted =="brown(Clone)" && ball.next)
		{
			pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();
			if(bro) {bro = false;blu = true; plus = 4;}
			else if(any && tbro) {any = false;tbro = false;red = true; plus = 4;ball_brown = (GameObject)Instantiate(brown_pre);}
			else {if(any && tblu) {minus=5;} else if(any && tpin) {minus=6;} else if(any && tbla) {minus=7;}else {minus=4;}ball_brown = (GameObject)Instantiate(brown_pre);}
			ball.next = false;regen();
		}
	// Same pattern with value 5 and pink next; the penalty is 6 or 7 by tpin or tbla, otherwise 5.
	if(pocket.pot && pocket.potted =="blue(Clone)" && ball.next)
		{
			pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();
			if(blu) {blu = false;pin = true; plus = 5;}
			else if(any && tblu) {any = false;tblu = false;red = true; plus = 5;ball_blue = (GameObject)Instantiate(blue_pre);}
			else {if(any && tpin) {minus=6;} else if(any && tbla) {minus=7;}else {minus=5;}ball_blue = (GameObject)Instantiate(blue_pre);}
			ball.next = false; regen();
		}
	// Same pattern with value 6 and black next; the penalty is 7 with any and tbla, otherwise 6.
	if(pocket.pot && pocket.potted =="pink(Clone)" && ball.next)
		{
			pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();
			if(pin) {pin = false;bla = true; plus = 6;}
			else if(any && tpin) {any = false;tpin = false;red = true; plus = 6;ball_pink = (GameObject)Instantiate(pink_pre);}
			else {if(any && tbla) {minus=7;}else {minus=6;}ball_pink = (GameObject)Instantiate(pink_pre);}
			ball.next = false;regen();
		}
	// Black during its stage scores 7 and sets isGameOver, which switches OnGUI to the result
	// screen; in that case the black is not put back.
	if(pocket.pot && pocket.potted =="black(Clone)" && ball.next)
		{
			pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();
			if(bla) {bla = false;plus = 7;isGameOver=true;}
			else if(any && tbla) {any = false;tbla = false;red = true; plus = 7;ball_black = (GameObject)Instantiate(black_pre);}
			else {minus = 7;ball_black = (GameObject)Instantiate(black_pre);}
			ball.next = false;regen();
		}
	
	// A red scores only while red is the target. It stages 1, and regen adds it and keeps the turn
	// before the flags move to any, so anything regen changed in red or yel is overwritten. After
	// a red (any), another red stages 4 to 7 by the t-flags and sends the target back to red; with
	// no t-flag set, minus keeps its earlier value. In any other stage it only ends the shot.
	if(pocket.pot && pocket.potted =="red1"  && ball.next) {pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();
	ball.next = false;
	if(any) {if(tyel || tgre || tbro) {minus=4;} else if(tblu) {minus=5;} else if(tpin) {minus=6;} else if(tbla) {minus=7;}
	red = true; any = false; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;regen();}
	else if(red) {plus=1;regen();red = false; any = true; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false; }
	else regen();}
	// Identical handling repeats for red2 to red10.
	if(pocket.pot && pocket.potted =="red2"  && ball.next) {pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();ball.next = false;
	if(any) {if(tyel || tgre || tbro) {minus=4;} else if(tblu) {minus=5;} else if(tpin) {minus=6;} else if(tbla) {minus=7;}
	red = true; any = false; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;regen();}
	else if(red) {plus=1;regen();red = false; any = true; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false; }
	else regen();}
	if(pocket.pot && pocket.potted =="red3"  && ball.next) {pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();ball.next = false;
	if(any) {if(tyel || tgre || tbro) {minus=4;} else if(tblu) {minus=5;} else if(tpin) {minus=6;} else if(tbla) {minus=7;}
	red = true; any = false; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;regen();}
	else if(red) {plus=1;regen();red = false; any = true; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false; }
	else regen();}
	if(pocket.pot && pocket.potted =="red4"  && ball.next) {pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();ball.next = false;
	if(any) {if(tyel || tgre || tbro) {minus=4;} else if(tblu) {minus=5;} else if(tpin) {minus=6;} else if(tbla) {minus=7;}
	red = true; any = false; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;regen();}
	else if(red) {plus=1;regen();red = false; any = true; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;}
	else regen();}
	if(pocket.pot && pocket.potted =="red5"  && ball.next) {pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();ball.next = false;
	if(any) {if(tyel || tgre || tbro) {minus=4;} else if(tblu) {minus=5;} else if(tpin) {minus=6;} else if(tbla) {minus=7;}
	red = true; any = false; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;regen();}
	else if(red) {plus=1;regen();red = false; any = true; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;}
	else regen();}
	if(pocket.pot && pocket.potted =="red6"  && ball.next) {pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();ball.next = false;
	if(any) {if(tyel || tgre || tbro) {minus=4;} else if(tblu) {minus=5;} else if(tpin) {minus=6;} else if(tbla) {minus=7;}
	red = true; any = false; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;regen();}
	else if(red) {plus=1;regen();red = false; any = true; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;}
	else regen();}
	if(pocket.pot && pocket.potted =="red7"  && ball.next) {pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();ball.next = false;
	if(any) {if(tyel || tgre || tbro) {minus=4;} else if(tblu) {minus=5;} else if(tpin) {minus=6;} else if(tbla) {minus=7;}
	red = true; any = false; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;regen();}
	else if(red) {plus=1;regen(); red = false; any = true; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false; }
	else regen();}
	if(pocket.pot && pocket.potted =="red8"  && ball.next) {pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();ball.next = false;
	if(any) {if(tyel || tgre || tbro) {minus=4;} else if(tblu) {minus=5;} else if(tpin) {minus=6;} else if(tbla) {minus=7;}
	red = true; any = false; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;regen();}
	else if(red) {plus=1;regen();red = false; any = true; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;}
	else regen();}
	if(pocket.pot && pocket.potted =="red9"  && ball.next) {pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();ball.next = false;
	if(any) {if(tyel || tgre || tbro) {minus=4;} else if(tblu) {minus=5;} else if(tpin) {minus=6;} else if(tbla) {minus=7;}
	red = true; any = false; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;regen();}
	else if(red) {plus=1;regen();red = false; any = true; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;}
	else regen();}
	if(pocket.pot && pocket.potted =="red10"  && ball.next) {pocket.pot = false;	cbcount++;	if(cbcount % 3 == 0)cbb();ball.next = false;
	if(any) {if(tyel || tgre || tbro) {minus=4;} else if(tblu) {minus=5;} else if(tpin) {minus=6;} else if(tbla) {minus=7;}
	red = true; any = false; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;regen();}
	else if(red) {plus=1;regen();red = false; any = true; yel = false; gre = false; bro = false; blu = false; pin = false; bla = false;}
	else regen();}
	
	//Next turn when no ball was potted
	
	if(ball.next ) {ball.next = false;regen();}
	// These fouls only raise the banner; minus is left as it is.
	if(ball.foul) {ball.foul = false;fol = true;}
	if(pocket.foul) {pocket.foul = false;fol = true;}
	
	// Keeps the camera height between 1 and 10 for the vertical drag in the aiming code below.
	if(transform.position.y >= 10) can_rise = false; else can_rise = true;
	if(transform.position.y <=	1) can_sink = false; else can_sink = true;
	
	
	// Aiming needs btn (set by regen), a closed contact panel, the hit button released and no
	// play-again prompt; only the first touch is read.
	if(Input.touchCount >0 && btn && !cue_point && hit_released && !turn_change)
		{
		var touch = Input.GetTouch(0);
		if(touch.phase == TouchPhase.Began) 	
				{
					startPos = touch.position;
				}
		else if (touch.phase == TouchPhase.Moved)
			{
				endPos = touch.position;
				force = endPos - startPos;
				// Camera and cue turn around the cue ball by the same angle so they stay lined up.
				// The else pairs with if(mycam), and the whole block is skipped during placement.
				// aim_time ramps the angle up over the first second of a drag, since Lerp clamps t
				// at 1; for example, force.x 40 at aim_time 0.25 gives 40/20 × 0.25 = 0.5 degrees
				// that frame.
				if(!mset)
				if(mycam)
				{
				aim_time +=Time.deltaTime;
						transform.RotateAround(ball_main.transform.position,Vector3.up, Mathf.Lerp(0,(touch.deltaPosition.y+touch.deltaPosition.x),aim_time));
						danda.transform.RotateAround(ball_main.transform.position,Vector3.up, Mathf.Lerp(0,(touch.deltaPosition.y+touch.deltaPosition.x),aim_time)) ;
					}
				else
				{
				// In this mode a vertical drag of more than 3 pixels also moves the camera 0.2
				// units, within the limits set by can_rise and can_sink.
				if(touch.deltaPosition.y > 3 && can_rise) transform.position = new Vector3(transform.position.x,transform.position.y+ 0.2f,transform.position.z);
				else if(touch.deltaPosition.y <-3 && can_sink)	transform.position = new Vector3(transform.position.x,transform.position.y- 0.2f,transform.position.z);
				aim_time +=Time.deltaTime;
				transform.RotateAround(ball_main.transform.position,Vector3.up, Mathf.Lerp(0,(force.x/20),aim_time));
				danda.transform.RotateAround(ball_main.transform.position,Vector3.up, Mathf.Lerp(0,(force.x/20),aim_time));
				}
			
			}
		else if (touch.phase == TouchPhase.Ended)
			{
			aim_time = 0;
			}
		}
	// fwd.y is never assigned and stays 0, so the aim ray runs level from the cue ball along the
	// camera's heading.
	fwd.x = Camera.main.transform.TransformDirection(Vector3.forward).x;
	fwd.z = Camera.main.transform.TransformDirection(Vector3.forward).z;
	if(!top_cam.active || (tcam&&mycam))
	{
	if(!striking)
	{
	// If the ray hits nothing, the line keeps its previous endpoints.
	if(Physics.Raycast(ball_main.transform.position,fwd,out mid_hit))
		{
		lr.SetPosition(0,ball_main.transform.position);
		lr.SetPosition(1,mid_hit.point);
		}
	}
	else
	{
	// regen brings back the two vertices.
	lr.SetVertexCount(0);
	}
	}
}
/// <summary>
/// Sends the camera to one of two fixed viewing spots. A yaw in [0,90) or [270,360) moves it to z
/// 32 facing yaw 180, and any other yaw to z -30 facing yaw 0. iTween moves it over 3 seconds and
/// turns it over 1, and regen stops these tweens.
/// </summary>
void cammove()
{

if((transform.eulerAngles.y >= 0 && transform.eulerAngles.y < 90) || (transform.eulerAngles.y >= 270 && transform.eulerAngles.y < 360))
{
	iTween.MoveTo(this.gameObject,new Vector3(-6.5f,45,32),3);
iTween.RotateTo(this.gameObject,new Vector3(60,180,0),1);
	
}
else{
	iTween.MoveTo(this.gameObject,new Vector3(-6.5f,40,-30),3);
iTween.RotateTo(this.gameObject,new Vector3(50,0,0),1);
}

}
/// <summary>
/// Pulls the cue back with 400 × power along the camera's horizontal heading, then after 0.4
/// seconds pushes it forward with 1000 × power; for example, power 2.5 gives 1000 then 2500. btn
/// stays false until regen runs for the next shot.
/// </summary>
IEnumerator action()
    {
striking = true;
			dir = Camera.main.transform.forward;
			if(!mycam) {cammove();camo = true;} else {top_cam.SetActive(true);}
			danda.rigidbody.AddForce(dir.x *-400* power,0,dir.z *-400* power );
			yield return new WaitForSeconds(0.4f);
			danda.rigidbody.AddForce(dir.x * 1000 * power,0,dir.z * 1000 * power);
			tcam = false;
			btn = false;
// Each shot lowers clevel one step, down to a floor of 400.
if(clevel == 900)			clevel = 800;
else if(clevel == 800)		clevel = 600;
else if(clevel == 600)		clevel = 400;
        }
	
/// <summary>
/// Stops tweens and restores the starting camera pose; during placement it only toggles the player.
/// Otherwise, nothing staged passes the turn, points without a penalty go to the shooter and keep
/// the turn, and a penalty comes off the shooter's own score, passes the turn and, in mode 1, opens
/// the play-again prompt. Example: player 1 with minus 4 and plus 1 loses 4, the 1 is dropped, and
/// player 2 is up.
/// </summary>
private void regen() {

iTween.Stop();
transform.position = cam_pos;
transform.eulerAngles = cam_rot;
camo =false;
striking = false;
if(mset) top_cam.SetActive(true);
if(!mset) 
   {
   if(minus == 0 && plus == 0)
   {if(Global.player1){ Global.player1 = false;}
   else{ Global.player1=true;}}
	else if(minus == 0)
	{if(Global.player1) score1 += plus; else score2 +=plus; plus = 0;}
	
   else
   {if(Global.player1) score1 -= minus; else score2 -= minus; minus = 0;plus = 0;if(Global.player1){ Global.player1 = false;} else{ Global.player1=true;}if(Global.mode == 1) turn_change = true;}
   tyel = false;
tgre = false;
tbro = false;
tblu = false;
tpin = false;
tbla = false;
       metal.bounciness = .5f;
   // A leftover any returns the target to red. Once laal has no children, the red target becomes
   // yellow and the colour stage begins.
   if(any) {any = false;red = true;}
   if(laal.transform.childCount==0 && red && !any){red = false;yel = true;}
	lr.SetVertexCount(2);
	// Puts the camera 12 units on the -x side of the cue ball at yaw 90, facing it. The cue is
	// placed at the same offset, then shown with aiming enabled.
	transform.eulerAngles = new Vector3(20,90,0);
	transform.position =new Vector3(ball_main.transform.position.x-12,transform.position.y,ball_main.transform.position.z);
	danda.transform.eulerAngles=new Vector3(357,270,0);danda.transform.position =new Vector3(ball_main.transform.position.x-12,-0.8254167f,ball_main.transform.position.z);
		// In the 3D view the top camera is switched off; in the top view it stays on and tcam
		// keeps the aim line drawn.
		if(!mycam)
		top_cam.SetActive(false);
		else
		tcam = true;
		danda.SetActive(true);
		btn = true;
   }
   else{if(Global.player1){ Global.player1 = false;} else{ Global.player1=true;}}
}

public void OnGUI()
{
	// The layout is fixed at 1280 × 800 and scaled to the screen; for example, a 1920 × 1200
	// screen scales both axes by 1.5.
	float scaleX = Screen.width / native_width;
	float scaleY = Screen.height / native_height;
	GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(scaleX,scaleY,1));
	if(isGameOver)
	{
	GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark);
	// SendMessage is told not to require a receiver, so nothing fails if no component handles it.
	SendMessage("ShowUHCAd",SendMessageOptions.DontRequireReceiver);
	GUI.DrawTexture(new Rect(native_width/2-gameover.width/2,200,gameover.width,gameover.height),gameover);
	GUI.Label(new Rect(0,275,native_width,100),Global.name1+" : "+score1.ToString()+"   "+Global.name2+" : "+score2.ToString(),cStyle);
	// Equal scores show a draw.
	if(score1 > score2) GUI.Label(new Rect(0,375,native_width,100),Global.name1 +" Wins",cStyle);
	else if(score2 > score1) GUI.Label(new Rect(0,375,native_width,100),Global.name2 +" Wins",cStyle);
	else GUI.Label(new Rect(0,375,native_width,100),"Match Draw...",cStyle);
				if(GUI.Button(new Rect(360,470,260,85),string.Empty,mainmenu)) 
				{	if(PlayerPrefs.GetInt("sound") == 0)audio.PlayOneShot(hit_sound);
				Application.LoadLevel("main_menu");}
				if(GUI.Button(new Rect(660,470,260,85),string.Empty,restart))
				{	if(PlayerPrefs.GetInt("sound") == 0)audio.PlayOneShot(hit_sound);
				SendMessage("ShowStartAppAd",SendMessageOptions.DontRequireReceiver);
				Application.LoadLevel(Application.loadedLevelName);
				}
	}
	else if(isGamePaused)
	{
	GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark);
	GUI.DrawTexture(new Rect(native_width/2-gamepaused.width/2,native_height/2-gamepaused.height/2-60,gamepaused.width,gamepaused.height),gamepaused);
				if(GUI.Button(new Rect(210,470,260,85),string.Empty,mainmenu)) 
				{	if(PlayerPrefs.GetInt("sound") == 0)audio.PlayOneShot(hit_sound);
				Application.LoadLevel("main_menu");}
				if(GUI.Button(new Rect(510,470,260,85),string.Empty,restart))
				{	if(PlayerPrefs.GetInt("sound") == 0)audio.PlayOneShot(hit_sound);
				SendMessage("ShowStartAppAd",SendMessageOptions.DontRequireReceiver);
				Application.LoadLevel(Application.loadedLevelName);}
				if(GUI.Button(new Rect(810,470,260,85),string.Empty,resume)) 
				{	if(PlayerPrefs.GetInt("sound") == 0)audio.PlayOneShot(hit_sound);
				// Resuming undoes the timeScale of 0 set by the pause button.
				isGamePaused = false;Time.timeScale = 1;}
	}
	
	else
	{
	// The contact panel turns the touch into layout units and clamps it to a 220 to 520 by 500 to
	// 720 box. The dot is drawn at 740 - hp because touch y grows upward while GUI y grows
	// downward. Done sets bounciness to (hp - 320)/300 + 0.33, so hp 370 gives about 0.50 and the
	// ends 220 and 520 give about 0 and 1; regen puts it back to 0.5 every shot.
	if(cue_point)
					{
					GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark);
					if(GUI.RepeatButton(new Rect(native_width/2-200,native_height/2-200,400,400),string.Empty,pont) && Input.touchCount >0)
					{
					var touch = Input.GetTouch(0);
					if (touch.phase == TouchPhase.Moved) {endPos = touch.position;hp = endPos.y/scaleY;hph = endPos.x/scaleX;}
					}
					hp = Mathf.Clamp(hp,220,520);
					hph = Mathf.Clamp(hph,500,720);
					GUI.DrawTexture(new Rect(hph,740-hp,60,60),dot);
					if(GUI.Button(new Rect(10,680,140,100),string.Empty,done))
					{
					metal.bounciness = ((hp-320)/300)+0.33f;
					cue_point = false;
					}
					}
	// Done ends placement by releasing every frozen ball and toggling the player. regen, finding
	// nothing staged, toggles it back, so the same player shoots.
	if(mset)
			{
			GUI.Label(new Rect(0,0,native_width,100),"Place The CueBall...",cStyle);
			if(GUI.Button(new Rect(1080,20,140,100),string.Empty,done))
			{
			mset = false;	red1 = GameObject.Find("red1");
						red2 = GameObject.Find("red2");
						red3 = GameObject.Find("red3");
						red4 = GameObject.Find("red4");
						red5 = GameObject.Find("red5");
						red6 = GameObject.Find("red6");
						red7 = GameObject.Find("red7");
						red8 = GameObject.Find("red8");
						red9 = GameObject.Find("red9");
						red10 = GameObject.Find("red10");
						yellow = GameObject.Find("yellow(Clone)");
						green = GameObject.Find("green(Clone)");
						brown = GameObject.Find("brown(Clone)");
						blue = GameObject.Find("blue(Clone)");
						pink = GameObject.Find("pink(Clone)");
						black = GameObject.Find("black(Clone)");

						if(red1!=null)red1.rigidbody.constraints = RigidbodyConstraints.None;
						if(red2!=null)red2.rigidbody.constraints = RigidbodyConstraints.None;
						if(red3!=null)red3.rigidbody.constraints = RigidbodyConstraints.None;
						if(red4!=null)red4.rigidbody.constraints = RigidbodyConstraints.None;
						if(red5!=null)red5.rigidbody.constraints = RigidbodyConstraints.None;
						if(red6!=null)red6.rigidbody.constraints = RigidbodyConstraints.None;
						if(red7!=null)red7.rigidbody.constraints = RigidbodyConstraints.None;
						if(red8!=null)red8.rigidbody.constraints = RigidbodyConstraints.None;
						if(red9!=null)red9.rigidbody.constraints = RigidbodyConstraints.None;
						if(red10!=null)red10.rigidbody.constraints = RigidbodyConstraints.None;
						if(yellow!=null)yellow.rigidbody.constraints = RigidbodyConstraints.None;
						if(green!=null)green.rigidbody.constraints = RigidbodyConstraints.None;
						if(brown!=null)brown.rigidbody.constraints = RigidbodyConstraints.None;
						if(blue!=null)blue.rigidbody.constraints = RigidbodyConstraints.None;
						if(pink!=null)pink.rigidbody.constraints = RigidbodyConstraints.None;
						if(black!=null)black.rigidbody.constraints = RigidbodyConstraints.None;
						if(Global.player1){ Global.player1 = false;}
						else{ Global.player1=true;}
						regen();
					}
			}
	if(!mset)
			{
			// Mode 1 shows both names, scores and flags; other modes show only the combined score.
			if(Global.mode == 1)
			{
		if(Global.player1)	GUI.DrawTexture(new Rect(150,0,980,90),patti);
			else GUI.DrawTexture(new Rect(150,0,980,90),gpatti);
			GUI.Label(new Rect(240,35,200,200),Global.name1,labelStyle);
			labelStyle.alignment = TextAnchor.UpperRight;				
			GUI.Label(new Rect(840,35,200,200),Global.name2,labelStyle);
			labelStyle.alignment =TextAnchor.UpperLeft;
			GUI.Label(new Rect(582,30,200,200),score1.ToString(),labelStyle);
			GUI.Label(new Rect(675,30,200,200),score2.ToString(),labelStyle);
			
			// The current target's icon is drawn on the active player's side.
			if(Global.player1)
			{
			if(red)GUI.DrawTexture(new Rect(480,16,60,60),nred);
			else if(any)GUI.DrawTexture(new Rect(480,20,50,50),nany);
			else if(yel)GUI.DrawTexture(new Rect(480,20,50,50),nyellow);
			else if(gre)GUI.DrawTexture(new Rect(480,20,50,50),ngreen);
			else if(bro)GUI.DrawTexture(new Rect(480,20,50,50),nbrown);
			else if(blu)GUI.DrawTexture(new Rect(480,20,50,50),nblue);
			else if(pin)GUI.DrawTexture(new Rect(480,20,50,50),npink);
			else if(bla)GUI.DrawTexture(new Rect(480,20,50,50),nblack);
			}
			else
			{
			if(red)GUI.DrawTexture(new Rect(740,16,60,60),nred);
			else if(any)GUI.DrawTexture(new Rect(740,16,60,60),nany);
			else if(yel)GUI.DrawTexture(new Rect(740,16,60,60),nyellow);
			else if(gre)GUI.DrawTexture(new Rect(740,16,60,60),ngreen);
			else if(bro)GUI.DrawTexture(new Rect(740,16,60,60),nbrown);
			else if(blu)GUI.DrawTexture(new Rect(740,16,60,60),nblue);
			else if(pin)GUI.DrawTexture(new Rect(740,16,60,60),npink);
			else if(bla)GUI.DrawTexture(new Rect(740,16,60,60),nblack);
		}			GUI.DrawTexture(new Rect(165,18,60,60),flags[Global.p1]);
					GUI.DrawTexture(new Rect(1050,18,60,60),flags[Global.p2]);
			}
			else 
			{
			GUI.DrawTexture(new Rect(462,0,356,90),spatti);
			GUI.Label(new Rect(755,28,200,200),(score2+score1).ToString(),labelStyle);
			}
		// Shot controls appear only while aiming is enabled.
		if(btn && !cue_point && !turn_change)
			{
				// Opening the panel puts the dot at 370 and 610, the middle of its clamp ranges.
				if(GUI.Button(new Rect(10,550,100,100),string.Empty,point) ){hp=370;hph = 610; cue_point = true;}
				if(GUI.Button(new Rect(1180,30,50,50),string.Empty,pause)) 
				{
				SendMessage("ShowUHAAd",SendMessageOptions.DontRequireReceiver);Time.timeScale = 0;isGamePaused = true;}
			// The turn label shows while turn_time is above 0. turn_time drops by half the frame
			// time on each OnGUI call and is reset to 3 whenever the shot controls are hidden.
			if(Global.mode == 1)		if(Global.player1)
			{turn_time-=Time.deltaTime/2;
			if(turn_time > 0)
GUI.Label(new Rect(0,100,native_width,100),Global.name1 +" Turn...",cStyle);
			}
			else
			{	
						turn_time-=Time.deltaTime/2;
			if(turn_time > 0)
			GUI.Label(new Rect(0,100,native_width,100),Global.name2 +" Turn...",cStyle);}
		// The chalk button's style follows clevel, and pressing it resets clevel to 900.
		if(clevel == 900)
					{
		if(GUI.Button(new Rect(15  ,690,100,100),string.Empty,l1)) {	if(PlayerPrefs.GetInt("sound") == 0)audio.PlayOneShot(chalk);clevel = 900;}
		}
		else if(clevel == 800)
					{
		if(GUI.Button(new Rect(15  ,690,100,100),string.Empty,l2)) {	if(PlayerPrefs.GetInt("sound") == 0)audio.PlayOneShot(chalk);clevel = 900;}
		}
		else if(clevel == 600)
					{
		if(GUI.Button(new Rect(15  ,690,100,100),string.Empty,l3)) {	if(PlayerPrefs.GetInt("sound") == 0)audio.PlayOneShot(chalk);clevel = 900;}
		}
		else if(clevel == 400)
					{
		if(GUI.Button(new Rect(15  ,690,100,100),string.Empty,l4)) {	if(PlayerPrefs.GetInt("sound") == 0)audio.PlayOneShot(chalk);clevel = 900;}
		}
		
		// Switches between the top camera and the 3D view; tcam and mycam follow the choice.
		if(top_cam.active)
			{if(GUI.Button(new Rect(10,400+20,110,102),string.Empty,camu_t)) {top_cam.SetActive(false);tcam = false;mycam= false;}}
			else if(GUI.Button(new Rect(10,400+20,110,102),string.Empty,camu_3d)) {top_cam.SetActive(true);tcam = true;mycam = true;}

	GUI.DrawTexture(new Rect(1200,175,63,450),pb_bg);
// While the button is held, power runs from 0 to 5 and back, with each leg finishing once
// power_time reaches 1 because Lerp clamps t. Example: 0.5 accumulated gives power 2.5 and a bar
// 205 pixels tall drawn upward from y 605.
if(GUI.RepeatButton(new Rect(native_width-128,native_height-128,128,128),string.Empty,hit_btn)&&!flik)	
						{
						hit_released = false;
							if(inc_dec%2 == 0)
										{
											power_time += Time.deltaTime;
																power = Mathf.Lerp(0,5,power_time);
																if(power == 5)
																	{
																		power_time = 0;
																		inc_dec ++;
																	}
										}
										else
										{
											power_time += Time.deltaTime;
																power = Mathf.Lerp(5,0,power_time);
																if(power == 0)
																	{
																		power_time = 0;
																		inc_dec ++;
																	}
										}	
										GUI.DrawTexture(new Rect(1210,605,40,-82*power),pb);
						}
	else if(Event.current.type == EventType.Repaint && !hit_released)	
						{
						hit_released = true;
							power_time = 0;
							inc_dec = 0;
							stime = 0;
						dir = Camera.main.transform.forward;
						if(!flik)StartCoroutine(action());
						}
			}
			else turn_time=3;
if(fol)
{
// The foul banner grows for as long as rem_time falls from 5 toward 1, then clears and rearms
// itself.
rem_time -=Time.deltaTime;
if(rem_time < 1){foul_time = 0;fol = false; rem_time = 5;}
else
						{
						foul_time += Time.deltaTime/2;
												foul_width = Mathf.Lerp(0,270,foul_time);	foul_height = Mathf.Lerp(0,100,foul_time);	
							GUI.DrawTexture(new Rect(native_width/2-foul_width/2,native_height/2-foul_height/2,foul_width,foul_height),fool);
					}
}
			// By now regen has already passed the turn, so the label names the player who
			// committed the penalty. Yes toggles the turn back to that player, and No keeps the
			// switch.
			if(turn_change)
			{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark);
			if(Global.player1)	GUI.Label(new Rect(170,280,940,100),"Do you Want " + Global.name2 +" to Play Again?",cStyle);
				else GUI.Label(new Rect(170,280,940,100),"Do you Want " +Global.name1+" to Play Again?",cStyle);
				if(GUI.Button(new Rect(300,450,260,85),string.Empty,no)) turn_change =false;
				if(GUI.Button(new Rect(720,450,260,85),string.Empty,yes)) {if(Global.player1){ Global.player1 = false;}
			else{ Global.player1=true;}turn_change =false;}
			}
}
}
}
}
