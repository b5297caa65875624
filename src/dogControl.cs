/*
 * Walks a dog over the ground toward a target transform, then plays its bite and removes it. While
 * isActive, Update ramps speed toward targetspeed and follows waypoints_intermedios in order
 * before heading to targetOfthePerson. Height follows posY, which rayYaxis refreshes from a
 * downward raycast every 1.5 seconds. activatedog stops the dog; after DeadHunter.action_dog_time
 * it disables the collider, plays idle once and deactivates the object three seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class dogControl : MonoBehaviour {
	private Transform tr;
	public SphereCollider dogcollider;
	public Animation doganimation;
	public bool isActive;
	public bool irse;
	public Transform initialpos;
	public Transform targetOfthePerson;	
	private float old_targetspeed;
	public List<Transform> waypoints_intermedios;

	private float actualspeed=3f,targetspeed=3f;
	private float sqrDistmax=10f;
	private float posY;
	public LayerMask onlyRaycast;
	public Transform dog_raycast;
	
	void Start () {
		tr=transform;
		doganimation.Play("run");

		InvokeRepeating("rayYaxis",1f,1.5f);
		rayYaxis();
	}
	
	void Update () {
		if(!isActive){return;}
		if(targetOfthePerson==null){
			targetspeed=0;
			return;
		}

		// Speed changes by at most 0.5 per second, so going from 3 to 0 takes six seconds.
		actualspeed=Mathf.MoveTowards(actualspeed,targetspeed,0.5f*Time.deltaTime);
		Vector3 destination=new Vector3(targetOfthePerson.position.x,tr.position.y,targetOfthePerson.position.z);
		if(waypoints_intermedios.Count>0){

			float sqrdistance=(waypoints_intermedios[0].position-tr.position).sqrMagnitude;
			sqrDistmax=sqrdistance;
			// A waypoint counts as reached within about 0.71 units, since the squared distance is
			// compared with 0.5.
			if(sqrdistance<0.5f){
				waypoints_intermedios.RemoveAt(0);
			}
		}else{
			float sqrdistance=(destination-tr.position).sqrMagnitude;
			sqrDistmax=sqrdistance;
			// The final target counts as reached within about 0.45 units; reaching it drops the
			// target and stops the dog.
			if(sqrdistance<0.2f){
				targetOfthePerson=null;
				targetspeed=0;
			}
		}

		if(waypoints_intermedios.Count>0){
			destination=new Vector3(waypoints_intermedios[0].position.x,tr.position.y,waypoints_intermedios[0].position.z);	
		}

		// Height always comes from the last ground hit, not from the target or waypoint.
		destination=new Vector3(destination.x,posY,destination.z);
		tr.position=Vector3.MoveTowards(tr.position,destination,Time.deltaTime*actualspeed*1f);
		if(Mathf.Abs(tr.position.y-posY)>0.05f){
			tr.position=Vector3.Lerp(tr.position,new Vector3(tr.position.x,destination.y,tr.position.z),Time.deltaTime*1f);
		}
		Vector3 lookvector=destination-tr.position;
		// At the destination there is no way to face, so the dog keeps its facing.
		if(lookvector==Vector3.zero){return;}
		Quaternion newrot=Quaternion.LookRotation(lookvector);
		
		// Quaternion.Lerp clamps its factor to 1, so at speed 2 or more the dog turns fully each
		// frame, while at speed 1 it covers half the remaining angle.
		tr.rotation=Quaternion.Lerp(tr.rotation,newrot,actualspeed*0.5f);
	}

	public void freeze_animation(){
		if(doganimation){
			old_targetspeed=targetspeed;
			actualspeed=0;
			doganimation.Stop();
			isActive=false;
		}
	}
	
	public void unfreeze_animation(){
		if(doganimation){
			// Both speeds take the saved target speed, so the dog resumes at full pace without
			// ramping up.
			targetspeed=old_targetspeed;
			actualspeed=old_targetspeed;
			isActive=true;
			doganimation.Play();

		}
	}
	
	/// <summary>
	/// Only starts or stops the animation; movement speed is left unchanged.
	/// </summary>
	public void update_speed(bool activate){
		if(activate){
			doganimation.Play();
		}else{
			doganimation.Stop();
		}
	}

void rayYaxis(){
		Ray myray=new Ray(dog_raycast.position+Vector3.up,-Vector3.up);//rayo que lanzaré hacia abajo
		RaycastHit hit=new RaycastHit();//el rayo de impacto

		//lanzo el rayo hacia abajo
		if(Physics.Raycast(myray,out hit,100f,onlyRaycast)){ 
			Debug.DrawLine(myray.origin,hit.point,Color.red);
			// posY changes only when the hit lies more than 0.15 below the ray start, which is one
			// unit above dog_raycast.
			if(hit.distance>0.15f){
					posY=hit.point.y;
			}
		
		}

	}

	//ataca
	public void activatedog(){
		doganimation.Play("bite");
		Invoke("deactivatedog",DeadHunter.action_dog_time);
		targetspeed=0;
		actualspeed=0;
	}
	
	private void deactivatedog(){
		dogcollider.enabled=false;
		irse=true;
		waypoints_intermedios.Clear();
		isActive=false;
		doganimation.Play("idle");
		doganimation.GetClip("idle").wrapMode=WrapMode.Once;
		Invoke("delete_dog2",3f);
		targetspeed=0;
		actualspeed=0;
	}

	private void delete_dog(){
		isActive=false;
		targetspeed=0;
		actualspeed=0;
		Invoke("delete_dog2",3f);
	}

	private void delete_dog2(){
		if(gameObject){
			gameObject.SetActive(false);
		}
	}
}
