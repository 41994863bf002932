/*
 * Pushes non-kinematic rigidbodies that a CharacterController runs into. It applies a weight force
 * when the controller lands on them, and a velocity-based push otherwise.
 */
using UnityEngine;

public class CharacterPush : MonoBehaviour {

	public float pushPower = 100.0f;
	public float weight = 60.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnControllerColliderHit( ControllerColliderHit hit ){

		var body = hit.collider.attachedRigidbody;
		
		Vector3 pushForce;

		if( body == null || body.isKinematic )
			return;
		
		// A y below -0.3 means the controller hit the body while moving down onto it.
		if(hit.moveDirection.y < -0.3f)
			pushForce =Physics.gravity * weight;
		else
			pushForce = hit.controller.velocity * pushPower;
		
		body.AddForceAtPosition( pushForce, hit.point );
		
	}
}
