/*
 * Collects the IKBehaviour components below this object, picks the first with id "head", and each
 * frame projects the mouse to a world point on the y = 0 plane, starting the chain's Calculate
 * from the head.
 */
using UnityEngine;

public class Manager : MonoBehaviour {

	public IKBehaviour headComponent;

	public IKBehaviour[] components;

	private Vector3 wPos;

	void Start () {
	
		components = GetComponentsInChildren<IKBehaviour>();

		foreach( IKBehaviour b in components ){

			if( headComponent != null && b.id == "head"){
				Debug.LogError("two heads found");
			}

			if( headComponent == null && b.id == "head"){
				headComponent = b;
			}
		}

		if(headComponent == null){
			Debug.LogError("head not found");
		}
	}

	void Update () {

		// transformo la posición del mouse en una posición de mundo
		wPos = Camera.main.ScreenToWorldPoint( Input.mousePosition );

		wPos.y = 0;

		headComponent.Calculate( headComponent.transform, wPos );
	}
}
