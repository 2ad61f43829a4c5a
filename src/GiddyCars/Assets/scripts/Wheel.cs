/*
 * Places and spins a visible wheel to match its WheelCollider: a downward ray puts it one radius
 * above the ground, or at full suspension drop when nothing is hit.
 */
using UnityEngine;
 
 [System.Serializable] 
public class Wheel : MonoBehaviour { 
  public WheelCollider wCollider; //collider variable
  private float wheelRotation; //gameobject rotation
 
 void Awake(){ 
  wheelRotation = 0;
  }
 
 void Update(){ //updating rotation
    RaycastHit hit;
    Vector3 wPos;  
     
  if( Physics.Raycast(wCollider.transform.position, -wCollider.transform.up, out hit, wCollider.radius + wCollider.suspensionDistance) )
  wPos = hit.point + (wCollider.transform.up * wCollider.radius); 
  else 
  wPos = wCollider.transform.position - (wCollider.transform.up * wCollider.suspensionDistance); 
   
  transform.position = wPos;  
  transform.rotation = wCollider.transform.rotation * Quaternion.Euler(wheelRotation, wCollider.steerAngle, 0);
  // 360/60 is the integer 6, so the wheel turns rpm times 6 degrees per second; e.g. 100 rpm gives
  // 600.
  wheelRotation += wCollider.rpm * (360/60) * Time.deltaTime; 
  }
}
