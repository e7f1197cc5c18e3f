/*
 * Drives one enemy from activation to death. On enable it subscribes to the beam-colour, nuke and
 * game-over events, picks a random colour 0 to 3, and shows its coloured mesh only while the beam
 * matches that colour. StartMySequence makes it hittable and moves it straight to the player over
 * timeNeeded seconds. Hits hurt it only while the beam matches; at zero health or on a nuke it
 * plays a pooled death effect, reports to LevelManager and deactivates. OnDisable unsubscribes and
 * restores health and travel time so the object can be enabled again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyBehviour : MonoBehaviour {

    private LevelManager lm;
    private ObjectPool op;

    private DJ deejay;

    public GameObject myPlayer;
    private Transform playerTR;
    private Vector3 playerPos;

    private Material[] arrMaterials;
    private Material myMaterial;

    private int randomHolder;
    private Dictionary<int, Color> dicColor;

    /// <summary>
    /// Seconds taken to reach the player; ChangeSpeed sets both this and the value restored on
    /// disable.
    /// </summary>
    private float timeNeeded = 14;
    private float originalTimeNeeded = 14;

    int health = 100;
    int originalHealth = 100;

    Vector3 startingPos;
    float timePassed;
    float timeStarted;
    float currentLerp;
    Color colHolder;

    int myColorNum;
    int intBeam;
    MeshRenderer myMrender;

    private bool hittable;

    public GameObject spriteHoody;
    private SpriteRenderer hoodySR;

    private GameObject dummy;
    
    
    void Awake()
    {
        lm = LevelManager.lm;
        op = ObjectPool.op;

        deejay = DJ.deejay;

        intBeam = lm.IntBeam;
        myMrender = GetComponent<MeshRenderer>();
        myMaterial = GetComponent<Renderer>().material;
        hoodySR = spriteHoody.GetComponent<SpriteRenderer>();

    }

    void Start()
    {
        playerTR = myPlayer.transform;

        // The player's position is sampled once, so the enemy heads to that fixed point and not to
        // a moving target.
        playerPos = playerTR.position;
    }




    void OnEnable()
    {
        // Read again on every enable, since the beam may have changed while the enemy was
        // inactive.
        intBeam = lm.IntBeam; 

        // Subscribing on enable and unsubscribing on disable keeps inactive enemies from reacting
        // to nukes, colour changes or game over.
        ToSubOrNot(true);
        MyStartingColor();
    }

    void OnDisable()
    {
        hittable = false;
        health = originalHealth;
        timeNeeded = originalTimeNeeded;

        ToSubOrNot(false);
    }

    private void ToSubOrNot(bool sub)
    {
        if (sub)
        {
            InputBehaviour.ChangeColorEvent += ListenBeam;

            PowerUps.NukeEvent += Idied;
            LevelManager.gameOverEvent += GameOver;
        }
        else
        {
            PowerUps.NukeEvent -= Idied;
            LevelManager.gameOverEvent -= GameOver;
            InputBehaviour.ChangeColorEvent -= ListenBeam;
        }
    }

    void ListenBeam(int intBeam_)
    {
        intBeam = intBeam_;
        RenderMe();
    }

    /// <summary>
    /// A matching colour shows the mesh and hides the sprite; any other beam shows the sprite
    /// instead.
    /// </summary>
    void RenderMe()
    {
        if (intBeam == myColorNum)
        {
            myMrender.enabled = true;
            hoodySR.enabled = false;
        }
        else
        {
            myMrender.enabled = false;
            hoodySR.enabled = true;
        }
    }


    public void StartMySequence()
    {
        hittable = true;

        StartCoroutine(MoveToPlayer());
    }

    IEnumerator MoveToPlayer()
    {
        transform.LookAt(playerPos);

        timeStarted = Time.time;

        currentLerp = 0f;

        startingPos = this.transform.position;

        // currentLerp grows from 0 over timeNeeded seconds of game time; with 14 seconds the enemy
        // is halfway after 7. The last frame may pass 1, which Vector3.Lerp clamps to the player
        // position.
        while (currentLerp < 1) 
        {
            timePassed = Time.time - timeStarted;
            currentLerp = timePassed / timeNeeded;

            transform.position = Vector3.Lerp(startingPos, playerPos, currentLerp);
            yield return null;
        }
        yield return null;
    }


    public void SetTimeNeeded(float timeNeeded_)
    {
        this.timeNeeded = timeNeeded_;
    }

    



    /// <summary>
    /// Does nothing unless hittable. OnDisable clears hittable, so a nuke or hit arriving after
    /// death is not counted again.
    /// </summary>
    public void Idied()
    {
        if (hittable)
        {
            deejay.PlayDeathCube();
            deathSfx();
            

            // Reports one kill; LevelManager adds gold and ends the wave when its count reaches
            // zero.
            lm.EnemyDied(1);

            StopCoroutine(MoveToPlayer());
            this.gameObject.SetActive(false);           
        }
    }

    void MyStartingColor()
    {
        // The colour table is fetched once and then reused on every later enable.
        if (dicColor == null)
        {
            dicColor = lm.GetColors();
        }

        // Random.Range with int bounds excludes the upper bound, so the colour index is 0 to 3,
        // the same range as the beam indices.
        randomHolder = Random.Range(0, 4);
        myColorNum = randomHolder;
        
        switch(randomHolder)
	    {
            case 1:
                colHolder = dicColor[randomHolder];
                break;
            case 2:
                 colHolder = dicColor[randomHolder];
                break;
            case 3:
                colHolder = dicColor[randomHolder];
                break;
            case 4:
                colHolder = dicColor[randomHolder];
                break;
            default:
                colHolder = dicColor[0];
                break;
	    }

        myMaterial.color = colHolder;
        // Emission uses twice the base colour.
        myMaterial.SetColor("_EmissionColor", colHolder * 2f);

        RenderMe();
    }

    /// <summary>
    /// With the matching beam the enemy loses damage as health. With another beam it gains half the
    /// damage, rounded down by integer division, so a 25 hit adds 12. Hits while not hittable do
    /// nothing.
    /// </summary>
    public void GettingHit(int damage)
    {
        if (myColorNum == intBeam && hittable)
        {
            health -= damage;
            if (health <= 0)
            {
                Idied();
            }
        }
        else if (hittable)
        {
            health += (damage/2);
        }
    }

    public int Health
    {
        set { health = value; }
        get { return health; }
    }

    public float OriginalTimeNeeded
    {
        set { originalTimeNeeded = value; }
        get { return originalTimeNeeded; }
    }


    void deathSfx()
    {
        // The effect colour follows the beam index at the moment of death, looked up by name in
        // the object pool.
        switch (intBeam)
        {
            case 0:
                dummy = op.GetGameobjectFromPool("whiteDeath");
                break;
            case 1:
                dummy = op.GetGameobjectFromPool("greenDeath");
                break;
            case 2:
                dummy = op.GetGameobjectFromPool("blueDeath");
                break;
            case 3:
                dummy = op.GetGameobjectFromPool("redDeath");
                break;
            default:
                dummy = op.GetGameobjectFromPool("whiteDeath");
                break;
        }
        dummy.transform.position = this.transform.position;
        dummy.SetActive(true);
    }

    /// <summary>
    /// Removes the enemy with its death effect but, unlike Idied, reports nothing to LevelManager
    /// and pays no gold.
    /// </summary>
    void GameOver()
    {
        hittable = false;
        StopCoroutine(MoveToPlayer());
        deathSfx();
        this.gameObject.SetActive(false);
    }


    public void ChangeSpeed(float speedyy)
    {
        timeNeeded = speedyy;
        originalTimeNeeded = speedyy;
    }

   
}
