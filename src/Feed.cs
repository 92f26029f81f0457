using UnityEngine;

/// <summary>
/// A feedback effect handed out by Feedback; its subclass sets begin, reset and end in its Awake.
/// </summary>
public abstract class Feed : MonoBehaviour
{
	public OnAction begin;
	public OnAction reset;
	public OnAction end;

	/// <summary>
	/// The feed's own Transform: where it shows.
	/// </summary>
	public Transform frame {
		get { return transform; }
	}

	/// <summary>
	/// Frees what the feed made outside its own GameObject.
	/// </summary>
	public virtual void Destroy() {
	}
}
