/*
 * Forwards a hit from the object named pSphere1 to this object's scripts as an onBallCollision
 * message.
 */
using UnityEngine;

public class GoalDoorCollisionDector : MonoBehaviour {
	
	void OnCollisionEnter(Collision collisionInfo) {
		if(collisionInfo.gameObject.name.Equals ("pSphere1")){
			SendMessage("onBallCollision",SendMessageOptions.DontRequireReceiver);	
		}
	}
}
