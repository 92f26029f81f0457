/*
 * Holds static references to one run's scene objects so that they can reach one another without
 * searching. SetActivePauseButton and SetActiveConsumablesButtons switch the in-game buttons on or
 * off and skip any button that has not registered. NullReferences sets every reference and the
 * paused flag back to their empty state between runs.
 */
using UnityEngine;

/// <summary>
/// Static registry of the run's scene objects; each one registers itself in its Awake.
/// </summary>
public static class GameDependencies
{
	public static DragonController dragon;
	public static HoleMap holeMap;
	public static StructuredLayer structuredLayer;
	public static DynamicMap dynamicMap;
	public static AddsManager addsManager;
	public static BorderCreatorSwitcher borderCreatorSwitcher;
	public static RandomChunksLocator randomChunksLocator;
	public static CustomChunksLocator customChunksLocator;
	public static EntityLocator entityLocator;
	public static EntityManager entityManager;
	public static ChunksManager chunksManager;
	public static BlockingLocator blockingLocator;
	public static WormAttack wormAttack;
	public static AttractController attractController;
	public static CollisionMngr collisionManager;
	public static ScoringController scoringController;
	public static MultiplierController multiplierController;
	public static DistanceUIController distanceUIController;
	public static SpeedUpController speedUpController;
	public static SpeedDownController speedDownController;
	public static CamController cameraController;
	public static Calibre calibre;
	public static HUD hud;
	public static PauseButton pauseButton;
	public static WarpButton warpButton;
	public static SmartBombButton smartBombButton;
	public static BullRushButton bullRushButton;
	public static ReviveButton reviveButton;

	/// <summary>
	/// paused is shared by whoever reads it and is reset to false only by NullReferences.
	/// </summary>
	public static bool paused;

	public static void SetActivePauseButton(bool active)
	{
		SetActive(pauseButton, active);
	}

	public static void SetActiveConsumablesButtons(bool active)
	{
		SetActive(warpButton, active);
		SetActive(smartBombButton, active);
		SetActive(bullRushButton, active);
		SetActive(reviveButton, active);
	}

	static void SetActive(InGameButton button, bool active)
	{
		// The null check lets the toggles run before a button registers or after NullReferences
		// has cleared it.
		if(button != null)
		{
			button.SetActive(active);
		}
	}

	/// <summary>
	/// Forgets the last run's objects before a new run registers its own.
	/// </summary>
	public static void NullReferences()
	{
		// Every field above has to be cleared here; a field left out would carry the previous
		// run's object into the next run.
		dragon = null; holeMap = null; structuredLayer = null; dynamicMap = null; addsManager = null;
		borderCreatorSwitcher = null; randomChunksLocator = null; customChunksLocator = null; entityLocator = null;
		entityManager = null; chunksManager = null; blockingLocator = null; wormAttack = null; attractController = null;
		collisionManager = null; scoringController = null; multiplierController = null; distanceUIController = null;
		speedUpController = null; speedDownController = null; cameraController = null; calibre = null; hud = null;
		pauseButton = null; warpButton = null; smartBombButton = null; bullRushButton = null; reviveButton = null;
		paused = false;
	}
}
