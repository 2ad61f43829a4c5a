/*
 * Lowers a cargo crate's center of mass, and reports the cargo lost to the Car whenever the crate
 * touches anything not tagged trailer or crate.
 */
using UnityEngine;
 
 [System.Serializable] 
public class Cargo : MonoBehaviour {  
    private Car carScript;
     void Awake(){ //most of the physics work
        gameObject.rigidbody.centerOfMass = new Vector3(0,-0.35f,0);   
        carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
     }    
	 
    void OnCollisionEnter(Collision col){
     	switch (col.gameObject.tag)
		{	
			case "trailer":  
			break;
			case "crate": // collideing with cargo
			break;
			default:
			carScript.LostObject();
			break;
		}
    }   
}
