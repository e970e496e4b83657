/*
 * Drives the player's car each frame while the GameController reports the running state. Throttle
 * from the vertical axis or touch buttons, steering from arrow keys, buttons or device tilt, and a
 * sine wobble that grows with the beer count all feed one heading angle. That angle rotates the
 * sprite and collider objects and moves this object. An oil hit, reported through triggerOil,
 * freezes the heading and per-frame distance and blends them out over two seconds. The final angle
 * also aims an arrow at the beer and, with the throttle, sets the engine pitch. Scene objects and
 * audio sources are looked up once in Start, and Update and playSound rely on those cached
 * references.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class car : MonoBehaviour
{
    public float rotation;
    /// <summary>
    /// Divisor of the wobble phase; Update recomputes it from the beer count whenever the car has
    /// throttle, so the inspector value only matters until then.
    /// </summary>
    public float angle_frequency = 3.0F;
    /// <summary>
    /// Wobble degrees added per beer; the product is capped at 8, which with 0.2 is reached at 40
    /// beers.
    /// </summary>
    public float angle_amplitude = 0.2F;
    /// <summary>
    /// Throttle change per second while a touch button is held; at 1.5, going from 0 to full takes
    /// about 0.67 s.
    /// </summary>
    public float accelerationSpeed = 1.5F;
    public AudioClip engine_sound;
    /// <summary>
    /// World units per second at full throttle.
    /// </summary>
    private float speed = 6.0F;
    private float current_forward_input;
    private float current_steering_input;
    private float oil_forward_input;
    /// <summary>
    /// Degrees per second of turning at full steering and full throttle.
    /// </summary>
    private float rotationSpeed = 180;
    /// <summary>
    /// Heading in degrees, measured clockwise from +y: 0 moves along +y and 90 along +x.
    /// </summary>
    private float angle = 90;
    private GameObject carSprite;
    private GameObject carCollider;
    private float gas;
    private float oil_gas;
    private int beer_count;
    /// <summary>
    /// Phase of the drunk wobble, swept back and forth between about -1 and 1 at one unit per
    /// second.
    /// </summary>
    private float angle_screw = 0;
    private int angle_screw_dir = 1;
    private float start_angle;
    /// <summary>
    /// Set to 1 by an oil hit and falling to 0 over two seconds; while positive, movement blends
    /// the frozen pre-oil motion with the current one.
    /// </summary>
    private float oil_timer;
    private float prev_angle = 90;
    private Vector3 oil_position;
    private float current_throttle;
    private Vector2 pos_change;
    private int steer_by_rotation;
    /// <summary>
    /// Read from PlayerPrefs; 0, which is also what a missing key yields, silences every sound this
    /// class plays.
    /// </summary>
    private float sound_volume = 1;
    /// <summary>
    /// Oscillates between about 0 and 1 to add a slow waver to the engine pitch.
    /// </summary>
    private float sound_mod = 1;
    private int sound_mod_dir = -1;
    private string difficulty;
    private float ampl_tmp;
    private Vector3 device_rotation;
    private AudioSource audio_beer;
    private AudioSource audio_oil1;
    private AudioSource audio_oil2;
    private AudioSource audio_oil3;
    private AudioSource audio_car1;
    private AudioSource audio_car2;
    private AudioSource audio_car3;
    private AudioSource audio_car4;
    private AudioSource audio_car5;
    private AudioSource audio_car6;
    private AudioSource audio_game_over;
    private float dist;
    private SpriteRenderer arrowSprite;
    private GameObject obj_beer;
    private Vector3 targetDir;
    private Vector3 forward;
    private float a_angle;
    private GameObject obj_arrowContainer;
    public GameController MainScript;
    private float between_angle;
    private float between_sign;
    private float between_signed_angle;
    public virtual void  Start (){
        carSprite = GameObject.Find("car_sprite");
        carCollider = GameObject.Find("car_collider");
        MainScript = ((GameController)(GameObject.Find("camera").GetComponent("GameController")));
        // A missing key reads as 0, which leaves tilt steering off.
        steer_by_rotation = PlayerPrefs.GetInt("steer_by_rotation");
        sound_volume = PlayerPrefs.GetFloat("sound_volume");
        //  Audio initializing stuff
        audio_beer = (AudioSource)GameObject.Find("beer").GetComponent(typeof(AudioSource));
        audio_oil1 = (AudioSource)GameObject.Find("oil1").GetComponent(typeof(AudioSource));
        audio_oil2 = (AudioSource)GameObject.Find("oil2").GetComponent(typeof(AudioSource));
        audio_oil3 = (AudioSource)GameObject.Find("oil3").GetComponent(typeof(AudioSource));
        audio_car1 = (AudioSource)GameObject.Find("car1").GetComponent(typeof(AudioSource));
        audio_car2 = (AudioSource)GameObject.Find("car2").GetComponent(typeof(AudioSource));
        audio_car3 = (AudioSource)GameObject.Find("car3").GetComponent(typeof(AudioSource));
        audio_car4 = (AudioSource)GameObject.Find("car4").GetComponent(typeof(AudioSource));
        audio_car5 = (AudioSource)GameObject.Find("car5").GetComponent(typeof(AudioSource));
        audio_car6 = (AudioSource)GameObject.Find("car6").GetComponent(typeof(AudioSource));
        audio_game_over = (AudioSource)GameObject.Find("game_over").GetComponent(typeof(AudioSource));
        arrowSprite = (SpriteRenderer)GameObject.Find("arrow").GetComponent(typeof(SpriteRenderer));
        obj_beer = GameObject.Find("beer");
        obj_arrowContainer = GameObject.Find("arrow_container");
        // The engine loop starts only when sound is on; afterwards Update mutes and restores it
        // through its volume rather than stopping it.
        if (sound_volume != 0)
        {
            audio.clip = engine_sound;
            audio.loop = true;
            audio.volume = sound_volume;
            audio.Play();
            //  Initialize the different sounds per object here.
            //  Each object needs their own audio source, so the sounds don't get overwritten
            //  while playing.
            audio_beer.volume = sound_volume;
            audio_oil1.volume = sound_volume;
            audio_oil2.volume = sound_volume;
            audio_oil3.volume = sound_volume;
            audio_car1.volume = sound_volume;
            audio_car2.volume = sound_volume;
            audio_car3.volume = sound_volume;
            audio_car4.volume = sound_volume;
            audio_car5.volume = sound_volume;
            audio_car6.volume = sound_volume;
            audio_game_over.volume = sound_volume;
        }
        // Stored so resetAngle can put the heading back to its initial 90 degrees.
        start_angle = angle;
    }
    /// <summary>
    /// Plays the one cached source matching the name; fence maps to the game-over source, and a
    /// name not listed, or any call while sound is off, does nothing.
    /// </summary>
    public virtual void  playSound( string sound ){
        if (sound_volume != 0)
        {
            if (sound == "drinking")
            {
                audio_beer.Play();
            }
            else
            {
                if (sound == "oil1")
                {
                    audio_oil1.Play();
                }
                else
                {
                    if (sound == "oil2")
                    {
                        audio_oil2.Play();
                    }
                    else
                    {
                        if (sound == "oil3")
                        {
                            audio_oil3.Play();
                        }
                        else
                        {
                            if (sound == "car1")
                            {
                                audio_car1.Play();
                            }
                            else
                            {
                                if (sound == "car2")
                                {
                                    audio_car2.Play();
                                }
                                else
                                {
                                    if (sound == "car3")
                                    {
                                        audio_car3.Play();
                                    }
                                    else
                                    {
                                        if (sound == "car4")
                                        {
                                            audio_car4.Play();
                                        }
                                        else
                                        {
                                            if (sound == "car5")
                                            {
                                                audio_car5.Play();
                                            }
                                            else
                                            {
                                                if (sound == "car6")
                                                {
                                                    audio_car6.Play();
                                                }
                                                else
                                                {
                                                    if (sound == "fence")
                                                    {
                                                        audio_game_over.Play();
                                                    }
                                                    
                                                }
                                                
                                            }
                                            
                                        }
                                        
                                    }
                                    
                                }
                                
                            }
                            
                        }
                        
                    }
                    
                }
                
            }
            
        }
        
    }
    
    /// <summary>
    /// Only the heading is restored here; throttle and the oil slide are cleared by resetInput.
    /// </summary>
    public virtual void  resetAngle (){
        angle = start_angle;
    }
    /// <summary>
    /// Order matters in the running branch: tilt is sampled before getSteering reads it, and the
    /// throttle is read before it scales both the turn and the distance moved.
    /// </summary>
    public virtual void  Update (){
        if (MainScript.getGameState() == "running")
        {
            // Restores the engine volume that the non-running branch set to 0.
            if (sound_volume != 0 && audio.volume == 0)
            {
                audio.volume = sound_volume;
            }
            setDeviceRotation();
            current_throttle = getThrottle();
            // Turning is scaled by the throttle, so a stopped car cannot turn and steering
            // reverses when backing up. Example: full right at full throttle over a 1/60 s frame
            // adds 180 × 1/60 = 3 degrees.
            angle += getSteering() * rotationSpeed * Time.deltaTime * current_throttle;
            // The drunk wobble only applies while the car has throttle.
            if (current_throttle != 0)
            {
                beer_count = MainScript.getBeerWithDifficulty();
                difficulty = MainScript.getDifficulty();
                if (beer_count > 0)
                {
                    // More beer shortens the wobble period: 1 beer gives 3, 101 gives 2, and from
                    // 301 on the result would be zero or negative, so it is floored at 0.01 to
                    // keep the division below meaningful.
                    angle_frequency = 3 - (beer_count - 1) / 100.0F;
                    if (!(angle_frequency > 0))
                    {
                        angle_frequency = 0.01F;
                    }
                    // With the default 0.2 per beer, 10 beers give at most 2 degrees of wobble per
                    // frame, and 40 or more hit the 8-degree cap.
                    ampl_tmp = beer_count * angle_amplitude;
                    if (ampl_tmp > 8)
                    {
                        ampl_tmp = 8;
                    }
                    // Adds sin(phase / frequency) times the amplitude each frame, so the extra
                    // turn swings left and right as the phase sweeps; a smaller frequency swings
                    // faster.
                    angle += Mathf.Sin(angle_screw / angle_frequency) * ampl_tmp;
                    angle_screw += Time.deltaTime * angle_screw_dir;
                    // Reverses the sweep at either end so the phase stays close to [-1, 1].
                    if (angle_screw >= 1)
                    {
                        angle_screw_dir = -1;
                    }
                    else
                    {
                        if (angle_screw <= -1)
                        {
                            angle_screw_dir = 1;
                        }
                        
                    }
                    
                }
                
            }
            //  Little fix so the angle doesnt look stupid in the debug values
            if (angle >= 360)
            {
                // Each check runs once per frame, which is enough as long as one frame changes the
                // angle by less than 360 degrees.
                angle -= 360;
            }
            if (angle < 0)
            {
                angle = 360 + angle;
            }
            // Converts the clockwise heading into a z rotation with a 90-degree offset; at the
            // start angle of 90 both objects get -180.
            carSprite.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -1 * (angle + 90)));
            carCollider.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -1 * (angle + 90)));
            // Distance to move this frame; it is negative when reversing, which sends the car
            // backward along its heading.
            gas = current_throttle * speed * Time.deltaTime;
            //  Move the car or sth
            if (oil_timer > 0)
            {
                oil_position = gameObject.transform.position;
                // Mixes the two motions by oil_timer: at 0.75 the car moves 25% along its current
                // heading at this frame's distance and 75% along the heading and distance frozen
                // at the oil hit.
                pos_change = new Vector2(Mathf.Sin(Mathf.Deg2Rad * angle) * (1 - oil_timer), Mathf.Cos(Mathf.Deg2Rad * angle) * (1 - oil_timer)) * gas + new Vector2(Mathf.Sin(Mathf.Deg2Rad * prev_angle) * oil_timer, Mathf.Cos(Mathf.Deg2Rad * prev_angle) * oil_timer) * oil_gas;
                // Translate works in this object's own space by default; this script rotates only
                // the sprite and collider objects, never this one.
                gameObject.transform.Translate(pos_change);
                // Falls by 0.5 per second, so a slide starting at 1 lasts two seconds.
                oil_timer -= Time.deltaTime / 2;
            }
            else
            {
                pos_change = new Vector2(Mathf.Sin(Mathf.Deg2Rad * angle), Mathf.Cos(Mathf.Deg2Rad * angle)) * gas;
                gameObject.transform.Translate(pos_change);
            }
            
            // The arrow and engine sound use this frame's final angle and throttle.
            calcArrow();
            setEngineSound();
        }
        else
        {
            if (sound_volume != 0 && audio.volume != 0)
            {
                // Mutes the engine while the game is not running, without stopping the loop.
                audio.volume = 0;
            }
            
        }
        
    }
    /// <summary>
    /// Pitch rises with throttle: at full forward throttle it runs between about 2.79 and 3, at
    /// rest between 1 and about 1.21, since sin(sound_mod) stays between 0 and about 0.84.
    /// </summary>
    public virtual void  setEngineSound (){
        if (sound_volume != 0)
        {
            audio.pitch = 1 + Mathf.Abs(current_throttle * 2 - Mathf.Sin(sound_mod) / 4);
        }
        // Bounces sound_mod between about 0 and 1; the direction flips only after a bound is
        // crossed, so it can overshoot by one frame's step.
        if (sound_mod < 0)
        {
            sound_mod_dir = 1;
        }
        else
        {
            if (sound_mod > 1)
            {
                sound_mod_dir = -1;
            }
            
        }
        sound_mod += Time.deltaTime * sound_mod_dir;
    }
    /// <summary>
    /// Turns the arrow container toward the beer relative to the car's heading and fades the arrow
    /// as the car gets close.
    /// </summary>
    public virtual void  calcArrow (){
        dist = Vector3.Distance(obj_beer.transform.position, gameObject.transform.position);
        // Alpha rises linearly with distance: 3 units gives 0, 5.5 gives 0.5 and 8 gives 1.
        arrowSprite.color = new Color(1, 1, 1, (dist - 3) / 5);
        targetDir = obj_beer.transform.position - gameObject.transform.position;
        targetDir.z = 0;
        // The same heading vector Update uses for movement.
        forward = new Vector3(Mathf.Sin(angle * Mathf.Deg2Rad), Mathf.Cos(angle * Mathf.Deg2Rad), 0);
        forward.z = 0;
        // Positive when the beer lies clockwise of the heading, e.g. heading +y and target +x
        // gives +90; negating it turns the arrow clockwise by that amount, because a positive z
        // rotation is counterclockwise.
        a_angle = SignedAngleBetween(targetDir, forward, new Vector3(0, 0, 1));
        //  Makes the angle look more like what it really is
        obj_arrowContainer.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -1 * a_angle));
    }
    /// <summary>
    /// Vector3.Angle gives only the size; the sign depends on which side of n the cross product of
    /// a and b points. Mathf.Sign returns 1 for 0, so parallel or opposite vectors come back as +0
    /// or +180.
    /// </summary>
    public virtual float SignedAngleBetween( Vector3 a , Vector3 b , Vector3 n  ){
        between_angle = Vector3.Angle(a, b);
        //  Angle is always 0 to 180
        between_sign = Mathf.Sign(Vector3.Dot(n, Vector3.Cross(a, b)));
        between_signed_angle = between_angle * between_sign;
        //  Angle is 0 to -180 or 0 to 180
        return between_signed_angle;
    }
    //  Gets the rotation of the device
    public virtual void  setDeviceRotation (){
        // Maps tilt so x holds the negated y acceleration and z the x acceleration; only z is read
        // later, by getSteering.
        device_rotation = Vector3.zero;
        device_rotation.x = -Input.acceleration.y;
        device_rotation.z = Input.acceleration.x;
        // clamp acceleration vector to unit sphere
        if (device_rotation.sqrMagnitude > 1)
        {
            device_rotation.Normalize();
        }
        // Scaling by frame time and then by 300 ties the result to the frame rate: an x
        // acceleration of 0.2 gives 0.2 × 300 / 60 = 1 at 1/60 s, but only 0.5 at 1/120 s, before
        // the clamp to [-1, 1].
        device_rotation *= Time.deltaTime;
        device_rotation.z = device_rotation.z * 300;
        if (!(device_rotation.z >= -1))
        {
            device_rotation.z = -1;
        }
        if (!(device_rotation.z <= 1))
        {
            device_rotation.z = 1;
        }
    }
    //  Gets the vertical axis or sets forward/backward input for the car
    public virtual float getThrottle (){
        // A nonzero keyboard axis overwrites the stored value, but the button and decay steps
        // below still run on it in the same frame, so with no button held, a keyboard 1 comes back
        // as 1 minus one frame's decay.
        if (Input.GetAxis("Vertical") != 0)
        {
            current_forward_input = Input.GetAxis("Vertical");
        }
        if (MainScript.TouchButtonPressed("button_forward"))
        {
            // Ramps at accelerationSpeed per second instead of jumping; the clamp below catches
            // the overshoot of the last step.
            if (current_forward_input != 1)
            {
                current_forward_input += Time.deltaTime * accelerationSpeed;
            }
            if (current_forward_input > 1)
            {
                current_forward_input = 1;
            }
        }
        else
        {
            if (MainScript.TouchButtonPressed("button_backward"))
            {
                if (current_forward_input != -1)
                {
                    current_forward_input -= Time.deltaTime * accelerationSpeed;
                }
                if (current_forward_input < -1)
                {
                    current_forward_input = -1;
                }
            }
            else
            {
                // With no button held, the value eases back to 0 at the same rate and is clamped
                // so it stops at 0 rather than crossing it.
                if (current_forward_input < 0)
                {
                    current_forward_input += Time.deltaTime * accelerationSpeed;
                    if (current_forward_input > 0)
                    {
                        current_forward_input = 0;
                    }
                }
                else
                {
                    if (current_forward_input > 0)
                    {
                        current_forward_input -= Time.deltaTime * accelerationSpeed;
                        if (current_forward_input < 0)
                        {
                            current_forward_input = 0;
                        }
                    }
                    
                }
                
            }
            
        }
        
        // The value persists in current_forward_input, so ramps carry on across frames.
        return current_forward_input;
    }
    //  Gets steering input from the computer or mobile device
    public virtual float getSteering (){
        // Buttons and arrow keys give full -1 or 1 and take precedence, with left checked before
        // right; tilt, already clamped to [-1, 1], is used only when tilt steering is enabled.
        if (MainScript.TouchButtonPressed("button_left") || Input.GetKey(KeyCode.LeftArrow))
        {
            return -1;
        }
        else
        {
            if (MainScript.TouchButtonPressed("button_right") || Input.GetKey(KeyCode.RightArrow))
            {
                return 1;
            }
            else
            {
                if (steer_by_rotation == 0)
                {
                    return 0;
                }
                else
                {
                    return device_rotation.z;
                }
                
            }
            
        }
        
    }
    //  Sets the necessary values for a triggered oil
    public virtual void  triggerOil( string trigger ){
        // Ignored while a slide is in progress, so overlapping oil patches neither restart the
        // timer nor replay the sound.
        if (oil_timer <= 0)
        {
            oil_timer = 1;
            // Freezes this frame's throttle, heading and distance so Update can keep blending them
            // in as oil_timer falls.
            oil_forward_input = current_throttle;
            prev_angle = angle;
            oil_gas = gas;
            playSound(trigger);
        }
    }
    //  Resets the inputs for throttle and steering
    public virtual void  resetInput (){
        // Clears the throttle and any running slide; steering keeps no state of its own, since
        // tilt is resampled each frame.
        current_forward_input = 0;
        oil_timer = 0;
    }
    //  Gets the current oil timer: Value between 0 and 1
    public virtual float getOilTimer (){
        return oil_timer;
    }
}
