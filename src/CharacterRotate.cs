/*
 * Turns rotateGroup around the vertical axis, either by dragging or in fixed 15-degree steps.
 */
using UnityEngine;

public class CharacterRotate : MonoBehaviour {
	
	public Transform rotateGroup;
	
	/// <summary>
	/// Rotate the character.
	/// </summary>
	void OnDrag(Vector2 delta){
		// Clearing the click notification stops the drag from also counting as a click. The net
		// factor is -1, so a drag of 10 along x yaws by -10 degrees.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
		if(rotateGroup){
			rotateGroup.transform.localRotation = Quaternion.Euler(0f,  -0.5f * delta.x * 2, 0f) * rotateGroup.transform.localRotation;
		}
		
	}
	
	void TurnRole(bool leftToRight){	
		float angleY = 0f;
		if(leftToRight){
			angleY += 15;
		}else{
			angleY -= 15;
		}
		rotateGroup.transform.Rotate(new Vector3(0, angleY, 0));
	}
}
