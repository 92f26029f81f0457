using System;

public class ChunkController{

	public delegate void EntityReachedDelegate( BaseEditorEntity entity, float deltaPassed );

	public EntityReachedDelegate OnEntityReached;

	private ChunkDefinition chunkDef;
	private float distanceTravelled;
	private int last;
	private bool allReached;
	private BaseEditorEntity ent;

	private void EntityReachedCall( BaseEditorEntity entity, float deltaPassed ){
		if( OnEntityReached != null ){
			OnEntityReached(entity,deltaPassed);
		}
	}
	
	public void Reset(){
		distanceTravelled = 0;
		last = 0;
		allReached = false;
	}

	public void SetChunkDefinition( ChunkDefinition chunkDef ){
		this.chunkDef = chunkDef;
		Reset();
	}
	
	/*	
	*	Actualize()
	*	llamar en cada active=true del manager de chunks
	*/
	public void Actualize (float deltaY)
	{
		if (chunkDef == null) {
			return;
		}

		distanceTravelled += deltaY;

		if (!allReached && chunkDef.entities.Count > 0) {

			ent = chunkDef.entities [last];

			// Assumes entities are sorted by chunkPosition.y ascending; one large deltaY can fire
			// several entities in one call.
			while ( distanceTravelled >= ent.chunkPosition.y && !allReached ) {
				
				//deltaPassed es el exceso que hay de distancia pasada para llegar a la distancia del obsevable
				//lo paso para que pensado para recibir como callback el activeY en lo position de un entity, 
				//este pueda setear su posicion teniendo en cuenta el exceso de distancia, y lograr un efecto visual mejor
				
				EntityReachedCall (ent, distanceTravelled - ent.chunkPosition.y);
				
				last++;
				
				if ( last >= chunkDef.entities.Count ) {
					allReached = true;
				} else {
					ent = chunkDef.entities [last];
				}
			}
		}
	}
}
