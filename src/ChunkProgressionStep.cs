using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class ChunkProgressionStep {
	
	//cuanto score hay que llegar para cambiar al siguiente paso
	public int score;
	private int originalScore;
	// si no hay patron en algun paso, se repite el anterior
	public CoinPatternChunkDefinition automaticCoinsPattern;
	//para instaciar el prefab
	private CoinPatternChunkDefinition automaticCoinsPatternInstance;

	public List<RandomChunkChance> randomChunks;

	private RandomChunkDefinition[] chunksDefs;

	[HideInInspector]
	public bool showNames;

	public float customGlobalChance;
	
	public float customTimeCheck;
	
	public List<CustomChunkChance> customChunks;
	
	[HideInInspector]
	public bool preChunkInitializated;
	public CustomChunkChance preChunk;
	

	private static Dictionary<RandomChunkDefinition,RandomChunkDefinition> rChunksTable = new Dictionary<RandomChunkDefinition,RandomChunkDefinition> ();
	private static Dictionary<CustomChunkDefinition,CustomChunkDefinition> cChunksTable = new Dictionary<CustomChunkDefinition,CustomChunkDefinition> ();

	//PATH FACTS
	
	public float maxSpeed = 320;
	public float speedIncPerSecond = 100;
	public float pathsInterDistances = 400;
	
	public float[] pathsChances = new float[3];


	/// <summary>
	/// Lowers the threshold relative to the score saved in Init, so repeated calls do not add up;
	/// calling before Init uses 0 as the base.
	/// </summary>
	public void SetDist( int decDistance){
		score  = originalScore - decDistance;
	}
	
	
	public void Init(Transform transform){

		originalScore = score;

		float acum = 0;
		float acumNoChain = 0;
		#region CHUNKS_INIT
		chunksDefs = new RandomChunkDefinition[randomChunks.Count];

		for ( int i=0 ; i< randomChunks.Count; i++ ){
			
			RandomChunkDefinition def = null;

			def = CreateRandonChunk( randomChunks[i].chunkDefinition );
			
			// The shared instances from the static table may already have a parent from an earlier
			// step; only unparented ones are moved under this transform.
			if( def.transform.parent == null ){
				def.transform.parent = transform;
			}

			// Parked far off screen until the manager places them.
			def.transform.position = new Vector3(-10000, 0, 0);
			
			chunksDefs[i] = def;
			
			acum += randomChunks[i].chance;
			
			if( !def.hasChain ){
				// acumNoChain sums only the non-chain chances; if every chunk has a chain it stays 0.
				acumNoChain += randomChunks[i].chance;
			}
		}               
		
		
		
		for ( int i=0 ; i < randomChunks.Count ; i++ ){

			//finalmente las normalizo
			randomChunks[i].normalizedChance = randomChunks[i].chance / acum;
			
			if(!chunksDefs[i].hasChain){
				// With chain chunks excluded, e.g. 2, chain 1, 1 gives 0.667, 0, 0.333.
				randomChunks[i].normalizedChance_NoChain = randomChunks[i].chance / acumNoChain;
			}
			else{
				randomChunks[i].normalizedChance_NoChain = 0;
			}
		}
		#endregion
		
		#region PREPATHSMAP_INIT		
		if( pathsChances.Length != 3 ){
			
			Debug.LogError("paths chances error. specify three float numbers");
		}
		#endregion
		
		#region CUSTOMCHUNKS_INIT
		
		acum = 0;

		foreach( CustomChunkChance cust in customChunks ){

			foreach(CustomChunkDefinition def in cust.chunk.chunks){

				CustomChunkDefinition custDef = null;

				custDef = CreateCustomChunk(def);

				if( custDef.transform.parent == null ) {
					custDef.transform.parent = transform;
				}

				custDef.transform.position = new Vector3(-10000, 0, 0);

				if( !cust.defs.Contains(custDef) ) {				
					cust.defs.Add(custDef);
				}
			}

			// Each group's chance is added once, however many definitions it holds.
			acum += cust.chance;

			cust.mapPattern = cust.chunk.GenPattern();
		}

		foreach( CustomChunkChance cust in customChunks ){
			//finalmente las normalizo
			cust.normalizedChance = cust.chance / acum;
		}     
		#endregion
		
		#region PRECHUNK_INIT
		if( preChunk.chunk != null ) {

			foreach (CustomChunkDefinition def in preChunk.chunk.chunks) {

				CustomChunkDefinition preChunkDef = null;

				preChunkDef = CreateCustomChunk(def);
				
				if( preChunkDef.transform.parent == null ){
					preChunkDef.transform.parent = transform;
				}

				preChunkDef.transform.position = new Vector3(-10000, 0, 0);

				if( !preChunk.defs.Contains(preChunkDef) ) {
					preChunk.defs.Add(preChunkDef);
				}

			}

			preChunk.mapPattern = preChunk.chunk.GenPattern();

			preChunkInitializated = true;
		}
		#endregion
		
		#region COINSCHUNK_INIT
		if( automaticCoinsPattern != null ){

			automaticCoinsPattern.showName = showNames;
			automaticCoinsPatternInstance = Object.Instantiate( automaticCoinsPattern ) as CoinPatternChunkDefinition;
			
			if( automaticCoinsPatternInstance.transform.parent == null ){
				automaticCoinsPatternInstance.transform.parent = transform;
			}

			automaticCoinsPatternInstance.transform.position = new Vector3(-10000, 0, 0);
			automaticCoinsPatternInstance.gameObject.SetActive( false );
		}
		#endregion
	}
	
	/*	CreateChunk
	 * 
	 * 	referencia del chunk ==> prefab
	 *  insatncia del prefab ==> generada en el load de chunks, la guarda el cp en una array
	 */
	
	private RandomChunkDefinition CreateRandonChunk( RandomChunkDefinition prefabDefinition ) {
		
		RandomChunkDefinition newDef = null;
	
		// One instance per prefab across all steps, since the tables are static; steps that list
		// the same prefab share it.
		if( !rChunksTable.ContainsKey(prefabDefinition) ){

			prefabDefinition.showName = showNames;
			newDef = Object.Instantiate(prefabDefinition) as RandomChunkDefinition;
			rChunksTable.Add( prefabDefinition, newDef );
			newDef.gameObject.SetActive(false);

		}
		else{
			newDef = rChunksTable[prefabDefinition];
		}
			
		return newDef;
	}
	
	private CustomChunkDefinition CreateCustomChunk( CustomChunkDefinition prefabDefinition ) {
		
		CustomChunkDefinition newDef = null;
		
		if( !cChunksTable.ContainsKey(prefabDefinition) ){

			prefabDefinition.showName = showNames;
			newDef = Object.Instantiate(prefabDefinition) as CustomChunkDefinition;
			cChunksTable.Add(prefabDefinition,newDef);
			newDef.gameObject.SetActive(false);
		}
		else{
			newDef = cChunksTable[prefabDefinition];
		}
		
		return newDef;
	}

	public void ChunkFinished(ChunkDefinition chunkDef){

		/* EL WATCHER DE CHAINS EN CHUNKS MANAGER LLAMA ACA PARA DECREMENTAR EL CONTADOR DE CHAINS SIZE EN LOS CHUNKS DE TIPO RANDOM, CUANDO TERMINAN, Y YA NO FORMAN PARTE DEL CHUNKS MANAGER */
		if( chunkDef is RandomChunkDefinition ) {

			RandomChunkDefinition _chunkREF = (chunkDef as RandomChunkDefinition);

			if( _chunkREF.hasChain ) {
				ChunksManager.chainsCount--;
			}
		}
	}
	
	public RandomChunkDefinition GetChunk(){
		
		// Random.value lies in [0,1], which covers the normalised sums; rounding can leave the
		// total just under 1 and return null.
		float f = Random.value;
		
		float acum = 0;
		
		for ( int i = 0; i < randomChunks.Count; i++ ){

			//chequear chains restantes. si ya hay una chain, no puede venir otro chunk de chain
			if ( EnoughChains() ) {

				acum += randomChunks[i].normalizedChance_NoChain;
			}
			else {

				acum += randomChunks[i].normalizedChance;
			}
			
			if ( f <= acum ) {

				RandomChunkDefinition def = chunksDefs[i];
				
				if( def.hasChain ){
					// Balanced by ChunkFinished when the chain chunk ends.
					ChunksManager.chainsCount++;
				}
				
				return def ;
			}
		}
		
		return null;
	}
	
	private bool EnoughChains() {
		//devuelve true si ya hay al menos una chain activa
		return ChunksManager.chainsCount >= 1;
	}

	
	public void SetRandomMapPathsChances(){

		HoleMapStep.SetRandomMapChances(pathsChances);

		GameDependencies.holeMap.pathsDistance = pathsInterDistances;
	}
	
	public void SetAutoCoinsPattern(CoinPatternChunkDefinition defaultCoinChunks){

		if( automaticCoinsPatternInstance != null ){
			
			GameDependencies.entityLocator.SetCoinsChunkPattern( automaticCoinsPatternInstance );
			
		}else{
			
			GameDependencies.entityLocator.SetCoinsChunkPattern( defaultCoinChunks );
		}
	}

	//PATH FACTS
	
	public void SetSpeed(){
		GameDependencies.dragon.maxSpeed = maxSpeed;
		GameDependencies.dragon.SpeedIncPerSecond = speedIncPerSecond;
	}

	public void SetMAXSpeed(){
		GameDependencies.dragon.maxSpeed = maxSpeed;
		// Sets the increase per second equal to maxSpeed.
		GameDependencies.dragon.SpeedIncPerSecond = maxSpeed;
	}
}
