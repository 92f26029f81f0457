/*
 * Writes device orientation and acceleration into its GUIText every frame.
 */
using UnityEngine;

public class CalibrateDebug : MonoBehaviour
{
	void Start()
	{
	
	}
	
	void Update()
	{
		guiText.text = string.Empty+Input.deviceOrientation;
		guiText.text += "    "+Input.acceleration;
	}
}
