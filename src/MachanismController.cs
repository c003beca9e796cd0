/*
 * Runs the gear-and-wire mechanism as a scene singleton. Start hides every SetWire, shows set 0
 * with a running timer or set 1 without one, and initialises it. GearObject spawns and releases a
 * dragged gear through Create and ReleaseGear, while Update moves that gear by the input delta and
 * snaps it into a matching free GearWheel, which can start a chain of spinning slots. The first
 * successful Win moves the horizontal area and starts the big wheel; the next one shows a random
 * result scene and the finish table.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MachanismController : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; GearObject, GearWheel and Wire call the controller through it.
    /// </summary>
    public static MachanismController Instance;

    public Transform horisontalArea;

    public GameObject obj; // Префаб трубы
    public Transform setTube; // Контейнер для труб
    public SetWire[] arraySetWire; // Массив контейнеров труб
    public int levelNum; // Номер текущего контейнера для труб

    public GameObject gameArea;
    public WinTable finishTable;

    public int level;

    public GameObject selectGearWheel;

    public GearWheel[] gearObjects;

    public GameObject[] gearPrefabs;


    private Vector3 tmp;

    public Timer timer;

    public GameObject panelPause;

    public GameObject[] setResultScenes;

    public AnimationControllerBridge brigAnimation;


    public GameObject helper;
    /// <summary>
    /// True once the Mechanism_helper key exists, which the final Win writes; from then on hints
    /// stay hidden.
    /// </summary>
    private bool helperIsDeActive;
    public bool HelperIsDeActive
    {

        get
        {

            return helperIsDeActive;

        }

    }

    public GameObject helper_swap;
    /// <summary>
    /// Set at the end of Start; while it is true, placing any gear hides the swap hint.
    /// </summary>
    public bool helper_swapFlag;


    public RotateGearWheel wheel;
    public AudioSource gearRoattion;
    // Константа для каждого превьюшного масштаба экрана. Рассчитывается отношением размера трубы
    // к размеру экрана в ед. unity
    private float krfl = 1.33f;

    void Awake()
    {

        Instance = this;
    }

    private void HelperInit()
    {


        if (PlayerPrefs.HasKey("Mechanism_helper"))
        {

            helperIsDeActive = true;

        }
        else
        {

            helperIsDeActive = false;

        }

    }


    // определяет необходимость включения хелпера для положения первой трубы
    public void HelperEnabled(bool enable, Vector2 position)
    {
        // Once the helper key exists, show requests only hide the hint. Any other call sets the
        // hint's visibility and places it half a unit below position, e.g. (2, 1) puts it at (2,
        // 0.5).
        if (enable && helperIsDeActive)
        {

            helper.SetActive(false);

        }
        else
        {

            helper.SetActive(enable);
            helper.transform.position = (position + Vector2.up * -0.5f);

        }


    }

    public void Init()
    {

        arraySetWire[levelNum].Init();

        AudioController.PlaySound("ElectricMusic");

        AudioController.PlayMusic("tube", null);



		// The swap hint appears only until the helper key has been saved.
		if (!helperIsDeActive)
		{

			helper_swap.SetActive (true);

		}
		else 
		{

			helper_swap.SetActive (false);

		}
      
    }

    public void Win()
    {

        // Nothing happens until every wire in the current set reports state 0; SetWire.Win then
        // also swaps the wire visuals.
        if (arraySetWire[levelNum].Win())
        {


            // At level 0 the area slides after 5 s, the wheel spins with a looping sound, and
            // level becomes 1, so the next successful call ends the game.
            if(level == 0)
            {

                horisontalArea.DOMoveX(-19f, 2f).SetDelay(5f);

                wheel.StartRotate();

                AudioController.PlayStream(gearRoattion, gearRoattion.clip, true);

                level++;

                AudioController.PlaySound("din");

			}
			else
			{

                panelPause.SetActive(false);

                // The int overload of Random.Range excludes the upper bound, so any index of
                // setResultScenes can come up.
                int randomScen = Random.Range(0, setResultScenes.Length);
                setResultScenes[randomScen].SetActive(true);

                timer.StopTimer();

                // Writing this key makes HelperInit turn hints off on later loads.
                PlayerPrefs.SetInt("Mechanism_helper", 0);


                // The area drops after a 5 s delay and a 2 s move; the finish table then waits a
                // further 5 s before rising.
                gameArea.transform.DOMoveY(-11, 2f).SetDelay(5f).OnComplete(() =>
                        {

                            // Only result scene index 1 also plays brigAnimation.
                            if (randomScen ==1 )
                            {

                                brigAnimation.PlayAnimation();

                            }
                            finishTable.OpenTable(5);
  
                        }).SetLink(gameObject);



            }

        }

    }

    void Start()
    {

        for(int i = 0; i < arraySetWire.Length; i++)
        {

            arraySetWire[i].gameObject.SetActive(false);

        }




        HelperInit();


        bool timerIsActive = false;

		// With no timer flag in BufferManager, the timer stays off.
		if (BufferManager.GetVar(BufferManager.Vars.timer) != null)
		{

			timerIsActive = (bool)BufferManager.GetVar(BufferManager.Vars.timer);

		}


		if (timerIsActive)
		{


			timer.Init();
			timer.StartTimer();
			// Timed runs use the first wire set and untimed runs the second, so arraySetWire needs
			// at least two entries.
			levelNum = 0;

		}
		else
		{

			levelNum = 1;
			timer.gameObject.SetActive(false);
		}



        
        arraySetWire[levelNum].gameObject.SetActive(true);

       Init();


        // Set after Init, so gear placements from now on hide the swap hint.
        helper_swapFlag = true;

    }

    // Создание объекта на сцене 
    public void Create(int num, Vector2 position)
    {

        // Only the latest spawned gear is kept; Update drags it and ReleaseGear destroys it.
        selectGearWheel = Instantiate(gearPrefabs[num], position, Quaternion.identity) as GameObject;

    }

    // Удаление объекта на сцене
    public void ReleaseGear()
    {

        Destroy(selectGearWheel);

    }

    void Update()
    {

        // Unity's bool conversion is false for null or destroyed objects, so dragging stops after
        // a release or a placement.
        if (selectGearWheel)
        {


            tmp = InputManager.Instance.GetDeltaPosition();
            selectGearWheel.transform.Translate(tmp);




            for (int i = 0; i < gearObjects.Length; i++)
            {

                // Compares the gear's localPosition with each slot's world position. Within 0.5
                // units and with the same tag, an unfilled slot takes the gear.
                if (Vector2.Distance(selectGearWheel.transform.localPosition, gearObjects[i].gameObject.transform.position) <= 0.5f)
                {

                    if (selectGearWheel.tag == gearObjects[i].gameObject.tag)
                    {

                        if (!gearObjects[i].IsReady)
                        {

							AudioController.PlaySound("din");

							if (helper_swapFlag)
							{
								helper_swap.SetActive (false);
							}


                            gearObjects[i].IsReady = true;

                            // The dragged copy is removed and the slot shows its own static sprite
                            // instead.
                            Destroy(selectGearWheel);

                            gearObjects[i].Activate();

                            // A slot spins only if the previous slot already spins, and then it
                            // also starts every following filled slot up to the first empty one.
                            // Example: slots 0 and 1 spin, 2 is empty and 3 is filled; filling 2
                            // starts both 2 and 3.
                            if (gearObjects[i - 1].IsRotate)
                            {

                                gearObjects[i].Enable();

                                gearObjects[i].IsRotate = true;

                                for (int j = i + 1; j < gearObjects.Length; j++)
                                {

                                    if (gearObjects[j].IsReady)
                                    {

                                        gearObjects[j].Enable();

                                        gearObjects[j].IsRotate = true;


                                    }
                                    else
                                    {

                                        break;

                                    }

                                }

                            }

                        }
                    }

                }

            }
        }

    }


}
