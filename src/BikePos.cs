using UnityEngine;

/// <summary>
/// On the camera rig: keeps its position on the bike that GameManager hands it.
/// </summary>
public class BikePos : MonoBehaviour {

	public static BikePos instance;
	public Transform bike;

	void Awake () {
		instance = this;
	}

	void LateUpdate () {
		if(bike != null)
			transform.position = bike.position;
	}
}
