/*
 * Tests a given Transform's position against a box centred on this object in its local space, with
 * extents set by size. It notifies each Receiver by comparing with the previous test: GotIn on
 * entering, Inside while staying and GotOut on leaving. The single inside flag carries over
 * between calls whatever Transform is passed. Editor gizmos draw the box and a line to each
 * receiver.
 */
using UnityEngine;

public class TriggerAction : MonoBehaviour {
	public Receiver[] receiver;
	public Vector3 size = Vector3.one;
	
	Vector3 transformed;
	bool inside;
	bool previnside;
	
	int i;
	void Start()  {
		
	}
	
	public void Check(Transform t)  {
		if(receiver == null)  {
			Debug.LogError("Trigger: No receiver attached");
			return;
		}
		
		previnside = inside;
		
		inside = false;
		
		// Converting into local space lets the box follow the object's rotation and scale, so the
		// test below is a plain half-extent check. With size (2,2,2), local x from -1 (inclusive)
		// to 1 (exclusive) is inside.
		transformed = transform.worldToLocalMatrix.MultiplyPoint3x4(t.position);
		
		if(transformed.x >= -size.x*0.5f && transformed.x < size.x*0.5f 
			&& transformed.y >= -size.y*0.5f && transformed.y < size.y*0.5f 
			&& transformed.z >= -size.z*0.5f && transformed.z < size.z*0.5f)  {
			inside = true;
		}
		
		
		// At most one of these three branches fires; nothing fires when the point was outside on
		// both tests.
		if(previnside && inside)  {
			for(i = 0; i < receiver.Length; i++)  {
				receiver[i].Inside();
			}
		} 
		if(previnside && !inside)  {
			for(i = 0; i < receiver.Length; i++)  {
				receiver[i].GotOut();
			}
		}
		if(inside && !previnside)  {
			for(i = 0; i < receiver.Length; i++)  {
				receiver[i].GotIn();
			}
		}
	}
	
	void OnDrawGizmos()  {
		if(receiver == null)  {
			return;
		}
		
		if(receiver.Length > 0)  {
			Gizmos.color = Color.cyan;
			for(int i = 0; i < receiver.Length; i++)  {
				if(receiver[i] == null) continue;
				
				Gizmos.DrawLine(receiver[i].transform.position, transform.position);
			}
		}
		
		Gizmos.color = Color.green;
		// Drawing with the local-to-world matrix puts the cube in the same space that Check tests.
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawWireCube(Vector3.zero, size);	
	}
}
