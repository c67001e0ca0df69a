/*
 * Runs an on-screen tutorial in which prompt panels appear on a timer, when the player enters
 * trigger colliders named "Tutorial Jump" or "Tutorial Aim", or when the GameManager's enemy count
 * is 3. Most panels freeze the game by setting Time.timeScale to 0 until their Ok method,
 * presumably wired to a UI button, sets it back to 1. The pending flags make each trigger-based
 * prompt fire once per instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
public class TutorialScript : MonoBehaviour {


	public float TimeToOnJoyStick;

	public GameObject JoystickPanel;
	public GameObject JumpPanel;
	public GameObject AimPanel;
	public GameObject ShootPanel;
	public GameObject MoveForwardDialog;
	public GameObject NowMoveDialog;

	public GameObject JumpButton;
	public GameObject AimButton;
	public GameObject ShootButton;

	private bool jumpPending, aimPending,moveForwardPending;

	void Start()
	{
		jumpPending = true;
		aimPending = true;
		moveForwardPending = true;



		// Only level 0 hides the jump, aim and shoot buttons and schedules the joystick panel; the
		// triggers and the enemy check below run in any level.
		if (PlayerPrefs.GetInt("LevelSelected") == 0) 
		{
			Invoke ("JoystickOn", TimeToOnJoyStick);

			JumpButton.SetActive (false);
			AimButton.SetActive (false);
			ShootButton.SetActive (false);
		}
	}

	void Update()
	{
		if (global::GameManager.instance.enemyNumbers == 3 && moveForwardPending)
		{
			// Cleared before the call because enemyNumbers can stay at 3 for many frames.
			moveForwardPending = false;
			MoveForwardOn ();
		}
	}

	void JoystickOn()
	{
		JoystickPanel.SetActive (true);

		Time.timeScale = 0;
	}
	public void OkJoystick()
	{
		JoystickPanel.SetActive (false);

		Time.timeScale = 1;

		Invoke ("NowMoveOn", 2f);
	}

	void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.name == "Tutorial Jump" && jumpPending) 
		{
			jumpPending = false;
			JumpPanel.SetActive (true);

			JumpButton.SetActive (true);
			Time.timeScale = 0;
		}
		if (obj.gameObject.name == "Tutorial Aim" && aimPending) 
		{
			aimPending = false;
			AimPanel.SetActive (true);
			AimButton.SetActive (true);
			Time.timeScale = 0;
		}
	}

	public void OkJump()
	{
		JumpPanel.SetActive (false);

		Time.timeScale = 1;
	}
	public void OkAim()
	{
		AimPanel.SetActive (false);

		Time.timeScale = 1;

		// Invoke counts scaled time, so this 6-second delay stalls whenever timeScale is 0.
		Invoke ("ShootOn", 6);
	}

	void ShootOn()
	{
		ShootPanel.SetActive (true);

		ShootButton.SetActive (true);

		Time.timeScale = 0;
	}
	public void OkShoot()
	{
		ShootPanel.SetActive (false);

		Time.timeScale = 1;
	}

	void MoveForwardOn()
	{
		MoveForwardDialog.SetActive (true);

		Invoke ("MoveForwardOff", 3);
	}

	void MoveForwardOff()
	{
		MoveForwardDialog.SetActive (false);
	}

	void NowMoveOn()
	{
		NowMoveDialog.SetActive (true);

		Invoke ("NowMoveOff", 3);
	}

	void NowMoveOff()
	{
		NowMoveDialog.SetActive (false);
	}
}
}
