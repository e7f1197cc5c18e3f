/*
 * Deactivates its GameObject a set number of seconds after each activation. Every OnEnable starts
 * a coroutine that resets the countdown to originalEndTime and lowers it by frame time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndDeathSfx : MonoBehaviour {
    public float originalEndTime;

    private float endTime;
    

    void Start () {
        endTime = originalEndTime;
    }

    //--------PLAY-------
    void OnEnable()
    {
        StartCoroutine(DisableMe());
    }

    //----------ENUM------------
    IEnumerator DisableMe()
    {
        endTime = originalEndTime;
        while (endTime > 0)
        {
            endTime = endTime - Time.deltaTime;
            yield return null;
        }
        gameObject.SetActive(false);
        yield return null;
    }
}
