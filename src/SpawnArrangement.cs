/*
 * Runs a numbered sequence of enemy stages. Each call to TheJournal resets the shared wave state,
 * sets the enemy count here, in LevelManager and in the UI, places that many pooled enemies on
 * spawn points, then releases them over time and switches on obstacles. Placement and release are
 * two coroutines that meet through the place flag: the placement coroutine fills hybernatingList
 * and sets place, and the release coroutine waits on that flag before starting enemies in list
 * order by the index enemiesSpawned. Spawn points are the direct children of four side objects;
 * obstacles are either children of obstacleParents entries or pooled movers sent between two rows
 * of spawn points. LevelManager's game-over and start events toggle gameOver, which blocks new
 * stages, and game over also halts running coroutines; stage numbers above the authored ones are
 * generated randomly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnArrangement : MonoBehaviour {


    /// <summary>
    /// Static handle set in Awake, so the instance can be reached without a scene lookup.
    /// </summary>
    public static SpawnArrangement sa;

    /// <summary>
    /// References fetched in Start from the static handles of the UI, the level manager and the
    /// object pool; a stage triggered before Start has run would find them null.
    /// </summary>
    private UIOverseer userInter;
    private LevelManager lm;
    private ObjectPool op1;
    /// <summary>
    /// Reused holder for the enemy just taken from the pool during placement; it carries no meaning
    /// between iterations.
    /// </summary>
    private GameObject dummy;

    /// <summary>
    /// Enemies per stage, set by SetSpawnLimitForScripts; the placement loop uses it as its
    /// iteration count and both release coroutines use it as their stop point.
    /// </summary>
    private int enemySpawnLimit;
    /// <summary>
    /// Index of the next enemy in hybernatingList to start; ResetForNextWave zeroes it and only the
    /// release coroutines advance it.
    /// </summary>
    private int enemiesSpawned;
    /// <summary>
    /// Parents whose direct children mark each side's spawn points; these fields are public, so
    /// they are set from the Unity editor and read by PopulateSpawnList.
    /// </summary>
    public GameObject topColl, botColl, rightColl, leftColl;
    /// <summary>
    /// Fixed point list for each side, built once in Start and used as the start and end rows for
    /// moving obstacles; enemy placement builds its own lists instead.
    /// </summary>
    protected List<GameObject> topSpawnList;
    private List<GameObject> botSpawnList;
    private List<GameObject> rightSpawnList;
    private List<GameObject> leftSpawnList;
    /// <summary>
    /// Scratch lists for the one- to four-side placements, cleared and refilled on every call to
    /// the matching Place method.
    /// </summary>
    private List<GameObject> oneLists;
    private List<GameObject> twoLists;
    private List<GameObject> threeLists;
    private List<GameObject> fourLists;

    /// <summary>
    /// Pass count for the release loops, recomputed at the start of each release coroutine.
    /// </summary>
    private float amountWaves;
    /// <summary>
    /// Cursor into the placement list for non-random placement; it wraps to zero at the end of the
    /// list and is reset for each stage.
    /// </summary>
    private int xCounter;
    /// <summary>
    /// Random point index for the current enemy when placement is randomized.
    /// </summary>
    private int ran;

    /// <summary>
    /// Enemies of the current stage in placement order, already active and positioned but not yet
    /// started; the release coroutines start them by index.
    /// </summary>
    private List<GameObject> hybernatingList;
    /// <summary>
    /// Group collected by SpawnEnemiesInWavesOnly so that all its members can be started in the
    /// same frame; it is cleared after each group.
    /// </summary>
    private List<GameObject> currentWaveList;

    /// <summary>
    /// Set by the placement coroutine once hybernatingList is full; the release coroutines wait on
    /// it, and ResetForNextWave clears it.
    /// </summary>
    private bool place;

    /// <summary>
    /// True from the game-over event until the next start event; while set it blocks both
    /// TheJournal and the placement coroutine.
    /// </summary>
    private bool gameOver;

    /// <summary>
    /// Obstacle groups. ObstaclePlusRot activates one child of an entry and may rotate the entry
    /// through its RotateMe component. Stages use parent indices up to 7, so those stages need at
    /// least eight entries.
    /// </summary>
    public List<GameObject> obstacleParents;

    /// <summary>
    /// Parent index chosen by the random ObstaclePlusRot overload.
    /// </summary>
    private int obRan;
    /// <summary>
    /// Child counter used while walking a parent's children to find the one to activate.
    /// </summary>
    private int obCount;

    /// <summary>
    /// Start and end point indices for one moving obstacle, drawn independently from the two rows.
    /// </summary>
    private int randStart, randEnd;
    /// <summary>
    /// Size of obstacleParents cached in Start; it bounds the random parent choice.
    /// </summary>
    private int parentCount;
    /// <summary>
    /// Pooled moving obstacle being set up inside ObstacleUpDown.
    /// </summary>
    private GameObject dummyObstac;

    /// <summary>
    /// Enemy behaviour reused by both release coroutines while setting the speed of each enemy and
    /// starting it.
    /// </summary>
    private EnemyBehviour behaviourDummy;

    /// <summary>
    /// fÜR LEVEL GEN
    /// </summary>
    private int randomAmountEnemies, randomSpeed, randomAmountWave;
    /// <summary>
    /// Per-enemy wait and per-group wait for generated stages; Unity's float Random.Range includes
    /// its upper bound.
    /// </summary>
    private float randomWaitEnemy, randomWaitWave;

    /// <summary>
    /// Obstacle child index, parent index and rotation speed rolled by LevelGenerator.
    /// </summary>
    private int randomDifObs, randomParentObs, randomSpeedObstacle;

    /// <summary>
    /// Rolls for generated stages: which side set to use, its variant, whether a second obstacle
    /// appears, and which moving obstacles appear.
    /// </summary>
    private int randomSides, randomSidesV2, randomTwoOb, randomMoving;

    /// <summary>
    /// Lets the placement loop run once. It starts true, the placement coroutine clears it and
    /// ResetForNextWave sets it again, so a stage that skipped the reset would place nothing.
    /// </summary>
    private bool spawn = true;

    /// <summary>
    /// Lists are created in Awake so they exist before any Start runs, since Unity calls Awake on
    /// every object loaded with the scene before any of their Start calls.
    /// </summary>
    void Awake()
    {
        sa = this;

        topSpawnList = new List<GameObject>();
        botSpawnList = new List<GameObject>();
        rightSpawnList = new List<GameObject>();
        leftSpawnList = new List<GameObject>();
        oneLists = new List<GameObject>();
        fourLists = new List<GameObject>();
        twoLists = new List<GameObject>();
        threeLists = new List<GameObject>();
        hybernatingList = new List<GameObject>();
        currentWaveList = new List<GameObject>();

    }
    // Use this for initialization
    void Start () {
        // Read here rather than in Awake, after every scene object's Awake has run, which is where
        // this class itself sets its own static handle sa.
        op1 = ObjectPool.op;
        lm = LevelManager.lm;

        userInter = UIOverseer.userInter;

        // Built once and kept for the life of the component; among the methods in this class, only
        // ObstacleUpDown reads them.
        PopulateSpawnList(topSpawnList, topColl);
        PopulateSpawnList(botSpawnList, botColl);
        PopulateSpawnList(rightSpawnList, rightColl);
        PopulateSpawnList(leftSpawnList, leftColl);

        // Subscribes to LevelManager's static events. GameOver stops all coroutines of this
        // component, and StartGame only clears the flag, leaving the wave state to the next
        // ResetForNextWave.
        LevelManager.gameOverEvent += GameOver;
        LevelManager.startGameEvent += StartGame;

        // The count is taken once here, so the random parent choice only covers the entries
        // present at Start.
        parentCount = obstacleParents.Count;


    }

    /// <summary>
    /// Appends each direct child of parentObj in hierarchy order, because foreach over a Transform
    /// yields only direct children. It does not clear the list, so callers that reuse a list clear
    /// it first. Child order sets the order of non-random placement.
    /// </summary>
    void PopulateSpawnList(List<GameObject> mySpawnList, GameObject parentObj)
    {
        foreach (Transform child in parentObj.transform)
        {
            mySpawnList.Add(child.gameObject);
        }
       
    }

    /// <summary>
    /// StartCoroutine runs the placement coroutine synchronously up to its first yield. So when a
    /// placement runs, hybernatingList is already filled by the time this method returns.
    /// </summary>
    public void PlaceOneSide(GameObject col1, bool rand)
    {
        oneLists.Clear();
        PopulateSpawnList(oneLists, col1);

        StartCoroutine(PlaceEnemiesInHybernatinglist(oneLists, rand));

    }

    /// <summary>
    /// Puts col1's points first and col2's after them, so non-random placement cycles through col1
    /// before col2.
    /// </summary>
    public void PlaceTwoSides(GameObject col1, GameObject col2, bool rand)
    {
        twoLists.Clear();
        PopulateSpawnList(twoLists, col1);
        PopulateSpawnList(twoLists, col2);
        StartCoroutine(PlaceEnemiesInHybernatinglist(twoLists, rand));

    }
    /// <summary>
    /// Works like PlaceTwoSides with three sides, taken in argument order.
    /// </summary>
    public void PlaceThreeSides(GameObject col1, GameObject col2, GameObject col3, bool rand)
    {
        threeLists.Clear();
        PopulateSpawnList(threeLists, col1);
        PopulateSpawnList(threeLists, col2);
        PopulateSpawnList(threeLists, col3);
        StartCoroutine(PlaceEnemiesInHybernatinglist(threeLists, rand));

    }
    /// <summary>
    /// Works the same way with four sides; the argument order sets the cycle order of non-random
    /// placement.
    /// </summary>
    public void PlaceFourSides(GameObject col1, GameObject col2, GameObject col3, GameObject col4, bool rand)
    {
        fourLists.Clear();
        PopulateSpawnList(fourLists, col1);
        PopulateSpawnList(fourLists, col2);
        PopulateSpawnList(fourLists, col3);
        PopulateSpawnList(fourLists, col4);
        StartCoroutine(PlaceEnemiesInHybernatinglist(fourLists, rand));

    }

    

    /// <summary>
    /// Takes enemySpawnLimit enemies from the pool, activates each one, moves it to a point in
    /// myList and appends it to hybernatingList. It then clears spawn and sets place, so the
    /// release coroutine can go on. myList needs at least one point, since both index paths read
    /// from it.
    /// </summary>
    public IEnumerator PlaceEnemiesInHybernatinglist(List<GameObject> myList, bool randomize)
    {

        if (gameOver == false)
        {

            // The body runs once per reset because it sets spawn to false at its end. A second
            // placement started before ResetForNextWave finds spawn false and adds nothing.
            while (spawn)
            {

                // enemySpawnLimit must already be set, which is why each stage calls
                // SetSpawnLimitForScripts before a Place method.
                for (int i = 0; i < enemySpawnLimit; i++)
                {

                    // Takes a pooled object by the key enemyNormal. It is made active here, but
                    // its behaviour is only started later by a release coroutine.
                    dummy = op1.GetGameobjectFromPool("enemyNormal");
                    //set dummy active
                    dummy.SetActive(true);

                    if (randomize == false)
                    {
                        // Round-robin placement: with six points and a limit of 14, the indices
                        // run 0 to 5 twice and then 0 and 1.
                        dummy.transform.position = myList[xCounter].transform.position;
                    }
                    else    //random placing
                    {
                        // Integer Random.Range excludes its upper bound, so this gives 0 to Count
                        // minus 1; several enemies can land on the same point.
                        ran = Random.Range(0, myList.Count);
                        dummy.transform.position = myList[ran].transform.position;
                    }


                    // List order is release order, because the release coroutines start enemies by
                    // index.
                    hybernatingList.Add(dummy);

                    #region fill and clear xCounter
                    // xCounter advances in both modes, but only the non-random branch reads it.
                    xCounter++;

                    // Wraps back to the first point once every point has been used.
                    if (myList.Count == xCounter)
                    {
                        xCounter = 0;
                    }
                    #endregion

                }

                // Both flags change together: spawn false ends the loop, and place true releases
                // the waiting spawn coroutine.
                spawn = false;
                place = true;
                yield return null;
            }
        }


        yield return null;


    }

    /// <summary>
    /// Starts enemies one at a time, quantityInWave per group. It waits interval seconds after each
    /// enemy and intervalWaves seconds after each group, and sets each enemy's speed before calling
    /// StartMySequence.
    /// </summary>
    private IEnumerator SpawnEnemiesInWavesAndInterval(int quantityInWave, float intervalWaves, float interval, float speedEnemy)
    {

        // Waits for the placement coroutine, so hybernatingList holds every enemy of the stage
        // before any index is read.
        yield return new WaitUntil(() => place == true);

        

        amountWaves = enemySpawnLimit / quantityInWave;

        amountWaves = Mathf.Ceil(amountWaves);

        // The enemiesSpawned guard keeps every index inside hybernatingList. For stage 0 (limit 4,
        // groups of 2), amountWaves is 2 and the loop makes three passes: enemies 0 and 1 start in
        // the first, 2 and 3 in the second, and the third pass only waits.
        for(int i = 0; i <= amountWaves; i++)
        {
            for(int j = 0; j < quantityInWave; j++)
            {

                if(enemiesSpawned < enemySpawnLimit)
                {
                    behaviourDummy = hybernatingList[enemiesSpawned].GetComponent<EnemyBehviour>();
                    behaviourDummy.ChangeSpeed(speedEnemy);
                    behaviourDummy.StartMySequence();
                    enemiesSpawned++;
                }
                // The per-enemy wait runs even when the guard skipped, so passes after the limit
                // still take their full time.
                yield return new WaitForSeconds(interval);
            }

            yield return new WaitForSeconds(intervalWaves);
            
        }


        yield return null;

    }

    /// <summary>
    /// Releases enemies in groups that start together. Each pass gathers up to quantityInWave
    /// enemies into currentWaveList, starts them all in one frame, clears the list and then waits
    /// intervalWaves seconds.
    /// </summary>
    private IEnumerator SpawnEnemiesInWavesOnly(int quantityInWave, float intervalWaves, int speedEnemy)
    {

        yield return new WaitUntil(() => place == true);


        amountWaves = enemySpawnLimit / quantityInWave;

        amountWaves = Mathf.Ceil(amountWaves);

        // Example for stage 4 (limit 9, groups of 4): amountWaves is 2, and the three passes start
        // 4, 4 and 1 enemies, two seconds apart.
        for (int i = 0; i <= amountWaves; i++)
        {
            for (int j = 0; j < quantityInWave; j++)
            {
                if (enemiesSpawned < enemySpawnLimit)
                {
                    currentWaveList.Add(hybernatingList[enemiesSpawned]);
                    enemiesSpawned++;
                }

            }

            foreach (GameObject x in currentWaveList)
            {
                behaviourDummy = x.GetComponent<EnemyBehviour>();
                behaviourDummy.ChangeSpeed(speedEnemy);
                behaviourDummy.StartMySequence();
            }
            // Cleared on every pass, so a group never restarts enemies from an earlier group.
            currentWaveList.Clear();

            yield return new WaitForSeconds(intervalWaves);

        }


        yield return null;

    }

    /// <summary>
    /// Writes the stage's enemy total to this class, to LevelManager.EnemyCount and to the UI
    /// counter, keeping the three in step.
    /// </summary>
    private void SetSpawnLimitForScripts(int limit)
    {
        enemySpawnLimit = limit;
        lm.EnemyCount = limit;
        userInter.UpdateEnemyCountText(limit);

    } 
    
    /// <summary>
    /// Restores the state that a placement and release pair expects: spawn true lets placement run,
    /// place false makes the release wait, the index and cursor go back to zero, and the previous
    /// stage's list is emptied. Enemies from the earlier stage are only dropped from the list here;
    /// they are not deactivated.
    /// </summary>
    private void ResetForNextWave()
    {
        spawn = true;
        place = false;
        enemiesSpawned = 0;
        //clearHybernatingList
        xCounter = 0;
        hybernatingList.Clear();
    }

    /// <summary>
    /// StopAllCoroutines halts this component's placement and release mid-stage. The flag then
    /// blocks TheJournal and new placements until StartGame.
    /// </summary>
    private void GameOver()
    {
        StopAllCoroutines();
        gameOver = true;
    }

    private void StartGame()
    {
        gameOver = false;
    }
    
    /// <summary>
    /// Activates the child at index diff of a randomly chosen obstacle parent, counting direct
    /// children from zero; if diff is not below the child count, nothing is activated. With rot
    /// true, the parent's RotateMe receives RotateObs(true).
    /// </summary>
    private void ObstaclePlusRot(int diff, bool rot)
    {
        
        obCount = 0;
        // Picks 0 to parentCount minus 1. With an empty obstacleParents this gives 0, and the
        // index below then fails.
        obRan = Random.Range(0, parentCount);
        foreach (Transform child in obstacleParents[obRan].transform)
        {

            // Example: diff 2 skips children 0 and 1, activates child 2 and stops.
            if (obCount == diff)
            {
                child.gameObject.SetActive(true);
                break;
            }
            obCount++;
        }

        if(rot == true)
        {
            obstacleParents[obRan].GetComponent<RotateMe>().RotateObs(rot);
        }




    }

    /// <summary>
    /// Works like the random overload, but on the parent at specInt, which must be a valid index
    /// into obstacleParents.
    /// </summary>
    private void ObstaclePlusRot(int diff, bool rot, int specInt)
    {
 
        obCount = 0;
        foreach (Transform child in obstacleParents[specInt].transform)
        {

            if (obCount == diff)
            {
                child.gameObject.SetActive(true);
                break;
            }
            obCount++;
        }
        if (rot == true)
        {
            obstacleParents[specInt].GetComponent<RotateMe>().RotateObs(rot);
        }

    }
    /// <summary>
    /// Also passes a rotation speed to RotateObs along with the flag.
    /// </summary>
    private void ObstaclePlusRot(int diff, bool rot, int specInt, int speed)
    {
        
        obCount = 0;
        foreach (Transform child in obstacleParents[specInt].transform)
        {

            if (obCount == diff)
            {
                child.gameObject.SetActive(true);
                break;
            }
            obCount++;
        }
        if (rot == true)
        {
            obstacleParents[specInt].GetComponent<RotateMe>().RotateObs(rot, speed);
        }

    }

    #region upDownObstacle
    /// <summary>
    /// Sends amount pooled obstacleUp objects between two rows. Each one gets a random start point
    /// in rowToSpawn and an independent random end point in rowToEnd, is placed on the start point
    /// and activated, and then receives both positions and the speed. Both rows need at least one
    /// point.
    /// </summary>
    private void ObstacleUpDown(int amount, int speedy, List<GameObject> rowToSpawn, List<GameObject> rowToEnd)
    {
        
        for (int i = 0; i < amount; i++)
        {
            dummyObstac = op1.GetGameobjectFromPool("obstacleUp");
            randStart = Random.Range(0, rowToSpawn.Count);
            //this is different to get from the spawn also the end point is diffrent
            randEnd = Random.Range(0, rowToEnd.Count);

            dummyObstac.transform.position = rowToSpawn[randStart].transform.position;

            dummyObstac.SetActive(true);
            // In every call in this class, start and end come from opposite-side rows, for example
            // topSpawnList to botSpawnList.
            dummyObstac.GetComponent<ObstacleUpDown>().StartSequence(speedy, rowToSpawn[randStart].transform.position, rowToEnd[randEnd].transform.position);
        }


    }

    #endregion
    /// <summary>
    /// Runs the stage with the given number. Stages 0 to 70 are authored: each resets, sets the
    /// enemy count, places enemies, starts a release coroutine and may switch on obstacles, in that
    /// order, because placement reads the limit and needs the reset flags. Stage 71 and any other
    /// number go to LevelGenerator. While gameOver is set, the call does nothing.
    /// </summary>
    public void TheJournal(int stage)
    {
        if (!gameOver)
        {
            // Argument order in the calls below: SpawnEnemiesInWavesAndInterval(group size, wait
            // after group, wait after enemy, speed); SpawnEnemiesInWavesOnly(group size, wait
            // between groups, speed); ObstaclePlusRot(child index, rotate, parent index, rotation
            // speed).
            switch (stage)
            {
                case 0:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(4);
                    PlaceOneSide(topColl, false);
                    // Four enemies on the top points in child order, started one second apart in
                    // groups of two, with a one-second pause after each group.
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(2, 1, 1f, 13));
                    // Stage 0 also turns on the tutorial canvas through UIOverseer's static
                    // handle.
                    UIOverseer.userInter.tutCanvas.SetActive(true);
                    break;
                case 1:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(5);
                    PlaceTwoSides(topColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(2, 1, 1f, 11));
                    break;
                case 2:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(8);
                    PlaceThreeSides(topColl, rightColl, botColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(2, 1, 1f, 11));
                    break;
                case 3:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(9);
                    PlaceFourSides(topColl, rightColl, botColl, leftColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1, 1f, 11));
                    break;
               case 4:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(9);
                    PlaceTwoSides(leftColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(4, 2f, 13));
                    // Activates child 1 of obstacle parent 0 without rotation.
                    ObstaclePlusRot(1, false, 0);
                    break;
               case 5:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(11);
                    PlaceFourSides(leftColl, topColl, rightColl, botColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(2, 1.5f, 13));
                    ObstaclePlusRot(0, false, 1);
                    break;
               case 6:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(12);
                    PlaceOneSide(topColl, false);
                    StartCoroutine(SpawnEnemiesInWavesOnly(3, 1.2f, 13));
                    break;
                case 7:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(13);
                    PlaceTwoSides(topColl, leftColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(3, 2f, 13));
                    ObstaclePlusRot(0, false, 6);
                    break;
                case 8:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(14);
                    // Non-random placement over the left points and then the right ones, so
                    // enemies fill the sides in child order and wrap when the limit exceeds the
                    // point count.
                    PlaceTwoSides(leftColl, rightColl, false);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1, 0.4f, 13));
                    ObstaclePlusRot(0, false, 2);
                    break;
                case 9:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(15);
                    PlaceTwoSides(topColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1, 1f, 11));
                    break;
                case 10:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(14);
                    PlaceFourSides(leftColl, topColl, botColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 0.6f, 0.8f, 11));
                    // The first authored stage with a rotating obstacle: child 0 of parent 0
                    // rotates at speed 14.
                    ObstaclePlusRot(0, true, 0, 14);
                    break;
                case 11:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(13);
                    PlaceThreeSides(botColl, leftColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(2, 1.5f, 12));
                    ObstaclePlusRot(2, true, 1, 18);

                    break;
                case 12:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(16);
                    PlaceTwoSides(leftColl, rightColl, false);
                    StartCoroutine(SpawnEnemiesInWavesOnly(2, 2.1f, 13));
                    ObstaclePlusRot(0, false, 3);
                    break;
                case 13:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(17);
                    PlaceTwoSides(botColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(2, 1.95f, 13));
                    ObstaclePlusRot(1, false, 5);
                    break;
                case 14:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(14);
                    PlaceOneSide(botColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1.2f, 0.55f, 12));
                    ObstaclePlusRot(1, false, 6);
                    break;
                case 15:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(22);
                    PlaceTwoSides(leftColl, rightColl, false);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(2, 0.8f, 0.55f, 14));
                    ObstaclePlusRot(1, false, 3);
                    break;
                case 16:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(18);
                    PlaceThreeSides(leftColl, rightColl, botColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1f, 0.7f, 14));
                    ObstaclePlusRot(1, true, 1);
                    break;
                case 17:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(19);
                    PlaceFourSides(leftColl, rightColl, botColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(3, 2.7f, 12));
                    ObstaclePlusRot(2, true, 0, 14);
                    break;
                case 18:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(25);
                    PlaceTwoSides(topColl, botColl, false);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(5, 1.3f, 0.7f, 12));
                    ObstaclePlusRot(1, false, 4);
                    break;
                case 19:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(23);
                    PlaceFourSides(leftColl, topColl, rightColl, botColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.9f, 0.8f, 13));
                    ObstaclePlusRot(0, true, 0, 25);
                    break;
                case 20:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(24);
                    PlaceThreeSides(leftColl, botColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(3, 3.4f, 13));
                    break;
                case 21:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(22);
                    PlaceFourSides(leftColl, topColl, rightColl, botColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.5f, 0.75f, 12));
                    ObstaclePlusRot(1, true, 2, 13);
                    break;
                case 22:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(23);
                    PlaceTwoSides(topColl, rightColl, false);
                    StartCoroutine(SpawnEnemiesInWavesOnly(2, 1.55f, 12));
                    ObstaclePlusRot(2, true, 1, 31);
                    break;
                case 23:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(24);
                    PlaceFourSides(topColl, rightColl, botColl, leftColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.8f, 0.85f, 12));
                    ObstaclePlusRot(2, false, 2);
                    break;
                case 24:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(21);
                    PlaceFourSides(topColl, rightColl, botColl, leftColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.2f, 0.8f, 14));
                    ObstaclePlusRot(2, true, 3, 21);
                    break;
                case 25:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(25);
                    PlaceThreeSides(topColl, botColl, rightColl, false);
                    StartCoroutine(SpawnEnemiesInWavesOnly(3, 2.35f, 12));
                    ObstaclePlusRot(2, true, 4);
                    break;
                case 26:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(23);
                    PlaceTwoSides(rightColl, leftColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(2, 0.8f, 0.7f, 14));
                    ObstaclePlusRot(0, true, 4, 25);
                    break;
                case 27:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(24);
                    PlaceThreeSides(rightColl, botColl, leftColl, false);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1.1f, 0.6f, 11));
                    ObstaclePlusRot(0, true, 5, 40);
                    break;
                case 28:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(22);
                    PlaceFourSides(rightColl, botColl, topColl, leftColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(2, 1.2f, 0.6f, 15));
                    ObstaclePlusRot(2, true, 5);
                    break;
                case 29:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(25);
                    PlaceTwoSides(botColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 3.5f, 0.7f, 13));
                    break;
                case 30:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(23);
                    PlaceFourSides(botColl, rightColl, leftColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1.3f, 0.85f, 12));
                    // Stage 30 uses moving obstacles instead: four go from top to bottom at speed
                    // 10 and four from left to right at speed 9.
                    ObstacleUpDown(4, 10, topSpawnList, botSpawnList);
                    ObstacleUpDown(4, 9, leftSpawnList, rightSpawnList);
                    
                    break;
                case 31:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(21);
                    PlaceTwoSides(rightColl, leftColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(3, 3.75f, 16));
                    ObstaclePlusRot(0, true, 2, 25);
                    break;
                case 32:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(26);
                    PlaceFourSides(rightColl, leftColl, topColl, botColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(3, 2.8f, 13));
                    ObstaclePlusRot(2, true, 6, 14);
                    break;
                case 33:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(26);
                    PlaceFourSides(rightColl, leftColl, topColl, botColl, false);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1.3f, 0.7f, 10));
                    ObstaclePlusRot(2, false, 2);
                    break;
                case 34:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(29);
                    PlaceThreeSides(rightColl, topColl, botColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1.4f, 0.6f, 11));
                    ObstaclePlusRot(0, true, 1, 20);
                    break;
                case 35:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(25);
                    PlaceTwoSides(rightColl, leftColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1.1f, 0.8f, 11));
                    ObstacleUpDown(7, 9, leftSpawnList, rightSpawnList);
                    ObstacleUpDown(3, 10, topSpawnList, botSpawnList);
                    // The three-argument overload rotates through RotateObs's one-argument form,
                    // without a speed.
                    ObstaclePlusRot(1, true, 3);
                    break;
                case 36:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(29);
                    PlaceFourSides(rightColl, leftColl, topColl, botColl, false);
                    StartCoroutine(SpawnEnemiesInWavesOnly(2, 2.2f, 11));
                    ObstaclePlusRot(1, true, 1, 35);
                    break;
                case 37:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(27);
                    PlaceThreeSides(rightColl, topColl, botColl, true);
                    // Groups of one with no per-enemy wait: each of the 27 enemies starts alone,
                    // 1.35 seconds apart.
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(1, 1.35f, 0f, 11));
                    ObstaclePlusRot(2, true, 5, 15);
                    break;
                case 38:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(24);
                    PlaceFourSides(rightColl, topColl, botColl, leftColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(2, 2.4f, 13));
                    ObstaclePlusRot(1, true, 4, 14);
                    break;
                case 39:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(24);
                    PlaceTwoSides(rightColl, leftColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(3, 3.15f, 13));
                    ObstaclePlusRot(1, true, 3, 21);
                    break;
                case 40:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(29);
                    PlaceTwoSides(botColl, leftColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(2, 1.5f, 0.8f, 12));
                    ObstacleUpDown(5, 10, botSpawnList, topSpawnList);
                    ObstaclePlusRot(0, true, 4, 12);
                    break;
                case 41:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(25);
                    PlaceFourSides(rightColl, topColl, botColl, leftColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.4f, 0.8f, 11));
                    ObstaclePlusRot(1, true, 6, 21);
                    break;
                case 42:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(30);
                    PlaceThreeSides(rightColl, leftColl, botColl, false);
                    StartCoroutine(SpawnEnemiesInWavesOnly(2, 1.85f, 11));
                    ObstaclePlusRot(2, true, 0);
                    ObstacleUpDown(4, 9, botSpawnList, topSpawnList);
                    break;
                case 43:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(24);
                    PlaceTwoSides(topColl, leftColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.2f, 0.8f, 11));
                    ObstaclePlusRot(2, true, 1, 21);
                    break;
                case 44:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(24);
                    PlaceFourSides(topColl, leftColl, rightColl, botColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1.6f, 0.7f, 13));
                    ObstaclePlusRot(0, true, 0, 14);
                    // Two obstacles in one stage: parent 0 rotates at speed 14, and parent 3
                    // rotates through the overload without a speed.
                    ObstaclePlusRot(2, true, 3);
                    break;
                case 45:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(20);
                    PlaceTwoSides(leftColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.7f, 0.65f, 12));
                    ObstaclePlusRot(0, true ,3 ,5);
                    ObstaclePlusRot(1, true, 2, 21);
                    break;
                case 46:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(26);
                    PlaceTwoSides(topColl, botColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(2, 1.35f, 0.75f, 12));
                    ObstacleUpDown(4, 8, botSpawnList, topSpawnList);
                    ObstacleUpDown(4, 8, leftSpawnList, rightSpawnList);
                    ObstaclePlusRot(1, true, 4, 14);
                    break;
                case 47:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(27);
                    PlaceFourSides(leftColl, botColl, rightColl, topColl, false);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1.3f, 0.65f, 12));
                    ObstaclePlusRot(1, true, 0, 14);
                    ObstaclePlusRot(0, true, 5, 40);
                    break;
                case 48:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(28);
                    PlaceFourSides(leftColl, botColl, rightColl, topColl, false);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1.3f, 0.8f, 11));
                    ObstaclePlusRot(0, true, 4, 45);
                    break;
                case 49:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(29);
                    PlaceFourSides(leftColl, botColl, rightColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(2, 2f, 13));
                    ObstaclePlusRot(2, true, 6, 35);
                    break;
                case 50:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(30);
                    PlaceFourSides(leftColl, botColl, rightColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(3, 4f, 14));
                    ObstaclePlusRot(2, false, 2);
                    ObstacleUpDown(4, 9, leftSpawnList, rightSpawnList);
                    ObstacleUpDown(3, 10, topSpawnList, botSpawnList);
                    break;
                case 51:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(25);
                    PlaceFourSides(leftColl, botColl, rightColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(2, 1.25f, 0.85f, 11));
                    ObstaclePlusRot(1, true, 5, 14);
                    ObstaclePlusRot(0, true, 3, 21);
                    break;
                case 52:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(24);
                    PlaceFourSides(leftColl, botColl, rightColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.1f, 0.8f, 13));
                    ObstaclePlusRot(0, true, 0, 28);
                    ObstaclePlusRot(0, true, 1);
                    break;
                case 53:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(26);
                    PlaceFourSides(leftColl, botColl, rightColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.6f, 0.95f, 13));
                    ObstaclePlusRot(2, true, 5, 14);
                    break;
                case 54:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(24);
                    PlaceOneSide(topColl, false);
                    StartCoroutine(SpawnEnemiesInWavesOnly(2, 2.1f, 12));
                    ObstaclePlusRot(0, true, 2, 16);
                    ObstacleUpDown(4, 9, topSpawnList, botSpawnList);
                    ObstacleUpDown(3, 9, rightSpawnList, leftSpawnList);
                    break;
                case 55:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(27);
                    PlaceFourSides(leftColl, botColl, rightColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.4f, 0.8f, 13));
                    ObstaclePlusRot(0, true, 5, 24);
                    ObstaclePlusRot(0, true, 4, 12);
                    break;
                case 56:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(30);
                    PlaceThreeSides(leftColl, rightColl, topColl, false);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.3f, 0.7f, 12));
                    ObstaclePlusRot(2, true, 1, 20);
                    ObstaclePlusRot(2, true, 3, 12);
                    break;
                case 57:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(25);
                    PlaceTwoSides(botColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.4f, 1f, 12));
                    ObstaclePlusRot(1, true, 0, 20);
                    ObstaclePlusRot(1, false, 6);
                    break;
                case 58:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(23);
                    PlaceFourSides(leftColl, botColl, rightColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(2, 2.3f, 13));
                    ObstaclePlusRot(0, true, 3, 21);
                    ObstaclePlusRot(2, false, 0);
                    break;
                case 59:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(27);
                    PlaceFourSides(leftColl, botColl, rightColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(3, 3f, 13));
                    // Parent index 7, the highest index any authored stage uses, first appears
                    // here.
                    ObstaclePlusRot(0, true, 7, 21);
                    break;
                case 60:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(23);
                    PlaceFourSides(leftColl, botColl, rightColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.5f, 1.4f, 14));
                    ObstaclePlusRot(1, true, 7, 45);
                    break;
                case 61:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(24);
                    PlaceFourSides(leftColl, botColl, rightColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1.25f, 1.25f, 14));
                    ObstaclePlusRot(2, true, 7);
                    break;
                case 62:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(25);
                    PlaceThreeSides(leftColl, botColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.55f, 1f, 11));
                    ObstaclePlusRot(0, true, 0, 20);
                    ObstaclePlusRot(2, true, 3, 3);
                    break;
                case 63:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(22);
                    PlaceTwoSides(botColl, topColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1f, 0.9f, 12));
                    ObstaclePlusRot(1, true, 4, 20);
                    ObstaclePlusRot(1, true, 3, 10);
                    break;
                
                case 64:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(26);
                    PlaceFourSides(botColl, topColl, leftColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(3, 3f, 14));
                    ObstaclePlusRot(2, true, 4, 15);
                    ObstaclePlusRot(2, true, 6, 20);
                    break;
                case 65:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(25);
                    PlaceFourSides(botColl, topColl, leftColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesOnly(2, 2.7f, 13));
                    ObstaclePlusRot(0, true, 7, 15);
                    ObstacleUpDown(5, 8, topSpawnList, botSpawnList);
                    break;
                case 66:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(28);
                    PlaceTwoSides(botColl, topColl, false);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(6, 1f, 0.8f, 12));
                    ObstaclePlusRot(1, true, 6, 15);
                    break;
                case 67:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(24);
                    PlaceTwoSides(leftColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(5, 1.3f, 0.7f, 12));
                    break;
                case 68:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(26);
                    PlaceFourSides(botColl, topColl, leftColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1.2f, 0.8f, 12));
                    ObstaclePlusRot(2, true, 0, 30);
                    ObstaclePlusRot(0, true, 3, 10);
                    break;
                case 69:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(25);
                    PlaceFourSides(botColl, topColl, leftColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(3, 1.1f, 1.2f, 14));
                    ObstaclePlusRot(2, true, 7, 25);
                    break;

                case 70:
                    ResetForNextWave();
                    SetSpawnLimitForScripts(24);
                    PlaceFourSides(botColl, topColl, leftColl, rightColl, true);
                    StartCoroutine(SpawnEnemiesInWavesAndInterval(4, 1.5f, 1.2f, 14));
                    ObstaclePlusRot(1, true, 7, 25);
                    ObstaclePlusRot(0, true, 0, 10);
                    break;

                case 71:
                    // Only stage 71 calls SetGeneratedText(true) before generating; higher stages
                    // reach the default branch and generate without that call.
                    userInter.SetGeneratedText(true);
                    LevelGenerator();
                    break;

                default:
                    // Negative stage numbers also reach this branch.
                    LevelGenerator();
                    break;

            }

        }
        
    }


    /// <summary>
    /// Builds a random stage with the same steps as an authored one: a reset, an enemy count,
    /// randomized placement on a random side set, interval release with random timing, one or two
    /// rotating obstacles and sometimes moving ones.
    /// </summary>
    private void LevelGenerator()
    {
        ResetForNextWave();
        // Integer Random.Range excludes its upper bound, so a stage gets 20 to 29 enemies.
        randomAmountEnemies = Random.Range(20, 30);
        SetSpawnLimitForScripts(randomAmountEnemies);

        // Rolls 2 to 4 sides. The variant roll is 0 or 1 and chooses between two side sets when
        // there are two or three sides.
        randomSides = Random.Range(2, 5);
        randomSidesV2 = Random.Range(0, 2);
        switch (randomSides)
        {
            case 2:
                if(randomSidesV2 == 0)
                {
                    PlaceTwoSides(botColl, topColl, true);
                }
                else
                {
                    PlaceTwoSides(rightColl, leftColl, true);
                }
                break;
            case 3:
                if (randomSidesV2 == 0)
                {
                    PlaceThreeSides(rightColl, topColl, leftColl, true);
                }
                else
                {
                    PlaceThreeSides(botColl, topColl, rightColl, true);
                }
                break;
            case 4:
                PlaceFourSides(botColl, topColl, leftColl, rightColl, true);
                break;
            default:
                PlaceFourSides(botColl, topColl, leftColl, rightColl, true);
                break;
        }
        
        // Speed is 11 to 14 and group size 2 to 4. The two float waits use inclusive bounds: 0.7
        // to 1.4 seconds per enemy and 0.9 to 1.5 seconds per group.
        randomSpeed = Random.Range(11, 15);

        randomAmountWave = Random.Range(2, 5);
        randomWaitEnemy = Random.Range(.7f, 1.4f);
        randomWaitWave = Random.Range(.9f, 1.5f);

        // The group wait goes in the intervalWaves slot and the per-enemy wait in the interval
        // slot.
        StartCoroutine(SpawnEnemiesInWavesAndInterval(randomAmountWave, randomWaitWave, randomWaitEnemy, randomSpeed));

        // Parent 0 to 7, rotation speed 7 to 25 and child index 0 to 2; obstacleParents needs
        // eight entries for every roll to be valid.
        randomParentObs = Random.Range(0, 8);
        randomSpeedObstacle = Random.Range(7, 26);
        randomDifObs = Random.Range(0, 3);
        ObstaclePlusRot(randomDifObs, true, randomParentObs, randomSpeedObstacle);
        
        // A second rotating obstacle appears when the roll is 4 to 10, seven of eleven values, and
        // it may land on the same parent as the first.
        randomTwoOb = Random.Range(0, 11);
        if(randomTwoOb > 3)
        {
            randomParentObs = Random.Range(0, 8);
            randomSpeedObstacle = Random.Range(7, 26);
            randomDifObs = Random.Range(0, 3);
            ObstaclePlusRot(randomDifObs, true, randomParentObs, randomSpeedObstacle);


        }

        // Only rolls 0, 1 and 2 add moving obstacles, three of sixteen values; the others add
        // none.
        randomMoving = Random.Range(0, 16);
        switch (randomMoving)
        {
            case 0:
                ObstacleUpDown(3, 9, rightSpawnList, leftSpawnList);
                break;
            case 1:
                ObstacleUpDown(3, 9, topSpawnList, botSpawnList);
                break;
            case 2:
                ObstacleUpDown(3, 7, topSpawnList, botSpawnList);
                ObstacleUpDown(3, 8, rightSpawnList, leftSpawnList);
                break;
        }

    }

}
