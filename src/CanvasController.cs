/*
 * Holds the driving input flags that UI buttons set through the On/Off methods and that other code
 * reads. Start reads PlayerPrefs: "Control" equal to 2 turns on tilt steering, and "AutoGas" equal
 * to 1 turns on automatic throttle. Both are off by default. With either on, Update overwrites the
 * matching button flags every frame.
 */
using UnityEngine;
using System.Collections;

public class CanvasController : MonoBehaviour {
	
	public bool moveLeft;
	public bool moveRight;
	public bool handBrake;
	public bool moveForward;
	public bool moveBack;
	public bool nitro;
	public bool ignitionKeyPressed;
	public bool m_handbrakeLock;
	public bool autoGas;
	public bool tilt;
	public bool canRotate;
	private GameObject player;
	private float steerhelper;
	
	void Start(){
		player = GameObject.FindGameObjectWithTag ("Player");
		if (PlayerPrefs.GetInt ("Control", 1) == 2) {
			tilt = true;
		} else {
			tilt = false;
		}
		if (PlayerPrefs.GetInt ("AutoGas", 0) == 1) {
			autoGas = true;
		} else {
			autoGas = false;
		}
	}

	void Update(){
		if (autoGas) {
			if(!moveBack){
				moveForward = true;
			} else {
				moveForward = false;
			}
		}
		if (tilt) {
			// The normalized x has a dead zone of ±0.1. For example, x = 0.05 clears both steering
			// flags, and x = 0.3 steers right.
			if (Input.acceleration.normalized.x > 0.1f) {
				moveLeft = false;
				moveRight = true;
			}else if (Input.acceleration.normalized.x < -0.1f) {
				moveRight = false;
				moveLeft = true;
			} else {
				moveLeft = false;
				moveRight = false;
			}
		}
	}
	
	public void MoveLeftOn(){
		moveLeft = true;
	}
	
	public void MoveLeftOff(){
		moveLeft = false;
	}
	
	public void MoveRightOn(){
		moveRight = true;
	}
	
	public void MoveRightOff(){
		moveRight = false;
	}
	
	public void HandBrakeOn(){
		handBrake = true;
	}
	
	public void HandBrakeOff(){
		// Releasing the handbrake also clears m_handbrakeLock.
		handBrake = false;
		m_handbrakeLock = false;
	}
	
	public void MoveForwardOn(){
		moveForward = true;
	}
	
	public void MoveForwardOff(){
		moveForward = false;
	}
	
	public void MoveBackOn(){
		moveBack = true;
	}
	
	public void MoveBackOff(){
		moveBack = false;
	}
	
	public void NitroOn(){
		nitro = true;
	}
	
	public void NitroOff(){
		nitro = false;
	}
	
	public void CanRotateOn(){
		canRotate = true;
	}
	
	public void CanRotateOff(){
		canRotate = false;
	}

	/// <summary>
	/// nitro, canRotate and m_handbrakeLock keep their values.
	/// </summary>
	public void ResetToDefault(){
		moveLeft = false; 
		moveRight = false;
		handBrake = false;
		moveForward = false;
		moveBack = false;
	}
}
