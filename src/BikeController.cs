using UnityEngine;

/// <summary>
/// On each bike prefab: the steering and throttle state that the HUD sets, tilt steering, the
/// flips, and what the bike meets on the track (coins, checkpoint, finish, the ground under the
/// rider). The bike's physics are the engine's.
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

	float lastAngle;
	float flipAngle;

	void Awake () {
		instance = this;
		// GamePlayUIManager and GameManager have read the last crash by the time a new bike wakes.
		crashed = false;
		lastAngle = transform.eulerAngles.z;
	}

	void Update () {
		// In tilt mode the device's tilt steers.
		if (!BikeSelection.accelButtons)
			inputXValue = Mathf.Clamp (Input.acceleration.x, -1, 1);

		// The turn is added up only in play. A full turn one way is a flip: counter-clockwise a back
		// flip, clockwise a front flip.
		float angle = transform.eulerAngles.z;
		if (isControllable && GamePlayUIManager.isGameStart)
			flipAngle += Mathf.DeltaAngle (lastAngle, angle);
		lastAngle = angle;
		if (flipAngle >= 360) {
			flipAngle -= 360;
			Flip ("Back Flip");
		} else if (flipAngle <= -360) {
			flipAngle += 360;
			Flip ("Front Flip");
		}
	}

	void Flip (string flipName) {
		GamePlayUIManager.score += 500;
		FlipText.instance.instantiateFlipText (flipName);
		if (PlaySound.instance != null)
			PlaySound.instance.playStuntSound ();
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (!isControllable)
			return;
		switch (other.gameObject.tag) {
		case "Coin":
			GamePlayUIManager.coinsCollected++;
			GamePlayUIManager.totalCoinscollected++;
			SoundManger.instance.CoinSound ();
			other.gameObject.SetActive (false);
			break;
		case "CheckPoint":
			GameManager.newBikePos = other.transform.position;
			SoundManger.instance.PlayCheckPointSound ();
			break;
		case "Finish":
			isControllable = false;
			SoundManger.instance.StarSound ();
			GamePlayUIManager.instance.ShowGameWinALert ();
			break;
		case "Ground":
			isControllable = false;
			crashed = true;
			characterRagdoll.SetActive (true);
			SoundManger.instance.GameOverSound ();
			GamePlayUIManager.instance.ShowGameLost ();
			break;
		}
	}
}
