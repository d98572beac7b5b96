using UnityEngine;

/// <summary>
/// On each bike prefab: the steering and throttle state that the HUD sets. The bike's physics are
/// the engine's.
/// </summary>
public class BikeController : MonoBehaviour {

	public static BikeController instance;
	public static bool crashed;
	public static bool isControllable;

	public float inputXValue;
	public bool right;
	public bool left;
	public bool leftORright;
	public bool accelerate;
	public bool brake;
	public GameObject characterRagdoll;

	void Awake () {
		instance = this;
	}
}
