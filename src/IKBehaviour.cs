using UnityEngine;


public class IKBehaviour : MonoBehaviour {

	public bool isHead = false;

	public string id = string.Empty;

	//set by the previous to me in the chain
	public Transform parentT;
	//set by me
	public Transform childT;


	//only used for searching
	private IKBehaviour parentB;

	//angle shared var
	private float angle;
	//cross shared var
	private Vector3 cross;

	void Start () {

		parentT = transform.parent;

		if(parentT == null){
			return;
		}

		parentB = parentT.GetComponent<IKBehaviour>();
		
		if( parentB ){
			parentB.childT = transform;
		}

		if(id == "head"){
			isHead = true;
		}
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Walks from the head up through the parents; each non-head joint that has a child turns
	/// around Y by the signed angle between the head and the target.
	/// </summary>
	public void Calculate(Transform headT, Vector3 dPos){

		if(	isHead ){
			
			if( parentB ){
				parentB.Calculate( headT , dPos );
			}			
		}
		else{

			if( childT ){
			
				angle = Vector3.Angle( headT.position - transform.position, dPos - transform.position );
				cross = Vector3.Cross( headT.position - transform.position, dPos - transform.position );
				
				// Vector3.Angle is never negative; the sign of the cross product's Y tells which
				// way to turn.
				if(cross.y < 0){
					angle *= -1f;
				}

				transform.Rotate( Vector3.up*angle );
			}

			if( parentB ){
				parentB.Calculate( headT , dPos );
			}
		}
	}
}
