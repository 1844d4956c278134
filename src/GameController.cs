/*
 * Ends a match when a disqualifying limb touches this object: it tells that limb's boxer to lose,
 * then after about 3 seconds disconnects and loads HomeScene.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	private bool endGame;
	private float endGameTimer = 3f;

	private void Start()
	{
		// Every non-PunchBag match is first counted as a loss.
		if(OpponentSpawn.ToSpawn != "PunchBag")
		{
			int loses = PlayerPrefs.GetInt("Losses");
			PlayerPrefs.SetInt("Losses",loses + 1);
		}
	}

	private void LoadMenu()
	{
		Application.LoadLevel("HomeScene");
	}

	private void Update()
	{
		if(endGame)
		{
			if(endGameTimer < 0)
			{
				Network.Disconnect();
				Invoke("LoadMenu",0.5F);
			}
			endGameTimer -= Time.deltaTime;
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.transform.tag == "DisqualificationLimb" && !endGame)
		{
			collision.transform.SendMessageUpwards("Lose");
			endGame = true;
		}
	}
}
