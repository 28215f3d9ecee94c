using UnityEngine;

/// <summary>
/// One in each scene; in the menu it shares its object with MainMenu. In a level it puts the chosen
/// car in play, hands it to the camera and the teleports, and banks each destroyed car's reward.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager Instance;
	// The menu's choice, kept across scenes.
	public static int curCar;
	// False while a level loads; SpawnCar gives no cars until it is true.
	public static bool started;

	public int levelNumber;
	public float[] laneSpeeds;
	public GameObject[] cars;
	public CamereFollow cam;
	public Teleport[] teleports;
	public int score;

	void Awake () {
		Instance = this;
		started = false;
		// The menu is level 0 and has no cars.
		if(levelNumber == 0)
			return;
		for(int i = 0; i < cars.Length; i++)
			cars[i].SetActive(i == curCar);
		cam.player = cars[curCar].transform;
		foreach(Teleport teleport in teleports)
			teleport.Initialize(cam.player);
	}

	void Start () {
		started = levelNumber != 0;
	}

	/// <summary>
	/// The reward goes onto the stored cash and the level's score, which raises the hi score it passes.
	/// </summary>
	public void CarDestroyed(int reward)
	{
		PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + reward);
		score += reward;
		if(score > PlayerPrefs.GetInt(levelNumber + "hiscore"))
			PlayerPrefs.SetInt(levelNumber + "hiscore", score);
	}
}
