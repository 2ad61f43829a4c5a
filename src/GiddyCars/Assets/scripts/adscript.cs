/*
 * Private message targets: show the cross-promotion, or load a level by index.
 */
using UnityEngine;

 [System.Serializable] 
public class adscript : MonoBehaviour {

    void CrossPromo(){
    AdNetwork.ShowCrossPromo();}

    void LoadLevel(int level){
    Application.LoadLevel(level);}
}
