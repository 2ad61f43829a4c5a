using UnityEngine;
 
 [System.Serializable] 
public class Trailer : MonoBehaviour {  
    private Car carScript;
     void Awake(){
        carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
     }
    void OnCollisionEnter(Collision col){
     	// Each listed obstacle tag crashes the car; any other tag is ignored.
     	switch (col.gameObject.tag)
		{	
			case "cone":  
			carScript.Crashed();
			break;
			case "baricade": // collideing with baricade
			carScript.Crashed();
			break;
            case "fence": // collideing with fence
			carScript.Crashed();
			break;
            case "pole": // collideing with pole
			carScript.Crashed();
			break;
			case "garadge": // collideing with garage
			carScript.Crashed();
			break;
			case "block": // collideing with block
			carScript.Crashed();
			break;
			case "pipe": // collideing with pipe
			carScript.Crashed();
			break;
			default:
			break;
		}
	}
}
