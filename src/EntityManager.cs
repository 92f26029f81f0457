//
// Manager for entities of each world
//

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places, updates, collides and clears the entities of the world.
/// </summary>
public class EntityManager : MonoBehaviour
{
	const float vAdd = 200.0f;

    /// <summary>
    /// Capacity of the entity array, which Awake allocates at this size; AddEntity refuses new
    /// entities once this many are live.
    /// </summary>
    public int entitiesCant = 300;                              //Entities maximum count

    /// <summary>
    /// Count of live entities: slots 0 to last-1 hold them, and slots from last onward keep
    /// entities that FreeEntity has moved out.
    /// </summary>
    int last = 0;                                               //Last index of entitites vector
    public bool warpMode;                                       //For Warp mode

    Entity[] entities;                                          // Entities vector
    /// <summary>
    /// Filled through OnClearEntity during a pass and drained by ClearEntitiesList at its end, so
    /// the entities array is never compacted while a loop is walking it.
    /// </summary>
    List<Entity> entitiesToClear = new List<Entity>();         // List of entities for clear

    // Cached loops variables
    int i,j,k;

    // DragonNodeCollision
    DragonNodeCollision[] bodyColls;
    /// <summary>
    /// The collider arrays and counts are captured once by SetDependencies; colliders created after
    /// that are not tested until it runs again.
    /// </summary>
    int bodyCollsLength;

    DragonNodeHeadCollision[] headColls;
    int headCollsLength;
    //---

    EntityLocator entitiesLocator;                              //Data structure to sort entities in position layers
    DragonController dragon;
    Vector2 vecDist = Vector2.zero;
    float sumRadius;
    int indexToRelease;

    Vector3 dragonHeadPos;
    Vector3 savedDragonHeadPos;

    Entity ent;
    EntityBehaviour entB;

    /// <summary>
    /// Set by StartAttract and cleared by StopAttract; while it is null, Actualize skips both the
    /// precalculation and the attract tests.
    /// </summary>
    ICollisionChecker attractChecker;

    void GetBodyCollisions()
    {
        bodyColls = FindObjectsOfType(typeof(DragonNodeCollision)) as DragonNodeCollision[];
        bodyCollsLength = bodyColls.Length;
    }

    void GetHeadCollisions()
    {
        headColls = FindObjectsOfType(typeof(DragonNodeHeadCollision)) as DragonNodeHeadCollision[];
        headCollsLength = headColls.Length;
    }

    /// <summary>
    /// Pulls the locator and dragon from GameDependencies and snapshots every DragonNodeCollision
    /// and DragonNodeHeadCollision in the scene, whose counts bound the collision loops in
    /// LateUpdate.
    /// </summary>
    public void SetDependencies()
    {
        entitiesLocator = GameDependencies.entityLocator;
        dragon = GameDependencies.dragon;

        GetBodyCollisions();
        GetHeadCollisions();
    }
	
	void Awake()
	{
        // Registering in Awake makes the manager reachable through GameDependencies before any
        // Start runs; its own dependencies are resolved later, in Start.
        GameDependencies.entityManager = this;
        entities = new Entity[entitiesCant];

        warpMode = false;
	}

    void Start()
    {
        SetDependencies();
    }

    // Entities methods
    public bool AddEntity(Entity entity, HoleMapColumn column, float posX, float posY)
    {
        // When the array is full, the entity is rejected before Start runs on it.
        if (last >= entitiesCant){
            Debug.LogError("Index for Entity not found");
            return false;
        }

        // Start runs with the column and coordinates before the overlap test, so the test sees the
        // entity as placed; a rejected entity has had Start called, but its behaviours have not,
        // and it is not stored.
        entity.Start(column, posX, posY);

        if (CheckPlacingCollide(entity)){
            return false;
        }

        for (i=0;i<entity.behavioursCant;i++){
            entity.behaviours[i].Start();
        }

        // The callback lets the entity queue itself for removal, and addIndex records its slot so
        // FreeEntity can find it without searching.
        entity.OnClearEntity = OnClearEntity;
        entities[last] = entity;
        entity.addIndex = last;
        last ++;

        return true;
    }

    bool CheckPlacingCollide(Entity entity)
    {
        // Tests the new entity only against live entities whose placing layer it collides with,
        // treating both as circles. For radii 10 and 15 with centres 20 apart, 20² = 400 ≤ 25² =
        // 625, so placement is refused; circles that just touch are refused too.
        for (i=0; i<last; i++){
            ent = entities[i];
            if (entity.CollidesTo(ent.placingLayer)){
                vecDist.x = ent.position.x - entity.position.x;
                vecDist.y = ent.position.y - entity.position.y;
                sumRadius = ent.layerRadius + entity.layerRadius;
                if (vecDist.sqrMagnitude <= sumRadius*sumRadius){
                    return true;
                }
            }
        }
        return false;
    }

    public void ClearAllEntities()
    {
        // OnClearEntity only queues entities here, so the array is not reordered while this loop
        // walks it; the actual removal happens afterwards in ClearEntitiesList. The list starts
        // empty, as in every pass, so entities freed by an earlier pass are not freed again.
        entitiesToClear.Clear();
        for (i=0; i<last; i++){
            ent = entities[i];
            OnClearEntity(ent);
        }
        ClearEntitiesList();
    }

    /// <summary>
    /// Duplicates are ignored because freeing the same entity twice would decrement last twice and
    /// swap an unrelated live entity out.
    /// </summary>
    void OnClearEntity(Entity entity)
    {
        if (!entitiesToClear.Contains(entity)){
            entitiesToClear.Add(entity);
        }
    }

    void ClearEntitiesList()
    {
        // The list is not emptied here; each pass clears it at its start instead, which is why
        // ClearAllEntities, Actualize, AttackCheck and LateUpdate all begin with Clear.
        int count = entitiesToClear.Count;
        for (int i=0; i < count; i++)
        {
            ClearEntity(entitiesToClear[i]);
        }
    }

    void ClearEntity(Entity entity)
    {
        // The entity is released first, then dropped from the locator's position layers, and only
        // then removed from the array.
        entity.Release();
        entitiesLocator.Clear(entity);
        FreeEntity(entity);
    }

    void FreeEntity(Entity entity)
    {
        // Swap-remove: with last = 5 and the freed entity in slot 1, last becomes 4, the entity
        // from slot 4 moves to slot 1 and gets addIndex 1, and the freed one is parked in slot 4.
        // If the freed entity is already the final live one, both indices match and nothing moves.
        // Array order is not preserved.
        indexToRelease = entity.addIndex;

        last --;
        entities[indexToRelease] = entities[last];
        entities[indexToRelease].addIndex = indexToRelease;
        entities[last] = entity;
    }
    //---

    public void Actualize(float dy)
    {
        // dy is this frame's vertical scroll: each uncleared entity's start position and the saved
        // head position move down by it, and the final position is startPos plus localPosition.
        float dt = Time.deltaTime;
        dragonHeadPos = dragon.headT.position;
        savedDragonHeadPos.y -= dy;

        entitiesToClear.Clear();

        // Precalculated once per frame, before any entity is tested against it.
        if (attractChecker != null)
            attractChecker.PreCalculate();

        // For each entity, every behaviour first gets its update, map-check and (outside warp
        // mode) attract steps; then, if the entity's cleared flag is not set, its position is
        // recomputed and its late-update behaviours run. The counters i, j and k are fields shared
        // by the loops in this class, so calling one of these methods from inside another's loop
        // moves the outer counter.
        for (i=0; i<last; i++){
            ent = entities[i];
            for (j=0; j<ent.behavioursCant; j++){
                entB = ent.behaviours[j];
                // Specific update behaviours
                if (entB is IUpdateableBehaviour && (entB as IUpdateableBehaviour).NeedsUpdate()){
                    (entB as IUpdateableBehaviour).Update(dy, dt);
                }

                // Check outside map
                if (entB is IMapCheckerBehaviour && (entB as IMapCheckerBehaviour).CheckOutsideMap()){
                    (entB as IMapCheckerBehaviour).OnOutsideMap();
                }

                // Specific update attraction behaviours
                if (!warpMode && entB is IAttractBehaviour){
                    // UpdateAttract runs for every attract behaviour outside warp mode, whether or
                    // not a checker is set; Atract runs only when the check passes, pulling toward
                    // the head position read at the top of this frame.
                    if (attractChecker != null && (entB as IAttractBehaviour).CheckAttract(attractChecker)){
                        (entB as IAttractBehaviour).Atract(dragonHeadPos);
                    }
                    (entB as IAttractBehaviour).UpdateAttract();
                }
            }

            // Update relative position and layer
            if (!ent.cleared)
            {
                // Start Pos
                ent.startPos.y -= dy;
                // Final Pos
                ent.position.x = ent.startPos.x + ent.localPosition.x;
                ent.position.y = ent.startPos.y + ent.localPosition.y;

                // Non Collision LateUpdateable behaviours
                for (j=0; j<ent.behavioursCant; j++){
                    entB = ent.behaviours[j];
                    if (entB is ILateUpdateableBehaviour && (entB as ILateUpdateableBehaviour).NeedsLateUpdate()){
                        (entB as ILateUpdateableBehaviour).LateUpdate(dy, dt);
                    }
                }

                // Pushes the recomputed position to the entity's transform data after the late
                // updates have run.
                ent.UpdateTransformData();
            }
        }
        // Entities queued by behaviours during this pass are freed only now, after the loop has
        // finished.
        ClearEntitiesList();
    }

    public void StartAttract(ICollisionChecker attractChecker)
    {
        this.attractChecker = attractChecker;
    }

    public void StopAttract(ICollisionChecker attractChecker)
    {
        this.attractChecker = null;

        // Covers StopAttract running before SetDependencies has fetched the dragon; the head
        // position saved here is then shifted by dy in every Actualize.
        if (dragon != null)
            savedDragonHeadPos = dragon.headT.position;
    }

    public void AttackCheck(ICollisionChecker collisionChecker)
    {
        entitiesToClear.Clear();

        // In warp mode no attack collisions happen and no smart bomb effects play.
        if (!warpMode){
            for (i=0; i<last; i++){
                ent = entities[i];
                for (j=0; j<ent.behavioursCant; j++){
                    entB = ent.behaviours[j];
                    // Attack Collision behaviours (secondary weapons)
                    if (entB is IAttackColisionableBehaviour && (entB as IAttackColisionableBehaviour).CanCollideAttack())
                    {
                        (entB as IAttackColisionableBehaviour).AttackCollide(collisionChecker);

                        // In smart bomb mode, each attack-collidable behaviour that may collide
                        // spawns an explosion at its entity's position, once per behaviour, so an
                        // entity with two such behaviours gets two.
                        if (smartBombMode){
                            OnSmartBombEntityExplode(entB);
                        }
                    }
                }
            }

            if (smartBombMode)
            {
                // Runs once per AttackCheck call, after every entity has been tested.
                OnSmartBomb();
            }
        }
        ClearEntitiesList();
    }

    void LateUpdate()
    {
        entitiesToClear.Clear();

        // Head or body collision
        for (i=0; i<last; i++){
            ent = entities[i];
            for (j=0; j<ent.behavioursCant; j++){
                entB = ent.behaviours[j];
                // Head collision behaviours
                if (entB is IHeadColisionableBehaviour && (entB as IHeadColisionableBehaviour).CanCollideHead())
                {
                    // Every head collider is tested even after a hit, but only the first hit's
                    // position and penetration are kept; in warp mode no test runs, so no handler
                    // fires.
                    collide = false;
                    if (!warpMode){
                        for (k=0; k<headCollsLength; k++){
                            if ((entB as IHeadColisionableBehaviour).CheckHeadCollide(headColls[k], out collidePos, out penetration) && !collide)
                            {
                                savedCollidePos = collidePos;
                                savedPenetration = penetration;
                                collide = true;
                            }
                        }
                    }

                    if (collide)
                    {
                        // Response priority: blinking beats bull rush, which beats a normal hit.
                        if (dragon.Blinking)
                        {
                            (entB as IHeadColisionableBehaviour).OnHeadCollideBlink(savedCollidePos, savedPenetration);
                        }else if (dragon.OnBullRush())
                        {
                            (entB as IHeadColisionableBehaviour).OnHeadCollideBullRush(savedCollidePos, savedPenetration);
                        }else
                        {
                            (entB as IHeadColisionableBehaviour).OnHeadCollide(savedCollidePos, savedPenetration);
                        }
                    }
                }

                // Body collision behaviours
                if (entB is IBodyColisionableBehaviour && (entB as IBodyColisionableBehaviour).CanCollideBody())
                {
                    // Same rule as for the head: every body node is tested, the first hit wins,
                    // and warp mode suppresses the handlers.
                    collide = false;
                    if (!warpMode){
                        for (k=0; k<bodyCollsLength; k++){
                            if ((entB as IBodyColisionableBehaviour).CheckBodyCollide(bodyColls[k], out collidePos, out penetration) && !collide)
                            {
                                savedCollidePos = collidePos;
                                savedPenetration = penetration;
                                collide = true;
                            }
                        }
                    }

                    if (collide)
                    {
                        if (dragon.Blinking)
                        {
                            (entB as IBodyColisionableBehaviour).OnBodyCollideBlink(savedCollidePos, savedPenetration);
                        }else if (dragon.OnBullRush())
                        {
                            (entB as IBodyColisionableBehaviour).OnBodyCollideBullRush(savedCollidePos, savedPenetration);
                        }else
                        {
                            (entB as IBodyColisionableBehaviour).OnBodyCollide(savedCollidePos, savedPenetration);
                        }
                    }
                }
            }
        }
        // Entities queued by either the head or the body handlers are freed here, after both
        // passes.
        ClearEntitiesList();
    }
    // ---- Entity Manager Events ----
    void OnDrawGizmos()
    {
        for (i=0; i<last; i++){
            ent = entities[i];
            for (j=0; j<ent.behavioursCant; j++){
                entB = ent.behaviours[j];
                if (entB is IDrawGizmosBehaviour)
                {
                    (entB as IDrawGizmosBehaviour).OnDrawGizmos();
                }
            }
        }
    }

    // SmartBomb
    [HideInInspector]
    public bool smartBombMode;
    /// <summary>
    /// Scratch values shared by the head and body collision tests in LateUpdate.
    /// </summary>
    bool collide;
    Vector3 collidePos;
    Vector3 penetration;
    Vector3 savedCollidePos;
    Vector3 savedPenetration;

    /// <summary>
    /// Counts OnBomb calls since the last OnSmartBomb and selects the next offset.
    /// </summary>
    int indexBomb;
    // Smart bomb position offsets
    Vector2[] bombPos = new Vector2[] {new Vector2(-193.0349f, 551.32336f),new Vector2(5.791031f,589.9304f),new Vector2(200.7562f, 547.46277f),
        new Vector2(-0.0001220703f, 441.29358f), new Vector2(-194.9653f, 375.66168f), new Vector2(198.8257f, 364.0797f),new Vector2(-1.930481f, 284.93536f),
        new Vector2(-191.1046f, 198.0697f)};
    /// <summary>
    /// One Frame is reused for every feedback request, so each call overwrites the previous
    /// position before Get.
    /// </summary>
    Feedback.Frame frame = new Feedback.Frame();
    Vector3 dHeadPos;
    Vector2 vHeadPos;
    void OnSmartBombEntityExplode(EntityBehaviour entityB)
    {
        frame.position.x = entityB.Entity.position.x;
        frame.position.y = entityB.Entity.position.y;
        frame.position.z = -100;
        Feedback.instance.Get(FeedIndexer.indexBomb1, frame);
    }

    void OnSmartBomb()
    {
        // The button stays off until the last scheduled OnBomb turns it back on.
        GameDependencies.smartBombButton.SetActive(false);
        frame.position.x = GameDependencies.dragon.headT.position.x;
        frame.position.y = GameDependencies.dragon.headT.position.y;
        frame.position.z = -100;
        Feedback.instance.Get(FeedIndexer.indexBomb1, frame);

        indexBomb = 0;


        // The head position is captured once here, and every delayed blast is placed relative to
        // it rather than to where the head is when the blast fires.
        dHeadPos = GameDependencies.dragon.headT.position;
        vHeadPos.x = dHeadPos.x;
        vHeadPos.y = dHeadPos.y;
        for (int i=0; i < bombPos.Length; i++)
        {
            // Schedules one OnBomb per offset (eight in all), each with its own random delay of
            // 0.15 to 0.35 seconds; because OnBomb reads offsets through indexBomb, they are used
            // in the order the calls fire, not the order they were scheduled.
            Invoke("OnBomb", UnityEngine.Random.Range(0.15f, 0.35f));
        }
    }

    void OnBomb()
    {
        // The blast lands within 150 units of head plus offset; adding Vector2 values leaves z at
        // 0, which the next line replaces.
        frame.position = vHeadPos + bombPos[indexBomb] + UnityEngine.Random.insideUnitCircle * 150.0f;
        frame.position.z = -100.0f;

        // About one blast in five uses the indexBomb3 effect, and the rest use indexBomb2.
        if (UnityEngine.Random.value > 0.8f)
        {
            Feedback.instance.Get(FeedIndexer.indexBomb3, frame);
        }else
        {
            Feedback.instance.Get(FeedIndexer.indexBomb2, frame);
        }

        indexBomb ++;
        // Reached on the eighth call, which re-enables the button.
        if (indexBomb >= bombPos.Length)
        {   
            GameDependencies.smartBombButton.SetActive(true);
        }
    }
}
