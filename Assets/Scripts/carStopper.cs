/*
 * Logs a message when this object collides with one named exactly IceCreamTruck; other collisions
 * are ignored.
 */
using UnityEngine;

[System.Serializable]
public class carStopper : MonoBehaviour {
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
	}
	
	public virtual void OnCollisionEnter( Collision theCollision  ) {
		if (theCollision.gameObject.name == "IceCreamTruck")
			Debug.Log("Car Stopped - proceed to bounce back");
	}
}
