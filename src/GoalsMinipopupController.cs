/*
 * Shows goal messages one at a time in a popup that slides in, waits and slides out. A few frames
 * after start it records the popup's on-screen y and moves it off screen by deltaIniPos. Show only
 * enqueues a QueueData; Update dequeues one when none is shown, fills the labels and runs three
 * phases in order (moveUp, staying, moveDown) on one shared counter. MoveEnded clears actualData
 * so the next entry can start. ShowAndMantain skips the queue and sets stopQueue, which holds the
 * popup up until StopMantain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoalsMinipopupController : MonoBehaviour {

	public class QueueData{
		
		//ya construida teniendo en cuenta el idioma
		public string title;
		public string Description;

		public bool showReward;
		public int rewardValue;
	}

	public GameObject minipopup;

	public static GoalsMinipopupController instance = null;

	public Transform parentPopup;
	public UILabel title;
	public UILabel description;
	public UILabel labelReward;
	public UIWidget iconReward;
	private Vector3 tmpVec;

	/// <summary>
	/// Offset from the on-screen y to the hidden y; with -500 the hidden y is 500 units below where
	/// the popup was anchored.
	/// </summary>
	public float deltaIniPos = -500;	// L NO MUEVAS L
	private float originalYPos;	// L NO MUEVAS L
	private float outsideYPos;	// L NO MUEVAS L

	private bool moveUp;
	private bool moveDown;
	private bool staying;
	public float moveTime = 2;
	public float stayTime = 2;
	/// <summary>
	/// Progress of the current phase from 0 to 1; reset to 0 at each phase change.
	/// </summary>
	private float counter;
	
	private Queue<QueueData> datas = new Queue<QueueData>();
	private QueueData actualData = null;
	
	public bool waitToAnchor = true;
	private bool stopQueue = false;
	public UIPanel minipopupPanel;
	public Camera minipopupCamera;

	public int toAnchorFrameCount = 0;

	void Awake(){
		
		instance = this;

		waitToAnchor = true;
		toAnchorFrameCount = 0;
	}
	
	void Start () {
		
		minipopupPanel.gameObject.SetActive(false);
		minipopupCamera.enabled = false;
	}
	
	void Update () {
		
		// PARA QUE ARRANQUE CUANDO UI ROOT YA HIZO SU WORK. CON MENOS DE ESTOS FRAMES NO ES SUFICIENTE
		if( waitToAnchor ){

			toAnchorFrameCount++;

			// True first on the fourth Update, when the count reaches 4.
			if(toAnchorFrameCount>3){
				
				waitToAnchor = false;
				
				originalYPos = parentPopup.position.y;
				
				// MOVER POP FUERA DE PANTALLA PARA ANIMAR CORRECTAMENTE
				tmpVec = parentPopup.position;
				tmpVec.y += deltaIniPos;
				parentPopup.position = tmpVec;
				
				outsideYPos = parentPopup.position.y;
			}
		}
		
		
		// actualData stays set until MoveEnded, so only one entry is shown at a time; stopQueue
		// blocks dequeuing while a held popup is up.
		if( datas.Count > 0 && actualData == null && !stopQueue ){
		
			actualData = datas.Dequeue(); // ACTUAL DATA ES EL NODO ACTUAL DE LA QUEUE
			
			title.text = actualData.title;
			description.text = actualData.Description;
		
			if( actualData.showReward ){

				labelReward.enabled = true;
				iconReward.enabled = true;

				labelReward.text = " +"+actualData.rewardValue;     
			}
			else{

				labelReward.enabled = false;
				iconReward.enabled = false;
			}
			
			StartMove ();
		}
		
		if( moveUp ){
			
			// With moveTime 2 the counter reaches 1 after about two seconds; the clamp makes the
			// easing end exactly at the target y.
			counter += Time.deltaTime / moveTime;
			
			if(counter >= 1){
				counter = 1;
			}
			
			tmpVec.y = AnimationFunctions.easeInOutQuad( outsideYPos , originalYPos, counter );
			parentPopup.position = tmpVec;
			
			if( counter >= 1 ){
				
				counter = 0;
				moveUp = false;
				staying = true;
			}
		}
		
		if(staying){

			// Returning here also skips the moveDown block, so a held popup stays up until
			// StopMantain sets moveDown.
			if( stopQueue ){
				return;
			}

			counter += Time.deltaTime / stayTime;
			
			if( counter >= 1 ){
				
				counter = 0;
				staying = false;
				moveDown = true;
			}
		}
		
		if(moveDown){
		
			counter += Time.deltaTime / moveTime;
			
			if(counter >= 1){
				counter = 1;
			}
			
			tmpVec.y = AnimationFunctions.easeInOutQuad( originalYPos , outsideYPos , counter );
			parentPopup.position = tmpVec;

			if( counter >= 1 ){
				
				counter = 0;
				moveDown = false;
				MoveEnded();
			}
		}
	}

	private void StartMove(){

		// A call during any phase is ignored, so the current motion goes on unchanged.
		if( moveUp || moveDown || staying ){
			Debug.LogWarning("already moving");
			return;
		}

		moveUp = true;
		moveDown = false;
		staying = false;
		counter = 0;
		
		// Keeps the current x and z; the phases write only y into tmpVec.
		tmpVec = parentPopup.position;

		minipopupPanel.gameObject.SetActive(true);
		minipopupCamera.enabled = true;
	}
	
	private void MoveEnded(){

		actualData = null;

		minipopupPanel.gameObject.SetActive(false);
		minipopupCamera.enabled = false;
	}
	
	public void Show(Goal goal, bool showReward, string title, string description){
		
		QueueData tmpData = new QueueData();

		if( showReward ){

			tmpData.rewardValue = goal.rewardValue;
			tmpData.showReward = showReward;          
		}
		else{
			tmpData.showReward = showReward;
		}

		tmpData.title = title;
		tmpData.Description = description;
		
		datas.Enqueue(tmpData);
	}

	public void ShowAndMantain(Goal goal, string title, string description){

		if( stopQueue ){
			return;
		}

		// Set before StartMove so Update neither dequeues nor counts down the stay time.
		stopQueue = true;

		labelReward.enabled = true;

		iconReward.enabled = true;
		
		labelReward.text = " +"+goal.rewardValue;
		this.title.text = title;
		this.description.text = description;
		
		StartMove();
	}

	public void StopMantain(){

		if( !stopQueue ){
			return;
		}

		stopQueue = false;

		counter = 0;
		staying = false;
		// Starts the descent from the on-screen y; MoveEnded then lets the queue resume.
		moveDown = true;
	}

	/// <summary>
	/// Snaps the popup off screen and clears the hold flag and the popup shown, so the queue goes
	/// on with the next one; the queue itself is left as it is.
	/// </summary>
	public void Reset(){

		stopQueue = false;
		actualData = null;
		
		counter = 0;
		moveUp = false;
		moveDown = false;
		staying = false;

		tmpVec = parentPopup.position;
		tmpVec.y = outsideYPos;

		parentPopup.position = tmpVec;
	}
}
