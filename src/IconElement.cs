/*
 * Holds one icon's sprite and drag component, plus the container and slot index that IconContainer
 * assigns.
 */
using UnityEngine;

public class IconElement : MonoBehaviour
{
	public UIDragCamera dragCamera;

	public UISprite icon;

	[HideInInspector]
	public IconContainer selector;

	[HideInInspector]
	public int index;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
