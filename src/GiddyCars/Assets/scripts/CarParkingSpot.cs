using UnityEngine;
 
 [System.Serializable] 
public class CarParkingSpot : MonoBehaviour {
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
    // With no car, carParked keeps its last value.
    GameObject car = GameObject.FindGameObjectWithTag("car"); //get the truck
    if(car){
    parkB = gameObject.collider.bounds; //spot box
    GameObject[] sensors;
	sensors = GameObject.FindGameObjectsWithTag("carsensor"); //all the car sensors
    foreach (GameObject sensor in sensors){ 
        if(parkB.Contains(sensor.transform.position)) //if the sensors fall inside of the spot collider
        num++; //count how many sensors
    }
    // Counts every "carsensor" in the scene, not only this car's.
    if (num >= 4) //if all the sensors are inside the parking box, we can say the object is parked.
        {
        // × 3.6 turns m/s into km/h, so under 0.5 km/h means under about 0.14 m/s.
        speedMag = car.rigidbody.velocity.magnitude * 3.6f;
        if (speedMag < 0.5f){ //other than that we check if the car is completly still, because we don't win the level if it's not
			gameScript.carParked = true;
        }else{
			gameScript.carParked = false;
        }
    }else{
		gameScript.carParked = false;
    }
  }
    }
}
