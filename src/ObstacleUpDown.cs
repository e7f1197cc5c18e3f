/*
 * Moves an obstacle back and forth between two points until a game-over or next-wave event stops
 * it and deactivates the object. StartSequence stores the points and the leg time and starts a
 * coroutine that, when its leg ends, starts a new coroutine for the opposite leg.
 */
using System.Collections;
using UnityEngine;

public class ObstacleUpDown : MonoBehaviour
{
    //Up and down obstacle class

    private int mySpeed;

    private Vector3 myPosStart;
    private Vector3 myPosEnd;

    void Start()
    {
    }

    private bool upDown = true;

    private float timeStarted;
    private float timePassed;
    private float currentLerp;

    void OnEnable()
    {
        LevelManager.gameOverEvent += GameOver;
        LevelManager.nextWaveEvent += GameOver;
    }

    void OnDisable()
    {
        LevelManager.gameOverEvent -= GameOver;
        LevelManager.nextWaveEvent -= GameOver;
    }


    public void StartSequence(int speed, Vector3 posStart, Vector3 posEnd)
    {
        mySpeed = speed;

        myPosStart = posStart;
        myPosEnd = posEnd;
        // A reused obstacle may have stopped on its way back; its first leg still runs to the end.
        upDown = true;

        StartCoroutine(UpDown(myPosStart, myPosEnd));
    }

    IEnumerator UpDown(Vector3 up, Vector3 down)
    {
        transform.LookAt(down);
        timeStarted = Time.time;
        currentLerp = 0.0f;
        while(currentLerp < 1.0f)
        {
            timePassed = Time.time - timeStarted;

            // mySpeed acts as the seconds per leg: with 2, after one second currentLerp is 0.5 and
            // the obstacle is halfway; Lerp clamps values past 1, so each leg ends exactly on its
            // target.
            currentLerp = timePassed / mySpeed;

            transform.position = Vector3.Lerp(up, down, currentLerp);

            yield return null;
      
        }

        // upDown true means the leg toward posEnd has just ended.
        if (upDown)
        {
            upDown = false;
            StartCoroutine(UpDown(myPosEnd, myPosStart));
        }
        else
        {
            upDown = true;
            StartCoroutine(UpDown(myPosStart, myPosEnd));
        }
        yield return null;
    }

    void GameOver()
    {
        StopAllCoroutines();

        gameObject.SetActive(false);
    }
}
