/*
 * Reacts to trigger contacts by the other object's name and runs a periodic side-to-side shift of
 * the background_over1 object. Touching beer raises the GameController's count and moves the beer
 * to a random spot the controller accepts. A wall or any of the six cars ends the game, and oil
 * starts the car's slide through triggerOil. While the state is running, a countdown starts each
 * background swing; the wait shrinks and the swing grows with the beer count, and
 * resetBackgroundMover restores the initial 10-second wait.
 */
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class collider : MonoBehaviour
{
    /// <summary>
    /// Bounds for new beer positions; the x pair runs from high to low.
    /// </summary>
    public float x_from = 4.3F;
    public float x_to = -4.7F;
    public float y_from = -4.8F;
    public float y_to = 4.9F;
    private bool background_moves;
    /// <summary>
    /// Signed frame count of the current swing, not a distance: it changes by one each frame, and
    /// the swing turns back when it reaches the limit.
    /// </summary>
    private int background_movement;
    /// <summary>
    /// 1 while swinging outward, -1 while returning.
    /// </summary>
    private int bg_movement_dir = 1;
    /// <summary>
    /// Random side of the swing, chosen once at its start.
    /// </summary>
    private int bg_movement_dir_rand = 1;
    /// <summary>
    /// Seconds until the next swing may start.
    /// </summary>
    private float move_bg_in = 10;
    private int beer_count;
    private int tmp;
    private GameObject obj_background_over1;
    private GameObject obj_beer;
    private float try_x;
    private float try_y;
    public GameController MainScript;
    public car CarScript;
    public virtual void  Start (){
        MainScript = ((GameController)(GameObject.Find("camera").GetComponent("GameController")));
        CarScript = ((car)(GameObject.Find("car").GetComponent("car")));
        obj_background_over1 = GameObject.Find("background_over1");
        obj_beer = GameObject.Find("beer");
    }
    public virtual void  Update (){
        if (MainScript.getGameState() == "running")
        {
            // While waiting, the background is pinned at the origin.
            if (move_bg_in > 0)
            {
                move_bg_in -= Time.deltaTime;
                if (!background_moves)
                {
                    obj_background_over1.transform.Translate(new Vector2(0, 0));
                    obj_background_over1.transform.position = new Vector2(0, 0);
                }
                
            }
            else
            {
                if (!background_moves)
                {
                    // The next wait shrinks with the beer count; if it would fall under 2 s, it is
                    // replaced by a random 2.0 to 2.9 s, because the integer Random.Range excludes
                    // 30.
                    move_bg_in = 7 - MainScript.getBeerWithDifficulty() / 5;
                    if (!(move_bg_in >= 2))
                    {
                        move_bg_in = Random.Range(20, 30) / 10.0F;
                    }
                    // The integer Random.Range excludes its upper bound, so this yields 0 or 1, an
                    // even pick of side.
                    tmp = Random.Range(0, 2);
                    if (tmp != 0)
                    {
                        bg_movement_dir_rand = -1;
                    }
                    else
                    {
                        bg_movement_dir_rand = 1;
                    }
                    
                    background_moves = true;
                }
                
            }
            
        }
        // Runs after the countdown, so a swing can start and take its first step in the same
        // frame.
        if (background_moves && MainScript.getGameState() == "running")
        {
            //  The background moving
            obj_background_over1.transform.Translate(new Vector2(1 * bg_movement_dir * bg_movement_dir_rand, 0) * 1 * Time.deltaTime);
            // The limit is beers × 2 + 10 frames: with 5 beers the background moves 20 frames
            // outward at one unit per second, then 20 frames back, and stops once the counter
            // returns to 0.
            background_movement += 1 * bg_movement_dir * bg_movement_dir_rand;
            if (bg_movement_dir_rand == -1)
            {
                if (background_movement <= (MainScript.getBeerWithDifficulty() * 2 + 10) * bg_movement_dir_rand)
                {
                    bg_movement_dir = -1;
                }
                if (background_movement >= 0)
                {
                    background_moves = false;
                    bg_movement_dir = 1;
                }
                
            }
            else
            {
                if (background_movement >= (MainScript.getBeerWithDifficulty() * 2 + 10) * bg_movement_dir_rand)
                {
                    bg_movement_dir = -1;
                }
                if (background_movement <= 0)
                {
                    background_moves = false;
                    bg_movement_dir = 1;
                }
                
            }
            
        }
        
    }
    public virtual void  OnTriggerEnter2D( Collider2D target  ){
        // Beer is checked on its own, outside the else-chain below that handles the other names.
        if (target.gameObject.name == "beer")
        {
            MainScript.increaseBeer();
            try_x = 0;
            try_y = 0;
            //  Searches a random place for the beer until it finds one.
            for (; ; )
            {
                // Draws fresh coordinates on each try until isBeerAllowed accepts them, with no
                // limit on attempts.
                try_x = Random.Range(x_from, x_to);
                try_y = Random.Range(y_from, y_to);
                if (MainScript.isBeerAllowed(try_x, try_y))
                {
                    break;
                }
            }
            // Keeps the beer's z so only x and y change.
            obj_beer.transform.position = new Vector3(try_x, try_y, obj_beer.transform.position.z);
            //  After each collect we decrease the time the background moves has to wait, so it is more often started.
            if (!(move_bg_in <= 7 - MainScript.getBeer() / 3))
            {
                // Shortens any longer pending wait, e.g. with a count of 9 a wait over 4 s is cut
                // to 4.
                move_bg_in = 7 - MainScript.getBeer() / 3;
            }
            
        }
        //  game over because of something
        if (target.gameObject.name == "wall")
        {
            // A wall uses the fence game-over reason, which playSound maps to the game-over sound.
            MainScript.gameOver("fence");
            CarScript.playSound("fence");
        }
        else
        {
            if (target.gameObject.name == "car1" || target.gameObject.name == "car2" || target.gameObject.name == "car3" || target.gameObject.name == "car4" || target.gameObject.name == "car5" || target.gameObject.name == "car6")
            {
                MainScript.gameOver("car");
                // The car's own name selects its matching crash sound in playSound.
                CarScript.playSound(target.gameObject.name);
            }
            else
            {
                if (target.gameObject.name == "oil1" || target.gameObject.name == "oil2" || target.gameObject.name == "oil3")
                {
                    // The oil name is passed on as the sound to play.
                    CarScript.triggerOil(target.gameObject.name);
                }
                
            }
            
        }
        
    }
    //  Resets the background mover: No background movement while new game is starting
    public virtual void  resetBackgroundMover (){
        // Stops any swing in progress and snaps the background back to the origin.
        move_bg_in = 10;
        background_moves = false;
        obj_background_over1.transform.Translate(new Vector2(0, 0));
        obj_background_over1.transform.position = new Vector2(0, 0);
    }
}
