/*
 * Changes the player's movement parameters while a controller is on this ground. Awake fills a
 * private parameter set according to groundType, entry saves the player's current set and installs
 * this one, and exit restores the saved set. Entry must come before exit, because the saved set is
 * captured only on entry.
 */
using UnityEngine;

public class CustomPlatform : MonoBehaviour {

	public GroundTypes groundType;
		
	PlayerParameters _defaultParameters;
	/// <summary>
	/// Fields not set by the Mud or Ice setters keep the values PlayerParameters gives them.
	/// </summary>
	PlayerParameters parameters = new PlayerParameters ();

	void Awake () {
		switch (groundType) {
		case GroundTypes.Mud:
			SetMudParameters ();
			break;
		case GroundTypes.Ice:
			SetIceParameters ();
			break;
		}
	}
	public void ControllerEnter2D(CharacterController2D controller) {
		PlayerController playerController = controller.GetComponent <PlayerController> ();
		//Save default values
		_defaultParameters  = playerController.parameters;
		//Change parameters
		playerController.parameters = parameters;
	}
	public void ControllerExit2D(CharacterController2D controller) {
		PlayerController playerController = controller.GetComponent <PlayerController> ();
		//Set default values
		playerController.parameters = _defaultParameters;
	}
	void SetMudParameters () {
		parameters.friction = 4;
	}
	void SetIceParameters () {
		parameters.maxSpeed = 10;
		parameters.speedAccelerationOnGround = 1;
	}
	public enum GroundTypes {
		Mud,
		Ice
	}
 }
