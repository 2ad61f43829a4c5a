using UnityEngine;
 
 [System.Serializable] 
public class parkingspot : MonoBehaviour {
 
    private bool parked = false;
    private game gameScript;
 
    // Use this for initialization
    void Start () {
    gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
 
    }
	
	// Update is called once per frame
	void Update () {
    int num = 0;
    Bounds parkB;
    float speedMag;
    GameObject trail = GameObject.FindGameObjectWithTag("trailer"); //get the trailer
    // With no trailer, trailerParked keeps its last value.
    if(trail){
    parkB = gameObject.collider.bounds; //spot box
    GameObject[] sensors;
	// Counts every "sensor" object in the scene, not only this trailer's.
	sensors = GameObject.FindGameObjectsWithTag("sensor"); //all the trailer sensors
    foreach (GameObject sensor in sensors){ 
        if(parkB.Contains(sensor.transform.position)) //if the sensors fall inside of the spot collider
        num++;
    }
    if (num >= 5) //make sure all 5 of them are inside the collider
        {
        // 0.5 km/h is about 0.14 m/s.
        speedMag = trail.rigidbody.velocity.magnitude * 3.6f;
        if (speedMag < 0.5f){ //other than that we check if the trailer is completly still, because we don't win the level if it's not
			gameScript.trailerParked = true;
        }else{
			gameScript.trailerParked = false;
        }
    }else{
		gameScript.trailerParked = false;
    }
  }
    }
}
