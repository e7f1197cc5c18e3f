using UnityEngine;
using System.Collections;


/// <summary>
/// Handles the beam raycast, the fire-rate timer, beam visuals, health and the shield.
/// </summary>
public class PlayerMechanics : MonoBehaviour
{
    public static PlayerMechanics pm;

    /// <summary>
    /// Here you can manage all the player mechanisms, like shooting and damage
    /// For the player shooting \"raycast\" is being used
    /// 
    /// Read the specific compents for how is all working
    /// 
    /// In this class you can find:
    /// 
    /// raycast that shoot beams from the player to the enemies, the player can shoot only if the Object that is being hit is an enemy. A get a "fire rate" too.s
    /// All the 4 beams animations change feature
    /// Lots of beam's special GrapichEffects
    /// The Health mechanics getting hits by enemies
    /// The shield power up
    /// </summary>

    private LevelManager lm;

    private int enemyMask = 11;
    private int obstacleMask = 13;
    private int layerMaskCombined;

    private int intBeam;

    private RaycastHit rh;
    private Transform hitTR;
    public GameObject[] beams;
    public float beamEndOffset = 1f; //How far from the raycast hit point the end effect is positioned

    private GameObject beamLineRendererPrefab; //The line renderer
    private GameObject beamStartPrefab; //Effect at start of beam. The Point object act as a rotateable pivot
    private GameObject beamEndPrefab; //The Point object act as a rotateable pivot

    private GameObject currentBeamStart;
    private GameObject currentBeamEnd;
    private GameObject currentBeam;

    private LineRenderer lineRen;
    private Vector3 directionBeam;
    private Vector3 endBeamPos;

    RaycastHit rh2;
    Vector3 startingpos;

    private GameObject dummyBeam;

    private float originalFireTime = 0.15f;
    private bool fire;
    private float fireTimer;
    private int damage = 50;

    private float shieldCount = 10;
    private float originalShieldCount = 10;
    private bool shieldActive;

    void Awake()
    {
        pm = this;
        lm = LevelManager.lm;
    }

    private bool gameOver;
    private bool play;

    private int health = 100;
    private int originalHealth = 100;
    void Start()
    {
        fl = Floor.fl;
        intBeam = lm.IntBeam;

        InputBehaviour.ChangeColorEvent += ListenBeam;
        PowerUps.ShieldEvent += Shield;
        LevelManager.gameOverEvent += GameOver;
        LevelManager.homeEvent += Home;
        LevelManager.startGameEvent += StartGame;
        // Replaces the layer numbers set at declaration with their bit masks.
        enemyMask = 1 << enemyMask;
        obstacleMask = 1 << obstacleMask;
        layerMaskCombined = (enemyMask | obstacleMask);

        // Must run before dummyBeam is used on the next line, because this call is what assigns
        // it.
        MyCurrentBeam(intBeam);
        dummyBeam.SetActive(false);
    }



    // Update is called once per frame
    void Update()
    {
        if (play && !gameOver)
        {
            // The timer only runs down while firing is blocked. Once it reaches 0, fire stays true
            // until the next hit on an enemy.
            if (fireTimer > 0 && !fire)
            {
                fireTimer -= Time.deltaTime;
            }
            else
            {
                fire = true;
            }

            if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out rh, 100f, layerMaskCombined))
            {
                hitTR = rh.transform;
                directionBeam = rh.point - transform.position;

                ShootHitBeam(transform.position, directionBeam);

                // The beam is drawn to any obstacle or enemy it hits, but only an enemy takes
                // damage, at most once every 0.15 seconds.
                if (hitTR.tag == "Enemy" && fire)
                {
                    fire = false;
                    fireTimer = originalFireTime;
                    hitTR.GetComponent<EnemyBehviour>().GettingHit(damage);
                }

            }
            else
            {

                currentBeamEnd.SetActive(false);
                lineRen.positionCount = 2;
                lineRen.SetPosition(0, transform.position);

                // With no hit, the beam is drawn to its full 100-unit range and the end effect is
                // hidden.
                endBeamPos = transform.position + transform.TransformDirection(Vector3.forward) * 100;
                lineRen.SetPosition(1, endBeamPos);
            }
        }
    }

    
    /// <summary>
    /// Looks for children named exactly "Beam", "Start" and "End". If a child is missing, the
    /// matching reference keeps whatever was set for the previous beam.
    /// </summary>
    private void MyCurrentBeam(int intBeam_)
    {
        if (dummyBeam != null)
        {
            dummyBeam.SetActive(false);
        }

        dummyBeam = beams[intBeam_];

        foreach (Transform t in dummyBeam.transform)
        {
            if (t.name == "Beam")
            {
                currentBeam = t.gameObject;
            }
            else if(t.name == "Start")
            {
                currentBeamStart = t.gameObject;
            }
            else if (t.name == "End")
            {
                currentBeamEnd = t.gameObject;
            }
        }


        lineRen = currentBeam.GetComponent<LineRenderer>();

        dummyBeam.SetActive(true);
    }

    void ListenBeam(int intBeam_)
    {
        intBeam = intBeam_;
        MyCurrentBeam(intBeam);
    }

    //Make the beam shoot
    void ShootHitBeam(Vector3 start, Vector3 dir)
    {
        currentBeamEnd.SetActive(true);
        lineRen.positionCount = 2;
        lineRen.SetPosition(0, start);

        // If this second, unmasked raycast misses, endBeamPos keeps its value from the last frame.
        if (Physics.Raycast(start, dir, out rh2))
        {

            // Pulls the end effect back toward the player by beamEndOffset so it sits just in
            // front of the surface that was hit.
            endBeamPos = rh2.point - (dir.normalized * beamEndOffset);


        }

        currentBeamEnd.transform.position = endBeamPos;
        lineRen.SetPosition(1, endBeamPos);
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            other.GetComponent<EnemyBehviour>().Idied();
            // A collision kills the enemy even when the shield is active. Only the loss of health
            // is blocked.
            HitMe();
        }
    }


    public int Damage
    {
        get
        {
            return damage;
        }

        set
        {
            damage = value;
        }
    }

    /// <summary>
    /// Using the shield again while it is active restarts its one countdown.
    /// </summary>
    void Shield()
    {
        shieldCount = originalShieldCount;
        if (!shieldActive)
        {
            shieldActive = true;
            StartCoroutine(EndShield());
        }
    }


    IEnumerator EndShield()
    {
        while (shieldCount > 0)
        {
            shieldCount -= Time.deltaTime;
            yield return null;
        }

        shieldActive = false;
        shieldCount = originalShieldCount;
        yield return null;
    }

    void HitMe()
    {
        if (!shieldActive)
        {
            // Each hit costs 10, so 10 hits take a full health of 100 to 0.
            health -= 10;
            UpdateHealthFloor();

            if (health <= 0)
            {
                lm.GameOver();
            }
        }
    }


    public Floor fl;
    void UpdateHealthFloor()
    {
        fl.ChangeFloorText(health);
    }

    void GameOver()
    {
        gameOver = true;
        dummyBeam.SetActive(false);
    }

    void Home()
    {
        play = false;
        dummyBeam.SetActive(false);
        gameOver = false;
    }

    void StartGame()
    {
        gameOver = false;
        play = true;
        dummyBeam.SetActive(true);
        health = originalHealth;
        UpdateHealthFloor();
    }

    public void Revived()
    {
        health = originalHealth;
        // A revive sets health to half of full, which is 50.
        health = health / 2;
        fl.ChangeFloorText(health);
    }

}
