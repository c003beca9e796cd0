/*
 * Runs an endless side-scrolling lane game. Two road segments, plus two water segments for skin 2,
 * scroll left every frame and leapfrog each other, and each recycled segment is refilled with
 * random nitro, part and obstacle objects. The dog changes between four lanes through
 * ChekLineRoadCar. ReactionToObstacles changes speeds with tweens and counts collected parts, and
 * once the count reaches maxCountParts, EndLocation loads the scene for the selected skin. Start
 * reads the skin and timer settings from BufferManager and plays an intro move, and generation
 * begins only when that move finishes and sets startGenerate.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Collections.Generic;

public class SeweragePlayGroundController : MonoBehaviour
{		
	/// <summary>
	/// Prefab sets for one skin, indexed by numSelectSkin. Skins other than 0 draw parts only from
	/// partsPrefabs[0], while skin 0 indexes partsPrefabs by car number.
	/// </summary>
	[Serializable]
	public struct roadObjects
	{
		public string nameType;
		public GameObject[] obstaclePrefabs, waterobjects;
		public setParts [] partsPrefabs; 
	}
	
	[Serializable]
	public struct setParts
	{		
		public GameObject[] parts;
	}

	/// <summary>
	/// Assigned in Awake, so the most recently awakened controller is the one other code reaches.
	/// </summary>
	public static SeweragePlayGroundController Instance;

	[Header ("=== Interfaces ===")]
	public Sprite [] icons;
	public Image icon;
	public Transform panelParts;
	public Text countPartsText;
	/// <summary>
	/// countParts is only raised in AddParts, and reaching maxCountParts ends the location.
	/// </summary>
	public int maxCountParts, countParts;

	public GameObject helperBtn1, helperBtn2;

	[Header ("=== FX ===")]
	public GameObject [] fxParticleSystems;
	public ParticleSystem finishEfects;
	public GameObject nitro;
	public roadObjects [] arrayRoadObjects;
	public RoadSegment[] waters;
	public RoadSegment [] segments;
	public DogController dog;
	/// <summary>
	/// nitroTween and waterTween are kept so a later hit can Kill a running nitro ramp before
	/// setting new speeds.
	/// </summary>
	Tweener firetween, nitroTween, waterTween;

	[Header ("=== Variables ===")]
	public int numSelectSkin;
	public float statRoadSpeed, maxRoadSpeed, speedRoad, speedWater;
	/// <summary>
	/// Y positions of the four lanes. selectLine and the generator's lane index rnd both index this
	/// array in the range 0 to 3.
	/// </summary>
	public float[] roadLines;

	public List<GameObject> partsCar;
	/// <summary>
	/// Start shuffles this list for skin 0 and takes its first two entries as the two cars whose
	/// parts appear on the road.
	/// </summary>
	public List <int> numberCars;
	int randomKoef = 20;
	int car2 = 1;

	public GameObject panelPause;
	public Timer timer;

	/// <summary>
	/// numSegment and numWater record which member of each pair (0 or 1) is checked for wrapping
	/// next. Looper returns the new value, and Update stores it.
	/// </summary>
	int numSegment, numWater, selectLine;

	bool helper ;
	int car1;
	bool helperIsDeActive;

	public AudioSource waterSound;

	/// <summary>
	/// Set on the first goal hit, so parts still flying to the panel cannot trigger EndLocation a
	/// second time.
	/// </summary>
	bool isEnd;
	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// The Road_helper key is written the first time the player moves down, and from then on the
	/// hint buttons stay hidden.
	/// </summary>
	void HelperInit ()
	{
		if (PlayerPrefs.HasKey ("Road_helper")) {
			helperIsDeActive = true;		
		} else {	
			helperIsDeActive = false;
		}
	}
	bool startGenerate;
	/// <summary>
	/// Fills one segment with up to four objects, at x = i*3, which gives -6, -3, 0 and 3. The lane
	/// range is 0 to 3 on the road and 1 to 2 on water, because Range's upper bound is exclusive.
	/// For skin 2, lanes 1 and 2 go only to the water segment and lanes 0 and 3 only to the road,
	/// so a road call that draws lane 1 or 2 places nothing in that slot.
	/// </summary>
	void GeneratorRoads (int numSigment, bool isWater = false)
	{
		int rnd, rndObs;
		int start = 0;
		int end = 4;
		if (isWater)
		{
			start = 1;
			end = 3;
		}
		for (int i = -2; i < 2; i++)
		{
			rnd = UnityEngine.Random.Range (start, end);
			// With randomKoef 20, each slot has these odds before skin filtering: 7 gives nitro
			// (1/20); 3, 5 or 9 give a part (3/20); even values give an obstacle (10/20); the
			// other 6 odd values leave the slot empty.
			rndObs = UnityEngine.Random.Range (0, randomKoef);
			#region Nitro 
			if (rndObs == 7) {
				if (numSelectSkin == 2)
				{
					if(rnd == 1 || rnd == 2)
					{
						if (isWater)
						{
							waters [numSigment].AddObstacles (Instantiate (nitro, Vector2.zero, Quaternion.identity) as GameObject, new Vector2 ((float)(i * 3), roadLines [rnd]), rnd);
						}
					}
					else
					{
						segments [numSigment].AddObstacles (Instantiate (nitro, Vector2.zero, Quaternion.identity) as GameObject, new Vector2 ((float)(i * 3), roadLines [rnd]), rnd);
					}

				}
				else
				{
					// Skins other than 2 get a z of rnd*2 for nitro, while every other placement
					// passes a Vector2, which has z 0.
					segments [numSigment].AddObstacles (Instantiate (nitro, Vector2.zero, Quaternion.identity) as GameObject, new Vector3 ((float)(i * 3), roadLines [rnd], rnd * 2), rnd);
				}
			}
			#endregion

			#region Walk detail
			else if (rndObs == 3 || rndObs == 9 || rndObs==5) 
			{
				if (numSelectSkin == 0) 
				{
					// Skin 0 picks at random from the parts of the two chosen cars, so the same
					// part prefab can appear more than once.
					segments [numSigment].AddObstacles (Instantiate(partsCar[UnityEngine.Random.Range(0, partsCar.Count)], Vector2.zero, Quaternion.identity) as GameObject, new Vector2 ((float)(i * 3), roadLines [rnd]), rnd);
				} 
				else if (numSelectSkin == 2) 
				{					
					if (isWater)
					{
						waters [numSigment].AddObstacles (Instantiate (arrayRoadObjects [numSelectSkin].partsPrefabs [0].parts [UnityEngine.Random.Range (0, arrayRoadObjects [numSelectSkin].partsPrefabs [0].parts.Length)], Vector2.zero, Quaternion.identity) as GameObject, new Vector2 ((float)(i * 3), roadLines [rnd]), rnd);					
					}					
					else if (rnd == 0 || rnd == 3)
					{
						segments [numSigment].AddObstacles (Instantiate (arrayRoadObjects [numSelectSkin].partsPrefabs [0].parts [UnityEngine.Random.Range (0, arrayRoadObjects [numSelectSkin].partsPrefabs [0].parts.Length)], Vector2.zero, Quaternion.identity) as GameObject, new Vector2 ((float)(i * 3), roadLines [rnd]), rnd);					
					}
				}
				else 
				{
					segments [numSigment].AddObstacles (Instantiate (arrayRoadObjects [numSelectSkin].partsPrefabs [0].parts [UnityEngine.Random.Range (0, arrayRoadObjects [numSelectSkin].partsPrefabs [0].parts.Length)], Vector2.zero, Quaternion.identity) as GameObject, new Vector2 ((float)(i * 3), roadLines [rnd]), rnd);	
				}
			} 
			#endregion

			#region Walk obstacle
			else if (rndObs % 2 == 0)
			{
				if (numSelectSkin == 2)
				{
					if(rnd == 1 || rnd == 2)
					{
						if (isWater)
						{
							waters [numSigment].AddObstacles (Instantiate (arrayRoadObjects [numSelectSkin].waterobjects [UnityEngine.Random.Range (0, arrayRoadObjects [numSelectSkin].waterobjects.Length)], Vector2.zero, Quaternion.identity) as GameObject, new Vector2 ((float)(i * 3), roadLines [rnd]), rnd);						
						}
					}
					else
					{
						segments [numSigment].AddObstacles (Instantiate (arrayRoadObjects [numSelectSkin].obstaclePrefabs [UnityEngine.Random.Range (0, arrayRoadObjects [numSelectSkin].obstaclePrefabs.Length)], Vector2.zero, Quaternion.identity) as GameObject, new Vector2 ((float)(i * 3), roadLines [rnd]), rnd);	
					}

				}
				else
				{
					segments [numSigment].AddObstacles (Instantiate (arrayRoadObjects [numSelectSkin].obstaclePrefabs [UnityEngine.Random.Range (0, arrayRoadObjects [numSelectSkin].obstaclePrefabs.Length)], Vector2.zero, Quaternion.identity) as GameObject, new Vector2 ((float)(i * 3), roadLines [rnd]), rnd);	
				}
			}
			#endregion
		}
	}

	/// <summary>
	/// Moves both segments left by speed*deltaTime. Only the segment whose turn it is gets checked:
	/// once it reaches x &lt;= -18, it is placed one sprite width to the right of its partner,
	/// cleared with Release, and refilled if startGenerate is set. The returned index flips between
	/// 0 and 1, so the two segments wrap alternately. GeneratorRoads receives 0 or 1 directly, so
	/// callers must pass element 0 of the array as trObjectOne and element 1 as trObjectTwo.
	/// </summary>
	int Looper (RoadSegment trObjectOne, RoadSegment trObjectTwo, float speed, int numSelectionSegment = 0, bool isWater = false)
	{
		trObjectOne.getTransform.position = trObjectOne.getTransform.position + Vector3.right * Time.deltaTime * -1.0f * speed;
		trObjectTwo.getTransform.position = trObjectTwo.getTransform.position + Vector3.right * Time.deltaTime * -1.0f * speed;
		if (trObjectTwo.getTransform.position.x <= -18F && numSelectionSegment == 1)
		{
			// The y value is taken from trObjectOne, so both segments of a pair must share one
			// height.
			trObjectTwo.getTransform.position = new Vector2 (trObjectOne.getTransform.position.x + trObjectTwo.gameObject.GetComponent<SpriteRenderer> ().sprite.bounds.size.x, trObjectOne.getTransform.position.y);
			numSelectionSegment = 0;
			if (!isWater) {
				trObjectTwo.Release ();
				if (startGenerate)
				{
					GeneratorRoads (1);
				}
			} else {
				trObjectTwo.Release ();
				if (startGenerate)
				{
					GeneratorRoads (1, true);
				}
			}
		}
		if (trObjectOne.getTransform.position.x <= -18F && numSelectionSegment == 0)
		{
			trObjectOne.getTransform.position = new Vector2 (trObjectTwo.getTransform.position.x + trObjectOne.gameObject.GetComponent<SpriteRenderer> ().sprite.bounds.size.x, trObjectOne.getTransform.position.y);
			numSelectionSegment = 1;
			if (!isWater) {
				trObjectOne.Release ();
				if (startGenerate)
				{
					GeneratorRoads (0);
				}
			} else {
				trObjectOne.Release ();
				if (startGenerate)
				{
					GeneratorRoads (0, true);
				}
			}
		}
		return numSelectionSegment;
	}

	/// <summary>
	/// Swaps each position with a random index drawn from the whole list. It changes the list it is
	/// given in place and returns that same list.
	/// </summary>
	public static List<T> Shuffle <T> (List<T> deck) 
	{
		for (var i=0; i < deck.Count; i++)
		{
			var t = deck [i];
			var r = UnityEngine.Random.Range(0, deck.Count);
			deck[i] = deck [r];
			deck [r] = t;
		}
		return deck;
	}

	/// <summary>
	/// The dog enters to x -2.1 over 1 s, waits 1 s, then moves to (-4.9, 0.3) over 1 s, and only
	/// then does object generation start. For skin 2 the water sound and water pose are switched on
	/// at the start and off at the end.
	/// </summary>
	void StartAnimation ()
	{
		dog.transform.position = new Vector2(-8, -0.81f);
		if (numSelectSkin == 2) 
		{
			AudioController.PlayStream (waterSound, waterSound.clip, true);
			dog.SwitchingToWater ();
		}
		dog.transform.DOMove(new Vector2(-2.1F, -0.81f), 1).OnComplete(() => 
			{
				if (numSelectSkin == 2) 
				{
					AudioController.PlayStream (waterSound, waterSound.clip, true);
					dog.SwitchingToWater ();
				}
				dog.transform.DOMove(new Vector2(-4.9F, 0.3F), 1).SetDelay(1).OnComplete(() => 
				{
					startGenerate = true;
					if (numSelectSkin == 2)
					{
						AudioController.StopStream (waterSound);
						dog.OutOfTheWater ();
					}
				});
			});
	}

	void Start ()
	{	
		AudioController.PlayMusic ("road");
		startGenerate = false;
		HelperInit ();
		helperBtn1.SetActive (false);

		if (!helperIsDeActive) {		
			helperBtn2.SetActive (true);

		}else {
			helperBtn2.SetActive (false);
		}

		bool timerOn= false;
		// If no timer value has been stored, timerOn stays false and the timer object is hidden.
		if(BufferManager.GetVar(BufferManager.Vars.timer)!=null)
		{
			timerOn = (bool)BufferManager.GetVar(BufferManager.Vars.timer);
			
		}
		if (timerOn) {
			timer.Init();
			timer.StartTimer();
		} else {
			timer.gameObject.SetActive(false);
		}

		helper = true;
		finishEfects.Stop ();
		// For skin 0 this value is replaced below by the two cars' part counts. For example, cars
		// with 4 and 5 parts give a goal of 9, which is every part of both cars.
		maxCountParts = UnityEngine.Random.Range (10, 15);
		countPartsText.text = countParts + "/" + maxCountParts;
		if(BufferManager.GetVar(BufferManager.Vars.NumberSelectSkin)!=null)
		{
			numSelectSkin = (int)BufferManager.GetVar(BufferManager.Vars.NumberSelectSkin);
		}
		if (numSelectSkin == 0) 
		{
			numberCars = Shuffle<int> (numberCars);
			car1 = numberCars [0];
			car2 = numberCars [1];
			BufferManager.SetVar(BufferManager.Vars.numCar0, car1);
			BufferManager.SetVar(BufferManager.Vars.numCar1,car2);
			maxCountParts = arrayRoadObjects [0].partsPrefabs [car1].parts.Length + arrayRoadObjects [0].partsPrefabs [car2].parts.Length;
			for (var i = 0; i < arrayRoadObjects [0].partsPrefabs [car1].parts.Length; i++) {
				partsCar.Add (arrayRoadObjects [0].partsPrefabs [car1].parts [i]);
			}

			for (var i = 0; i < arrayRoadObjects [0].partsPrefabs [car2].parts.Length; i++) {
				partsCar.Add (arrayRoadObjects [0].partsPrefabs [car2].parts [i]);
			}
			partsCar = Shuffle (partsCar);
		}
		// Only skin 2 shows the water segments, and Update scrolls them only for that skin.
		if (numSelectSkin == 2) 
		{
			waters[0].gameObject.SetActive(true);
			waters[1].gameObject.SetActive(true);
		}
		else
		{
			waters[0].gameObject.SetActive(false);
			waters[1].gameObject.SetActive(false);
		}
		finishEfects.Stop ();
		// Other skins get a goal of 10 to 14; Int Random.Range excludes the top value.
		if (numSelectSkin != 0)
			maxCountParts = UnityEngine.Random.Range (10, 15);
		countPartsText.text = countParts + "/" + maxCountParts;
		// Only the road segments get Init with the skin. The water segments are not initialised
		// here.
		segments [0].Init (numSelectSkin);
		segments [1].Init (numSelectSkin);
		icon.sprite = icons [numSelectSkin];
		dog.Init ();
		StartAnimation();	
	}

	/// <summary>
	/// A positive numLine moves to a higher lane index (the down arrow sends 1), and a negative one
	/// moves to a lower index. The index is clamped to 0 to 3, and the call does nothing before
	/// startGenerate. The sound and the 0.2 s tween run even when the lane index does not change.
	/// </summary>
	public void ChekLineRoadCar (int numLine)
	{
		if (startGenerate) {
			int line = selectLine;
			if (numLine > 0 && selectLine != 3)
			{				
				helperBtn2.SetActive(false);
				PlayerPrefs.SetInt ("Road_helper", 0);
				selectLine++;
			} 
			else if (numLine < 0 && selectLine != 0)
			{
				helper = false;
				helperBtn1.SetActive(false);
				selectLine--;
			}
			AudioController.PlaySound ("slide2");
			dog.gameObject.transform.DOMoveY (roadLines [selectLine], 0.2F).SetEase(Ease.OutBack).OnComplete (()=>
				{					
					if (line != selectLine)

					{
						
						// Sets z to -(selectLine + 1), for example z -3 on lane 2. This runs only
						// after a real lane change.
						dog.gameObject.transform.position = new Vector3(dog.gameObject.transform.position.x, dog.gameObject.transform.position.y, (selectLine + 1)* -1);
					}
					if (helper && !helperIsDeActive) {					
						helperBtn1.SetActive (true);
					}

					// On skin 2, lanes 1 and 2 are the water lanes, matching where GeneratorRoads
					// puts water objects.
					if (numSelectSkin == 2)
					{
						if (selectLine == 1 || selectLine == 2)
						{
							AudioController.PlayStream (waterSound, waterSound.clip, true);
							dog.SwitchingToWater ();
						}
						else
						{
							AudioController.StopStream (waterSound);
							dog.OutOfTheWater ();
						}

					}
				});
		}
	}

	/// <summary>
	/// The object is deactivated, not destroyed. Any effect is parented to segments[numSegment], so
	/// it scrolls away with the road.
	/// </summary>
	void DestroyAndFx (GameObject ob, bool isFx)
	{
		ob.SetActive (false);
		if (isFx) 
		{
			GameObject tempPart = Instantiate (fxParticleSystems [0], ob.transform.position, Quaternion.identity) as GameObject;
			tempPart.transform.parent = segments[numSegment].transform;
		}
	}

	void UpdateSpeed (float val)
	{		
		speedRoad = val;
	}

	void UpdateSpeedWater (float val)
	{		
		speedWater = val;
	}

	/// <summary>
	/// Ramps speedRoad from its current value to newSpeed over 5 s, after delay.
	/// </summary>
	private void SpeedChange (float newSpeed, float timeIsNormal, float delay)
	{        
		DOVirtual.Float (speedRoad, newSpeed, 5, UpdateSpeed).SetDelay (delay);
	}

	public void ReactionToObstacles (GameObject ObstacleObject)
	{
		// Solid and water hits stop the road, set water speed to 2, and ramp water speed to 7 and
		// road speed to statRoadSpeed over 5 s. These ramps are not stored in nitroTween or
		// waterTween.
		switch (ObstacleObject.tag) {
		case "waterObject":			
		case "solidObstacles":
			AudioController.PlaySound ("colision");
			nitroTween.Kill ();
			waterTween.Kill ();
			dog.NitroOff ();
			DestroyAndFx (ObstacleObject, true);
			speedRoad = 0.0F;
			speedWater = 2;
			DOVirtual.Float (speedWater, 7, 5, UpdateSpeedWater).SetDelay (0F);
			SpeedChange (statRoadSpeed, 2, 0);
			dog.Collision ();
			break;
		case "horizontalObstacles":
			AudioController.PlaySound ("slide");
			dog.CollisionPool ();
			break;
		case "part":			
			// Moving the part to the UI sort layer lets it draw over the road while it flies to
			// the parts panel for 0.5 s, and only then is it counted.
			ObstacleObject.GetComponent<RoadObject>().SortLayer = "UI";
			ObstacleObject.transform.DOMove (panelParts.position, 0.5F).OnComplete (() => {
				ObstacleObject.SetActive (false);
				AddParts ();
				AudioController.PlaySound ("din");
			});
			break;
		case "nitro":
			AudioController.PlaySound ("acceleration");
			// Kill stops a running ramp before a new one starts.
			nitroTween.Kill ();
			waterTween.Kill ();
			dog.NitroOff ();
			// Road speed rises to maxRoadSpeed in 0.1 s, then falls back to statRoadSpeed over 10
			// s. Water speed rises to 12 in 0.5 s, then returns to 7 over 10 s.
			nitroTween = DOVirtual.Float (speedRoad, maxRoadSpeed, 0.1F, UpdateSpeed).OnComplete (() => {
				nitroTween = DOVirtual.Float (speedRoad, statRoadSpeed, 10, UpdateSpeed).SetDelay (0.1f).OnComplete (() => {					
				});				
			});
			waterTween = DOVirtual.Float (speedWater, 12, 0.5F, UpdateSpeedWater).OnComplete (() => {
				waterTween = DOVirtual.Float (speedWater, 7, 10, UpdateSpeedWater).SetDelay (0.1f);
			});
			dog.Nitro(6);
			DestroyAndFx (ObstacleObject, false);
			break;
		case "horizontalObstacles2":
			AudioController.PlaySound ("ddlup");
			nitroTween.Kill ();
			waterTween.Kill ();
			dog.NitroOff ();
			// A softer hit than a solid obstacle: road speed drops to 2 and water speed to 4
			// instead of 0 and 2, then both ramp back over 5 s.
			speedRoad = 2;
			speedWater = 4;
			DOVirtual.Float (speedWater, 7, 5, UpdateSpeedWater).SetDelay (0F);
			SpeedChange (statRoadSpeed, 2, 0);
			dog.Walk ();
			break;
		}

	}

	void AddParts ()
	{
		countParts++;
		countPartsText.text = countParts + "/" + maxCountParts;
		if (countParts >= maxCountParts && !isEnd) {
			isEnd = true;
			EndLocation ();
		}
	}

	/// <summary>
	/// Plays the finish effect and stops the timer, then after 2 s loads the scene for skins 0, 1
	/// or 2. Any other skin value loads no scene.
	/// </summary>
	void EndLocation ()
	{
		finishEfects.gameObject.SetActive (true);
		finishEfects.Play ();
		panelPause.SetActive (false);
		timer.StopTimer();
		DG.Tweening.TweenCallback callback = delegate () {
			switch (numSelectSkin) {
			case 0:
				SceneLoader.Instance.SwitchToScene (SceneLoader.Scenes.AccidentLocation, SceneLoader.TransitionMethod.Default, -1);
				break;
			case 1:
				SceneLoader.Instance.SwitchToScene (SceneLoader.Scenes.MechanismsLocation, SceneLoader.TransitionMethod.Default, -1);
				break;
			case 2:
				SceneLoader.Instance.SwitchToScene (SceneLoader.Scenes.Pipelines, SceneLoader.TransitionMethod.Default, -1);
				break;
			}
		};

		DOVirtual.DelayedCall(2F, callback);
	}

	void Update ()
	{		
		// dog.Process runs before the segments move each frame. The arrow keys only call
		// ChekLineRoadCar, which ignores input until startGenerate is set.
		dog.Process ();
		numSegment = Looper (segments [0], segments [1], speedRoad, numSegment);
		if (numSelectSkin == 2) {
			numWater = Looper (waters [0], waters [1], speedWater, numWater, true);
		}
		if (Input.GetKeyDown (KeyCode.DownArrow)) {
			ChekLineRoadCar (1);
		}
		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			ChekLineRoadCar (-1);
		}
	}

}
