using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Controller shared by the menu, settings and game scenes. Start branches on the loaded scene
/// name, and CarScript, ColliderScript and MenuScript are only filled in the scene that needs them.
/// </summary>
[System.Serializable]
public class GameController : MonoBehaviour
{
	public Camera uiCamera;
	public Sprite[] timeSprite;
	public Sprite wineSprite;
	public Sprite beerSprite;
	public Sprite vodkaSprite;
	public Sprite topBarWineSprite;
	public Sprite topBarBeerSprite;
	public Sprite topBarVodkaSprite;

	// predefinition
	private Array pressedButtons;
	private Array releasedButtons;
	private int beer_count;
	private string game_state = "stopped";
	private SpriteRenderer timeSpriteRenderer;
	private float timeleft = 11;
	/// <summary>
	/// The four arrays are parallel: entry i of each forms one rectangle. setForbiddenArea and
	/// clearForbiddenArea always change all four together, keeping their lengths equal.
	/// </summary>
	private Array forbidden_x_from = new Array();
	private Array forbidden_x_to = new Array();
	private Array forbidden_y_from = new Array();
	private Array forbidden_y_to = new Array();
	private float music_volume = 1;
	/// <summary>
	/// Null until startGame; the difficulty buttons pass "wine", "beer" or "vodka".
	/// </summary>
	private string difficulty;
	private RaycastHit2D hit;
	private int touch_i; // used as local variable in for loop
	private int touchPressed_i; // used as local variable in for loop
	private int touchReleased_i; // used as local variable in for loop
	private int beerAllowed_i; // used as local variable in for loop
	private int indexOf_i; // used as local variable in for

	// menu and game scene
	public float camHalfHeight;
	public float camHalfWidth;
	/// <summary>
	/// World-space bounds of the "forward" sprite; set_button_pos uses this one size for all four
	/// control buttons.
	/// </summary>
	public Bounds button_bounds;
	public Bounds top_bar_bounds;
	// game scene relevant variables
	public car CarScript; // used in increaseBeer and reset
	// menu scene relevant variables
	public menu MenuScript; // used in UI
	// main script relevant variables
	public collider ColliderScript; // used in gameOver, reset and startGame
	public external ExternalScript; // used in UI

	// called before the first frame
	public virtual void Start ()
	{
		// load settings
		music_volume = PlayerPrefs.GetFloat("music_volume");
		if (GameObject.Find("external"))
		{
			((AudioSource)GameObject.Find("external").GetComponent(typeof(AudioSource))).volume = music_volume;
		}

		// logged in game scene
		if (Application.loadedLevelName == "game")
		{
			// halfheight and halfwidth of camera
			camHalfHeight = Camera.main.orthographicSize;
			// Orthographic half-width is aspect times half-height; size 5 at aspect 16/9 gives
			// about 8.89.
			camHalfWidth = Camera.main.aspect * camHalfHeight;

			// get button bounds
			// necessary for positioning of buttons
			button_bounds = ((SpriteRenderer)GameObject.Find("forward").GetComponent(typeof(SpriteRenderer))).bounds;
			top_bar_bounds = ((SpriteRenderer)GameObject.Find("top_bar").GetComponent(typeof(SpriteRenderer))).bounds;

			// fix top bar position
			var top_bar_y = (camHalfHeight -top_bar_bounds.size.y/2);
			// Placing the bar half its height below the camera top puts its top edge on the screen
			// edge: half-height 5 and bar height 1.2 give y 4.4.
			var top_bar_pos = GameObject.Find("top_bar").transform.position;
			top_bar_pos.y = top_bar_y;
			GameObject.Find("top_bar").transform.position = top_bar_pos;

			// initializes settings
			// is necessary before game starts because press on difficulty would reset music to default
			initSettings();

			// make debug bars half transparent
			for (var i1=1; i1<=4; i1++) {
				for (var i2=1; i2<=3; i2++) {
					// Twelve objects named over_l1_t1 to over_l4_t3 must exist. Reading
					// renderer.material gives each renderer its own material instance, so the
					// alpha change affects only that object.
					var color = GameObject.Find("over_l"+i1+"_t"+i2).renderer.material.color;
					color.a = 0.5f;
					GameObject.Find("over_l"+i1+"_t"+i2).renderer.material.color = color;
				}
			}

			// find relevant objects
			CarScript = (car)GameObject.Find("car").GetComponent("car");
			ColliderScript = (collider)GameObject.Find("car").GetComponent("collider");
			timeSpriteRenderer = (SpriteRenderer)GameObject.Find("top_bar").GetComponent(typeof(SpriteRenderer));


			// set random cars and set cars as forbidden area
			setRandomCars();

			// set record texts
			setRecordTexts();

			// position ui half under screen
			var ui_pos = -13;
			var ui_obj = GameObject.Find("ui").transform.position;
			ui_obj.z = ui_pos;
			GameObject.Find("ui").transform.position = ui_obj;

			// position beer outside screen
			var beer_pos = -18;
			var beer_obj = GameObject.Find("beer").transform.position;
			beer_obj.z = beer_pos;
			GameObject.Find("beer").transform.position = beer_obj;

			// game start
			if (PlayerPrefs.GetInt("tutorial_seen") == 0) // tutorial not seen
			{
				// hide difficulty page
				var obj_pos = 200;
				var obj_pos_obj = GameObject.Find("difficulty").transform.position;
				obj_pos_obj.y = obj_pos;
				GameObject.Find("difficulty").transform.position = obj_pos_obj;
				set_button_pos(1);
				
				// show tutorial page
				var obj_pos2 = 0;
				var obj_pos_obj2 = GameObject.Find("tutorial").transform.position;
				obj_pos_obj2.y = obj_pos2;
				// tutorial_seen is written as soon as the tutorial is shown, so later loads skip
				// it even if OK was never pressed. The controls stay hidden by set_button_pos(1)
				// while it is up.
				GameObject.Find("tutorial").transform.position = obj_pos_obj2;
				
				// set tutorial seen
				PlayerPrefs.SetInt("tutorial_seen", 1);
			}
			else
			{
				// set button pos
				set_button_pos(0);
			}
		}

		// menu scene
		else if (Application.loadedLevelName == "menu")
		{
			// initilizses settings icons
			initSettings();

			// find relevant objects
			MenuScript = (menu)GameObject.Find("camera").GetComponent("menu");
		}

		// settings scene
		else if (Application.loadedLevelName == "settings")
		{
			// initializes settings icons
			initSettings();
		}

		// initiate pressedButtons and releasedButtons as arrays
		pressedButtons = new Array();
		// Start runs before the first Update, so these exist before GetTouch clears them.
		releasedButtons = new Array();

		// find external
		if (GameObject.Find("external"))
		{
			// ExternalScript stays null without an "external" object, which is what the if
			// (ExternalScript) checks test.
			ExternalScript = (external)GameObject.Find("external").GetComponent("external");
		}
	}

	// set position of "hide" objects in background
	// hidden = 0 -> show
	// hidden = 1 -> hide
	public virtual void set_button_pos (int hidden)
	{
		// Hiding moves forward and backward to x -200, and left and right to y -200. Showing
		// rewrites those same axes, so switching between 0 and 1 in either order restores the
		// layout. In rotation mode, left and right stay off-screen.
		if (hidden == 0)
		{
			// set forward button to left
			var button_forward_pos = camHalfWidth*-1 + button_bounds.size.x/2 + 0.3f;
			// x = -camHalfWidth + width/2 + 0.3 puts the button's left edge 0.3 inside the screen
			// edge.
			var button_forward_pos_obj = GameObject.Find("button_forward").transform.position;
			button_forward_pos_obj.x = button_forward_pos;
			GameObject.Find("button_forward").transform.position = button_forward_pos_obj;

			// set backward button to left
			var button_backward_pos = camHalfWidth*-1 + button_bounds.size.x/2 + 0.3f;
			var button_backward_pos_obj = GameObject.Find("button_backward").transform.position;
			button_backward_pos_obj.x = button_backward_pos;
			GameObject.Find("button_backward").transform.position = button_backward_pos_obj;

			// set forward button above backward button 
			var button_forward_above_pos = camHalfHeight*-1 + button_bounds.size.y/2 + 0.3f + button_bounds.size.y + 0.3f;
			// Backward sits 0.3 above the bottom edge, and forward sits one button height plus 0.3
			// higher. With camHalfHeight 5 and height 1, backward y is -4.2 and forward y is -2.9.
			var button_forward_above_pos_obj = GameObject.Find("button_forward").transform.position;
			button_forward_above_pos_obj.y = button_forward_above_pos;
			GameObject.Find("button_forward").transform.position = button_forward_above_pos_obj;

			// set backward button below forward button
			var button_backward_below_pos = camHalfHeight*-1 + button_bounds.size.y/2 + 0.3f;
			var button_backward_below_pos_obj = GameObject.Find("button_backward").transform.position;
			button_backward_below_pos_obj.y = button_backward_below_pos;
			GameObject.Find("button_backward").transform.position = button_backward_below_pos_obj;

			// set right button outside screen (rotation mode)
			if (PlayerPrefs.GetInt("steer_by_rotation") == 1)
			{
				// set right button below screen
				var button_right_below_pos = -200;
				var button_right_below_pos_obj = GameObject.Find("button_right").transform.position;
				button_right_below_pos_obj.y = button_right_below_pos;
				GameObject.Find("button_right").transform.position = button_right_below_pos_obj;

				// set left button below screen
				var button_left_below_pos = -200;
				var button_left_below_pos_obj = GameObject.Find("button_left").transform.position;
				button_left_below_pos_obj.y = button_left_below_pos;
				GameObject.Find("button_left").transform.position = button_left_below_pos_obj;
			}
			else
			{
				// set right button to right
				var button_right_right_pos = camHalfWidth - button_bounds.size.x/2 - 0.3f;
				var button_right_right_pos_obj = GameObject.Find("button_right").transform.position;
				button_right_right_pos_obj.x = button_right_right_pos;
				GameObject.Find("button_right").transform.position = button_right_right_pos_obj;

				// set left button next to right button
				var button_left_right_pos = camHalfWidth - button_bounds.size.x/2 - 0.3f - button_bounds.size.y - 0.3f;
				var button_left_right_pos_obj = GameObject.Find("button_left").transform.position;
				button_left_right_pos_obj.x = button_left_right_pos;
				GameObject.Find("button_left").transform.position = button_left_right_pos_obj;

				// set right button below left button 
				var button_right_below_pos = camHalfHeight*-1 + button_bounds.size.y/2 + 0.3f;
				var button_right_below_pos_obj = GameObject.Find("button_right").transform.position;
				button_right_below_pos_obj.y = button_right_below_pos;
				GameObject.Find("button_right").transform.position = button_right_below_pos_obj;

				// set left button below right button 
				var button_left_below_pos = camHalfHeight*-1 + button_bounds.size.y/2 + 0.3f;
				var button_left_below_pos_obj = GameObject.Find("button_left").transform.position;
				button_left_below_pos_obj.y = button_left_below_pos;
				GameObject.Find("button_left").transform.position = button_left_below_pos_obj;
			}
		}
		else
		{
			// set right button below screen
			var button_right_below_pos = -200;
			var button_right_below_pos_obj = GameObject.Find("button_right").transform.position;
			button_right_below_pos_obj.y = button_right_below_pos;
			GameObject.Find("button_right").transform.position = button_right_below_pos_obj;
			
			// set left button below screen
			var button_left_below_pos = -200;
			var button_left_below_pos_obj = GameObject.Find("button_left").transform.position;
			button_left_below_pos_obj.y = button_left_below_pos;
			GameObject.Find("button_left").transform.position = button_left_below_pos_obj;
			
			// set forward button left of screen
			var button_forward_left_pos = -200;
			var button_forward_left_pos_obj = GameObject.Find("button_forward").transform.position;
			button_forward_left_pos_obj.x = button_forward_left_pos;
			GameObject.Find("button_forward").transform.position = button_forward_left_pos_obj;
			
			// set backward button left of screen
			var button_backward_left_pos = -200;
			var button_backward_left_pos_obj = GameObject.Find("button_backward").transform.position;
			button_backward_left_pos_obj.x = button_backward_left_pos;
			GameObject.Find("button_backward").transform.position = button_backward_left_pos_obj;
		}
	}

	// initialize settings
	public virtual void initSettings ()
	{
		// set missing settings to default
		if (PlayerPrefs.GetFloat("music_volume", -1) == -1)
		{
			// -1 marks a missing key. Stored volumes range from 0 to 1 and steer_by_rotation is 0
			// or 1, so only an absent key returns -1.
			PlayerPrefs.SetFloat("music_volume", 1.0f);
		}
		if (PlayerPrefs.GetFloat("sound_volume", -1) == -1)
		{
			PlayerPrefs.SetFloat("sound_volume", 1.0f);
		}
		if (PlayerPrefs.GetInt("steer_by_rotation", -1) == -1)
		{
			PlayerPrefs.SetInt("steer_by_rotation", 0);
		}

		// settings scene
		if (Application.loadedLevelName == "settings")
		{
			// hide and show settings icons
			var tmpFloat = 0.0f;
			// music volume
			for (var i1=0; i1 <= 100; i1=i1+20) {
				// i1 takes 0, 20, ..., 100, giving 0.0 to 1.0 in steps of 0.2. The != test is
				// exact because 20 / 100.0f rounds to the same float as the literal 0.2f that
				// setMusicVolume stores. The matching icon gets alpha 1 and the rest get alpha 0.
				// A stored volume that is not one of these six steps leaves every icon hidden.
				tmpFloat = i1 / 100.0f;
				if (PlayerPrefs.GetFloat("music_volume") != tmpFloat)
				{
					((SpriteRenderer)GameObject.Find("button_music_"+i1).GetComponent(typeof(SpriteRenderer))).color = new Color(1,1,1,0);
				}
				else
				{
					((SpriteRenderer)GameObject.Find("button_music_"+i1).GetComponent(typeof(SpriteRenderer))).color = new Color(1,1,1,1);
				} 
			}
			// sound volume
			for (var i2=0; i2 <= 100; i2=i2+20) {
				// Same scheme as the music row, for the values stored by setSoundVolume.
				tmpFloat = i2 / 100.0f;
				if (PlayerPrefs.GetFloat("sound_volume") != tmpFloat)
				{
					((SpriteRenderer)GameObject.Find("button_sound_"+i2).GetComponent(typeof(SpriteRenderer))).color = new Color(1,1,1,0);
				}
				else
				{
					((SpriteRenderer)GameObject.Find("button_sound_"+i2).GetComponent(typeof(SpriteRenderer))).color = new Color(1,1,1,1);
				} 
			}
			// steer_by_rotation
			if (PlayerPrefs.GetInt("steer_by_rotation") == 1)
			{
				((SpriteRenderer)GameObject.Find("button_rotation_off").GetComponent(typeof(SpriteRenderer))).color = new Color(1,1,1,0);
				((SpriteRenderer)GameObject.Find("button_rotation_on").GetComponent(typeof(SpriteRenderer))).color = new Color(1,1,1,1);
			}
			else
			{
				((SpriteRenderer)GameObject.Find("button_rotation_off").GetComponent(typeof(SpriteRenderer))).color = new Color(1,1,1,1);
				((SpriteRenderer)GameObject.Find("button_rotation_on").GetComponent(typeof(SpriteRenderer))).color = new Color(1,1,1,0);
			}
		}

		// set music volume
		music_volume = PlayerPrefs.GetFloat("music_volume");
		if (GameObject.Find("external"))
		{
			((AudioSource)GameObject.Find("external").GetComponent(typeof(AudioSource))).volume = music_volume;
		}
	}

	// called every frame
	public virtual void Update ()
	{
		// check mouse/touch
		GetTouch();

		// check touch buttons, done in Update because of accurate response
		UI();

		// handle top bar assets
		if (Application.loadedLevelName == "game")
		{
			// timeSpriteRenderer is assigned only in the game scene, so setTopBar must stay
			// limited to it.
			setTopBar();
		}
	}

	// increase beer count
	public virtual void increaseBeer ()
	{
		// Each drink refills timeleft to 11 below, giving another full countdown.
		beer_count = beer_count + 1;
		CarScript.playSound("drinking");
		((TextMesh)GameObject.Find("top_bar_text").GetComponent(typeof(TextMesh))).text = string.Empty+beer_count;

		// reset timer to next beer
		timeleft = 11;
	}

	// get beers from now
	public virtual int getBeer (){ return beer_count; }

	// get beers with counter to standard
	public virtual int getBeerWithDifficulty ()
	{
		// Scores are weighted by difficulty: wine 1, beer 3 and vodka 5 per drink, so 4 vodka
		// gives 20.
		if (difficulty == "wine")
		{
			return beer_count*1;
		}
		else if (difficulty == "beer")
		{
			return beer_count*3;
		}
		else if (difficulty == "vodka")
		{
			return beer_count*5;
		}

		// Any other difficulty, including null before startGame, gives 0.
		return 0;
	}

	// handle clock animation
	public virtual void setTopBar ()
	{
		// only with running game
		if (game_state == "running")
		{
			// remove deltaTime from timeleft
			timeleft = timeleft - Time.deltaTime;
			
			// set time image
			timeSpriteRenderer.sprite = timeSprite[(int)Mathf.Ceil(timeleft-1)];
			
			// time is out
			if (timeleft <= 1)
			{
				// timeleft counts down from 11 and the sprite index is Ceil(timeleft-1), so
				// timeSprite must hold indices 0 to 10. At timeleft 10.3 it shows timeSprite[10],
				// and at 1.2 it shows timeSprite[1]. The sprite is set before this check. The
				// round ends once timeleft reaches 1, which leaves ten seconds per drink. gameOver
				// sets the state to stopped, so this fires once per round.
				gameOver("timeout");
			}
		}
	}

	// set random cars and beer to avoid having them above each other
	public virtual void setRandomCars ()
	{
		// clear forbidden areas
		clearForbiddenArea();

		// set random car in left or right lane
		var no_car = Random.Range(1, 5);

		// set random car in opposite lane
		var with_car = 0;
		// Random.Range(1, 5) yields lanes 1 to 4. with_car starts at 0, so the loop runs at least
		// once, and it ends only with a lane different from no_car.
		while (with_car == 0 || with_car == no_car)
		{
			with_car = Random.Range(1, 5);
		}

		// put random cars on the street
		var car_nr = 0;
		var car_nrs = new Array();
		var tmpNr = 0;
		// create 5 numbers (2-6) without double values
		for (var i_rand=2; i_rand<=6; i_rand++) 
		{
			while (true)
			{
				// Integer Random.Range excludes the upper bound, so this draws 2 to 6. Redrawing
				// until indexOf misses makes car_nrs a shuffled list of all five numbers, one per
				// outer pass.
				tmpNr = Random.Range(2, 7);
				if (indexOf(car_nrs, tmpNr) == -1)
				{
					break;
				}
			}
			car_nrs.push(tmpNr);
		}

		// Lane no_car gets car 1 with orientation 2. Lane with_car gets one car from car_nrs, and
		// the other two lanes get two each. That takes exactly 1 + 2 + 2 = 5 numbers, matching the
		// five built above. Slots come from Random.Range(1, 21), which gives 1 to 20.
		for (var i1=1; i1 <= 4; i1++) {
			if (i1 == no_car) 
			{
				putRandomCarAt(1, Random.Range(1, 21), i1, 2);
			}
			else if (i1 == with_car)
			{
				car_nr = (int)car_nrs[0];
				car_nrs.RemoveAt(0);
				putRandomCarAt(car_nr, Random.Range(1, 21), i1, Random.Range(0, 2));
			}
			else
			{
				for (var i2=0; i2 <= 1; i2++) {
					car_nr = (int)car_nrs[0];
					car_nrs.RemoveAt(0);
					putRandomCarAt(car_nr, Random.Range(1, 21), i1, i2);
				}
			}
		}


		// find places for random beer
		var tmp_random_x = 0.0f;
		var random_x = 0.0f;
		var tmp_random_y = 0.0f;
		var random_y = 0.0f;
		// Three items, oil1 to oil3, are placed by drawing candidates until isBeerAllowed accepts
		// one. The loop ends only when a point outside every stored rectangle is drawn. Each
		// placed item adds a 1.6 by 1.6 box around itself, so later items also avoid earlier ones.
		// Rotate adds 0 to 179 degrees to the current rotation rather than setting it.
		for (var i1=1; i1 <= 3; i1++) {
			while (true)
			{
				random_x = Random.Range(0.0f, 20.18264f);
				random_y = Random.Range(-16.87006f, 2.018263f);
				if (isBeerAllowed(random_x, random_y))
				{
					break;
				}
			}

			// move element
			// set random x position
			tmp_random_x = random_x + GameObject.Find("random_objects").transform.position.x;
			var obj_pos_x = GameObject.Find("oil"+i1).transform.position;
			obj_pos_x.x = tmp_random_x;
			GameObject.Find("oil"+i1).transform.position = obj_pos_x;
			
			// set random y position
			tmp_random_y = random_y + GameObject.Find("random_objects").transform.position.y;
			var obj_pos_y = GameObject.Find("oil"+i1).transform.position;
			obj_pos_y.y = tmp_random_y;
			GameObject.Find("oil"+i1).transform.position = obj_pos_y;

			// set random roation
			GameObject.Find("oil"+i1).transform.Rotate(Vector3.forward*Random.Range(0, 180));

			// add oil to forbidden areas
			setForbiddenArea(GameObject.Find("oil"+i1).transform.position.x-0.8f, GameObject.Find("oil"+i1).transform.position.x+0.8f, GameObject.Find("oil"+i1).transform.position.y-0.8f, GameObject.Find("oil"+i1).transform.position.y+0.8f);
		}
	}

	// put random car at position
	// car 1 in left lane, car 2 in right lane
	// slot = 1,2,3 from far to near position, lane = 1 (sideways to left), lane = 2 (above, facing head to wings), lane = 3 (sideways to right)
	// orientation = 0 (mirrored), orientation = 1 (normal)
	public virtual void putRandomCarAt (int car_nr, int slot, int lane, int orientation)
	{
		// first car, slot 1 (0 is outside, 4 is deactivated)
		var tmp_car_y = getRandomObjectYFromSlot(slot);

		// Orientations 0 and 1 shift the car 0.55 left or right and reserve a 2.2 by 1.2 box. Any
		// other value keeps the lane x and reserves a larger 2.8 by 1.6 box.
		var tmp_car_pos_y = GameObject.Find("car"+car_nr).transform.position;
		tmp_car_pos_y.y = tmp_car_y;
		GameObject.Find("car"+car_nr).transform.position = tmp_car_pos_y;

		// first car, lane 1 (over right lane)
		var tmp_car_x = getRandomObjectXFromLane(lane);

		var tmp_car_pos_x = GameObject.Find("car"+car_nr).transform.position;
		tmp_car_pos_x.x = tmp_car_x;
		GameObject.Find("car"+car_nr).transform.position = tmp_car_pos_x;

		// first car, orientation 0 (mirrored)
		if (orientation == 0)
		{
			// set rotation
			var tmp_car_rotation_mirrored = 180;
			var tmp_car_rotation_mirrored_obj = GameObject.Find("car"+car_nr).transform.rotation;
			tmp_car_rotation_mirrored_obj.z = tmp_car_rotation_mirrored;
			GameObject.Find("car"+car_nr).transform.rotation = tmp_car_rotation_mirrored_obj;

			// move car to cover both lanes
			var tmp_car_pos_x_staggered = GameObject.Find("car"+car_nr).transform.position.x-(0.55f);

			// The 0.55 shift is applied on top of the lane position. An orientation 0 car in lane
			// 2 ends at 7.892694 - 0.55 = 7.342694 plus the random_objects x, and its forbidden
			// box spans 2.2 by 1.2 around that point.
			var tmp_car_pos_x_staggered_obj = GameObject.Find("car"+car_nr).transform.position;
			tmp_car_pos_x_staggered_obj.x = tmp_car_pos_x_staggered;
			GameObject.Find("car"+car_nr).transform.position = tmp_car_pos_x_staggered_obj;

			// add car to forbidden areas
			setForbiddenArea(GameObject.Find("car"+car_nr).transform.position.x-1.1f, GameObject.Find("car"+car_nr).transform.position.x+1.1f, GameObject.Find("car"+car_nr).transform.position.y-(0.6f), GameObject.Find("car"+car_nr).transform.position.y+(0.6f));
		}

		// first car, orientation 1 (normal)
		else if (orientation == 1)
		{
			// set rotation
			var tmp_car_rotation_normal = 0;
			var tmp_car_rotation_normal_obj = GameObject.Find("car"+car_nr).transform.rotation;
			tmp_car_rotation_normal_obj.z = tmp_car_rotation_normal;
			GameObject.Find("car"+car_nr).transform.rotation = tmp_car_rotation_normal_obj;
			
			// move car to cover both lanes
			var tmp_car_pos_x_staggered2 = GameObject.Find("car"+car_nr).transform.position.x+(0.55f);
			
			var tmp_car_pos_x_staggered2_obj = GameObject.Find("car"+car_nr).transform.position;
			tmp_car_pos_x_staggered2_obj.x = tmp_car_pos_x_staggered2;
			GameObject.Find("car"+car_nr).transform.position = tmp_car_pos_x_staggered2_obj;
			
			// add car to forbidden areas
			setForbiddenArea(GameObject.Find("car"+car_nr).transform.position.x-1.1f, GameObject.Find("car"+car_nr).transform.position.x+1.1f, GameObject.Find("car"+car_nr).transform.position.y-(0.6f), GameObject.Find("car"+car_nr).transform.position.y+(0.6f));
		}

		// random orientation, car faces top or bottom
		else
		{
			// set rotation
			if (Random.Range(0, 2) != 0)
			{
				var tmp_car_rotation_bottom = 180;
				var tmp_car_rotation_bottom_obj = GameObject.Find("car1").transform.rotation;
				tmp_car_rotation_bottom_obj.z = tmp_car_rotation_bottom;
				GameObject.Find("car1").transform.rotation = tmp_car_rotation_bottom_obj;
			}
			else
			{
				var tmp_car_rotation_top = 0;
				var tmp_car_rotation_top_obj = GameObject.Find("car1").transform.rotation;
				tmp_car_rotation_top_obj.z = tmp_car_rotation_top;
				GameObject.Find("car1").transform.rotation = tmp_car_rotation_top_obj;
			}


			// add car to forbidden areas
			setForbiddenArea(GameObject.Find("car"+car_nr).transform.position.x-1.4f, GameObject.Find("car"+car_nr).transform.position.x+1.4f, GameObject.Find("car"+car_nr).transform.position.y-(0.8f), GameObject.Find("car"+car_nr).transform.position.y+(0.8f));
		}
	}

	// get the index of val for arr
	public virtual int indexOf (Array arr, object val)
	{
		// search for val in arr
		for (indexOf_i=0; indexOf_i < arr.length; indexOf_i++)
		{
			// The static Equals compares boxed ints by value, so 3 matches 3; the first matching
			// index is returned.
			if (Equals(arr[indexOf_i], val))
			{
				return indexOf_i;
			}
		}

		// no match
		return -1;
	}

	// set areas to be set as forbidden for new random figures
	public virtual void setForbiddenArea (float x_from, float x_to, float y_from, float y_to)
	{
		// push parameters into array and use it while game runs
		forbidden_x_from.push(x_from);
		forbidden_x_to.push(x_to);
		forbidden_y_from.push(y_from);
		forbidden_y_to.push(y_to);
	}

	// clear forbidden area
	public virtual void clearForbiddenArea ()
	{
		forbidden_x_from.Clear();
		forbidden_x_to.Clear();
		forbidden_y_from.Clear();
		forbidden_y_to.Clear();
	}

	// check if beer is at right space
	public virtual bool isBeerAllowed (float try_x, float try_y)
	{
		// check if try position is forbidden
		for (beerAllowed_i=0; beerAllowed_i < forbidden_x_from.length; beerAllowed_i++)
		{
			// A point counts as forbidden when it lies inside or on the edge of any stored
			// rectangle. The four arrays are read at the same index, and the casts rely on
			// setForbiddenArea having stored floats.
			if ( ! (try_x < (float)forbidden_x_from[beerAllowed_i])) { // check wether not too left
				if ( ! (try_x > (float)forbidden_x_to[beerAllowed_i])) { // check wether not too right
					if ( ! (try_y < (float)forbidden_y_from[beerAllowed_i])) { // check wether not too bottom
						if ( ! (try_y > (float)forbidden_y_to[beerAllowed_i])) { // check wether not too top
							// position is forbidden
							return false;
						}
					}
				}
			}
		}

		// position is allowed
		return true;
	}

	// get random object x position by lane
	// lane = 1 (sideways to left)
	// lane = 2 (outside lane to middle)
	// lane = 3 (middle lane to outside)
	// lane = 4 (sideways to right)
	public virtual float getRandomObjectXFromLane (int lane)
	{
		// different lanes
		if (lane == 1) return 3.647779f+GameObject.Find("random_objects").transform.position.x;
		if (lane == 2) return 7.892694f+GameObject.Find("random_objects").transform.position.x;
		if (lane == 3) return 12.29291f+GameObject.Find("random_objects").transform.position.x;
		if (lane == 4) return 16.51194f+GameObject.Find("random_objects").transform.position.x;

		// A lane outside 1 to 4 returns 0 without the random_objects offset.
		return 0;
	}

	// get current difficulty
	public virtual string getDifficulty(){ return difficulty; }

	// get random object y position by slot
	public virtual float getRandomObjectYFromSlot (int slot) {
		// Slots step 0.745 downward from -0.7110262. Slot 1 gives -0.711 and slot 20 gives -0.711
		// - 19 * 0.745 = -14.866, both offset by the random_objects y.
		return -0.7110262f-(slot-1)*0.745f+GameObject.Find("random_objects").transform.position.y;
	}

	// game over
	public virtual void gameOver (string reason)
	{
		// change game state
		game_state = "stopped";

		// show banner
		if (ExternalScript) // only run on android (in editor, the ExternalScript will not be created)
		{
			ExternalScript.showBanner();
		}

		// stop background animation
		ColliderScript.resetBackgroundMover();

		// reset interaction buttons
		set_button_pos(1);

		// stop menu
		GameObject.Find("background_over1").transform.Translate(new Vector2(0,0) * 1 * Time.deltaTime);

		// set text
		((TextMesh)GameObject.Find("game_over_text").GetComponent(typeof(TextMesh))).text = "You drank "+beer_count+" "+difficulty+"!";

		// set reason
		if (reason == "timeout")
		{
			((TextMesh)GameObject.Find("game_over_reason").GetComponent(typeof(TextMesh))).text = "You ran out of time!";
		}
		else if (reason == "fence")
		{
			((TextMesh)GameObject.Find("game_over_reason").GetComponent(typeof(TextMesh))).text = "You crashed into a fence!";
		}
		else if (reason == "car")
		{
			((TextMesh)GameObject.Find("game_over_reason").GetComponent(typeof(TextMesh))).text = "You crashed into a car!";
		}

		// set highscore text
		var local_record = PlayerPrefs.GetInt("local_highscore_"+difficulty);
		// GetInt returns 0 for a missing key, so 0 means no record yet, and any score, including
		// 0, is then saved as new. A score equal to the record keeps the old one: a record of 12
		// and 12 drinks shows "Your record is 12".
		if (local_record != 0 && beer_count <= local_record)
		{
			((TextMesh)GameObject.Find("highscore_text").GetComponent(typeof(TextMesh))).text = "Your record is "+local_record+" "+difficulty+".";
		}
		else
		{
			// save local record
			PlayerPrefs.SetInt("local_highscore_"+difficulty, beer_count);

			((TextMesh)GameObject.Find("highscore_text").GetComponent(typeof(TextMesh))).text = "That's your new record!";
		}

		// set all record texts
		setRecordTexts();

		// submit scores and achievements
		if (ExternalScript) // only run on android (in editor, the ExternalScript will not be created)
		{
			// submit score
			ExternalScript.ReportScore(difficulty, beer_count);

			// achievments
			if (beer_count == 0) // sober
			{
				// "sober" needs zero drinks and a crash; a timeout with zero drinks does not earn
				// it.
				if (reason == "fence" || reason == "car")
					ExternalScript.reportAchievement("sober");
			}
			if (reason == "fence") // fence
			{
				ExternalScript.reportAchievement("fence");
			}
			if (reason == "car") // car
			{
				ExternalScript.reportAchievement("car");
			}
			// wine
			if (beer_count >= 15 && difficulty == "wine")
			{
				// The thresholds are checked independently on every game over, so 30 wine reports
				// both wine_1 and wine_2 each time.
				ExternalScript.reportAchievement("wine_1");
			}
			if (beer_count >= 30 && difficulty == "wine")
			{
				ExternalScript.reportAchievement("wine_2");
			}
			if (beer_count >= 45 && difficulty == "wine")
			{
				ExternalScript.reportAchievement("wine_3");
			}
			// beer
			if (beer_count >= 10 && difficulty == "beer")
			{
				ExternalScript.reportAchievement("beer_1");
			}
			if (beer_count >= 20 && difficulty == "beer")
			{
				ExternalScript.reportAchievement("beer_2");
			}
			if (beer_count >= 30 && difficulty == "beer")
			{
				ExternalScript.reportAchievement("beer_3");
			}
			// vodka
			if (beer_count >= 5 && difficulty == "vodka")
			{
				ExternalScript.reportAchievement("vodka_1");
			}
			if (beer_count >= 10 && difficulty == "vodka")
			{
				ExternalScript.reportAchievement("vodka_2");
			}
			if (beer_count >= 15 && difficulty == "vodka")
			{
				ExternalScript.reportAchievement("vodka_3");
			}
		}

		// show game over menu
		var game_over_pos = 0;
		var game_over_pos_obj = GameObject.Find("game_over").transform.position;
		game_over_pos_obj.y = game_over_pos;
		GameObject.Find("game_over").transform.position = game_over_pos_obj;
	}

	// read out and set record texts
	public virtual void setRecordTexts ()
	{
		// set default record texts if not set
		if (PlayerPrefs.GetInt("local_highscore_wine") == 0) PlayerPrefs.SetInt("local_highscore_wine", 0);
		if (PlayerPrefs.GetInt("local_highscore_beer") == 0) PlayerPrefs.SetInt("local_highscore_beer", 0);
		if (PlayerPrefs.GetInt("local_highscore_vodka") == 0) PlayerPrefs.SetInt("local_highscore_vodka", 0);

		// set record texts
		((TextMesh)GameObject.Find("record_text_wine").GetComponent(typeof(TextMesh))).text = string.Empty+PlayerPrefs.GetInt("local_highscore_wine");
		((TextMesh)GameObject.Find("record_text_beer").GetComponent(typeof(TextMesh))).text = string.Empty+PlayerPrefs.GetInt("local_highscore_beer");
		((TextMesh)GameObject.Find("record_text_vodka").GetComponent(typeof(TextMesh))).text = string.Empty+PlayerPrefs.GetInt("local_highscore_vodka");
	}

	// reset game
	public virtual void reset ()
	{
		// move menu out of screen
		var game_over_pos = 200;
		// A restart keeps the current difficulty and its sprites, which only startGame changes.
		// Like startGame, this ends with the state set to running.
		var game_over_pos_obj = GameObject.Find("game_over").transform.position;
		game_over_pos_obj.y = game_over_pos;
		GameObject.Find("game_over").transform.position = game_over_pos_obj;

		// set button positions
		set_button_pos(0);

		// reset car
		// set car to y position
		var car_pos_y = 7.022499f;
		var car_pos_y_obj = GameObject.Find("car").transform.position;
		car_pos_y_obj.y = car_pos_y;
		GameObject.Find("car").transform.position = car_pos_y_obj;
		// reset car
		var car_pos_x = -9.959678f;
		var car_pos_x_obj = GameObject.Find("car").transform.position;
		car_pos_x_obj.x = car_pos_x;
		GameObject.Find("car").transform.position = car_pos_x_obj;
		CarScript.resetAngle();
		CarScript.resetInput();

		// reset background mover (stop moving)
		ColliderScript.resetBackgroundMover();

		// reset beer
		// reset y
		var beer_pos_y = 7.069278f;
		var beer_pos_y_obj = GameObject.Find("beer").transform.position;
		beer_pos_y_obj.y = beer_pos_y;
		GameObject.Find("beer").transform.position = beer_pos_y_obj;
		// reset x
		var beer_pos_x = -4.729897f;
		var beer_pos_x_obj = GameObject.Find("beer").transform.position;
		beer_pos_x_obj.x = beer_pos_x;
		GameObject.Find("beer").transform.position = beer_pos_x_obj;

		// reset text
		((TextMesh)GameObject.Find("top_bar_text").GetComponent(typeof(TextMesh))).text = "0";

		// reset random cars
		setRandomCars();

		// reset beer count
		beer_count = 0;

		// reset timer
		timeleft = 11;

		// hide banner
		if (ExternalScript) // only run on android (in editor, the ExternalScript will not be created)
		{
			ExternalScript.hideBanner();
		}

		// start game again
		setGameState("running");
	}

	// get game state
	public virtual string getGameState (){ return game_state; }

	// set game state
	public virtual void setGameState (string state) { game_state = state; }

	// start game
	public virtual void startGame (string dif)
	{
		// move difficulty to top
		var difficulty_y = 200;
		var difficulty_obj = GameObject.Find("difficulty").transform.position;
		difficulty_obj.y = difficulty_y;
		GameObject.Find("difficulty").transform.position = difficulty_obj;

		// move beer to start position
		var beer_z = -2f;
		var beer_pos_z_obj = GameObject.Find("beer").transform.position;
		beer_pos_z_obj.z = beer_z;
		// Together with the ui change below, this undoes the z values -18 and -13 set by Start and
		// the change-difficulty button.
		GameObject.Find("beer").transform.position = beer_pos_z_obj;

		// move ui to front
		var ui_z = -6.1f;
		var ui_pos_obj = GameObject.Find("ui").transform.position;
		ui_pos_obj.z = ui_z;
		GameObject.Find("ui").transform.position = ui_pos_obj;

		// set difficulty
		difficulty = dif;

		// load correct beer picture
		if (difficulty == "wine")
		{
			((SpriteRenderer)GameObject.Find("beer_sprite").GetComponent(typeof(SpriteRenderer))).sprite = wineSprite;
			((SpriteRenderer)GameObject.Find("top_bar_sprite").GetComponent(typeof(SpriteRenderer))).sprite = topBarWineSprite;
		}
		else if (difficulty == "beer")
		{
			((SpriteRenderer)GameObject.Find("beer_sprite").GetComponent(typeof(SpriteRenderer))).sprite = beerSprite;
			((SpriteRenderer)GameObject.Find("top_bar_sprite").GetComponent(typeof(SpriteRenderer))).sprite = topBarBeerSprite;
		}
		else
		{
			((SpriteRenderer)GameObject.Find("beer_sprite").GetComponent(typeof(SpriteRenderer))).sprite = vodkaSprite;
			((SpriteRenderer)GameObject.Find("top_bar_sprite").GetComponent(typeof(SpriteRenderer))).sprite = topBarVodkaSprite;
		}

		// set interaction buttons
		set_button_pos(0);

		// reset background mover (stop moving)
		ColliderScript.resetBackgroundMover();

		// hide banner
		if (ExternalScript) // only run on android (in editor, the ExternalScript will not be created)
		{
			ExternalScript.hideBanner();
		}

		// start game
		setGameState("running");
	}

	// check press events for buttons
	public virtual void UI ()
	{
		// button "try again"
		if (TouchButtonReleased("button_try_again"))
		{
			// The else-if chain handles at most one released button per frame, and earlier entries
			// win.
			reset();
		}
		// button "play"
		else if (TouchButtonReleased("button_play"))
		{
			// MenuScript is assigned only when Start ran in the menu scene.
			MenuScript.loadAnimation("game");
		}
		// button "back to menu" not in settings scene
		else if (TouchButtonReleased("button_back_to_menu"))
		{
			// show old back button
			if (GameObject.Find("button_back_inactive"))
			{
				((SpriteRenderer)GameObject.Find("button_back_inactive").GetComponent(typeof(SpriteRenderer))).enabled = true;
				((SpriteRenderer)GameObject.Find("back_loader").GetComponent(typeof(SpriteRenderer))).enabled = true;
			}

			// back to menu
			Application.LoadLevel("menu");
		}
		// button "settings"
		else if (TouchButtonReleased("button_settings"))
		{
			MenuScript.loadAnimation("settings");
		}
		// button "about"
		else if (TouchButtonReleased("button_about"))
		{
			MenuScript.loadAnimation("about");
		}
		// button "ok"
		else if (TouchButtonReleased("button_ok"))
		{
			// move tutorial site out of screen
			var obj_pos = 200;
			var obj_pos_obj = GameObject.Find("tutorial").transform.position;
			obj_pos_obj.y = obj_pos;
			GameObject.Find("tutorial").transform.position = obj_pos_obj;

			// move difficulty site in screen
			var obj_pos2 = 0;
			var obj_pos_obj2 = GameObject.Find("difficulty").transform.position;
			obj_pos_obj2.y = obj_pos2;
			GameObject.Find("difficulty").transform.position = obj_pos_obj2;
		}
		// button "change difficulty"
		else if (TouchButtonReleased("button_choose_difficulty"))
		{
			// move ui half under screen
			var ui_pos = -13;
			var ui_obj = GameObject.Find("ui").transform.position;
			ui_obj.z = ui_pos;
			GameObject.Find("ui").transform.position = ui_obj;
			
			// position beer outside screen
			var beer_pos = -18;
			var beer_obj = GameObject.Find("beer").transform.position;
			beer_obj.z = beer_pos;
			GameObject.Find("beer").transform.position = beer_obj;
			
			// back manually because it is not game over
			reset();
			
			// set interaction buttons
			set_button_pos(1);
			
			// set game state
			setGameState("stopped");
			
			// show difficult page
			var obj_pos = 0;
			// reset() ends by showing the controls and setting the state to running. The
			// set_button_pos(1) and setGameState("stopped") calls after it undo that, so they must
			// stay after reset().
			var obj_pos_obj = GameObject.Find("difficulty").transform.position;
			obj_pos_obj.y = obj_pos;
			GameObject.Find("difficulty").transform.position = obj_pos_obj;
		}
		// button difficulty "wine"
		else if (TouchButtonReleased("difficulty_wine"))
		{
			startGame("wine");
		}
		// button difficulty "beer"
		else if (TouchButtonReleased("difficulty_beer"))
		{
			startGame("beer");
		}
		// button difficulty "vodka"
		else if (TouchButtonReleased("difficulty_vodka"))
		{
			startGame("vodka");
		}

		// button music ----------------------
		// button music "100"
		else if (TouchButtonReleased("button_music_100"))
		{
			setMusicVolume(1);
		}
		// button music "80"
		else if (TouchButtonReleased("button_music_80"))
		{
			setMusicVolume(0.8f);
		}
		// button music "60"
		else if (TouchButtonReleased("button_music_60"))
		{
			setMusicVolume(0.6f);
		}
		// button music "40"
		else if (TouchButtonReleased("button_music_40"))
		{
			setMusicVolume(0.4f);
		}
		// button music "20"
		else if (TouchButtonReleased("button_music_20"))
		{
			setMusicVolume(0.2f);
		}
		// button music "0"
		else if (TouchButtonReleased("button_music_0"))
		{
			setMusicVolume(0);
		}

		// button sound ----------------------
		// button sound "100"
		else if (TouchButtonReleased("button_sound_100"))
		{
			setSoundVolume(1);
		}
		// button sound "80"
		else if (TouchButtonReleased("button_sound_80"))
		{
			setSoundVolume(0.8f);
		}
		// button sound "60"
		else if (TouchButtonReleased("button_sound_60"))
		{
			setSoundVolume(0.6f);
		}
		// button sound "40"
		else if (TouchButtonReleased("button_sound_40"))
		{
			setSoundVolume(0.4f);
		}
		// button sound "20"
		else if (TouchButtonReleased("button_sound_20"))
		{
			setSoundVolume(0.2f);
		}
		// button sound "0"
		else if (TouchButtonReleased("button_sound_0"))
		{
			setSoundVolume(0);
		}

		// button rotation -------------------
		// button rotation "off"
		else if (TouchButtonReleased("button_rotation_off"))
		{
			setSteerByRotation(0);
		}
		// button rotation "on"
		else if (TouchButtonReleased("button_rotation_on"))
		{
			setSteerByRotation(1);
		}

		// button link 1 ---------------------
		// freesfx link on settings screen
		else if (TouchButtonReleased("link_freesfx"))
		{
			Application.OpenURL("http://www.freesfx.co.uk");
		}
		// freesound link on settings screen
		else if (TouchButtonReleased("link_freesound"))
		{
			Application.OpenURL("http://www.freesound.org");
		}
		// freesound license link on settings screen
		else if (TouchButtonReleased("link_freesound_license"))
		{
			Application.OpenURL("http://creativecommons.org/licenses/by/3.0/");
		}
		// assetstore link on settings screen
		else if (TouchButtonReleased("link_assetstore"))
		{
			Application.OpenURL("https://www.assetstore.unity3d.com");
		}
		// assetstore license link on settings screen
		else if (TouchButtonReleased("link_assetstore_license"))
		{
			Application.OpenURL("http://unity3d.com/legal/as_terms");
		}

		// button link 2 ---------------------
		// highscore button
		else if (TouchButtonReleased("button_highscore"))
		{
			if (ExternalScript) // only run on android (in editor, the ExternalScript will not be created)
			{
				StartCoroutine(ExternalScript.showHighscore());
			}
		}
		// achievements button
		else if (TouchButtonReleased("button_achievements"))
		{
			if (ExternalScript) // only run on android (in editor, the ExternalScript will not be created)
			{
				StartCoroutine(ExternalScript.showAchievements());
			}
		}
	}

	// set music volume
	public virtual void setMusicVolume(float volume)
	{
		PlayerPrefs.SetFloat("music_volume", volume);
		// initSettings re-reads the stored values, refreshes the settings icons and applies the
		// music volume to the "external" AudioSource.
		initSettings();
	}

	// set sound volume
	public virtual void setSoundVolume(float volume)
	{
		PlayerPrefs.SetFloat("sound_volume", volume);
		initSettings();
	}

	// set steer_by_rotation
	public virtual void setSteerByRotation(int val)
	{
		PlayerPrefs.SetInt("steer_by_rotation", val);
		initSettings();
	}

	// check touch and mouse and send event
	public virtual void GetTouch ()
	{
		// clear pressedButtons
		pressedButtons.Clear();

		// clear releasedButtons
		releasedButtons.Clear();


		// check touches
		for (touch_i=0; touch_i < Input.touchCount; touch_i++)
		{
			// get touch began and touch move, search for pressed buttons
			if (Input.GetTouch(touch_i).phase == TouchPhase.Began || Input.GetTouch(touch_i).phase == TouchPhase.Moved || Input.GetTouch(touch_i).phase == TouchPhase.Stationary)
			{
				// check if position touched contains any button
				hit = Physics2D.Raycast(uiCamera.ScreenToWorldPoint(Input.GetTouch(touch_i).position), new Vector3(0, 0, 1), Mathf.Infinity, 1 << LayerMask.NameToLayer("UI"));
				// The ray starts at the touch point in uiCamera's world space and runs along +z
				// with no length limit. It hits only colliders on the "UI" layer, since 1 << index
				// turns the layer index into a mask. Began, Moved and Stationary count as held and
				// Ended as released; Canceled is ignored.
				if (hit.collider != null)
				{
					// add pressed button to pressedButtons array
					pressedButtons.Push(hit.collider.name);

					// send pressed event on button
					hit.collider.SendMessage("Press", SendMessageOptions.DontRequireReceiver);
				}
			}

			// check touch end, search for released buttons
			if (Input.GetTouch(touch_i).phase == TouchPhase.Ended)
			{
				// check if position touch ended contains any button
				hit = Physics2D.Raycast(uiCamera.ScreenToWorldPoint(Input.GetTouch(touch_i).position), new Vector3(0, 0, 1), Mathf.Infinity, 1 << LayerMask.NameToLayer("UI"));
				// The lists are cleared at the top of each call, so a release is visible to UI()
				// for exactly one frame. A name may be listed more than once, for example from two
				// touches, but the lookups only test presence.
				if (hit.collider != null)
				{
					// add released button to releasedButtons array
					releasedButtons.Push(hit.collider.name);

					// send release event on button
					hit.collider.SendMessage("Release", SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		// check mouse press, search for pressed buttons
		if (Input.GetButtonDown("Fire1") || Input.GetButton("Fire1"))
		{
			// check if position mouse pressed contains any button
			hit = Physics2D.Raycast(uiCamera.ScreenToWorldPoint(Input.mousePosition), new Vector3(0, 0, 1), Mathf.Infinity, 1 << LayerMask.NameToLayer("UI"));
			// GetButtonDown is only true on frames where GetButton is also true, so this tests
			// whether the button is held.
			if (hit.collider != null)
			{
				// add pressed button to pressedButtons array
				pressedButtons.Push(hit.collider.name);
				
				// send pressed event on button
				hit.collider.SendMessage("Press", SendMessageOptions.DontRequireReceiver);
			}
		}

		// check mouse release
		if (Input.GetButtonUp("Fire1"))
		{
			// check if position mouse released contains any button
			hit = Physics2D.Raycast(uiCamera.ScreenToWorldPoint(Input.mousePosition), new Vector3(0, 0, 1), Mathf.Infinity, 1 << LayerMask.NameToLayer("UI"));
			if (hit.collider != null)
			{
				// add released button to releasedButtons array
				releasedButtons.Push(hit.collider.name);
				
				// send release event on button
				hit.collider.SendMessage("Release", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	// check if a touch at button was performed
	public virtual bool TouchButtonPressed (object name)
	{
		// Equals compares each stored name with the argument by value.
		for (touchPressed_i=0; touchPressed_i < pressedButtons.length; touchPressed_i++)
		{
			// check if name appears in pressedButtons
			if (Equals(pressedButtons[touchPressed_i], name))
			{
				return true;
			}
		}
		
		return false;
	}

	// check if a release from button was performed
	public virtual bool TouchButtonReleased (object name)
	{
		for (touchReleased_i=0; touchReleased_i < releasedButtons.length; touchReleased_i++)
		{
			// check if name appears in releasedButtons
			if (Equals(releasedButtons[touchReleased_i], name))
			{
				return true;
			}
		}
		
		return false;
	}

}
