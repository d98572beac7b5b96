/*
 * Spawns the player's bike when the scene starts and when asked. It picks the prefab by
 * BikeSelection.selectedItem, places it at the static newBikePos, replaces the previous bike and
 * resets the coin count.
 */
using UnityEngine;


public class GameManager : MonoBehaviour {

	public static GameManager instance;

	/// <summary>
	/// Static, so it keeps its value across scene reloads. Start overwrites it only when
	/// BikeController.crashed is false.
	/// </summary>
	public static Vector3 newBikePos;
	public bool isCheckPointCleard = false;
	
	public GameObject oldBike;
	public GameObject[] Bike;

	private  int selectedBike ;
	
	// Use this for initialization
	void Awake () {
		print ("crashed " + BikeController.crashed);
	
		instance = this;
		Application.targetFrameRate = 60;
	}
	
	void Start () {
	

		if (!BikeController.crashed) {
			
			newBikePos = oldBike.transform.position;
			
			BikeController.crashed = false;
		}
		
		GenrateNewBike ();
	}

	void Update () {
		
	}

	public void GenrateNewBike ()
	{
	

		GameObject newSpawnBike = Instantiate (Bike[BikeSelection.selectedItem], newBikePos, Quaternion.identity) as GameObject;
		
		BikeController.isControllable = true;
		Destroy (oldBike);
		BikeController.isControllable = true;

		oldBike = newSpawnBike;
		
		// The spawned prefab must have a child at index 2, or GetChild throws.
		BikePos.instance.bike  = newSpawnBike.transform.GetChild (2).transform;
		
		GamePlayUIManager.totalCoinscollected = 0;
	
	}

	public void OnApplicationPause () {
		
	}
}
