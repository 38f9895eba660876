/*
 * Sets up one platform when it appears. A platform that is not the start platform rises into place
 * with a curve-driven bounce. It may also spawn a caged animal or, if no cage spawns, a prize.
 * Gameplay queries the platform for its collider width and for a landing grade from a distance,
 * which is found by walking the score markers in order.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Utils;
using Core.Analytics;
using Core.Audio;
using Core.XP;
using UnityEngine;

public class Platform : BaseBehaviour {
	#region Constants

	private const float TIME = 0.5f;

	#endregion

	// Member Variables
	[SerializeField] private bool m_isStartPlatform;
	[SerializeField] private AnimationCurve m_bounceCurve;
	[SerializeField] private ScoreMarker[] m_scoreMarkers;
	[SerializeField] private Prize m_prizePrefab;
	[SerializeField] private Cage m_cagePrefab;

	private BoxCollider m_collider;

	// Methods	
	private void CheckPrizeSpawn(PlankServerObjects.PlankGameSettings.GameplaySettings settings)
	{
		// Prizes stop once every item has been unlocked.
		if(!MonoSingleton<XPManager>.Instance.HasUnlockedAllItems())
		{
			long currentTime = Date.GetEpochTimeMills();
			long lastPrizeTime = SaveDataManager.GetLong("time_since_last_prize");
			long endFtueTime = SaveDataManager.GetLong("end_of_ftue_time", -1);
	
			long timeSinceLastPrize = currentTime - lastPrizeTime;
			// Without a saved end-of-FTUE time, timePlaying stays -1, so the time-played check
			// fails for any minimum of -1 or more.
			long timePlaying = endFtueTime > 0 ? currentTime - endFtueTime : -1;
	
			bool spawnAward = timeSinceLastPrize > settings.platformPrizeSettings.minTimeSinceLastReward;
			spawnAward &= timePlaying > settings.platformPrizeSettings.minTimePlaying;
	
			// A prize spawns only if no bonus prize is waiting, both time limits are exceeded and
			// the random roll passes. For example, spawnChance 0.2 spawns a prize on about one
			// eligible platform in five.
			if(!SaveDataManager.GetBool("bonus_prize_available", false) && spawnAward &&
			   (Random.value < settings.platformPrizeSettings.spawnChance))
			{
	
				Instantiate(m_prizePrefab, transform);
			}
		}
	}

	private bool CheckAnimalSpawn(PlankServerObjects.PlankGameSettings.GameplaySettings settings){

		// check if animals are active
		if(settings.usePlatformAnimals){
			var numPlatforms = MonoSingleton<Gameplay>.Instance.GetNumPlatforms() + 1;


			// The first matching location whose animal has not been rescued gets a cage and stops
			// the search. A rescued animal leaves the platform free for a prize.
			for(var i = 0; i < settings.platformAnimalSettings.locations.Length; i++){
				

				// check correct platorm
				if(numPlatforms == settings.platformAnimalSettings.locations[i].platformNumber){
					
					var animalID = settings.platformAnimalSettings.locations[i].animalID;
					
					// if the animal isn't unlocked yet (hasn't been rescued)
					if(!SaveDataManager.GetBool("caged_animal_unlock", animalID, false)){
						Cage cage = Instantiate(m_cagePrefab, transform, false);
						cage.Configure(animalID);

						// dont allow prize or platform platform scores
						return true;
					}
				}

			}
		}

		return false;
	}

	protected override void Start() {
		base.Start();
		m_collider = GetComponentInChildren<BoxCollider>();

		if(!m_isStartPlatform) {
			// While FTUE reports 2 as active, neither a cage nor a prize is spawned. The bounce
			// still plays.
			if(!MonoSingleton<FTUE>.Instance.GetActive(2)) {
				var settings = PlankGameSettingsManager.Instance.GetGameSettings();
				
				// prevent platform scores on the animal platform
				if(!CheckAnimalSpawn(settings.gameplaySettings)){
					CheckPrizeSpawn(settings.gameplaySettings);
				}
			}

			StartCoroutine(BounceUp());
		}

	}

	private IEnumerator BounceUp() {
		Vector3 start = transform.position;
		Vector3 target = start;
		// The bounce starts at world height -2 and ends at the placed position. Over TIME, 0.5 s,
		// the curve value interpolates between the two. The final assignment snaps to the target
		// in case the last curve value is not 1.
		start.y = -2;

		float timer = 0;
		while(timer < TIME) {
			timer += Time.deltaTime;
			transform.position = Vector3.Lerp(start, target, m_bounceCurve.Evaluate(timer / TIME));
			yield return null;
		}

		transform.position = target;
	}

	/// INTERFACE
	public float GetWidth() {
		// Start must run first, because m_collider is looked up there.
		return m_collider.size.x;
	}

	public float GetOffset() {
		return 0.75f;
	}

	public ScoreMarker.Grade GetGrade(float distance) {
		// Markers are checked in array order, and the first whose width exceeds the distance wins.
		// A narrower marker placed after a wider one is therefore never reached. For example,
		// widths 0.2 and 0.5 with a distance of 0.3 return the second marker's grade, and a
		// distance past every marker gives OKAY.
		for(int i = 0; i < m_scoreMarkers.Length; i++) {
			if(distance < m_scoreMarkers[i].GetWidth()) {
				return m_scoreMarkers[i].GetGrade();
			}
		}

		return ScoreMarker.Grade.OKAY;
	}

	/// ~INTERFACE
}
