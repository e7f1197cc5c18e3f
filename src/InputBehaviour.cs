/*
 * Turns the player left or right from touches on UI areas tagged TurnLeft or TurnRight, or from
 * the arrow keys. It steps the beam colour through 0 to 3 and announces each change on
 * ChangeColorEvent. Input is read only between the start-game and game-over events. A touch on a
 * turn area records its finger id and starts a coroutine that ends the turn when that finger
 * lifts, and a touch can start a turn only when neither direction is held. Holding a turn for 0.3
 * seconds raises the turn rate from 60 to 235 degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class InputBehaviour : MonoBehaviour {

    
    public GameObject player;
    private Transform playerTr;

    /// <summary>
    /// Finger ids of the touches driving the current left and right turns.
    /// </summary>
    private int leftInt = 99;
    private int rightInt = 98;
    Touch touchLeft;
    Touch touchRight;


    /// <summary>
    /// Turn rate in degrees per second; ResetSpeed restores originalSpeed.
    /// </summary>
    int speed = 60;
    int originalSpeed = 60;
    float timeToSpeed = 0.3f;
    float timeTurn;
    bool toSpeed;

    



    GraphicRaycaster myRaycaster;
    PointerEventData myPointerData;
    EventSystem myEventSystem;
    List<RaycastResult> results;

    private bool left;
    private bool right;
    private int intBeam;

    LevelManager lm;

    private bool gameOver;
    private bool play;
    
    public delegate void delegateChangeColor(int newBeam);
    public static event delegateChangeColor ChangeColorEvent;

    void Awake()
    {
        lm = LevelManager.lm;

    }

    void Start () {
        myRaycaster = GetComponent<GraphicRaycaster>();
        myEventSystem = GetComponent<EventSystem>();

        myPointerData = new PointerEventData(myEventSystem);
        results = new List<RaycastResult>();

        playerTr = player.transform;

        intBeam = lm.IntBeam;

        LevelManager.gameOverEvent += GameOver;
        LevelManager.startGameEvent += StartGame;
    }

    void OnDestroy()
    {
        LevelManager.gameOverEvent -= GameOver;
        LevelManager.startGameEvent -= StartGame;
    }

    void GameOver()
    {
        gameOver = true;
        play = false;
        // A key released during game over is not seen, so the turn ends here.
        left = false;
        right = false;
        ResetSpeed();
    }

    void StartGame()
    {
        gameOver = false;
        play = true;
    }

	void Update () {
        if (play && !gameOver)
        {
            if (Input.touchCount > 0)
            {
                // Every touch is raycast each frame, but once a turn is active TouchInAllowArea
                // ignores further touches, because it requires neither direction to be held.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    TouchInAllowArea(Input.touches[i]);
                }
            }

            if (left)
            {
                // Rotates about the world up axis, scaled by frame time; if both keys are held,
                // the two rotations cancel out.
                playerTr.Rotate(Vector3.up * -1 * (Time.deltaTime * speed));
            }
            if (right)
            {
                playerTr.Rotate(Vector3.up * (Time.deltaTime * speed));
            }
            // timeTurn counts held time up to 0.3 s. Then speed is raised once; the equality check
            // stops the 175 from being added every frame.
            if (toSpeed)
            {
                if (timeTurn < timeToSpeed)
                {
                    timeTurn += Time.deltaTime;
                }
                else if (speed == originalSpeed)
                {
                    speed += 175;
                }
            }

            // KEYBOARD
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                left = true;
                toSpeed = true;
            }
            // Releasing either key resets the boost for both directions.
            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                left = false;
                ResetSpeed();
            }

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                right = true;
                toSpeed = true;
            }
            if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                ResetSpeed();
                right = false;
            }
        }
    }

    /// <summary>
    /// Called with true for the next colour and false for the previous one. NextBeam wraps the
    /// index before listeners hear it, so 3 + 1 gives 0 and 0 - 1 gives 3.
    /// </summary>
    public void ColorNextPrev(bool next)
    {
        if (play && !gameOver)
        {
            if (next)
            {
                intBeam++;
            }
            else
            {
                intBeam--;
            }
            NextBeam();

            if (ChangeColorEvent != null)
            {
                ChangeColorEvent(intBeam);
            }
        }
    }

    private void NextBeam()
    {
        if (intBeam == 4)
        {
            intBeam = 0;
        }
        else if (intBeam == -1)
        {
            intBeam = 3;
        }
    }

    





    /// <summary>
    /// Clears the boost flag, speed and timer together, so the next press waits the full 0.3 s
    /// again.
    /// </summary>
    private void ResetSpeed()
    {
        toSpeed = false;
        speed = originalSpeed;
        timeTurn = 0;
    }

    // ===============================      ENUMS        ===========================
    IEnumerator StopLeft()
    {
        // Each frame finds the touch with the recorded left finger id and ends the turn when it
        // reports Ended or Canceled; touchLeft holds the last matching touch seen. The loop also
        // ends when a key release or game over clears left.
        while (left) 
        {
            for (int i = 0; i < Input.touchCount; i++){
                if (Input.touches[i].fingerId == leftInt){
                    touchLeft = Input.touches[i];
                }
            }

            if (touchLeft.phase == TouchPhase.Ended || touchLeft.phase == TouchPhase.Canceled)
            {
                left = false;
                ResetSpeed();
            }

            yield return null;
        }
        yield return null;
    }

    IEnumerator StopRight()
    {
        while (right)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.touches[i].fingerId == rightInt)
                {
                    touchRight = Input.touches[i];
                }
            }

            if (touchRight.phase == TouchPhase.Ended || touchRight.phase == TouchPhase.Canceled)
            {
                right = false;
                ResetSpeed();
            }

            yield return null;
        }
        yield return null;
    }

    void TouchInAllowArea(Touch myTouch)
    {
        myPointerData.position = myTouch.position;
        results.Clear();

        // Only the topmost UI hit, results[0], decides which area was touched.
        myRaycaster.Raycast(myPointerData, results);


        if (results.Count >= 1)
        {
            if (results[0].gameObject.tag == "TurnLeft")
            {
                if (!left && !right)
                {
                    toSpeed = true;
                    left = true;
                    right = false;

                    leftInt = myTouch.fingerId;
                    // The finger id is stored before the coroutine starts, because the coroutine
                    // uses it to track the release.
                    StartCoroutine(StopLeft());
                }
            }
            else if (results[0].gameObject.tag == "TurnRight")
            {
                if (!right && !left)
                {
                    toSpeed = true;
                    left = false;
                    right = true;

                    rightInt = myTouch.fingerId;
                    StartCoroutine(StopRight());
                }
            }
        }
    }

    
}
