/*
 * Spawns the obstacles, enemies and pickups of a vertically scrolling run, and fades the
 * background sky as the player climbs. The object is a trigger placed above the player. Each time
 * a Player-tagged collider enters it, OnTriggerEnter2D fades the clouds and calls CreateTile,
 * which moves this object up by fObDistance and places new objects at the new height through
 * LoadObject; it then steps the background fade. Update raises difficulty as the score read from
 * BrickMove passes doubling thresholds. Objects live under MonsterPool in per-type lists that grow
 * to a cap and are then reused, and ResetSetting and ResetContinueSetting destroy and clear them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class SpawnBrick : MonoBehaviour
{
    public Text ScoreBoard;
    public int nScore;
    public int nCount = 20;

    /// <summary>
    /// Suffix of the next background sprite to queue. It starts at 2 because the first pair is
    /// Sky_01_1 and Sky_01_1_1, and from 6 upward the queued suffix stays at 5.
    /// </summary>
    int nSpCount = 2;

    public float nEsRte = 0;
    public float nNrRte = 0;

    GameObject Player;
    BrickMove lrScript;
    /// <summary>
    /// Each list pairs with a counter below. The counter counts instances created so far, and once
    /// it reaches the type's cap LoadObject reuses an inactive entry from the list instead of
    /// instantiating.
    /// </summary>
    List<GameObject> PlanetList = new List<GameObject>();
    List<GameObject> MeteorList = new List<GameObject>();
    List<GameObject> PackList = new List<GameObject>();
    List<GameObject> BombList = new List<GameObject>();
    List<GameObject> ObList = new List<GameObject>();
    List<GameObject> CloudList = new List<GameObject>();
    List<GameObject> BaloonList = new List<GameObject>();
    List<GameObject> Airplane1List = new List<GameObject>();
    List<GameObject> Airplane2List = new List<GameObject>();
    List<GameObject> astronautList = new List<GameObject>();
    List<GameObject> birdList = new List<GameObject>();
    List<GameObject> UFOList = new List<GameObject>();
    /// <summary>
    /// Cap on created instances for the bomb, balloon, both airplane, UFO and astronaut types.
    /// Birds use 5, warnings 3 and obstacles 20, and heal packs allow 6 because their check is
    /// &lt;= 5.
    /// </summary>
    int nPlntMax = 5;
    public float fCount = 0;
    public Color TileColor;
    public GameObject[] Brick = new GameObject[3];
    public float fXPos = 0f;
    /// <summary>
    /// Current and queued background sprites. The current one fades out row by row and takes the
    /// queued sprite's name when its alpha runs out.
    /// </summary>
    UISprite CurBackSp;
    UISprite NextBackSp;
    int nRandMeteor;
    public GameObject Meteor;
    public GameObject HealPack;
    public GameObject Obstacle;
    public GameObject Baloon;
    public int nObTime = 3;
    public int nOrg_ObTime = 4;
    BrickMove PlayerScript;
    float fSpawnDelay = 0.3f;
    public GameObject Bird;
    public GameObject WarnSprite;
    public GameObject Bomb;
    public GameObject MonsterPool;
    /// <summary>
    /// Vertical step this spawner moves up on each CreateTile. Update lowers it by 50 per score
    /// threshold until it is no longer above 200, and ResetSetting restores 600.
    /// </summary>
    public float fObDistance = 500;
    public GameObject Airplane1;
    public GameObject AirPlane2;
    public GameObject Astronaut;
    public GameObject UFO;
    /// <summary>
    /// Next score at which Update raises difficulty. It doubles each time, so the steps fall at
    /// 1000, 2000, 4000, 8000 and so on.
    /// </summary>
    float fChangeScore = 1000;

    float fMeteorDT = 0;

    public Vector3 vMeteoPos;
    int nAirPlaneCount = 0;
    int nAirPlaneCount1 = 0;
    int nAirPlaneCount2 = 0;
    int nUFOCount = 0;
    int nBirdCount = 0;
    int nMeteorCount = 0;
    int nPackCount = 0;
    int nBombCount = 0;
    int nDoubleCount = 0;
    int nObCount = 0;
    int nCloudCount = 0;
    int nBaloonCount = 0;
    int nAstroCount = 0;

    /// <summary>
    /// Countdown, in CreateTile calls, to the next meteor warning. A warning spawns only when it
    /// equals exactly 0.
    /// </summary>
    public int nMeteorTime = 0;
    /// <summary>
    /// Countdown to the next heal-pack row. It only ticks while the player's nHp is not 2.
    /// </summary>
    public int nHealTime = 0;
    public int nAirPlaneTime = 0;
    public int nBirdTime = 0;
    int nCloudTime = 0;
    public int nDoubleTime = 0;
    float fDt;

    /// <summary>
    /// Update narrows these ranges together, one step per threshold while nBirdMin is above 5:
    /// birds go from 8..12 down to 5..9, airplanes from 14..18 down to 11..15.
    /// </summary>
    int nBirdMin = 8;
    int nBirdMax = 12;
    int nAirMin = 14;
    int nAirMax = 18;

    /// <summary>
    /// Score band width. CreateTile and the meteor interval switch behaviour at 1500, 3000, 4500,
    /// 6000 and 7500.
    /// </summary>
    int nChange = 1500;


    /// <summary>
    /// Lane chosen for the latest obstacle: 0 left, 1 middle, 2 right. nSpawnBuffer holds the lane
    /// of the last placed obstacle, and the next roll must differ from it.
    /// </summary>
    public int nSpawnZone = 0;
    public int nSpawnZone1 = 0;

    int nSpawnBuffer = 0;
    int nSpawnBuffer1 = 0;

    /// <summary>
    /// X of the latest obstacle in cases 3 and 10. It is read afterwards to keep the heal pack or
    /// star at least 150 units away horizontally.
    /// </summary>
    float fObPos = 0;
    /// <summary>
    /// Alternates CreateTile between an enemy row (false) and an obstacle row (true).
    /// </summary>
    bool bisCloud = false;

    public GameObject Star;
    int nStarTime;



    public GameObject cloud1;
    public GameObject cloud2;

    /// <summary>
    /// Cloud layers whose alpha is lowered on every trigger with the player.
    /// </summary>
    BackCloud cl1;
    BackCloud cl2;
    private void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        nEsRte = 100;
        Player = GameObject.Find("Drill");
        // lrScript and PlayerScript both hold the BrickMove of the object named Drill. If that
        // object is missing, Find returns null and GetComponent throws.
        lrScript = Player.GetComponent<BrickMove>();
        TileColor = Color.green;
        CurBackSp = GameObject.Find("CurSprite").GetComponent<UISprite>();
        NextBackSp = GameObject.Find("NextSprite").GetComponent<UISprite>();
        PlayerScript = Player.GetComponent<BrickMove>();
        // Integer Random.Range excludes its maximum, so the heal countdown starts at 20 or 21 and
        // the star countdown at 10 or 11.
        nHealTime = Random.Range(20, 22);
        nStarTime = Random.Range(10, 12);

        cl1 = cloud1.GetComponent<BackCloud>();
        cl2 = cloud2.GetComponent<BackCloud>();

        // CreateTile decrements this after its check, so starting at 10 the first meteor warning
        // comes on the eleventh call.
        nMeteorTime = 10;
    }

    // Update is called once per frame
    void Update()
    {
        // Only one step is taken per frame. If the score jumps past several thresholds at once,
        // the following frames take the remaining steps one by one.
        if (lrScript.GetCurScore() >= fChangeScore)
        {
            if (nBirdMin > 5)
            {
                nBirdMax--;
                nBirdMin--;
                nAirMax--;
                nAirMin--;
            }
            fChangeScore += fChangeScore;

            // Starting from ResetSetting's 600, this stops after eight steps at 200.
            if (fObDistance > 200)
            {
                fObDistance -= 50;
            }
        }
      
    }

    /// <summary>
    /// Called once per player trigger. Moves the spawner up by fObDistance, fills the new height
    /// with an enemy row or an obstacle row (alternating via bisCloud), then runs the meteor check
    /// and decrements the heal, airplane, bird, meteor and star counters.
    /// </summary>
    private void CreateTile()
    {
        
        float fxxxx = 0;
        fxxxx = Random.Range(0.3f, 2f);

        fXPos = Random.Range(-350f, 350f);

        // Obstacle row. A due heal pack takes priority over a due star, which therefore waits; a
        // plain obstacle is spawned when neither is due.
        if (bisCloud == true)
        {
            transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y + fObDistance);
            if (nHealTime <= 0)
            {
                LoadObject(3);
                // Refill ranges here are 20..23 for heal and 8..13 for star, wider than the
                // initial ranges in Start and the reset methods.
                nHealTime = Random.Range(20, 24);
            }
            else if (nStarTime <= 0)
            {
                LoadObject(10);
                nStarTime = Random.Range(8, 14);
            }
            else
            {
                LoadObject(2);
            }
            bisCloud = false;
        }
        else
        {

            // Enemy row chosen by score band: below 1500 birds, then balloons, airplane type 1,
            // bombs, then a mix of airplane type 2 and astronauts, and from 7500 a mix of UFOs and
            // airplane type 2.
            transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y + fObDistance);
            if (lrScript.GetCurScore() < nChange)
                LoadObject(1);
            else if (lrScript.GetCurScore() >= nChange && lrScript.GetCurScore() < nChange * 2)
                LoadObject(4);
            else if (lrScript.GetCurScore() >= nChange * 2 && lrScript.GetCurScore() < nChange * 3)
                LoadObject(5);
            else if (lrScript.GetCurScore() >= nChange * 3 && lrScript.GetCurScore() < nChange * 4)
                LoadObject(0);
            else if (lrScript.GetCurScore() >= nChange * 4 && lrScript.GetCurScore() < nChange * 5)
            {
                // Range(0, 101) yields 0..100. Values 31..100 (70 of 101) give airplane type 2,
                // and 0..30 give an astronaut.
                int RandPlanet = Random.Range(0, 101);
                if (RandPlanet > 30)
                    LoadObject(6);
                else
                    LoadObject(8);
            }
            else if (lrScript.GetCurScore() >= nChange * 5)
            {
                // Values 51..100 (50 of 101) give a UFO, and 0..50 give airplane type 2.
                int RandPlanet = Random.Range(0, 101);
                if (RandPlanet > 50)
                    LoadObject(7);
                else
                    LoadObject(6);
            }
            bisCloud = true;
        }


        // The counter is reset only here and decremented on every call, so it lands on 0 exactly.
        // A warning therefore comes every N calls, where N is the interval set below; for example,
        // every 9 calls below 1500 points.
        if(nMeteorTime == 0)
        {
            LoadObject(9);

            if (lrScript.GetCurScore() < nChange)
                nMeteorTime = 9;
            else if (lrScript.GetCurScore() >= nChange && lrScript.GetCurScore() < nChange * 2)
                nMeteorTime = 8;
            else if (lrScript.GetCurScore() >= nChange * 2 && lrScript.GetCurScore() < nChange * 3)
                nMeteorTime = 7;
            else if (lrScript.GetCurScore() >= nChange * 3 && lrScript.GetCurScore() < nChange * 4)
                nMeteorTime = 6;
            else if (lrScript.GetCurScore() >= nChange * 4 && lrScript.GetCurScore() < nChange * 5)
                nMeteorTime = 5;
            else if (lrScript.GetCurScore() >= nChange * 5)
                nMeteorTime = 4;
        }

        // The heal countdown pauses while nHp is 2.
        if(lrScript.nHp !=2)
            nHealTime--;
        nAirPlaneTime--;
        nBirdTime--;
        nMeteorTime--;
        nStarTime--;
    }
    /// <summary>
    /// Spawns one object of the given type at this spawner's position under MonsterPool. Each case
    /// follows the same pool rule: instantiate while its counter is below the cap, otherwise
    /// reactivate and reset the first inactive entry of its list. If every entry is active, nothing
    /// of that type appears. Types 3 and 10 also place a pickup, and type 10's star is a new
    /// instance each time.
    /// </summary>
    void LoadObject(int nObjType)
    {
        switch (nObjType)
        {
            case 0:
                if (nAirPlaneCount < nPlntMax)
                {
                    GameObject Plnt;
                    Plnt = Instantiate(Bomb);
                    Plnt.transform.SetParent(MonsterPool.transform);
                    Plnt.transform.localScale = Vector3.one;
                    // Only x and y are copied, so the spawned object's z is 0.
                    Plnt.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
                    nAirPlaneCount++;
                    PlanetList.Add(Plnt);
                }
                else
                {
                    for (int i = 0; i < PlanetList.Count; i++)
                    {
                        if (PlanetList[i].activeSelf == false)
                        {
                            Bomb p = PlanetList[i].GetComponent<Bomb>();
                            PlanetList[i].SetActive(true);
                            PlanetList[i].transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
                            p.ResetBombSetting();
                            break;
                        }
                    }
                }
                break;
            case 1:
                if(nBirdCount < 5)
                {
                    GameObject BirdObj = Instantiate(Bird);
                    BirdObj.transform.SetParent(MonsterPool.transform);
                    BirdObj.transform.localScale = Vector3.one;
                    BirdObj.transform.localPosition = transform.localPosition;
                 
          
                    BirdObj.transform.localPosition = transform.localPosition;
                    birdList.Add(BirdObj);
                    nBirdCount++;
                }
                else
                {
                    for (int i = 0; i < birdList.Count; i++)
                    {
                        if(birdList[i].activeSelf == false)
                        {
                            // Reused birds are positioned and reset before SetActive, while the
                            // other pooled enemies are activated first and reset afterwards.
                            birdList[i].transform.localPosition = transform.localPosition;
                            Bird b = birdList[i].GetComponent<Bird>();
                            b.ResetSetting();
                            birdList[i].SetActive(true);
                            break;
                        }
                    }
                }
                 
                break;
            case 2:
                // Re-rolls until the lane differs from nSpawnBuffer. With three lanes and one
                // excluded, each try succeeds with chance 2/3.
                do
                {
                    nSpawnZone = Random.Range(0, 3);
                } while (nSpawnZone == nSpawnBuffer);

                // Cases 2, 3 and 10 share one obstacle pool of 20 through ObList and nObCount.
                if (nObCount < 20)
                {
                    GameObject Br = Instantiate(Obstacle);
                    Br.transform.parent = MonsterPool.transform;

                    Br.transform.localScale = Vector3.one;
                    // Lane x values are integer rolls: left -230..-151, middle -50..49, right
                    // 150..229. Each adds a y jitter of -50..49 around the spawner.
                    if(nSpawnZone == 0)
                        Br.transform.localPosition = new Vector3(Random.Range(-230,-150), transform.localPosition.y + Random.Range(-50, 50));
                    if (nSpawnZone == 1)
                        Br.transform.localPosition = new Vector3(Random.Range(-50, 50), transform.localPosition.y + Random.Range(-50, 50));
                    if (nSpawnZone == 2)
                        Br.transform.localPosition = new Vector3(Random.Range(150,230), transform.localPosition.y + Random.Range(-50, 50));

                    ObList.Add(Br);
                    nObCount++;

                    // The buffer is updated only when an obstacle is actually placed. A full pool
                    // with no inactive entry leaves the previous lane as the one to avoid.
                    nSpawnBuffer = nSpawnZone;
                }
                else
                {
                    for (int i = 0; i < ObList.Count; i++)
                    {
                        if (ObList[i].activeSelf == false)
                        {

                          
                            // Reused obstacles are reset before they are moved and activated,
                            // using the same lane rolls as new ones.
                            NormalBrick br = ObList[i].GetComponent<NormalBrick>();
                            br.ResetBrickSetting();

                            if (nSpawnZone == 0)
                                ObList[i].transform.localPosition = new Vector3(Random.Range(-230, -150), transform.localPosition.y + Random.Range(-50, 50));
                            if (nSpawnZone == 1)
                                ObList[i].transform.localPosition = new Vector3(Random.Range(-50, 50), transform.localPosition.y + Random.Range(-50, 50));
                            if (nSpawnZone == 2)
                                ObList[i].transform.localPosition = new Vector3(Random.Range(150, 230), transform.localPosition.y + Random.Range(-50, 50));
                            ObList[i].SetActive(true);


                            nSpawnBuffer = nSpawnZone;
                            break;
                        }
                    }
                }
                
                break;
            case 3:
                // Same lane rule as case 2, but x is stored in fObPos and the obstacle sits
                // exactly at the spawner's y with no jitter. The outer lanes reach -250 and 249.
                do
                {
                    nSpawnZone = Random.Range(0, 3);
                } while (nSpawnZone == nSpawnBuffer);

                if (nObCount < 20)
                {
                    GameObject Br = Instantiate(Obstacle);
                    Br.transform.parent = MonsterPool.transform;
                    Br.transform.localScale = Vector3.one;
                    if (nSpawnZone == 0)
                    {
                        fObPos = Random.Range(-250, -150);
                        Br.transform.localPosition = new Vector3(fObPos, transform.localPosition.y);
                    }
                    if (nSpawnZone == 1)
                    {
                        fObPos = Random.Range(-50, 50);
                        Br.transform.localPosition = new Vector3(fObPos, transform.localPosition.y);
                    }
                    if (nSpawnZone == 2)
                    {
                        fObPos = Random.Range(150, 250);
                        Br.transform.localPosition = new Vector3(fObPos, transform.localPosition.y);
                    }
                    ObList.Add(Br);
                    nObCount++;

                    nSpawnBuffer = nSpawnZone;
                }
                else
                {
                    for (int i = 0; i < ObList.Count; i++)
                    {
                        if (ObList[i].activeSelf == false)
                        {

                            NormalBrick br = ObList[i].GetComponent<NormalBrick>();
                            br.ResetBrickSetting();
                            if (nSpawnZone == 0)
                            {
                                fObPos = Random.Range(-250, -150);
                                ObList[i].transform.localPosition = new Vector3(fObPos, transform.localPosition.y);
                            }
                            if (nSpawnZone == 1)
                            {
                                fObPos = Random.Range(-50, 50);
                                ObList[i].transform.localPosition = new Vector3(fObPos, transform.localPosition.y);
                            }
                            if (nSpawnZone == 2)
                            {
                                fObPos = Random.Range(150, 250);
                                ObList[i].transform.localPosition = new Vector3(fObPos, transform.localPosition.y);
                            }
                            ObList[i].SetActive(true);


                            nSpawnBuffer = nSpawnZone;
                            break;
                        }
                    }
                }

                // Allows six heal packs, since this check is <= 5 while the other caps use <.
                if (nPackCount <= 5)
                {
                    float fPos;
                    GameObject PackObj = Instantiate(HealPack);
                    PackObj.transform.SetParent(MonsterPool.transform);
                    PackObj.transform.localScale = Vector3.one;
                    // Rejection sampling keeps the pack at least 150 units from the obstacle's x.
                    // Example: an obstacle at -200 rejects every roll from -290 to -51, so the
                    // pack lands in -50..289.
                    do
                    {
                        fPos = Random.Range(-290,290);

                    } while (Mathf.Abs(fObPos - fPos) < 150);
                    PackObj.transform.localPosition = new Vector3(fPos, transform.localPosition.y);
                    nPackCount++;
                    PackList.Add(PackObj);
                }
                else
                {
                    for (int i = 0; i < PackList.Count; i++)
                    {
                        if (PackList[i].activeSelf == false)
                        {
                            // Reused packs are activated first and then moved through
                            // HpPack.ResetPos rather than by setting the transform here.
                            HpPack pack = PackList[i].GetComponent<HpPack>();
                            PackList[i].SetActive(true);
                            float fPos;
                            do
                            {
                                fPos = Random.Range(-290, 290);

                            } while (Mathf.Abs(fObPos - fPos) < 150);
                            pack.ResetPos(new Vector3(fPos, transform.localPosition.y));
                            break;
                        }
                    }
                }
                break;
            case 4:
                if (nBaloonCount < nPlntMax)
                {
                    GameObject Plnt;
                    Plnt = Instantiate(Baloon);
                    Plnt.transform.SetParent(MonsterPool.transform);
                    Plnt.transform.localScale = Vector3.one;
                    Plnt.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
                    nBaloonCount++;
                    BaloonList.Add(Plnt);
                }
                else
                {
                    for (int i = 0; i < BaloonList.Count; i++)
                    {
                        if (BaloonList[i].activeSelf == false)
                        {
                            Baloon p = BaloonList[i].GetComponent<Baloon>();
                            BaloonList[i].SetActive(true);
                            BaloonList[i].transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
                            p.ResetSetting();
                            break;
                        }
                    }
                }
                break;
            case 5:
                if (nAirPlaneCount1 < nPlntMax)
                {
                    GameObject Plnt;
                    Plnt = Instantiate(Airplane1);
                    Plnt.transform.SetParent(MonsterPool.transform);
                    Plnt.transform.localScale = Vector3.one;
                    Plnt.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
                    nAirPlaneCount1++;
                    Airplane1List.Add(Plnt);
                }
                else
                {
                    for (int i = 0; i < Airplane1List.Count; i++)
                    {
                        if (Airplane1List[i].activeSelf == false)
                        {
                            AirPlane1 p = Airplane1List[i].GetComponent<AirPlane1>();
                            Airplane1List[i].SetActive(true);
                            Airplane1List[i].transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
                            p.ResetSetting();
                            break;
                        }
                    }
                }
                break;
            case 6:
                if (nAirPlaneCount2 < nPlntMax)
                {
                    GameObject Plnt;
                    Plnt = Instantiate(AirPlane2);
                    Plnt.transform.SetParent(MonsterPool.transform);
                    Plnt.transform.localScale = Vector3.one;
                    Plnt.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
                    nAirPlaneCount2++;
                    Airplane2List.Add(Plnt);
                }
                else
                {
                    for (int i = 0; i < Airplane2List.Count; i++)
                    {
                        if (Airplane2List[i].activeSelf == false)
                        {
                            AirPlane2 p = Airplane2List[i].GetComponent<AirPlane2>();
                            Airplane2List[i].SetActive(true);
                            Airplane2List[i].transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
                            p.ResetSetting();
                            break;
                        }
                    }
                }
                break;
            case 7:
                if (nUFOCount < nPlntMax)
                {
                    GameObject Plnt;
                    Plnt = Instantiate(UFO);
                    Plnt.transform.SetParent(MonsterPool.transform);
                    Plnt.transform.localScale = Vector3.one;
                    Plnt.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
                    nUFOCount++;
                    UFOList.Add(Plnt);
                }
                else
                {
                    for (int i = 0; i < UFOList.Count; i++)
                    {
                        if (UFOList[i].activeSelf == false)
                        {
                            UFO p = UFOList[i].GetComponent<UFO>();
                            UFOList[i].SetActive(true);
                            UFOList[i].transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
                            p.ResetSetting();
                            break;
                        }
                    }
                }
                break;
            case 8:
                if (nAstroCount < nPlntMax)
                {
                    GameObject Plnt;
                    Plnt = Instantiate(Astronaut);
                    Plnt.transform.SetParent(MonsterPool.transform);
                    Plnt.transform.localScale = Vector3.one;
                    Plnt.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
                    nAstroCount++;
                    astronautList.Add(Plnt);
                }
                else
                {
                    for (int i = 0; i < astronautList.Count; i++)
                    {
                        if (astronautList[i].activeSelf == false)
                        {
                            astronaut p = astronautList[i].GetComponent<astronaut>();
                            astronautList[i].SetActive(true);
                            astronautList[i].transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
                            p.ResetSetting();
                            break;
                        }
                    }
                }
                break;
            case 9:
                // At most three warning objects exist. Each is placed at the player's current x
                // and the spawner's y, at 0.8 scale.
                if (nMeteorCount < 3)
                {
                    GameObject Plnt;
                    Plnt = Instantiate(WarnSprite);
                    Plnt.transform.SetParent(MonsterPool.transform);
                    Plnt.transform.localScale = Vector3.one * 0.8f;
                    Plnt.transform.localPosition = new Vector3(Player.transform.localPosition.x, transform.localPosition.y);
                    nMeteorCount++;
                    MeteorList.Add(Plnt);
                }
                else
                {
                    for (int i = 0; i < MeteorList.Count; i++)
                    {
                        if (MeteorList[i].activeSelf == false)
                        {
                            WarnSprite p = MeteorList[i].GetComponent<WarnSprite>();
                            MeteorList[i].SetActive(true);
                            MeteorList[i].transform.localPosition = new Vector3(Player.transform.localPosition.x, transform.localPosition.y);

                            p.ResetSpeed();
                            break;
                        }
                    }
                }
                break;
            case 10:
                do
                {
                    nSpawnZone = Random.Range(0, 3);
                } while (nSpawnZone == nSpawnBuffer);

                if (nObCount < 20)
                {
                    GameObject Br = Instantiate(Obstacle);
                    Br.transform.parent = MonsterPool.transform;
                    Br.transform.localScale = Vector3.one;
                    if (nSpawnZone == 0)
                    {
                        fObPos = Random.Range(-250, -150);
                        Br.transform.localPosition = new Vector3(fObPos, transform.localPosition.y);
                    }
                    if (nSpawnZone == 1)
                    {
                        fObPos = Random.Range(-50, 50);
                        Br.transform.localPosition = new Vector3(fObPos, transform.localPosition.y);
                    }
                    if (nSpawnZone == 2)
                    {
                        fObPos = Random.Range(150, 250);
                        Br.transform.localPosition = new Vector3(fObPos, transform.localPosition.y);
                    }
                    ObList.Add(Br);
                    nObCount++;

                    nSpawnBuffer = nSpawnZone;
                }
                else
                {
                    for (int i = 0; i < ObList.Count; i++)
                    {
                        if (ObList[i].activeSelf == false)
                        {

                            NormalBrick br = ObList[i].GetComponent<NormalBrick>();
                            br.ResetBrickSetting();
                            if (nSpawnZone == 0)
                            {
                                fObPos = Random.Range(-250, -150);
                                ObList[i].transform.localPosition = new Vector3(fObPos, transform.localPosition.y);
                            }
                            if (nSpawnZone == 1)
                            {
                                fObPos = Random.Range(-50, 50);
                                ObList[i].transform.localPosition = new Vector3(fObPos, transform.localPosition.y);
                            }
                            if (nSpawnZone == 2)
                            {
                                fObPos = Random.Range(150, 250);
                                ObList[i].transform.localPosition = new Vector3(fObPos, transform.localPosition.y);
                            }
                            ObList[i].SetActive(true);


                            nSpawnBuffer = nSpawnZone;
                            break;
                        }
                    }
                }


                // The star has no counter or list, but it is still parented to MonsterPool, so the
                // reset methods destroy leftover stars too.
                float Pos;
                GameObject StarObj = Instantiate(Star);
                StarObj.transform.SetParent(MonsterPool.transform);
                StarObj.transform.localScale = Vector3.one;
                do
                {
                    Pos = Random.Range(-290, 290);

                } while (Mathf.Abs(fObPos - Pos) < 150);
                StarObj.transform.localPosition = new Vector3(Pos, transform.localPosition.y);




                break;

                
        }
       
    }
    /// <summary>
    /// Full restart. Destroys every pooled object and clears each list and creation counter so
    /// LoadObject instantiates afresh. It also restores the first background pair, the spawner
    /// position (0, 1200) and the difficulty values, and sets the meteor interval from the current
    /// score.
    /// </summary>
    public void ResetSetting()
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink during this
        // index loop and every child is visited.
        for (int i = 0; i < MonsterPool.transform.childCount; i++)
            Destroy(MonsterPool.transform.GetChild(i).gameObject);

        Airplane1List.Clear();
        MeteorList.Clear();
        PackList.Clear();
        CloudList.Clear();
        BaloonList.Clear();
        Airplane2List.Clear();
        ObList.Clear();
        PlanetList.Clear();
        birdList.Clear();
        astronautList.Clear();
        UFOList.Clear();

        nPackCount = 0;
        nAirPlaneCount = 0;
        nMeteorCount = 0;
        nAirPlaneCount1 = 0;
        nAirPlaneCount2 = 0;
        nBirdCount = 0;
        nBaloonCount = 0;
        nCloudCount = 0;
        nUFOCount = 0;
        nAstroCount = 0;

        nObCount = 0;

        CurBackSp.color = new Vector4(1, 1, 1, 1);
        CurBackSp.spriteName = "Sky_01_1";
        NextBackSp.color = new Vector4(1, 1, 1, 1);
        NextBackSp.spriteName = "Sky_01_1_1";

        nSpCount = 2;

        transform.localPosition = new Vector3(0, 1200);

        fObDistance = 600;
        fChangeScore = 1000;
        nBirdMin = 8;
        nBirdMax = 12;
        nAirMin = 14;
        nAirMax = 18;
        nHealTime = Random.Range(20, 22);
        nStarTime = Random.Range(10, 12);

        bisCloud = false;


        // The meteor interval is taken from the score at the moment this runs, using the same
        // bands as CreateTile, rather than the start value of 10.
        if (lrScript.GetCurScore() < nChange)
            nMeteorTime = 9;
        else if (lrScript.GetCurScore() >= nChange && lrScript.GetCurScore() < nChange * 2)
            nMeteorTime = 8;
        else if (lrScript.GetCurScore() >= nChange * 2 && lrScript.GetCurScore() < nChange * 3)
            nMeteorTime = 7;
        else if (lrScript.GetCurScore() >= nChange * 3 && lrScript.GetCurScore() < nChange * 4)
            nMeteorTime = 6;
        else if (lrScript.GetCurScore() >= nChange * 4 && lrScript.GetCurScore() < nChange * 5)
            nMeteorTime = 5;
        else if (lrScript.GetCurScore() >= nChange * 5)
            nMeteorTime = 4;
    }
    /// <summary>
    /// Continue after a stop. Clears pooled objects and counters and restarts the heal and star
    /// countdowns. It keeps difficulty (fObDistance, fChangeScore, the bird and airplane ranges),
    /// the background and the meteor countdown, and places the spawner 1200 above the player's
    /// current height instead of at a fixed 1200.
    /// </summary>
    public void ResetContinueSetting()
    {
        transform.localPosition = new Vector3(0, Player.transform.localPosition.y + 1200);

        for (int i = 0; i < MonsterPool.transform.childCount; i++)
            Destroy(MonsterPool.transform.GetChild(i).gameObject);

        Airplane1List.Clear();
        MeteorList.Clear();
        PackList.Clear();
        CloudList.Clear();
        BaloonList.Clear();
        Airplane2List.Clear();
        ObList.Clear();
        PlanetList.Clear();
        birdList.Clear();
        astronautList.Clear();
        UFOList.Clear();

        nPackCount = 0;
        nAirPlaneCount = 0;
        nMeteorCount = 0;
        nAirPlaneCount1 = 0;
        nAirPlaneCount2 = 0;
        nBirdCount = 0;
        nBaloonCount = 0;
        nCloudCount = 0;
        nUFOCount = 0;
        nAstroCount = 0;

        nObCount = 0;



        nHealTime = Random.Range(20, 22);
        nStarTime = Random.Range(10, 12);
        bisCloud = false;

    }


    /// <summary>
    /// Every entry by a Player-tagged collider advances the level by one row.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.tag == "Player")
        {
            cl1.MinusAlpha();
            cl2.MinusAlpha();
            CreateTile();


            
            if (CurBackSp.color.a > 0f)
            {
                
                // Each row lowers the current sky's alpha by about 0.039. Starting from 1, it
                // reaches 0 or below on the 26th row, when the queued sprite is swapped in at full
                // alpha.
                CurBackSp.color = new Color(CurBackSp.color.r, CurBackSp.color.g, CurBackSp.color.b, CurBackSp.color.a - 0.039215688f);
                
                if (CurBackSp.color.a <= 0)
                {
                    CurBackSp.spriteName = NextBackSp.spriteName;
                    CurBackSp.color = new Color(CurBackSp.color.r, CurBackSp.color.g, CurBackSp.color.b, 1);

                    // Queued suffixes run 2, 3, 4, 5 and then stay at 5 once nSpCount reaches 6,
                    // so the final sky repeats.
                    if (nSpCount >= 6)
                        NextBackSp.spriteName = "Sky_01_1_5";
                    else
                        NextBackSp.spriteName = string.Format("Sky_01_1_" + nSpCount);

                    nSpCount++;
                }
            }
            
        }

    }
}
