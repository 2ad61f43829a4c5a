/*
 * Drives a four-wheeled vehicle and tracks how its level ends. FixedUpdate turns brake, gas and
 * steering input from on-screen pads or keys into torque and steer angles on four WheelColliders,
 * and Update hooks or releases a trailer guide through the Guide component. The flags crashed,
 * lostObj, outOfTime and clear stop the driving. Collisions and Cargo set the first two, and
 * Crashed and LostObject also tell the game script to stop its countdown. game.NextLevel drives
 * Clear, and the HUD reads clear and crashed to pick its end screen.
 */
using UnityEngine;
 
 [System.Serializable] 
public class Car : MonoBehaviour {  
	public WheelCollider frontRight;
    public WheelCollider frontLeft;
    public WheelCollider backRight;
    public WheelCollider backLeft;
    public float maxAngle;
    public float maxTorque;
    public int 	brakeTorque;
    [HideInInspector] public float wheelAngle = 0;
    public float turnSpeed;
    [HideInInspector] public bool lostObj = false;
    [HideInInspector] public bool crashed = false;
    [HideInInspector] public bool outOfTime = false;
    [HideInInspector] public bool clear = false;
    [HideInInspector] public game gameScript;
    public Joystick joySteer;
    public Joystick joyGas;
	public Joystick joyBrake;
	public Joystick joyConnect;
	
	public int carSpeed;

	private bool connectPhase=false;
	
    public GameObject gameOverWin;
    public GameObject levelClearWin;
    public string levelCode;
    public GUITexture gas;
    public GUITexture breakPad;
    private float timeNow;
    public GameObject BT;
    
    public float timeClear;
    public bool TimeClBool = false;
    
    	
 
    // Use this for initialization
    void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;    		
        // A lower center of mass makes the rigidbody less prone to tipping in turns.
        rigidbody.centerOfMass = new Vector3(0, -0.05f, 0);
        
        gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
        // The inspector joysticks are replaced by scene objects found by name, so if any of these
        // names is missing, Start throws on a null result.
        joySteer = GameObject.Find("Single Joystick").GetComponent<Joystick>();
        joyBrake = GameObject.Find("Brake Pad").GetComponent<Joystick>();
        joyGas = GameObject.Find("Gas Pad").GetComponent<Joystick>();
        joyConnect = GameObject.Find("Connect Pad").GetComponent<Joystick>();
 
    }
	
	void FixedUpdate ()
	{
        if(!clear && !crashed){
            // carSpeed is truncated to an int, so it reads 0 below 0.2 units per second; e.g. 0.3
            // gives 1.5, which is stored as 1.
            carSpeed = (int)(rigidbody.velocity.magnitude * 5);
        if (joyBrake.tapCount > 0 || Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S) && !crashed || clear)
		{ //for brakes
			// While carSpeed is nonzero the brake applies brake torque and zeroes velocity; once
			// it reads 0, the held brake applies reverse torque instead, so holding it stops the
			// car and then backs it up.
			if(carSpeed > 0.01f || carSpeed < -0.01f){   
						backLeft.brakeTorque = brakeTorque;
						backRight.brakeTorque = brakeTorque;
						frontLeft.brakeTorque = brakeTorque;
						frontRight.brakeTorque = brakeTorque;
						backLeft.motorTorque = 0;
						backRight.motorTorque = 0;
						frontLeft.motorTorque = 0;
						frontRight.motorTorque = 0;
                        rigidbody.velocity = new Vector3(0,0,0);
                    }else{
						backRight.brakeTorque = 0;
						backLeft.brakeTorque = 0;
						frontRight.brakeTorque = 0;
						frontLeft.brakeTorque = 0;
						backRight.motorTorque = maxTorque * -1 * Time.deltaTime; //adding reverse motor force so it rolls back
						backLeft.motorTorque = maxTorque * -1 * Time.deltaTime;
						frontRight.motorTorque = maxTorque * -1 * Time.deltaTime;
						frontLeft.motorTorque = maxTorque * -1 * Time.deltaTime;
                    }
				}else
				{
					backRight.brakeTorque = 0; //brakes are released
					backLeft.brakeTorque = 0; //brakes are released
					frontRight.brakeTorque = 0;
					frontLeft.brakeTorque = 0;
					if ((Input.GetAxis("Vertical") != 0 || joyGas.tapCount > 0) && !crashed && !lostObj && !outOfTime && !clear) //if forward acceleration is pressed, the force is applied to all wheels
					{
						// Inside FixedUpdate, Time.deltaTime is the fixed step, so the torque is
						// maxTorque scaled by that step.
						backRight.motorTorque = maxTorque * 1 * Time.deltaTime;
						backLeft.motorTorque = maxTorque * 1 * Time.deltaTime;
						frontRight.motorTorque = maxTorque * 1 * Time.deltaTime;
						frontLeft.motorTorque = maxTorque * 1 * Time.deltaTime;
					}else
					{
						backRight.motorTorque = 0;
						backLeft.motorTorque = 0;
						frontLeft.motorTorque = 0;
						frontRight.motorTorque = 0;
					}
				 }
            float steer=joySteer.position.x;
			
			steer = Mathf.Clamp(steer,-1.0f,1.0f);
			// The angle moves toward its target by at most turnSpeed degrees per second; e.g.
			// maxAngle 30 and steer 0.5 give a target of 15, and turnSpeed 60 with a 0.02 step
			// moves 1.2 per step.
			wheelAngle =Mathf.MoveTowards(wheelAngle, steer*maxAngle, Time.deltaTime*turnSpeed); 
			frontRight.steerAngle = wheelAngle; //turn the front wheels to the sides that we're moving to
			frontLeft.steerAngle = wheelAngle;
        }   
	}
    
    void Update(){
    // connectPhase makes a held press act once: it is set on the first tapped frame and cleared
    // only on a frame with no tap.
    if (joyConnect.tapCount > 0)
		{ //for guide connection
		if(!connectPhase){
			GameObject guide = GameObject.FindGameObjectWithTag("guide");
            GameObject hook = GameObject.FindGameObjectWithTag("hook");
            if(guide != null && hook != null){
            float dis;
            dis = Vector3.Distance(guide.transform.position,hook.transform.position);
                // Guide and hook must be closer than 0.3 units; a non-kinematic guide gets
                // attached, and a kinematic one, which is already connected, gets released.
                if(dis >= 0.3){       
                    }else{
                        if(!guide.rigidbody.isKinematic)    
                        guide.GetComponent<Guide>().MakeConnection();
                        else
                        guide.GetComponent<Guide>().DisconnectTrailer();
                    }
            }
			connectPhase = true;  
			}
		}else{
		connectPhase = false;
			}
        // FixedUpdate stops touching the wheels once clear or crashed is set, so torque is cleared
        // here every frame to leave the car unpowered.
        if(clear || crashed || lostObj){
        carSpeed = 0;
		backRight.motorTorque = 0;
		backLeft.motorTorque = 0;
		frontRight.motorTorque = 0;
		frontLeft.motorTorque = 0;
        }
    if (Input.GetKey(KeyCode.Escape))
        Application.LoadLevel(0);
    }
    
    void OnCollisionEnter(Collision col){
     	// Only the listed obstacle tags count as crashes; crates and any other tag are ignored.
     	switch (col.gameObject.tag)
		{	
			case "cone":  
			Crashed();
			break;
			case "baricade": // collideing with baricade
			Crashed();
			break;
			case "crate": // collideing with cargo
			break;
            case "fence": // collideing with fence
			Crashed();
			break;
            case "pole": // collideing with pole
			Crashed();
			break;
			case "wall": // collideing with wall
			Crashed();
			break;
			case "block": // collideing with block
			Crashed();
			break;
			case "pipe": // collideing with pipe
			Crashed();
			break;
			default:
			break;
		}
    }
    
    /// <summary>
    /// Sets the flag that halts FixedUpdate driving and tells the game script, which stops its
    /// countdown.
    /// </summary>
    public void Crashed()
	{
		int random = Random.Range(0,2);
        crashed = true;
        if(!clear && random == 1){
            
        }
	gameScript.Crashed();
	}
    
    /// <summary>
    /// Cargo calls this when a crate touches anything but the trailer or another crate; lostObj
    /// blocks throttle and makes Update zero the torque.
    /// </summary>
    public void LostObject()
	{
		int random = Random.Range(0,2);
        lostObj = true;
        if(!clear && random == 1){
            }
	gameScript.CargoLost();
	}
    
    /// <summary>
    /// Only sets the flag that blocks throttle; unlike Crashed and LostObject, it does not notify
    /// the game script.
    /// </summary>
    public void OutOfTime()
	{
	    int random = Random.Range(0,1);
        Debug.Log(random);
        if(!clear && random == 1){
            }
        outOfTime = true;
	}
    
    
    /// <summary>
    /// game.NextLevel calls this every frame while parked, so the first call stamps timeClear and
    /// clear is set only after more than 2 seconds; e.g. a first call at 10.0 s sets clear on the
    /// first call after 12.0 s. The level code is written to PlayerPrefs on every call.
    /// </summary>
    public void Clear()
	{
        PlayerPrefs.SetInt(levelCode, 1);
        if(!crashed && !TimeClBool){
            timeClear = Time.time;
            TimeClBool = true;
            }
        
        if(Time.time - timeClear <= 2)
        return;
        else{
            clear = true;
        }   	
	}
}
