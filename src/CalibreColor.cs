/*
 * Declares Start and Update callbacks whose bodies are empty.
 */
using UnityEngine;

public class CalibreColor : MonoBehaviour
{
	void Start()
	{
		
	}
	
	void Update()
	{
	
	}
}
