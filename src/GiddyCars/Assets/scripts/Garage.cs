/*
 * Each frame, decides whether the car or the trailer is parked in this object's collider and
 * writes the result into the game script's carParked or trailerParked flag. A vehicle counts as
 * parked when enough tagged sensor points lie inside the collider bounds and its rigidbody is
 * nearly still.
 */
using UnityEngine;
 
 [System.Serializable] 
public class Garage : MonoBehaviour {  
    public bool parkCar;
    public bool parkTrailer;
    
    private game gameScript;
	
    void Start () {
    gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
	// parkCar takes priority and clears parkTrailer, so a garage checks one vehicle at most.
	if(parkCar)
	parkTrailer = false;
    }
    void Update(){
    if(parkCar){
    int sensorsCol = 0;
    Bounds garageMin;
    float speedMagMin;
    GameObject carObj = GameObject.FindGameObjectWithTag("car"); //get the truck
    if(carObj){
        garageMin = gameObject.collider.bounds; //spot box
    GameObject[] sensorsMin;
	sensorsMin = GameObject.FindGameObjectsWithTag("carsensor");
    foreach (GameObject sensorBox in sensorsMin){ 
        if(garageMin.Contains(sensorBox.transform.position))
        sensorsCol++;
    }
    // Every carsensor-tagged object in the scene is counted; at least 4 inside, plus a speed under
    // 0.5 km/h (magnitude times 3.6, about 0.14 m/s), means parked.
    if (sensorsCol >= 4)
        {
        speedMagMin = carObj.rigidbody.velocity.magnitude * 3.6f;
        if (speedMagMin < 0.5f){
            gameScript.carParked = true;
        }else{
			gameScript.carParked = false;
        }
    }else{
		gameScript.carParked = false;
    }
  }
}
    
    
    
    
    
  if(parkTrailer){
    int num = 0;
    Bounds parkB;
    float speedMag;
    GameObject trail = GameObject.FindGameObjectWithTag("trailer"); //get the trailer
    if(trail){
        parkB = gameObject.collider.bounds; //spot box
    GameObject[] sensors;
	sensors = GameObject.FindGameObjectsWithTag("sensor"); //all the trailer sensors
    foreach (GameObject sensor in sensors){ 
        if(parkB.Contains(sensor.transform.position)) //if the sensors fall inside of the spot collider
        num++;
    }
    // The trailer needs at least 5 sensor-tagged points inside, with the same stillness limit.
    if (num >= 5)
        {
        speedMag = trail.rigidbody.velocity.magnitude * 3.6f;
        if (speedMag < 0.5f){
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
}
