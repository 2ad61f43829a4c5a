/*
 * Draws the end-of-level overlay by reading the clear and crashed flags of the Car on the object
 * named Car during each GUI pass. On the first pass of either screen it sends CrossPromo. Its
 * buttons send LoadLevel to other components on the same GameObject, open url, or destroy this
 * component.
 */
using UnityEngine;

 [System.Serializable] 
public class hudscript : MonoBehaviour {
    public GUISkin hud1;
    public int nextlevel;
    public string url;
    public string urlAndroid;
    public int x1 = 50;
    public bool promo = false;
    
    void Start(){
    nextlevel = Application.loadedLevel + 1;}

	void Update () {
    
	}
    
    
    void OnGUI(){
    GUI.skin = hud1;
    if(((Car)GameObject.Find("Car").GetComponent(typeof(Car))).clear){
    // promo ensures CrossPromo is sent once, although OnGUI runs several times per frame.
    if(!promo){
    gameObject.SendMessage("CrossPromo");
    promo=true;}
    GUI.Label(new Rect(Screen.width/2 - 160,Screen.height/2 - 180 - x1,330,460),"","cleartitlr"); //title YOU Won
    // Scene index 10 gets a button back to scene 0 instead of the next-level button.
    if(Application.loadedLevel != 10){
    if(GUI.Button(new Rect(Screen.width/2 - 125,Screen.height/2 - 100 - x1,250,100),"","nextlevel"))
	{
	gameObject.SendMessage("LoadLevel",nextlevel);
    // Destroying this component removes the overlay, so its buttons cannot fire again before the
    // scene changes.
    Destroy(this);}
    }else if(GUI.Button(new Rect(Screen.width/2 - 125,Screen.height/2 - 20 - x1,250,100),"","level10clear"))
	{    gameObject.SendMessage("LoadLevel",0);
    Destroy(this);}
    if(GUI.Button(new Rect(Screen.width/2 - 125,Screen.height/2 + 10 - x1,250,100),"","moregames"))
	{
	Application.OpenURL(url);}//more games button    
    }
    if(((Car)GameObject.Find("Car").GetComponent(typeof(Car))).crashed){
    if(!promo){
    gameObject.SendMessage("CrossPromo");
    promo=true;}
    GUI.Label(new Rect(Screen.width/2 - 160,Screen.height/2 - 180 - x1,330,460),"","mainbg");
    GUI.Label(new Rect(Screen.width/2 - 150,Screen.height/2 - 193 - x1,300,100),"","gameovertitle"); //title GAME OVER
    if(GUI.Button(new Rect(Screen.width/2 - 125,Screen.height/2 - 100 - x1,250,100),"","restar"))
	{
	gameObject.SendMessage("LoadLevel",Application.loadedLevel);
    Destroy(this);}//retry button  
    if(GUI.Button(new Rect(Screen.width/2 - 125,Screen.height/2 + 10 - x1,250,100),"","moregames"))
	{
	Application.OpenURL(url);}//more games button
    }
    if(GUI.Button(new Rect(Screen.width - 270,20,250,100),"","moregames"))
	{
	Application.OpenURL(url);}//more games button
    }
}
