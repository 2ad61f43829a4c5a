/*
 * Runs a level's rules: a countdown, the end states and the win check. Car reports crashes and
 * lost cargo here; these stop the countdown and start a repeating delay timer. Each frame, Update
 * checks the parking flags written by the parking scripts and calls NextLevel, which calls
 * Car.Clear. The GUI shows the trailer's parking status.
 */
using UnityEngine;
 
 [System.Serializable] 
public class game : MonoBehaviour {
  private bool restartLevel = false;
  private bool nextLevel = false;
  private bool setTimer = false;
  private float timer = 0.0f;
  public float timerDelay;
  private bool runTimer = true;
  public float timeLeft = 0.0f;
  private int min;
  private int sec;
  public GUISkin skin;
  private bool outOfTime = false;
  private bool crashed = false;
  private bool cargoLost = false;
  private GameObject trailerObject;
  private GameObject carObject;
  
    [HideInInspector]public bool carParked; 
	[HideInInspector]public bool trailerParked;
	private Car carScript;
  
  private bool isTrailer;
  
  [HideInInspector] public bool connected;
  
  private bool help = false;
  public Texture2D connectedTex;
  public Texture2D disConnectedTex;
  
   void Awake(){
    carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
    }
    
   void Start(){
    trailerObject = GameObject.FindGameObjectWithTag("trailer");
    if(trailerObject)
        isTrailer = true;
    }
    
   void Update(){
    // min and sec are taken before this frame's decrement; e.g. timeLeft 125.7 gives 2 and 5,
    // which FormatTime shows as 02:05.
    min = (int)(timeLeft / 60);
    sec = (int)(timeLeft % 60);
    if(runTimer){
        if(timeLeft > 0)
            timeLeft -= 1 * Time.deltaTime;
        else
            timeLeft = 0;
    }
    // Once an end state starts it, timer counts up to timerDelay, then wraps to 0 and repeats.
    if(setTimer){
        if(timer < timerDelay)
            timer += 1 * Time.deltaTime;
        else
            timer = 0;
    }
    // Trailer levels need both flags; NextLevel then runs every frame while they hold, which
    // Car.Clear relies on to pass its 2-second wait.
    if(isTrailer){
        if(carParked && trailerParked)
            NextLevel();
    }else if(carParked)
        NextLevel();
    if(Input.GetKeyDown(KeyCode.R))
        RestartLevel();
    if(Input.GetKeyUp(KeyCode.F1)){
        if(help)
            help = false;
        else
            help = true;
    }
    }
    
   public void OutOfTime(){
    outOfTime = true;
    setTimer = true;
    runTimer = false;
    }
    
   public void CargoLost(){
    cargoLost = true;
    setTimer = true;
    runTimer = false;
    }
    
   public void Crashed(){
    crashed = true;
    setTimer = true;
    runTimer = false;
    }
    
   public void NextLevel(){
    nextLevel = true;
    setTimer = true;
    runTimer = false;
    carScript.Clear();
    }
    
   public void RestartLevel(){
    Application.LoadLevel(Application.loadedLevel);
    }
    
   /// <summary>
   /// Scene indices run from 0 to levelCount-1, and the last one wraps to 0; e.g. with 12 scenes,
   /// index 11 loads scene 0.
   /// </summary>
   public void LoadNewLevel(){
    int levels = Application.levelCount;
    int current = Application.loadedLevel;
    levels--;
    if(current < levels)
        Application.LoadLevel(current + 1);
    else
        Application.LoadLevel(0);
    }
    
   void OnGUI(){
    GUI.skin = skin;
    // The label shows only in trailer levels. It sits 28 pixels further left while connected, and
    // its style changes from tnpark to tpark once the trailer is parked.
    if(isTrailer){
        if(connected){
            if(!trailerParked)
                GUI.Label(new Rect(612,30,144.66667f,20),"","tnpark");
            else
                GUI.Label(new Rect(612,30,144.66667f,20),"","tpark");
        }else{
            if(!trailerParked)
                GUI.Label(new Rect(640,30,144.66667f,20),"","tnpark");
            else
                GUI.Label(new Rect(640,30,144.66667f,20),"","tpark");
        }
    }
    }
    
   public string FormatTime(){
    string time;
    if(min < 10)
        time = "0" + min.ToString() + ":";
    else
        time = min.ToString() + ":";
    if(sec < 10)
        time = time + "0" + sec.ToString();
    else
        time = time + sec.ToString();
    return time;
    }
} 
