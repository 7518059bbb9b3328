// Stand-in for the Unity engine: lights, sound, renderers and the plain physics the game calls (no physics engine).
using System.IO;

namespace UnityEngine
{
	public enum LightShadows { None }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class AudioClip : Object
	{
		public float length;

		// A WAV file's length: its sample bytes over its bytes per second.
		internal static float Length(string file)
		{
			byte[] wav = File.ReadAllBytes(file);
			return wav.Length > 44 ? (wav.Length - 44) / (float)System.BitConverter.ToInt32(wav, 28) : 0;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		float end;

		public bool isPlaying => Time.time < end;

		public void Play()
		{
			end = Time.time + (clip == null ? 0 : clip.length);
			Host.Print($"sound {(clip == null ? name : clip.name)}");
		}
	}

	// Sums what is applied to it.
	public class Rigidbody : Component
	{
		public Vector3 centerOfMass, velocity, force, torque;

		public void AddForce(Vector3 force) => this.force += force;
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void AddTorque(float x, float y, float z) => torque += new Vector3(x, y, z);

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			AddForce(force);
			Vector3 r = position - (transform.position + transform.TransformDirection(centerOfMass));
			torque += new Vector3(r.y * force.z - r.z * force.y, r.z * force.x - r.x * force.z, r.x * force.y - r.y * force.x);
		}
	}

	// Its contact and speed are set by the host.
	public class WheelCollider : Component
	{
		public bool isGrounded;
		public float rpm, motorTorque, brakeTorque;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		// The only collider is the ground plane y = 0.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			if (direction.y >= 0 || origin.y < 0) return false;
			hitInfo.distance = origin.y / -direction.y * direction.magnitude;
			return true;
		}
	}
}
