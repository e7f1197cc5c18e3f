/*
 * Spins an obstacle around its vertical axis in a random direction while turn is set. On a
 * next-wave or game-over event it hides the three difficulty objects, stops the spin and restores
 * the rotation saved in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateMe : MonoBehaviour
{
    //class that manage the rotation for the obstacle

    private bool turn;

    private int rightLeft;

    private int rand;

    private int speed = 7;

    public GameObject easy;
    public GameObject medium;
    public GameObject hard;

    private Quaternion myOriginalRot;

    void Start()
    {
        LevelManager.nextWaveEvent += NextWave;
        LevelManager.gameOverEvent += NextWave;
        myOriginalRot = transform.rotation;
    }

    void NextWave()
    {
        easy.SetActive(false);
        medium.SetActive(false);
        hard.SetActive(false);

        RotateObs(false);
        transform.rotation = myOriginalRot;
    }

    public void RotateObs(bool rot, int speedy)
    {
        speed = speedy;

        if (rot)
        {
            turn = true;
            StartCoroutine(RotateObstacles());
        }
        else
        {
            turn = false;
            // Stops the running spin at once, so a spin started again in the same frame does not
            // keep it going.
            StopAllCoroutines();
        }
       
    }

    public void RotateObs(bool rot)
    {
        // This overload always resets the speed to 7 and drops any speed set through the other
        // one.
        speed = 7;

        if (rot)
        {
            turn = true;
            StartCoroutine(RotateObstacles());
        }
        else
        {
            turn = false;
            StopAllCoroutines();
        }

    }


    IEnumerator RotateObstacles()
    {
        
        // The integer Range excludes its maximum, so rand is 0 or 1 and each direction has even
        // odds.
        rand = Random.Range(0, 2);

        if (rand == 0)
        {
            rightLeft = 1;
        }
        else
        {
            rightLeft = -1;
        }


        while (turn)
        {
            // Speed is in degrees per second: at 7 and 60 frames per second the obstacle turns
            // about 0.117 degrees a frame.
            transform.Rotate(Vector3.up * rightLeft * (Time.deltaTime * speed));
            yield return null;
        }

        yield return null;
    }
}
