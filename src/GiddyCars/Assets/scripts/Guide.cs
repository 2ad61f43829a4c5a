/*
 * Moves the trailer's guide onto the truck's hook and releases it again. MakeConnection makes the
 * guide kinematic and records its start and the hook position; FixedUpdate then slides it to the
 * hook and parents it there. DisconnectTrailer unparents it and restores physics, and Update
 * copies the kinematic flag into game.connected.
 */
using UnityEngine;
 
 [System.Serializable] 
public class Guide : MonoBehaviour {  
    public float connectSpeed;
    private Vector3 cPos;
    private Vector3 hookPos;
    private float timer;
    private bool connect;
    private GameObject hookObj;
    private game gameScript;
    // Use this for initialization
    void Start () {
    gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
 
    }
    
    void Update () {
    if(gameObject.rigidbody.isKinematic)
        gameScript.connected = true;
    else
        gameScript.connected = false;
    }
    
    void FixedUpdate () {
    ConnectTrailer();
    }
    
    public void MakeConnection(){
    rigidbody.isKinematic = true;
    cPos = transform.position;
    hookObj = GameObject.FindGameObjectWithTag("hook");
    hookPos = hookObj.transform.position;
    connect = true;
    }
    
    public void DisconnectTrailer(){
    gameObject.transform.parent = null;
    rigidbody.isKinematic = false;
    }
    
    public void ConnectTrailer(){
    if(connect){
        // The slide takes 1/connectSpeed seconds (connectSpeed 2 gives 0.5 s), and the hook
        // position is re-read on each step so the guide follows a moving truck.
        if(timer < 1){ //slide the guide towards the hook
            timer += connectSpeed * Time.deltaTime;
            hookPos = hookObj.transform.position;
            transform.position = Vector3.Lerp(cPos, hookPos, timer);
        }else{ //attach the guide to the hook
            transform.position = hookPos;
            connect = false;
            timer = 0;
            gameObject.transform.parent = hookObj.transform;
        }
    }
    }
}
