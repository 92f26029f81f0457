/*
 * A component with three optional callbacks that TriggerAction calls as a tracked point enters,
 * stays in or leaves a trigger volume. Each method does nothing while its delegate is unassigned.
 */
using UnityEngine;

public class Receiver : MonoBehaviour {
	public delegate void RecieverDelegate();
	
	public RecieverDelegate gotIn;
	public RecieverDelegate gotOut;
	public RecieverDelegate inside;
	
	public void GotIn()  {
		if(gotIn != null)  {
			gotIn();
		}
	}
	
	public void GotOut()  {
		if(gotOut != null)  {
			gotOut();
		}
	}
	
	public void Inside()  {
		if(inside != null)  {
			inside();
		}
	}
}
