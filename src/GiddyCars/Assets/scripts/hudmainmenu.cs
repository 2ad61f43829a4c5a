/*
 * Draws one 540-pixel-wide button centered along the bottom edge with the hud1 skin; pressing it
 * opens url.
 */
using UnityEngine;

 [System.Serializable] 
public class hudmainmenu : MonoBehaviour {
    public GUISkin hud1;
    public int nextlevel;
    public string url;
    public string urlAndroid;
    public int x1 = 50;
    
    
    void Start(){}

	void Update () {
	}
    
    
    void OnGUI(){
    GUI.skin = hud1;
	if(GUI.Button(new Rect(Screen.width/2 - 270,Screen.height - 100, 540 ,100),"","weblinks")){
    Application.OpenURL(url);}
    }
}
