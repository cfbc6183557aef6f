/*
 * A serializable spring between two points: Reaction turns their separation and relative velocity
 * into a force along the line from a to b, and the mode can turn it off on one side of the rest
 * length.
 */
using UnityEngine;
using System;

[Serializable]
public class LinearSpring {
	public float baseForce;
	public float reactionForce;
	public float idealDistance;
	public float damping;
	public LinearSpringMode mode;
	
	public LinearSpring(float baseForce,float reactionForce,float idealDistance,float damping,LinearSpringMode mode){
		this.baseForce=baseForce;
		this.reactionForce=reactionForce;
		this.idealDistance=idealDistance;
		this.damping=damping;
		this.mode=mode;
	}
	
	/// <summary>
	/// The shorter constructors set mode to CompressExtend, and the three-argument one also sets
	/// baseForce to 0.
	/// </summary>
	public LinearSpring(float baseForce,float reactionForce,float idealDistance,float damping){
		this.baseForce=baseForce;
		this.reactionForce=reactionForce;
		this.idealDistance=idealDistance;
		this.damping=damping;
		this.mode=LinearSpringMode.CompressExtend;
	}
	
	public LinearSpring(float reactionForce,float idealDistance,float damping){
		this.baseForce=0;
		this.reactionForce=reactionForce;
		this.idealDistance=idealDistance;
		this.damping=damping;
		this.mode=LinearSpringMode.CompressExtend;
	}
	
	public Vector3 Reaction(Vector3 a,Vector3 b,Vector3 relVelocity){
		Vector3 dir = b - a;
		var currentDistance = dir.magnitude;
		var dist = currentDistance - idealDistance;
		
		// dist is positive when the spring is stretched; CompressOnly ignores stretching and
		// ExtendOnly ignores compression, and both return zero in that case.
		if (mode == LinearSpringMode.CompressOnly && dist > 0
			|| mode == LinearSpringMode.ExtendOnly && dist < 0) {
			return Vector3.zero;
		}
		
		// Normalises dir; damper is the relative velocity's component along dir, times damping.
		dir = dir/currentDistance;
		var vdot=Vector3.Dot(relVelocity,dir);
		var damper=vdot * damping;
		
		// Example: ideal distance 2, current distance 3, reactionForce 10, baseForce 0 and no
		// velocity give a force of 10 toward b.
		return dir * (baseForce + dist * reactionForce - damper);
		}
}
