using UnityEngine;

[System.Serializable]
public class GamePlay : MonoBehaviour {

	/// <summary>
	/// The store this build targets.
	/// </summary>
	public static AndroidVersion androidversion;
}
