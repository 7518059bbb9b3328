/*
 * Spins the object by mySpeed degrees per axis each frame, so speed follows frame rate.
 */
using UnityEngine;

[System.Serializable]
public class ObjectRotator : MonoBehaviour {
	
	public Vector3 mySpeed = Vector3.zero;
	
	public virtual void Update() {
        transform.Rotate(mySpeed);
	}
}
