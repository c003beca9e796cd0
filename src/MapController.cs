/*
 * Runs the garage map. Init resets the UI, starts the dog, and randomises which three points
 * appear and with what sprite and type. OpenMap arms the points, and SelectMap marks the map open.
 * SelectPoint moves the pointer and reveals Go. Go stores the chosen type and closes with
 * animation 2.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class MapController : MonoBehaviour
{
    public static MapController Instance;
    public Transform pointer;

    public AnimationsMaps mapsAnim;
    public GameObject btnBack;
    public GameObject btnGo;
    public PointEvent[] points;
    public DogAnimationcontroller dog;
    public Sprite[] spritesMapPoints;

    private GameObject selectPoint;
    public bool isOpen;
    private int numSelectionPoint;
    
    public GameObject helper;
    private bool helperIsDeActive;
    public ParticleSystem FXEnd;

    private void Awake()
    {
        Instance = this;
        
    }
    public bool IsOpen
    {
        get { return isOpen; }
    }
    public bool HelperIsDeActive
    {
        get { return helperIsDeActive;}
    }

    /// <summary>
    /// Any stored Garage_helper key, whatever its value, means the hints are off; Go writes that
    /// key.
    /// </summary>
    private void HelperInit()
    {
        if (PlayerPrefs.HasKey("Garage_helper")){
            helperIsDeActive = true;
        }
        else{
            helperIsDeActive = false;
        }
    }

    public void Init()
    {
        HelperInit();
        
        FXEnd.Stop();
        helper.SetActive(false);
        pointer.gameObject.SetActive(false);
        btnBack.SetActive(false);
        btnGo.SetActive(false);
        mapsAnim.PlayAnimation(0);
        selectPoint = null;
        dog.Init();
        PointsInit();
    }

    void PointsInit()
    {
        // The shuffle reorders the serialized array itself, so each Init changes which three
        // points come first and are used.
        points = ShufflePoints(points);
        int randomNumber;
        for (int i = 0; i < 3; i++)
        {
            // Integer Random.Range excludes the max, so the value is 0, 1 or 2; it indexes
            // spritesMapPoints and becomes the point's type.
            randomNumber = Random.Range(0, 3);
            points[i].Init(spritesMapPoints[randomNumber], randomNumber);
        }
    }
    public void HelperActive()
    {
        if (!helperIsDeActive)
        {
            helper.SetActive(true);
        }
    }

    public void HelperDeActive()
    {
        helper.SetActive(false);
    }
    /// <summary>
    /// Swaps each index with a random index anywhere in the array, in place, and returns that same
    /// array.
    /// </summary>
    public PointEvent[] ShufflePoints(PointEvent[] deck)
    {
        for (int i = 0; i < deck.Length; i++)
        {
            PointEvent temp = deck[i];
            int randomIndex = Random.Range(0, deck.Length);
            deck[i] = deck[randomIndex];
            deck[randomIndex] = temp;
        }
        return deck;
    }

    public void SelectPoint(GameObject point, int num)
    {
        
        if (isOpen)
        {        
            // Tapping the already selected point again does nothing. A new point clears all hints
            // and hides Go until the 0.3 s pointer move completes.
            if (selectPoint != point)
            {
                for (int i = 0; i < 3; i++)
                {
                    points[i].HelperMap(false);
                }
                
                selectPoint = point;
                numSelectionPoint = num;
                btnGo.SetActive(false);
                AudioController.PlaySound("focus");
                pointer.DOMove(point.transform.position, .3f).OnComplete(delegate () { btnGo.SetActive(true); });

            }
        }
    }

    public void OpenMap()
    {
        helper.SetActive(false);
        // Arms the points but does not set isOpen, so SelectPoint ignores taps until SelectMap
        // runs.
        mapsAnim.PlayAnimation(1);

        for (int i = 0; i < 3; i++)
        {
            points[i].IsReady = true;
        }

    }

    /// <summary>
    /// Sets isOpen, which SelectPoint requires, and shows hints on the three points while the
    /// helper is still active.
    /// </summary>
    public void SelectMap()
    {
        isOpen = true;
        pointer.gameObject.SetActive(true);
        btnBack.SetActive(true);

        for (int i = 0; i < 3; i++)
        {
            if (!helperIsDeActive)
            {
                points[i].HelperMap(true);

            }
        }

    }

    public void Go()
    {
        // The value is irrelevant, since HelperInit only checks that the key exists.
        PlayerPrefs.SetInt("Garage_helper", 0);
        
        for (int i = 0; i < 3; i++)
        {
            points[i].HelperMap(false);
        }

        
        AudioController.PlaySound("robot");
        // numSelectionPoint holds the type of the last selected point, from 0 to 2.
        BufferManager.SetVar(BufferManager.Vars.NumberSelectSkin, numSelectionPoint);
        CloseMap(2);
    }

    /// <summary>
    /// Clears the selection and disarms the three points, so taps are ignored until OpenMap runs
    /// again.
    /// </summary>
    public void CloseMap(int numNextAnimation)
    {
        isOpen = false;
        selectPoint = null;
        pointer.gameObject.SetActive(false);
        btnBack.SetActive(false);
        btnGo.SetActive(false);

        mapsAnim.PlayAnimation(numNextAnimation);

        for (int i = 0; i < 3; i++)
        {
            points[i].IsReady = false;
            points[i].HelperMap(false);
        }

    }

    public void PlayLostAnimation()
    {
        dog.PlayLostAnimation();
    }
    
}
