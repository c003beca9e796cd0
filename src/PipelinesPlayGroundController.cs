/*
 * Runs the pipe puzzle as a scene singleton. Start hides every SetTube, plays music, shows set 0
 * with a running timer or set 1 without one, initialises it and stops the fountains. Win requires
 * every tube of the current set to have state 0. It then saves the helper key, stops the timer and
 * lowers the game area, after which water plays, the fountains start and the finish table opens.
 */
using UnityEngine;
using DG.Tweening;

public class PipelinesPlayGroundController : MonoBehaviour {


    public static PipelinesPlayGroundController Instance;

    public GameObject obj; // Префаб трубы
    public Transform setTube; // Контейнер для труб
    public SetTube[] arraySetTube; // Массив контейнеров труб
    public int levelNum; // Номер текущего контейнера для труб

    public ParticleSystem[] fxFontan;

    public GameObject gameArea;
    public WinTable finishTable;

    public GameObject panelPause;


    public Timer timer;



    public GameObject helper;
    private bool helperIsDeActive;
    public bool HelperIsDeActive
    {

        get
        {

            return helperIsDeActive;

        }

    }

    public AudioSource water;

    // Константа для каждого превьюшного масштаба экрана. Рассчитывается отношением размера трубы
    // к размеру экрана в ед. unity
    private float krfl = 1.33f;

    void Awake()
    {

        Instance = this;

    }

    private void HelperInit()
    {


        if (PlayerPrefs.HasKey("Pipelines_helper"))
        {

            helperIsDeActive = true;

        }
        else
        {

            helperIsDeActive = false;

        }

    }

    /// <summary>
    /// Lays out an 8 by 8 grid under setTube with krfl spacing. Column i sits at x = i*1.33 - 4.7
    /// (from -4.7 to about 4.61), and row j at y = j*1.33 - 3.96 (from -3.96 to about 5.35).
    /// </summary>
    private void CreateMatrix()
    {

        GameObject newObj;

        for (int i = 0; i < 8; i++)
        {

            for (int j = 0; j < 8; j++)
            {

                newObj = (GameObject)Instantiate(obj, new Vector2(i * krfl - 4.7f, j * krfl - 3.96f), Quaternion.identity);
                newObj.transform.parent = setTube;

            }

        }

    }

    public void Init()
    {


        arraySetTube[levelNum].Init();

    }


    public void Win()
    {

        if (arraySetTube[levelNum].Win())
        {


            // Saving the key makes HelperInit hide hints on the next load.
            PlayerPrefs.SetInt("Pipelines_helper", 0);


            panelPause.SetActive(false);


            timer.StopTimer();


            // The water loop and fountains wait for the 2 s drop, and the table then opens after a
            // further 2 s delay.
            gameArea.transform.DOMoveY(-10, 2f).OnComplete(() =>
               {


				   AudioController.PlayStream(water,null,true);

                   for (int i = 0; i<fxFontan.Length;i++)
                   {

                       fxFontan[i].Play();

                   }

                   finishTable.OpenTable(2);
              
               }).SetLink(gameObject);

        }

    }

    // определяет необходимость включения хелпера для положения   трубы
    public void HelperEnabled(bool enable, Vector2 position)
    {

        // Same rule as the mechanism: once the key exists, show requests hide the hint; otherwise
        // it moves half a unit below position.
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

    void Start()
    {

        for (int i = 0; i < arraySetTube.Length; i++)
        {

            arraySetTube[i].gameObject.SetActive(false);

        }

       	HelperInit();




       AudioController.PlayMusic("tubeMusic", null);
		

		bool timerIsActive = false;

		if (BufferManager.GetVar (BufferManager.Vars.timer) != null)
		{

			timerIsActive = (bool)BufferManager.GetVar (BufferManager.Vars.timer);

		}


		// Timed runs use set 0 and untimed runs set 1, so arraySetTube needs two entries.
		if (timerIsActive)
		{
			

			timer.Init ();
			timer.StartTimer ();
			levelNum = 0;

		}
		else
		{

			levelNum = 1;
			timer.gameObject.SetActive(false);
		}

        arraySetTube[levelNum].gameObject.SetActive(true);

        Init();

        // Stopped here so the fountains only play from Win.
        for (int i = 0; i<fxFontan.Length; i++)
        {

            fxFontan[i].Stop();

        }


    }
    void Update()
    {
    }
}
