using System;

[Serializable]
public class EntitySpawner : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Shown on the button; grows by one per spawned copy.
	/// </summary>
	private int count;
	public UnityEngine.GameObject entity;

	// Functions
	public EntitySpawner ()
	{
	}

	// Start is called just before any of the Update methods is called the first time.
	public void Start ()
	{
	}

	public void OnGUI ()
	{
		if (UnityEngine.GUI.Button (new UnityEngine.Rect (25, 35, 120, 30), ("New entity (" + (this.count) + ")"))) {
			// Integer Range excludes 40, so copies land on whole-number x and z from 0 to 39.
			UnityEngine.Object.Instantiate (this.entity, new UnityEngine.Vector3 (UnityEngine.Random.Range (0, 40), 0, UnityEngine.Random.Range (0, 40)), UnityEngine.Quaternion.identity);
			this.count++;
		}
	}

	public void Main ()
	{
	}
}
