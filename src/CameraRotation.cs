using UnityEngine;

public class CameraRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Eases the roll toward 10 degrees per unit of steering, e.g. 0.5 gives 5 degrees.
		transform.rotation = Quaternion.Lerp (transform.rotation , Quaternion.Euler (transform.eulerAngles.x , transform.eulerAngles.y , BikeController.instance.inputXValue * 10) , Time.deltaTime * 5);
	}
}
