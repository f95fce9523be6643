using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LaneSpecification {
	public float y;
	public float z;
	public float scale;
	public bool isStreetLane;
	public float extraSpeed;
	public bool isReverseLane;

	public LaneSpecification () {
	}

	/// <summary>
	/// X of the most recent object spawned in this lane, written by ObjectCreatedAt.
	/// </summary>
	private float lastOccupiedX;
	public float LastOccupiedX {
		get {return lastOccupiedX;} set {lastOccupiedX = value;}
	}
}

public class Environment : MonoBehaviour {

	private static Environment _instance;
	public static Environment Instance {
		get {return _instance;}
	}
	
	public Environments environment;

	public CameraManager cameraManager;
	public BackgroundLayer[] layers;
	public LaneSpecification[] lanes;
	public int DefaultLane;
	public string sideWalkText;

	// particularly used to show tire tracks left from the rear wheel of the bike while drifting
	public WheelTracks wheelTracks;
	
	// we should define it because the hero controller can be overriden by game modes
	public HeroController heroControllerPrefab;
	
	// source environment whose lanes are copied by the "Copy Lanes" context menu
	public Environment copy;

	private GameObject conversationPrefab;
	private System.Action conversationDoneMethod;

	// we need to keep track of objects that are visible on the screen that is certain moment
	private List<Coin> activeCoins = new List<Coin> ();
	private List<Obstacle> activeObstacles = new List<Obstacle> ();
	private List<NPC> activeNPCs = new List<NPC> ();

	[ContextMenu ("Copy Lanes")]
	public void copyLanes () {
		// The lane objects are shared with the source environment, not duplicated, so editing one
		// changes the other.
		lanes = new LaneSpecification[copy.lanes.Length];
		for (int i=0; i < lanes.Length; i++) {
			lanes[i] = copy.lanes[i];
		}
	}

	protected virtual void Awake () {
		_instance = this;
	}
	
	protected virtual void OnDestroy () {
		_instance = null;
	}
	
	protected virtual void Start () {
		// we could (programmatically) load this scene in a game mode that is not a server based game mode. In such cases
		// we should not call for game controller to notify it that we need to this and that
		if (GameController.Instance == null) {
			Scene.SelectedEnvironment = environment;
			Scene.LoadGame (Scenes.Gameplay);
		} else {
			Scene.EnvironmentLoaded (environment);
			Gameplay.Instance.EnvironmentLoaded (this);
		}
	}
	
    /// <summary>
    /// A lane counts as sidewalk whenever it is not a street lane.
    /// </summary>
    public bool IsInSideWalk (int lane) {
		return !lanes[lane].isStreetLane;
    }

	public void NPCActivated (NPC npc) {
		activeNPCs.Add (npc);
	}

	public void NPCDeactivated (NPC npc) {
		activeNPCs.Remove (npc);
	}

	public void CoinActivated (Coin c) {
		activeCoins.Add (c);
	}

	public void CoinDeactivated (Coin c) {
		activeCoins.Remove (c);
	}

	public void ObstacleActivated (Obstacle o) {
		activeObstacles.Add (o);
	}

	public void ObstacleDeactivated (Obstacle o) {
		activeObstacles.Remove (o);
	}

	public Coin[] GetCollectedCoins (int lane, float startX, float endX) {
		var list = new List<Coin> ();
		foreach (var item in activeCoins) {
			if (item.IsInContactArea (lane, startX, endX)) {
				list.Add (item);
			}
		}
		return list.ToArray ();
	}

	public Obstacle[] GetObstaclesInTheWay (int lane, float startX, float endX, Obstacle exceptFor = null) {
		var list = new List<Obstacle> ();
		foreach (var item in activeObstacles) {
			// Only active WholeLane obstacles are matched, and exceptFor is excluded from the
			// result.
			if (item.IsActive && item.collidingType == ObstacleCollidingType.WholeLane && item.IsInContactArea (lane, startX, endX) && item != exceptFor) {
				list.Add (item);
			}
		}
		return list.ToArray ();
	}
	
	public Obstacle[] GetObstaclesBetweenLanes (int prevLane, int nextLane, float startX, float endX) {
		// A between-lanes obstacle is indexed by the lower of the two lanes it separates.
		int lane = Mathf.Min (prevLane, nextLane);
		var list = new List<Obstacle> ();
		foreach (var item in activeObstacles) {
			if (item.collidingType == ObstacleCollidingType.BetweenLanes) {
				if (item.IsInContactArea (lane, startX, endX)) {
					list.Add (item);
				}
			}
		}
		return list.ToArray ();
	}
	
	public NPC[] GetNPCsInTheWay (int lane, float startX, float endX) {
		var list = new List<NPC> ();
		foreach (var item in activeNPCs) {
			if (item.IsInContactArea (lane, startX, endX)) {
				list.Add (item);
			}
		}
		return list.ToArray ();
	}

	[ContextMenu ("Collect Layers")]
	protected void collectLayers () {
		layers = GetComponentsInChildren<BackgroundLayer> ();
	}

	public void ObjectCreatedAt (int lane, float x) {
		lanes[lane].LastOccupiedX = x;
	}

	public void MoveLayers (Vector3 moveAmount) {
		for (int i=0; i < layers.Length; i++) {
			layers[i].Move (moveAmount);
		}
	}


	// these methods are added just to support this project
	public virtual bool CanChangeLaneTo (int value, float startX, float endX) {
		return true;
	}

	public void ShowStoryHitchhiker (GameObject prefab, GameObject conversationPrefab, System.Action conversationDoneMethod = null) {
		this.conversationPrefab = conversationPrefab;
		this.conversationDoneMethod = conversationDoneMethod;

		float x = Gameplay.Instance.CurrentEnvironment.cameraManager.cameraInfo.CameraBounds.xMax;
		Vector3 pos = new Vector3 (x + 5, 0, 0);

		StoryHitchhiker h = Instantiate (prefab).GetComponent<StoryHitchhiker> ();
		// The hitchhiker spawns 3 units past the right edge of the camera in the hero's lane. The
		// pos value is not used.
		h.Activate (x + 3, NormalGamePlay.Instance.heroController.Lane);
		
		h.OnDone += new GameController.generalDelegate (h_OnDone);
	}

	/// <summary>
	/// Loads the conversation that ShowStoryHitchhiker stored when the hitchhiker finishes.
	/// </summary>
	private void h_OnDone () {
		GameController.Instance.LoadConversation (conversationPrefab, conversationDoneMethod);
	}}
