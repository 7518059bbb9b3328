/*
 * Orbits a camera around a target each frame while keeping it aimed at the target plus lookOffset.
 * The orbit angle keeps shrinking at speed degrees per second, with velStatic added as a fixed
 * extra angle.
 */
using UnityEngine;

[System.Serializable]
public class LookOverCamera : MonoBehaviour {

	private float vel = 0;
	[HideInInspector]
	public float velStatic = 0;
	public Transform cameraTransform ;
	public Transform target ;
	public float speed;
	public Vector3 offset;
	public Vector3 lookOffset;
	
	public virtual void Update() {
		vel -= speed * Time.deltaTime;
		cameraTransform.LookAt(target.position+lookOffset);
		// The orbit radius is offset.z and the height is offset.y.
		cameraTransform.position = target.position + GetVectorRotated(offset.z,vel + velStatic) + new Vector3(0,offset.y,0);
	}
	
	/// <summary>
	/// Returns the point (0,0,range) turned by angle degrees in the XZ plane; for range 5, angle 0
	/// gives (0,0,5) and angle 90 gives (-5,0,0).
	/// </summary>
	public virtual Vector3 GetVectorRotated( float range , float angle  ) {
		Vector3 vector = new Vector3(0,0,range);
		float radius = Mathf.Sqrt(vector.x * vector.x + vector.z * vector.z);
		// With x at 0 this is Atan(+/-infinity), a quarter-turn start angle.
		float aTan = Mathf.Atan(vector.z / vector.x);
		float angle2 = angle * Mathf.Deg2Rad;
		vector.x = radius * Mathf.Cos(aTan + angle2);
		vector.z = radius * Mathf.Sin(aTan + angle2);
		return vector;
	}
}
