/*
 * Runs a horizontal swipe carousel by moving a camera along x. Touches inside a box collider built
 * between two corner markers feed a momentum value, which is damped each frame and subtracted from
 * the camera position. When the momentum fades, a spring snaps the camera to the nearest item.
 * Past either end, a stronger spring pulls it back into 0 to positionMax. Update does nothing
 * until SetAmount has run, and each frame it pushes the current item index to every container.
 */
using System;
using UnityEngine;

public class Carousel : MonoBehaviour
{
	private BoxCollider boxCollider;

	public int amount = 2;

	public Transform cam;

	public Transform topLeft;

	public Transform bottomRight;

	public int size = 260;

	public CarouselContainer[] containers;

	public float fullSize;

	private float radious;

	private float angleStep;

	private float angleIndex;

	private Vector2 delta;

	private Vector2 mMomentum;

	public float momentumAmount = 35f;

	private Vector2 position;

	/// <summary>
	/// Camera x of the last item. SetAmount sets it, and the out-of-bounds spring uses it as the
	/// right limit.
	/// </summary>
	private float positionMax;

	/// <summary>
	/// Last spring started on the camera. A touch disables it, and StartAtPosition destroys it.
	/// </summary>
	private SpringPosition sp;

	public int index;

	private bool created;

	private bool drag;

	private bool canDrag;

	private RaycastHit info;

	private float timeStampStart;

	private Vector3 initialPos;

	private bool tapped;

	private void Awake()
	{
		this.info.normal = Vector3.zero;
	}

	public CarouselContainer GetContainerById(string id)
	{
		// Linear search that returns the first container whose id matches, or null if none does.
		for (int i = 0; i < this.containers.Length; i++)
		{
			if (this.containers[i].id == id)
			{
				return this.containers[i];
			}
		}
		return null;
	}

	private void Start()
	{
		this.boxCollider = base.gameObject.AddComponent<BoxCollider>();
		// The collider centre is the midpoint of the two markers, shifted by the menu offset on y.
		// The extents are half the marker spacing, with a fixed depth of 2.
		Vector3 center = new Vector3((this.topLeft.position.x + this.bottomRight.position.x) * 0.5f, (this.topLeft.position.y + this.bottomRight.position.y) * 0.5f - global::Menu.menuDelta.y, 0f);
		Vector3 extents = new Vector3(Mathf.Abs(this.topLeft.position.x - this.bottomRight.position.x) * 0.5f, Mathf.Abs(this.topLeft.position.y - this.bottomRight.position.y) * 0.5f, 2f);
		this.boxCollider.center = center;
		this.boxCollider.extents = extents;
	}

	public void SetAmount(int amount)
	{
		// For example, size 260 and amount 5 give a last-item x of 1040.
		this.positionMax = this.size * (amount - 1);
		this.amount = amount;
		this.created = true;
		for (int i = 0; i < this.containers.Length; i++)
		{
			if (this.containers[i] != null)
			{
				this.containers[i].Initialize(amount);
			}
		}
	}

	private void Update()
	{
		if (!this.created)
		{
			return;
		}
		TouchManager.Finger finger = TouchManager.instance.fingers[0];
		// Only a touch whose ray hits the carousel area can start a drag. A ray outside the area
		// clears both drag flags.
		if (this.boxCollider.Raycast(finger.ray, out this.info, 1000f))
		{
			if (TouchManager.instance.touchCount > 0)
			{
				// Touching stops any running spring so the finger takes over the camera.
				if (this.sp != null)
				{
					this.sp.enabled = false;
				}
				if (finger.phase == TouchPhase.Began)
				{
					this.canDrag = true;
					this.timeStampStart = Time.time;
					this.initialPos = finger.positionCurrent;
				}
				if (finger.phase == TouchPhase.Moved && this.canDrag)
				{
					this.drag = true;
				}
				if (finger.phase == TouchPhase.Ended || finger.phase == TouchPhase.Canceled)
				{
					float touchDuration = Time.time - this.timeStampStart;
					float moveDistance = (finger.positionCurrent - this.initialPos).magnitude;
					// A tap is a touch that lasts under 0.3 s and moves under 10 units.
					if (touchDuration < 0.3f && moveDistance < 10f)
					{
						this.tapped = true;
					}
				}
			}
			else
			{
				this.canDrag = false;
				this.drag = false;
			}
		}
		else
		{
			this.canDrag = false;
			this.drag = false;
		}
		if (this.drag)
		{
			this.delta.x = finger.positionDelta.x;
			this.delta.y = finger.positionDelta.y;
			// A lerp with t of 0.67 adds 0.67 × delta × momentumAmount / 100. With the default 35,
			// a 10-unit drag adds about 2.35.
			this.mMomentum = Vector2.Lerp(this.mMomentum, this.mMomentum + this.delta * (0.01f * this.momentumAmount), 0.67f);
		}
		if (this.tapped)
		{
			this.tapped = false;
			// Tap distance from screen centre, negated. A tap right of centre gives a negative
			// value, and since the camera moves by minus the step, the camera moves toward the
			// next item.
			float tapOffset = -(this.initialPos.x - Screen.width * 0.5f);
			// Taps within half an item of centre are ignored. Others add momentum as if the finger
			// had dragged 0.6 of an item.
			if (Mathf.Abs(tapOffset) > this.size * 0.5f)
			{
				this.delta.x = Mathf.Sign(tapOffset) * this.size * 0.6f;
				this.delta.y = 0f;
				this.mMomentum = Vector2.Lerp(this.mMomentum, this.mMomentum + this.delta * (0.01f * this.momentumAmount), 0.67f);
			}
		}
		else if (this.cam.position.x < 0f)
		{
			Vector3 to;
			to.x = 0f;
			to.y = this.cam.position.y;
			to.z = this.cam.position.z;
			this.sp = SpringPosition.Begin(this.cam.gameObject, to, 13f);
			this.sp.ignoreTimeScale = true;
			this.sp.worldSpace = true;
		}
		else if (this.cam.position.x > this.positionMax)
		{
			Vector3 to;
			to.x = this.positionMax;
			to.y = this.cam.position.y;
			to.z = this.cam.position.z;
			this.sp = SpringPosition.Begin(this.cam.gameObject, to, 13f);
			this.sp.ignoreTimeScale = true;
			this.sp.worldSpace = true;
		}
		else if (Mathf.Abs(this.mMomentum.x) < 0.5f)
		{
			this.SnapToItem(this.index);
		}
		// SpringDampen shrinks the momentum and returns this frame's movement. Clearing y keeps
		// the camera moving only horizontally.
		Vector2 step = NGUIMath.SpringDampen(ref this.mMomentum, 9f, Time.deltaTime);
		step.y = 0f;
		this.cam.position -= (Vector3)step;
		// Rounds to the nearest item: with size 260 and x 400, (400 + 130) / 260 = 2.04 gives
		// index 2. The cast truncates toward zero, and the clamps keep the result in 0 to amount -
		// 1.
		this.index = (int)((this.cam.position.x + this.size * 0.5f) / this.size);
		if (this.index < 0)
		{
			this.index = 0;
		}
		if (this.index >= this.amount)
		{
			this.index = this.amount - 1;
		}
		for (int i = 0; i < this.containers.Length; i++)
		{
			this.containers[i].RepositionAtIndex(this.index);
		}
	}

	public void StartAtPosition(int itemIndex)
	{
		// Jumps straight to an item. It clears the momentum and destroys the spring so nothing
		// pulls the camera away from the new spot.
		this.mMomentum.x = 0f;
		this.mMomentum.y = 0f;
		this.cam.position = new Vector3(itemIndex * this.size, this.cam.position.y, this.cam.position.z);
		UnityEngine.Object.Destroy(this.sp);
		this.index = itemIndex;
	}

	private void SnapToItem(int itemIndex)
	{
		Vector3 to;
		to.x = itemIndex * this.size;
		to.y = this.cam.position.y;
		to.z = this.cam.position.z;
		this.sp = SpringPosition.Begin(this.cam.gameObject, to, 7f);
		this.sp.ignoreTimeScale = true;
		this.sp.worldSpace = true;
	}

	private void OnDrawGizmos()
	{
		for (int i = 0; i < this.amount; i++)
		{
			// Draws one 300-high box per item, spaced by size from this object's position.
			Gizmos.DrawWireCube(new Vector3((int)(base.transform.position.x + i * this.size), (int)base.transform.position.y, 0f), new Vector3(this.size, 300f, 0f));
		}
		Gizmos.DrawWireCube((this.topLeft.position + this.bottomRight.position) / 2f, this.topLeft.position - this.bottomRight.position);
	}
}
