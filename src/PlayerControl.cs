/*
 * Turns key presses, or calls from AIBrain, into punch flags on the Boxer, but only once Start has
 * waited 2.2 seconds and enabled control. It also shows a win or loss label through OnGUI.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour {

	private string messageText;
	private bool showMessage;
	private bool ControlEnabled;
	public KeyCode RightPunchKey;
	public KeyCode LeftPunchKey;

	private IEnumerator Start()
	{
		// Until this wait ends, RightPunch and LeftPunch ignore calls and ShowLossMessage takes
		// its win branch.
		yield return new WaitForSeconds(2.2F);

		ControlEnabled = true;

		if(ControlEnabled)
		{
			Color color = new Color();
			color.r = 0.72156862745098F;
			color.g = 0.54901960784314F;
			color.b = 0.16862745098039F;
			color.a = 1F;
			GetComponent<Boxer>().ApplyColor(color);
		}
	}

	private void SetColor (Vector3 color) {
		GetComponent<Boxer>().ApplyColor(new Color(color.x,color.y,color.z,1));
	}

	public void ShowWinMessage()
	{
		if(ControlEnabled)
		{
		messageText = "You Win!";
		showMessage = true;
		}
	}

	public void ShowLossMessage()
	{
		if(ControlEnabled)
		{
		messageText = "You Lose.";
		showMessage = true;
		}
		else
		{
			// With control not enabled, one count moves from Losses to Wins, reversing the loss
			// GameController.Start records for non-PunchBag matches.
			messageText = "You Win!";
			showMessage = true;
			int loses = PlayerPrefs.GetInt("Losses");
			PlayerPrefs.SetInt("Losses",loses - 1);
			int wins = PlayerPrefs.GetInt("Wins");
			PlayerPrefs.SetInt("Wins",wins + 1);
		}
	}

	private void OnGUI()
	{
		if(showMessage)
		{
			GUI.Label(new Rect(10, 10, 200, 30), messageText);
		}
	}

	private void Update()
	{
		if(Input.GetKeyDown(RightPunchKey))
		{
			RightPunch();
		}
		if(Input.GetKeyDown(LeftPunchKey))
		{
			LeftPunch();
		}
	}

	public void RightPunch()
	{
		if(ControlEnabled)
		{
			GetComponent<Boxer>().PunchRight = true;
		}
	}

	public void LeftPunch()
	{
		if(ControlEnabled)
		{
			GetComponent<Boxer>().PunchLeft = true;
		}
	}
}
