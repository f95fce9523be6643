using UnityEngine;

public class AutobanEnvironment : NormalGameplayEnvironment {
	
	public GuardRail guardRail;
	public int guardRailLengthMin, guardRailLengthMax;
	
	// this is used for showing the gas station
	public Transform gasStationTransform;
	public int gasStationMin, gasStationMax;
	
	// optionals
	private float nextGuardRailMeter;
	private int carsInReverse;
	
	protected override void Start () {
		// parent class
		base.Start ();
		
		nextGuardRailMeter = 300;
		// The first guard rail covers x -10 to 190, so the next rail waits until meter 300.
		guardRail.Activate (-10, 2, 200);
		Vector3 pos = gasStationTransform.localPosition;
		// The initial gas station x uses 0 rather than gasStationMin as its lower bound.
		pos.x = Random.Range (0, gasStationMax);
		gasStationTransform.localPosition = pos;
	}

	public override bool CanChangeLaneTo (int intendedLane, float startX, float endX) {
		return true;
	}
	
	protected override void Update () {
		if (GameplayUI.Instance.hud.DistanceCovered >= obstacleMeter + obstaclesDistance) {
			obstacleMeter = GameplayUI.Instance.hud.DistanceCovered;
			_SendEnvironmentObject (obstacles, false, false, 0);
		}
		
		if (GameplayUI.Instance.hud.DistanceCovered >= carMeter + carsDistance) {
			carMeter = GameplayUI.Instance.hud.DistanceCovered;
			int count = 1;
			// Random.Range with an int maximum excludes that maximum, hence the +1. Example: 3
			// gives 1 to 3 cars.
			if (simelateousCars > 1) {
				count = Random.Range (1, simelateousCars+1);
			}
			for (int c=0; c < count; c++) {
				_SendCar ();
			}
		}
		
		if (GameplayUI.Instance.hud.DistanceCovered >= peopleMeter + peopleDistance) {
			peopleMeter = GameplayUI.Instance.hud.DistanceCovered;
			if (!NormalGamePlay.Instance.heroController.HasCompanion && Random.value <= hitchhikerChance) {
				// After one hitchhiker is sent, the chance is zeroed so no further hitchhikers
				// appear.
				hitchhikerChance = 0;
				_SendPeople (hitchhikers);
			} else {
				_SendPeople (people);
			}
		}
		
		if (GameplayUI.Instance.hud.DistanceCovered >= nextGuardRailMeter) {
			// The gas station is moved ahead only once it is more than 10 units behind the camera.
			if (gasStationTransform.localPosition.x < cameraManager.cameraInfo.CameraBounds.xMin - 10) {
				gasStationTransform.localPosition += new Vector3 (Random.Range (gasStationMin, gasStationMax), 0);
			}
			if (Random.value < 0.6f) {
				int length = Random.Range (guardRailLengthMin, guardRailLengthMax);
				float atX = cameraManager.cameraInfo.CameraBounds.xMax + 5;
				guardRail.Activate (atX, 2, length);
				// Camera x is used as a meter threshold here, so this assumes world x tracks
				// distance covered.
				nextGuardRailMeter = atX + length + 200;
			} else {
				nextGuardRailMeter = GameplayUI.Instance.hud.DistanceCovered + Random.Range (300, 400);
			}
		}
		
		CheckForCoins ();
		CheckForMove ();
	}
	
	protected void _SendPeople (NPC[] people) {
		// find an index for a people that is not active
		int peopleIndex = -1, counter = 0;
		// Gives up after more random draws than there are entries, so a fully active pool is
		// skipped; an inactive entry can still be missed by chance.
		do {
			peopleIndex = Random.Range (0, people.Length);
			if (++counter > people.Length) {
				return;
			}
		} while (people[peopleIndex].IsActive);
		
		// pick a random lane
		int lane = -1;
		// The draw picks from 0 to 3, with 1 remapped to 6, so the possible lanes are 0, 2, 3 and
		// 6.
		lane = Random.Range (0, 4);
		if (lane == 1) {
			lane = 6;
		}
		
		// calculate x position where the item should appear
		float x = WantXInLane (Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMax - people[peopleIndex].leftX + 1, lane);
		people[peopleIndex].Activate (x, lane);
		
		mostForwardObjectInLaneX[lane] = x;
	}
	
	protected void _SendCar () {
		// find an index for a car that is not active
		int carIndex = -1;
		int counter = 0;
		do {
			carIndex = Random.Range (0, cars.Length);
			if (++counter > cars.Length) {
				return;
			}
		} while (cars[carIndex].IsActive);
		
		int lane = 0;
		// how many cars has been generated in reverse? if more than 4, then we should generate a couple in their normal direction
		if (carsInReverse >= 4) {
			lane = Random.Range (0, 3);
			carsInReverse = 0;
		} else {
			lane = Random.Range (3, Environment.Instance.lanes.Length);
			carsInReverse++;
		}
		
		// get the furthest car's x in this lane
		float furthestCarX = 0;
		for (int i=0; i < cars.Length; i++) {
			if (cars[i].IsActive) {
				if (cars[i].Lane == lane) {
					furthestCarX = Mathf.Max (furthestCarX, cars[i].myTransform.position.x);
				}
			}
		}
		
		// The car spawns at least 5 units ahead of the furthest car in the same lane, and just
		// past the right edge of the camera.
		float pos = WantXInLane (Mathf.Max (furthestCarX + 5, Environment.Instance.cameraManager.cameraInfo.CameraBounds.xMax - cars[carIndex].leftX + 1), lane);
		cars[carIndex].Activate (pos, lane);
		
		// if this car is a reverse car, then we need to reverse the x scale
		if (lane <= 2) {
			Vector3 s = cars[carIndex].myTransform.localScale;
			s.x = -s.x;
			cars[carIndex].myTransform.localScale = s;
		}
	}
	
	protected override void InitializeEnvironment () {
		for (int i=0; i < 3; i++) {
			int carIndex = -1;
			int counter = 0;
			do {
				carIndex = Random.Range (0, cars.Length);
				if (++counter > cars.Length) {
					return;
				}
			} while (cars[carIndex].IsActive);
			
			int lane = 0;
			switch (i) {
			case 0:
				lane = 3;
				break;
			case 1:
				lane = 6;
				break;
			case 2:
				lane = 1;
				break;
			}
			
			// The three starting cars are placed at x -3, 0 and 3, in lanes 3, 6 and 1
			// respectively.
			float x = i * 3 - 3;
			
			cars[carIndex].Activate (x, lane);
			
			// if this car is a reverse car, then we need to reverse the x scale
			if (lane <= 2) {
				Vector3 s = cars[carIndex].myTransform.localScale;
				s.x = -s.x;
				cars[carIndex].myTransform.localScale = s;
			}
		}
	}
}
