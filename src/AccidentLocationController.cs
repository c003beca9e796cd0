/*
 * Runs the car-repair scene: the parts of two cars go into one shuffled list, and the player drags
 * each part back onto a matching point on its own car. Start reads the timer flag and car indices
 * from BufferManager, shows only the two chosen cars and registers their parts. Part touch
 * handlers set SelectPart, and Update then moves that part by the input delta and snaps it into
 * place when it is close enough. After five idle seconds, a looping tween makes the first unplaced
 * part and its point blink. Placing the last part calls Win, which drives both cars off screen and
 * opens the table.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;
using Spine;
using Spine.Unity;


public class AccidentLocationController : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake only when empty, so the first instance is kept; Part calls into it on
    /// every touch.
    /// </summary>
    public static AccidentLocationController Instance;

    public Car[] cars;
    /// <summary>
    /// Indices into cars for the two active cars; the defaults 0 and 1 are used only when
    /// BufferManager holds no numCar0.
    /// </summary>
    public int numSckin1;
    public int numSckin2 = 1;

    public List<Part> parts;
    public Part selectPart;

    public int countPartsInPlace;
    public WinTable table;
    public Timer timer;
    public GameObject panelPause;
    private bool helperIsDeActive;
    private float timeRect;
    private Tweener tweenHelp;
    /// <summary>
    /// Car index of the part being dragged; Update searches only this car's partPoints.
    /// </summary>
    private int numSelectCar;
    private int numselectPoint;
    public GameObject helper;
    private Vector3 tmp;
    private SpriteRenderer spriteR;

    private void Awake() {
        if(!Instance)Instance = this;
    }

    /// <summary>
    /// Setting null ends the drag but leaves numSelectCar as it was; Update ignores it while
    /// selectPart is null.
    /// </summary>
    public Part SelectPart {
        set {
            selectPart = value;
            if(selectPart) {
                numSelectCar = selectPart.NumCar;
            }
            
        }
    }

    /// <summary>
    /// The key is written by Win, so the helper hand appears only until the scene has been won
    /// once.
    /// </summary>
    private void HelperInit() {
        if(PlayerPrefs.HasKey("Accident_helper")) {
            helperIsDeActive = true;
        }
        else {
            helperIsDeActive = false;
        }
    }
    private void Start() {
        AudioController.PlayMusic("accident");

        // Start of the idle period; Update starts the hint after 5 seconds without dragging.
        timeRect = Time.time;
        HelperInit();

        
        bool isTimer = false;
        // A missing timer value counts as false, so the timer object is hidden.
        if(BufferManager.GetVar(BufferManager.Vars.timer) != null) {
            isTimer = (bool)BufferManager.GetVar(BufferManager.Vars.timer);
        }
        if(isTimer) {
            timer.Init();
            timer.StartTimer();
        }
        else {
            timer.gameObject.SetActive(false);
        }
        // Only numCar0 is checked for null; numCar1 is cast unchecked, so it must be stored
        // whenever numCar0 is.
        if(BufferManager.GetVar(BufferManager.Vars.numCar0) != null) {
            numSckin1 = (int)BufferManager.GetVar(BufferManager.Vars.numCar0);
            numSckin2 = (int)BufferManager.GetVar(BufferManager.Vars.numCar1);
        }

        // Every car is hidden first so that only the two chosen ones show.
        for(int i = 0; i < cars.Length; i++) {
            cars[i].gameObject.SetActive(false);
        }

        if(!helperIsDeActive) {
            helper.SetActive(true);
        }
        else {
            helper.SetActive(false);
        }

        cars[numSckin1].gameObject.SetActive(true);
        cars[numSckin2].gameObject.SetActive(true);
        // The negative x scale mirrors the second car so the two face each other.
        cars[numSckin2].gameObject.transform.localScale = new Vector2(-1, 1);
        // Init stores each part's car index and its index in that car's parts array; HelpActivate
        // later uses that index into partPoints, so parts[i] is taken to match partPoints[i].
        for(int i = 0; i < cars[numSckin2].parts.Length; i++) {
            cars[numSckin2].parts[i].Init(numSckin2, i);
            parts.Add(cars[numSckin2].parts[i]);
        }
        for(int i = 0; i < cars[numSckin1].parts.Length; i++) {
            cars[numSckin1].parts[i].Init(numSckin1, i);
            parts.Add(cars[numSckin1].parts[i]);
        }

        // After shuffling, the helper hand is placed one unit below whichever part ends up first
        // in the list.
        parts = ShufflePoints(parts);
        for(int b = 0; b < parts.Count; b++) {
            parts[b].Sorting(b);
            helper.transform.position = parts[0].transform.position+Vector3.up*-1;
        }
    }
    /// <summary>
    /// Swaps each position with a random position anywhere in the list, working in place; it
    /// returns the same list. Example with 3 parts: at i=0 with a random value of 2, elements 0 and
    /// 2 swap.
    /// </summary>
    public List<Part> ShufflePoints(List<Part> deck) {
        for(int i = 0; i < deck.Count; i++) {
            Part temp = deck[i];
            int randomIndex = Random.Range(0, deck.Count);
            deck[i] = deck[randomIndex];
            deck[randomIndex] = temp;
        }
        return deck;
    }
    public void HelperDeactive() {
        helper.SetActive(false);
    }

    /// <summary>
    /// After a 1 s delay, car one moves to (-3, -3.3) over 1 s. Car two then drives to x=20 after a
    /// further 0.2 s, while car one backs off to x=-20 with an InBack ease; the table opens when
    /// car one's move ends.
    /// </summary>
    public void Win() {
        PlayerPrefs.SetInt("Accident_helper", 0);
        panelPause.SetActive(true);

        cars[numSckin1].FinishAnimation();
        cars[numSckin2].FinishAnimation();

        // Raises car one's parts to order 10 and its frame to 9, so it draws above car two while
        // the cars drive off.
        cars[numSckin1].UpSortingLayer(10);
        timer.StopTimer();
        AudioController.PlaySound("engine");
        cars[numSckin1].transform.DOMove(new Vector2(-3f, -3.3f), 1).SetDelay(1).OnComplete((() =>{
            AudioController.PlaySound("engine");
            cars[numSckin2].transform.DOMoveX(20, 1.5f).SetDelay(0.2f);
            cars[numSckin1].transform.DOMoveX(-20, 1.5f).SetEase(Ease.InBack).OnComplete((() =>{
                table.OpenTable(1);
            }));
        }));
    }

    /// <summary>
    /// Receives values from 0 to 20 over 3 s; the outlines are on when the floored value divides by
    /// 3 (0, 3, 6, ... 18). This gives seven short flashes per loop, for example on at 3.5 and off
    /// at 4.2.
    /// </summary>
    private void UpdateValue (float val) {
        if(Mathf.FloorToInt(val) % 3 == 0) {
            parts[numHelpPart].Contour.enabled = true;
            cars[numHelpCAr].partPoints[numHelpPart_fo].Contour.enabled = true;
        }
        else {
            parts[numHelpPart].Contour.enabled = false;
            cars[numHelpCAr].partPoints[numHelpPart_fo].Contour.enabled = false;
        }
    }

    /// <summary>
    /// Set by HelpActivate; read by UpdateValue and by Update to switch the outlines off after a
    /// snap.
    /// </summary>
    private int numHelpPart;
    private int numHelpCAr;
    private int numHelpPart_fo;

    private bool helpActive;
    /// <summary>
    /// The tween loops forever (-1) and is stopped only by the Kill call in Update after a
    /// successful snap.
    /// </summary>
    private void HelpActivate(int num, int numCar, int numPart) {
        numHelpPart = num;
        numHelpCAr = numCar;
        numHelpPart_fo = numPart;
        tweenHelp = DOVirtual.Float(0f, 20f, 3f, UpdateValue).SetEase(Ease.Linear).SetDelay(0).SetLoops(-1);
    }

    private void Update() {
        // The hint is started only once until a part is placed, because helpActive blocks this
        // block from running again; the chosen part is the first in shuffled order that is not
        // ready.
        if(Time.time-timeRect >= 5 && !helpActive) {
            for(int i = 0; i < parts.Count; i++) {
                if(!parts[i].IsReady) {
                    HelpActivate(i, parts[i].NumCar, parts[i].NumPart);
                    helpActive = true;
                    break;
                }
            }
        }
        if(selectPart) {
            // Resetting on every dragging frame keeps the hint from starting while the player is
            // active.
            timeRect = Time.time;
            tmp = InputManager.Instance.GetDeltaPosition();
            selectPart.transform.Translate(tmp);
            for(int i = 0; i < cars[numSelectCar].partPoints.Length; i++) {
                // A snap requires three things: distance of at most 0.7 units, the same GameObject
                // name as the point, and a point not yet filled. Only points on the dragged part's
                // own car are tested.
                if(Vector2.Distance(selectPart.transform.position, cars[numSelectCar].partPoints[i].gameObject.transform.position) <= 0.7f
                    && selectPart.gameObject.name == cars[numSelectCar].partPoints[i].gameObject.name && cars[numSelectCar].partPoints[i].IsReady == false) {
                    selectPart.transform.gameObject.GetComponent<Part>().IsReady = true;
                    cars[numSelectCar].partPoints[i].IsReady = true;
                    selectPart.transform.position = cars[numSelectCar].partPoints[i].gameObject.transform.position;
                    // Whichever pair the hint was blinking is switched off, even when the placed
                    // part is a different one.
                    if(helpActive) {
                        parts[numHelpPart].Contour.enabled = false;
                        cars[numHelpCAr].partPoints[numHelpPart_fo].Contour.enabled = false;
                    }
                    helpActive = false;
                    tweenHelp.Kill();
                    timeRect = Time.time;
                    AudioController.PlaySound("Constructions2");
                    // IsActive false makes Part ignore later touches, and order 5 is kept because
                    // Part skips its sorting restore for inactive parts.
                    selectPart.IsActive = false;
                    selectPart.NumSort = 5;
                    // Clearing the selection ends the drag at once, even though the finger may
                    // still be down.
                    selectPart = null;
                    countPartsInPlace++;
                    // The win needs every part of both cars placed, since parts holds both cars'
                    // parts.
                    if(countPartsInPlace >= parts.Count) {
                        Win();
                    }
                    break;
                }
            }
        }
    }
}
