using UnityEngine;

[System.Serializable]
public class ObjectRotator : MonoBehaviour {
	
	public Vector3 mySpeed = new Vector3((float)0, (float)0, (float)0);
	
	public virtual void Update() {
        // Rotates by mySpeed degrees each frame, so the spin speed depends on frame rate.
        transform.Rotate(mySpeed);
	}
}
