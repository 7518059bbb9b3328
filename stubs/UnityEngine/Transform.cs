// Stand-in for the Unity engine: transforms with Euler angles and parent-relative positions, and a perspective camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition;
		// Kept as set; rotations apply Z, then X, then Y, in degrees.
		public Vector3 localEulerAngles;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				// Only the link changes: local position and angles stay as they were, so the world
				// pose follows the new parent, unlike Unity's parent setter, which keeps world
				// position and rotation.
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.TransformDirection(localPosition);
			set => localPosition = parent == null ? value : Inverse(parent, value);
		}

		public Vector3 TransformDirection(Vector3 direction) => Apply(Rotation(), direction);

		/// <summary>
		/// Gives angles within -180 to 180 here; Unity reports 0 to 360.
		/// </summary>
		public void Rotate(Vector3 eulerAngles) => localEulerAngles = ToEuler(Multiply(Euler(localEulerAngles), Euler(eulerAngles)));

		public void LookAt(Transform target) => LookAt(target.position);

		// Points the forward (z) axis at the point, keeping no roll.
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			double yaw = Math.Atan2(d.x, d.z), pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			double[] world = Euler(new Vector3((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0));
			localEulerAngles = ToEuler(parent == null ? world : Multiply(Transpose(parent.Rotation()), world));
		}

		internal double[] Rotation() => parent == null ? Euler(localEulerAngles) : Multiply(parent.Rotation(), Euler(localEulerAngles));

		static double[] Euler(Vector3 e)
		{
			double a = e.x * Math.PI / 180, b = e.y * Math.PI / 180, c = e.z * Math.PI / 180;
			double[] x = { 1, 0, 0, 0, Math.Cos(a), -Math.Sin(a), 0, Math.Sin(a), Math.Cos(a) };
			double[] y = { Math.Cos(b), 0, Math.Sin(b), 0, 1, 0, -Math.Sin(b), 0, Math.Cos(b) };
			double[] z = { Math.Cos(c), -Math.Sin(c), 0, Math.Sin(c), Math.Cos(c), 0, 0, 0, 1 };
			return Multiply(y, Multiply(x, z));
		}

		static Vector3 ToEuler(double[] m)
		{
			double a = Math.Asin(Math.Clamp(-m[5], -1, 1)), b = Math.Atan2(m[2], m[8]), c = Math.Atan2(m[3], m[4]);
			return new Vector3((float)(a * 180 / Math.PI), (float)(b * 180 / Math.PI), (float)(c * 180 / Math.PI));
		}

		static double[] Multiply(double[] p, double[] q)
		{
			var r = new double[9];
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
					for (int k = 0; k < 3; k++) r[i * 3 + j] += p[i * 3 + k] * q[k * 3 + j];
			return r;
		}

		static double[] Transpose(double[] m) => new[] { m[0], m[3], m[6], m[1], m[4], m[7], m[2], m[5], m[8] };

		internal static Vector3 Apply(double[] m, Vector3 v) => new Vector3(
			(float)(m[0] * v.x + m[1] * v.y + m[2] * v.z),
			(float)(m[3] * v.x + m[4] * v.y + m[5] * v.z),
			(float)(m[6] * v.x + m[7] * v.y + m[8] * v.z));

		internal static Vector3 Inverse(Transform t, Vector3 world) => Apply(Transpose(t.Rotation()), world - t.position);
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Fixed at 60 degrees here; in Unity fieldOfView is a settable property.
		/// </summary>
		const float fieldOfView = 60;

		// x and y run from 0 to 1 across the view; z is the depth in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Transform.Inverse(transform, position);
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360) * p.z, w = h * Screen.width / Screen.height;
			return new Vector3(0.5f + p.x / w / 2, 0.5f + p.y / h / 2, p.z);
		}
	}
}
