/*
 * Drives one level tile on the level-select map. Init takes the level's progress number, fetches
 * its LevelEntity and works out whether the tile is available and done. Draw then paints the
 * label, stars and ground material from that state. When the level has a newEnemy prefab and spawn
 * points, Init also spawns a copy that NeedNewPath steers with A* random paths aimed at the points
 * in turn. Init must run before Draw or NeedNewPath.
 */
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;

public class LevelDrawlerThreeD : MonoBehaviour
{
    public int LevelId;

    [Header("Display settings")]
    public Text LevelName;
    public LevelsBelt StarsBelt;

    public Material NotAvailableMat;
    public Material AvailableMat;
    public GameObject Ground;

    private int _levelProgress;

    private bool _isAvailable;
    private LevelEntity le;
    private MoveObject enemy;
    private Transform tr;
    public int Zone = 1;
    private RandomPath p = new RandomPath();
    public Transform[] pointsEnemy;
    private int indexPointEnemy;

    void Start()
    {

    }

    void OnPathCreate(Path p)
    {
        if (enemy != null)
        {
            // Passes each finished path to the spawned enemy; a path that arrives when there is no
            // enemy is dropped.
            enemy.GetNextPath(p);
        }
    }

    public void NeedNewPath()
    {
        p = RandomPath.Construct(tr.position, 20000, OnPathCreate);
        p.spread = 30000;
        p.aimStrength = 1;
        p.aim = getRandPosition;
        AstarPath.StartPath(p, false);
    }

    public Vector3 getRandPosition
    {
        get
        {
            // Round-robin over pointsEnemy: with three points, index 2 returns the third point and
            // the next call wraps to the first.
            if (indexPointEnemy >= pointsEnemy.Length)
            {
                indexPointEnemy = 0;
            }

            Vector3 pos = pointsEnemy[indexPointEnemy].position;
            indexPointEnemy++;
            return pos;
        }
    }

    public void Init(int zone, int levelId, int levelProgress)
    {
        _levelProgress = levelProgress;

        Zone = zone;
        LevelId = levelId;
        le = LevelsContainer.I.GetLevel(Zone, LevelId);
        // Save data is read only for levels up to one past saved progress; level 6 reads save slot
        // 5.
        if (levelProgress <= GameManager.SaveData.progress + 1)
        {
            le.Data = GameManager.SaveData.getLevelData(levelProgress - 1);
        }
        // With progress 5, level 7 is available but not done, and level 6 is both.
        _isAvailable = _levelProgress <= GameManager.progress + 2;
        le.Done = _levelProgress <= GameManager.progress + 1;

        Draw();

        tr = Ground.transform;

        if (le.newEnemy != null)
        {
            if (pointsEnemy == null || pointsEnemy.Length == 0)
            {
                return;
            }
            // The enemy appears at a random spawn point, and after the increment its first path
            // aims at the next point.
            indexPointEnemy = Random.Range(0, pointsEnemy.Length);
            GameObject newEnemy = Instantiate(le.newEnemy, pointsEnemy[indexPointEnemy].position, Quaternion.identity);
            indexPointEnemy++;
            ChaseTank tank = newEnemy.GetComponent<ChaseTank>();
            newEnemy.transform.localScale *= 2.5f;

            newEnemy.transform.SetParent(transform.parent);
            tank.enabled = false;


            // The ChaseTank is switched off and only supplies values: a MoveObject with double its
            // speed moves the model.
            enemy = newEnemy.AddComponent<MoveObject>();
            enemy.speed = tank.speed * 2;
            enemy.GetComponent<BoxCollider>().enabled = false;
            enemy.turningSpeed = tank.turningSpeed;
            enemy.parant = this;
        }
    }

    public void Load()
    {
        LevelsContainer.I.LoadLevel(Zone, LevelId);
    }

    public bool Select()
    {
        // This limit is tighter than availability in Init: with progress 5, level 7 is drawn
        // available but is refused here.
        if (LevelsContainer.getProgress(Zone, LevelId) > GameManager.progress + 1)
        {
            return false;
        }

        LevelsContainer.I.SelectLevel(Zone, LevelId);
        LoadingUI.instance.OpenMenu(MainMenuController.i.SelectTankWindow);

        return true;
    }

    void OnEnable()
    {
        if (le != null)
        {
            Draw();
        }
    }

    public void Draw()
    {
        LevelName.text = _levelProgress.ToString();
        if (!_isAvailable)
        {
            LevelName.color = Color.grey;
            StarsBelt.SetColor(Color.grey);
        }
        Ground.GetComponent<Renderer>().material = _isAvailable ? AvailableMat : NotAvailableMat;

        if (le.Done)
        {
            StarsBelt.SetValue(le.Data.CountStar);
        }
    }
}
