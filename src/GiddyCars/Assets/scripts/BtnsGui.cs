using UnityEngine;

 [System.Serializable] 
public class BtnsGui : MonoBehaviour {
	public GameObject bus;				// the object that the script is attached to
	public  int butn;					// Number 0-4 indicating which button this script controls	
	public  Texture text1, text2;		// The two textures for the two states (up/down)
	private GUITexture txt;				// The built-in GUITexture component of the GameObject
	

	void Start() {
	
	}


	void Update () {

	
	}
	
}	
