/*
 * Runs one round. Start places the car, character and finish from a Level, or in free mode at one
 * of four random spots with 120 s, then clears the static outcome flags. Update runs pickup,
 * drop-off and the countdown, and ends the round once on a crash, a hit pedestrian, a timeout or
 * no pickup within 100 s. Other scripts raise the static flags, and completion pays money and
 * marks the level done in PlayerPrefs.
 */
using System;
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

    public GameObject[] cars;
    public GameObject control,gameOver,missionCompleted;
    public RectTransform rectTime;
    public UnityEngine.UI.Text[] finishText;
    public UnityEngine.UI.Text timeTxt;
    public GameObject finish;
    public UnityEngine.UI.Text gameOverText;

    /// <summary>
    /// These flags are set by CarCrash and others and outlive scene reloads, so Start resets them
    /// every round.
    /// </summary>
    public static bool isMissionCompleted, isTimeOver, isCrashed, hitCharacter, freeRide;

    /// <summary>
    /// gameOverCheck lets GameOver fire only once. blockTrip stays true until a passenger gets in
    /// and drives the 100-second fail.
    /// </summary>
    bool gameOverCheck = true, blockTrip = true;

    int carIndex;
    GameObject currentCar, currentCarInteractionTrigger;
    Level level;
    Character character;

    TimeSpan ts;
    string timeText;
    float time;

    public static bool passengerOn;
    bool checkOnce;

    public static BusDoorControl doorControl;

    public static bool isGameOver = false;
    static GameManager _I;

    // Use this for initialization
    void Start () {
        level = FindObjectOfType<Level>();
        finish = GameObject.FindGameObjectWithTag("finish");
        character = FindObjectOfType<Character>();
        carIndex = PlayerPrefs.GetInt("car",0);
        currentCar = cars[carIndex];
        // The car's "SitStart" child stays hidden until FinishOn calls OpenInteractionTrigger.
        currentCarInteractionTrigger = currentCar.transform.FindChild("SitStart").gameObject;
        currentCarInteractionTrigger.SetActive(false);
        cars[carIndex].SetActive(true);

        if (level != null)
        {
            freeRide = false;
            time = level.levelTime;

            finish.transform.position = level.getInPosition.position;
            currentCar.transform.position = level.carPosition.position;
            character.transform.parent.position = level.characterPosition.position;

            finish.transform.rotation = level.getInPosition.rotation;
            currentCar.transform.rotation = level.carPosition.rotation;
            character.transform.parent.rotation = level.characterPosition.rotation;
        }
        else if(MainMenu.FreeMode)
        {
            freeRide = true;
            time = 120f;
            LeanTween.moveX(rectTime, 40f, 1f);


            // The integer Random.Range excludes its upper bound, so only cases 0 to 3 occur.
            switch (UnityEngine.Random.Range(0, 4))
            {
                case 0:
                    currentCar.transform.position = new Vector3(-114f, -17f, -7f);
                    currentCar.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
                break;

                case 1:
                    currentCar.transform.position = new Vector3(755f, -17f, 400f);
                    currentCar.transform.rotation = Quaternion.Euler(0f, -135f, 0f);
                break;

                case 2:
                    currentCar.transform.position = new Vector3(355f, -17f, 430f);
                    currentCar.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
                break;

                case 3:
                    currentCar.transform.position = new Vector3(240f, -17f, -216f);
                    currentCar.transform.rotation = Quaternion.Euler(0f, 270f, 0f);
                break;

                default:
                    currentCar.transform.position = new Vector3(447f, -17f, 53f);
                    currentCar.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                break;

            }            

        }

        isTimeOver = false;
        isGameOver = false;
        isCrashed = false;
        isMissionCompleted = false;
        passengerOn = false;
        gameOverCheck = true;
        hitCharacter = false;
        blockTrip = true;
    }
	
	// Update is called once per frame
	void Update () {
        // In level mode the clock runs only after the passenger boards, and in free mode it always
        // runs.
        if (!MainMenu.FreeMode)
        {
            if (!passengerOn)
            {
                PassengerGetIn();
            }
            else
            {
                StartTime();
                PassengerGetOut();
            }
        }
        else
        {
            StartTime();
        }

        if (gameOverCheck && !isMissionCompleted)
        {
            // A hit pedestrian is checked first, then a crash, then timeout, and both collision
            // cases show "Crashed".
            if (isTimeOver || isCrashed || hitCharacter)
            {
                if (hitCharacter)
                {
                    GameOver("Crashed");
                }
                else if (isCrashed)
                {
                    GameOver("Crashed");
                }
                else
                {
                    GameOver("Time is up");
                }
                gameOverCheck = false;
            }
            else if(Time.timeSinceLevelLoad > 100f && !freeRide && blockTrip)
            {
                GameOver("Failed \n Find the passenger");
                gameOverCheck = false;
            }
        }
    }

    /// <summary>
    /// Looks up the instance lazily and caches it. Unity's null check on a destroyed object makes
    /// it search again after a scene change.
    /// </summary>
    public static GameManager I
    {
        get
        {
            if(null == _I)
            {
                _I = FindObjectOfType<GameManager>();
            }
            return _I;
        }
    }

    public static void OpenInteractionTrigger()
    {
        I.currentCarInteractionTrigger.SetActive(true);
    }

    void GameOver(string reason)
    {
        Reset();
        isGameOver = true;
        gameOver.SetActive(true);
        gameOverText.text = reason;
    }

    void MissionCompleted()
    {
        Reset();
        float LevelFinishScore =0f;
        float TimeLeftScore = 0f;
        int money = PlayerPrefs.GetInt("money");
        int total = 0;
        finish.SetActive(false);
        isMissionCompleted = true;
        missionCompleted.SetActive(true);
        // A first clear pays 200 plus 100 for each multiple of 10 below LevelIndex. For LevelIndex
        // 25 that is i = 10 and 20, giving 400. A replay pays 0 here.
        if (PlayerPrefs.GetInt("level_" + LevelSelect.LevelIndex, 0) != 0)
        {
            LevelFinishScore = 0f;
        }
        else
        {
            LevelFinishScore = 200f;
            for (int i = 1; i < LevelSelect.LevelIndex; i++)
            {
                if (i % 10 == 0)
                {
                    LevelFinishScore += 100f;
                }
            }
        }
        // Adds 50 when more than 20 s remain. A first clear of level 25 with 30 s left pays 450 in
        // total.
        if (time > 20f)
        {
            TimeLeftScore = 50f;
        }
        else
        {
            TimeLeftScore = 0f;
        }

         total = (int)LevelFinishScore + (int)TimeLeftScore;

        finishText[0].text = "" + LevelFinishScore;
        finishText[1].text = "" + TimeLeftScore;
        finishText[2].text = "" + total;
        
        PlayerPrefs.SetInt("level_" + LevelSelect.LevelIndex,1);

        PlayerPrefs.SetInt("money",money+total);
    }

    void PassengerGetIn()
    {
        // Needs the car stopped with both stop-zone halves set and the character inside its
        // trigger. doorControl is static and must already be assigned.
        if (FinishOn.finishFront && FinishArka.finishBack && CharacterInteraction.isInsideTrigger)
        {
            Debug.Log("Kapı animasyonu oynat");
            doorControl.Event_OpenDoor();
            Reset();
            blockTrip = false;
            // Moves the same finish object to the drop-off point, so the next stop there counts as
            // drop-off.
            finish.transform.position = level.getOutPosition.position;
            finish.transform.rotation = level.getOutPosition.rotation;

            StartCoroutine(ToggleControl());
            passengerOn = true;

            if (character.interaction.closestInteractiveObject)
            {
                character.StartGoToInteraction(character.interaction.closestInteractiveObject);
            }
        }
    }

    void PassengerGetOut()
    {
        // checkOnce only turns true after ToggleControl's 3-second wait, so drop-off cannot
        // trigger at the pickup point and triggers only once.
        if (FinishOn.finishFront && FinishArka.finishBack && Character.isInsideCar && checkOnce)
        {
            checkOnce = false;          
            character.InterruptInteraction();
            if (!isTimeOver)
            {
                MissionCompleted();
            }
        }
    }

    /// <summary>
    /// Hides controls and zeroes steering and pedal inputs, so the car cannot keep driving under a
    /// menu.
    /// </summary>
    void Reset()
    {
        control.SetActive(false);
        Steering.wheelAngle = 0f ;
        Steering.wheelBeingHeld = false;
        EVP.VehicleStandardInput.gaz = 0;
        EVP.VehicleStandardInput.fren = 0;
        EVP.VehicleStandardInput.elFreni = 0;
    }

    /// <summary>
    /// Example: time 75.4 shows "01:15". The last frame can push time slightly below 0, and the
    /// next frame sets isTimeOver.
    /// </summary>
    void StartTime()
    {
        if(time > 0f)
        {
            time -= Time.deltaTime;

            ts = TimeSpan.FromSeconds(time);
            timeText = string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);

            timeTxt.text = timeText;
        }
        else
        {
            isTimeOver = true;
        }
    }

    // wait for 3 seconds
    IEnumerator ToggleControl()
    {
        yield return new WaitForSeconds(3f);
        // A game over during the wait keeps the controls hidden.
        if (isGameOver == false) { 
            control.SetActive(true);
            LeanTween.moveX(rectTime, 40f, 1f);
            checkOnce = true;
        }
    }


}
