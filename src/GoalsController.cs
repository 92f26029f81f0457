using UnityEngine;

public class GoalsController : MonoBehaviour {
	
	// DELEGATES

	public delegate void OnGoalCompletedDel(Goal completed, Goal current);
	public OnGoalCompletedDel OnGoalCompleted;

	// STATIC VARS

	public static GoalsController instance;

	// AL TIPEABLE PRE DE GOALSMANAGER
	public GoalsManager goalsManagerPre;
	// EL GOALSMANAGER QUE MANEJA LOS OBJETIVOS
	public GoalsManager gm;

	public bool giveRewardOnComplete = true;

	public static string finishTutorial = "finishTutorial";
	public static string score = "score";
	public static string multiplier = "multiplier";
	public static string kill = "kill";
	public static string push = "push";
	public static string finishChain = "finishChain";
	public static string itemBuy = "itemBuy";
	public static string itemUseWarp = "itemUseWarp";
	public static string itemUseSmartBomb = "itemUseSmartBomb";
	public static string itemUseBullRush = "itemUseBullRush";
	public static string itemUseRevive = "itemUseRevive";

	void Awake () {
	

		instance = this;
	}

	void Start () {
	}
	
	void Update () {
	
		gm.Check();
	}

	public void Init(){

		// SE INSTANCIA UNA COPIA DEL GOALSMANAGER PRE
		gm = Instantiate( goalsManagerPre ) as GoalsManager;
		// SE SETEA EL DELEGATE PARA EL CALLBACK.
		gm.OnGoalCompleted = onGoalCompleted;
		// SE MODELA LA JERARQUIA DE PADRES E HIJOS DE LOS OBJETIVOS     
		InitHierarchy ();
		// SE RESTAURAN LOS OBJETIVOS DESDE EL SAVE
		RestoreFromSave(gm);
		// SE INICIALIZA EL ACTIVE
		InitActiveGoal();
		

		// Replaces whatever handler was attached before Init; OnGoalCompletedFinal is the only
		// listener after this, and it is a plain assignment, not +=.
		OnGoalCompleted = OnGoalCompletedFinal;

		Log ("RESTORED");
	}

	/// <summary>
	/// Callback from the GoalsManager copy; reports the finished goal plus the first still-active
	/// goal, or null when none is left.
	/// </summary>
	private void onGoalCompleted(Goal goal){

		//AL TERMINAR UN ACTIVE SE SETEA EL PRIMER HIJO DE LA LISTA COMO EL NUEVO ACTIVE
		if( gm.questsActive.Count > 0 ){
			if(OnGoalCompleted != null){
				OnGoalCompleted.Invoke(goal, gm.questsActive[0]);
			}
		}
		else{
			if(OnGoalCompleted != null){
				OnGoalCompleted.Invoke(goal, null);
			}
		}
	}

	/// <summary>
	/// Chains the quests in list order: each goal from index 1 on gets the previous one as parent,
	/// so the order in the prefab is the progression order.
	/// </summary>
	private void InitHierarchy(){

		for ( int i=1 ; i<gm.quests.Count ; i++ ){

			gm.quests[i].SetParent( gm.quests[i-1].id );
		}
	}

	/// <summary>
	/// Goals with no saved string keep the values from the prefab copy; only a warning is logged.
	/// </summary>
	private void RestoreFromSave(GoalsManager goalM){

		foreach ( Goal goal in goalM.quests ){
			
			string goalString = Saver.instance.Get( goal.id );

			if( !string.IsNullOrEmpty( goalString ) ){

				GoalRestoreParser parser = new GoalRestoreParser();
				parser.goal = goal;
				parser.Start( goalString );
			}
			else{
				Debug.LogWarning("can not restore goal with id: " + goal.id );
			}
		}
	}

	private void PushToSave(GoalsManager goalM){

		foreach ( Goal goal in goalM.quests ){
			
			Saver.instance.Put( goal.id, GetSaveStringFromGoal(goal) );
		}

		Saver.instance.MakeStringFromMap();
	}

	/// <summary>
	/// Only the first task of the current goal is zeroed; other tasks keep their progress. Throws
	/// if tasks is empty.
	/// </summary>
	public void ResetCurrent(){
		
		Goal current = GetCurrent();

		if( current != null ) {

			if( current.tasks[0] != null ) {

				current.tasks[0].amountCurrent = 0;
			}
		}
	}

	public void PushToSave(){
		PushToSave(gm);
	}

	/// <summary>
	/// Same steps as Init without RestoreFromSave, then the fresh state overwrites the save for
	/// every goal.
	/// </summary>
	public void Reset(){
		
		// SE INSTANCIA UNA COPIA DEL GOALSMANAGER PRE
		gm = Instantiate( goalsManagerPre ) as GoalsManager;
		// SE SETEA EL DELEGATE PARA EL CALLBACK.
		gm.OnGoalCompleted = onGoalCompleted;
		// SE MODELA LA JERARQUIA DE PADRES E HIJOS DE LOS OBJETIVOS     
		InitHierarchy ();
		// SE INICIALIZA EL ACTIVE
		InitActiveGoal();
		// SE PUSHEAN LOS CAMBIOS AL SAVE
		PushToSave(gm);


		Log ("RESET");
	}

	/// <summary>
	/// Only the first quest is made active; the hierarchy set up before decides what follows it.
	/// </summary>
	private void InitActiveGoal(){

		//PARTE DEL PROTOTIPO
		if( gm.quests.Count > 0 ){
			gm.SetAsActive( gm.quests[0].id );
			gm.Check();
		}
	}

	//devuelve el único goal activo o null. si hay más de uno devuelve null.
	public Goal GetCurrent(){

		if( gm.questsActive.Count == 1 ){
			return gm.questsActive[0];
		}
		else if(gm.questsActive.Count > 1){
			Debug.LogWarning("more than one quest active");
		}

		return null;
	}

	private void Log(string header){


		Debug.Log ( "**** "+ header +" ****" );

		if( GetCurrent() != null ){
			Debug.Log("current: " + GetCurrent().id );
		}
		else{
			Debug.Log("no current");
		}

		foreach( Goal goal in gm.quests ){

			Debug.Log ( goal.id + ": " + GetSaveStringFromGoal(goal) );	
		}

		Debug.Log ("*****************");
	}

	/// <summary>
	/// The format must match what GoalRestoreParser reads back, or restored progress will be lost.
	/// </summary>
	private string GetSaveStringFromGoal(Goal goal){

		// ej: "Tasks{Task{id="definition_kill"amountCurrent="95"}}"

		string s = "Tasks{";

		foreach ( Task task in goal.tasks){

			s += "Task{" 
				
					+ "id=\""
					+ task.id  
					+ "\""

					+ "amountCurrent=\""
					+ task.amountCurrent 
					+ "\""

					+ "}";
		}
		s += "}";

		return s;
	}

	/// <summary>
	/// The save is written before rewards are paid, so the stars change below reaches the saver
	/// separately.
	/// </summary>
	private void OnGoalCompletedFinal(Goal goal, Goal current){

		if(current != null){
			Debug.Log ( "GOAL COMPLETED: "+ goal.id + "   CURRENT: " + current.id );
		}
		else{
			Debug.Log ( "GOAL COMPLETED: "+ goal.id + "   CURRENT: null");
		}

		// EN CASO DE NECESITAR PUSHEAR CAMBIOS AL SAVE, ACA
		PushToSave();

		// SE ENTREGA RECOMPENSA
		if( giveRewardOnComplete ){

			//SCORE
			if( Score.instance != null ){
				Score.instance.goalsStars += goal.rewardValue;
			}

			//STARS

			int index = Economy.instance.GetIndexByName("stars");

			// Change is called even when "stars" is not found and index is negative; only the save
			// step checks the index.
			Economy.instance.Change(index, goal.rewardValue);
			
			//PUSH TO SAVE

			if( index >= 0 ){
				// Saver.instance is read right after this call.
				Saver.GetInstance();
				Saver.instance.Put("stars", ((int)Economy.instance.Get(index).current).ToString() );
			}

			// MINIPOPUP
			GoalsMinipopupController.instance.Show(goal,true ,Localizator.instance.Apply("goalCompleted") ,Localizator.instance.Apply(goal.id));

			// METRICS
			Metrics.GoalCompleted(goal.id);
		}
		else{

			//MINIPOPUP            
			GoalsMinipopupController.instance.Show(goal, false, Localizator.instance.Apply("goalCompleted"), Localizator.instance.Apply(goal.id));
			
			//METRICS
			Metrics.GoalSkipped(goal.id);
		}
		
		
		//MINIPOPUP ACTUAL
		
		if( current != null ){
			GoalsMinipopupController.instance.Show(current, true, Localizator.instance.Apply("currentGoal"), Localizator.instance.Apply(current.id) );
		}

		//si compró algún item la tienda no puede llamar al goalscontroller por ser script
		CheckGoalBoughtItems();
	}

	//recorre todos los goals updatando los que haya comprado algun item previo al goal.
	private void CheckGoalBoughtItems(){

		foreach( Progress.Entry entry in Progress.instance.entries){
			
			if( entry.amount >= 1 ){
				
				// The goal key is itemBuy plus the entry id, e.g. "itemBuy" + "warp" gives
				// "itemBuywarp".
				instance.gm.UpdateGoals(GoalsController.itemBuy + entry.id , string.Empty,  entry.amount, false );
			}
		}
	}
}
