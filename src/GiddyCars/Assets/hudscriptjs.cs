/*
 * Each GUI pass applies the hud1 skin and draws an empty mainbg label plus one button.
 */
using UnityEngine;

 [System.Serializable] 
public class hudscriptjs : MonoBehaviour {
    public GUISkin hud1;
    
    

	void Start () {
	
	}
    void Update () {
	}   
    void OnGUI(){
    GUI.skin = hud1;
    GUI.Label (new Rect(Screen.height/2,Screen.width/2,400,200),"","mainbg");
    GUI.Button(new Rect(100,100,100,100),"fsdS");
    }
}
