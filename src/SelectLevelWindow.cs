/*
 * Builds the level-select map along x with two cursors, ten levels per zone. Each zone gets two
 * standard grounds holding four tiles each and a border ground holding two tiles. Building stops
 * at the first zone whose first level is beyond progress plus two; that zone shows one standard
 * ground with its first four tiles. Init then sets the camera limits from the ground cursor, runs
 * MoveObject.Setup on the enemies the tiles spawned, and refreshes the money label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine.UI;

public class SelectLevelWindow : MonoBehaviour
{

    [Serializable]
    public struct ZoneMaterials
    {
        public Material[] materials;
    }
    public Text MoneyLabel;
    public GameObject playerTankPrefab;
    public GameObject levelDrawlerPrefab;
    public Transform BaseGround;


    [Header("Environment and Drawlers")]
    public GameObject sceneContainer;
    public float drawlerOffset = 70;
    public float groundWidth;
    public GameObject groundBorderPrefab;
    public GameObject groundStandardPrefab;
    public GameObject darkZonePrefab;

    public float groundCreatorCursor { get { return _groundCreatorCursor; } }
    private float _groundCreatorCursor = 0;
    private float _drawlerCreatorCursor = 0;
    private Material[] _currZoneMaterials;

    [Header("Tanks")]
    public Transform tankMovePefab;
    public int countTankMax;

    [SerializeField] public List<ZoneMaterials> zonesMaterials = new List<ZoneMaterials>();
    public AstarPath astar;
    public static GridGraph gg;
    void Start()
    {

    }

    public void Init()
    {
		CreateGrounds();

		foreach (MoveObject moveObject in FindObjectsOfType<MoveObject>())
        {
            moveObject.Setup();
        }

        SetupLimiters();
        RefreshMoneyLabel();
        Resources.UnloadUnusedAssets();

        GC.Collect();
    }

    public void RefreshMoneyLabel()
    {
        MoneyLabel.text = GameManager.Moneys.ToString();
    }

    private void SetupLimiters()
    {
		// The camera can scroll from half a tile spacing past the start to half a ground width
		// before the ground cursor's end.
		GetComponent<SelectLevelCamera>().limiterPosX = new Vector2(drawlerOffset / 2f, _groundCreatorCursor - groundWidth / 2f);
    }

    private void CreateGrounds()
    {
        for (int i = 0; i < LevelsContainer.I.Zones.Count; i++)
        {
            int zoneStartLvl = i * 10 + 1;


            // With progress 8, zone 1 starts at level 11, which is above 10, so it gets only
            // levels 11 to 14 and the loop ends there.
            bool zoneBeyondProgress = zoneStartLvl > (GameManager.progress + 2);

            if (zoneBeyondProgress)
            {
                CreateStandardGround(i);
                CreateDrawlers(i, 0, 4);

                // Returning here skips the closing ground after the loop.
                return;
            }

            for (int j = 0; j < 2; j++)
            {
                CreateStandardGround(i);

                CreateDrawlers(i, j * 4, 4);

                _groundCreatorCursor += groundWidth;
            }
            CreateBorderGround(i);
           
            CreateDrawlers(i, 8, 2);

            _groundCreatorCursor += groundWidth;
        }


        CreateStandardGround(LevelsContainer.I.Zones.Count - 1);
    }

    private void CreateStandardGround(int zoneN)
    {
        GameObject ground = Instantiate(groundStandardPrefab, new Vector3(_groundCreatorCursor, 0, 0), Quaternion.identity);
        ground.transform.parent = sceneContainer.transform;
        ground.transform.localScale = Vector3.one;
        // The parent is set while the world position is kept; the local x that results stays, and
        // local y and z are zeroed.
        ground.transform.localPosition = new Vector3(ground.transform.localPosition.x, 0, 0);

        Material[] mats = zonesMaterials[zoneN].materials;

        MeshRenderer r = ground.transform.GetChild(0).GetComponent<MeshRenderer>();
        r.materials = mats;
    }

    private void CreateBorderGround(int zoneN)
    {
        GameObject ground = Instantiate(groundBorderPrefab, new Vector3(_groundCreatorCursor, 0, 0), Quaternion.identity);
        ground.transform.parent = sceneContainer.transform;
        ground.transform.localScale = Vector3.one;
        ground.transform.localPosition = new Vector3(ground.transform.localPosition.x, 0, 0);

        Material[] mats =  zonesMaterials[zoneN].materials;
        // The seven slots take the current zone's first four materials, then slots 3, 2 and 0 of
        // the next zone, or of the same zone when it is the last. Each materials array needs at
        // least four entries.
        Material[] mats2 = zoneN + 1 > zonesMaterials.Count-1 ? zonesMaterials[zoneN].materials : zonesMaterials[zoneN+1].materials;
        Material[] mats3 = new Material[7];
        mats3[0] = mats[0];
        mats3[1] = mats[1];
        mats3[2] = mats[2];
        mats3[3] = mats[3];
        mats3[4] = mats2[3];
        mats3[5] = mats2[2];
        mats3[6] = mats2[0];

        MeshRenderer r = ground.transform.GetChild(0).GetComponent<MeshRenderer>();
        r.materials = mats3;
    }

    private void CreateDarkZone()
    {
        // Places darkZonePrefab at the ground cursor with the same parenting as the ground
        // builders.
        GameObject ground = Instantiate(darkZonePrefab, new Vector3(_groundCreatorCursor, 0, 0), Quaternion.identity);
        ground.transform.parent = sceneContainer.transform;
        ground.transform.localScale = Vector3.one;
        ground.transform.localPosition = new Vector3(ground.transform.localPosition.x, 0, 0);
    }

    private void CreateDrawlers(int zoneN, int startLvl, int countLvl)
    {

        ZoneBox zone = LevelsContainer.I.Zones[zoneN];

        int maxLvl = startLvl + countLvl;
        // The level number counts from the zone's first level: zone 1 with startLvl 8 gives levels
        // 19 and 20.
        int lvl =  (zoneN) * 10 + 1 + startLvl;

        // Tiles start half a spacing into the current ground and then step by drawlerOffset.
        _drawlerCreatorCursor = _groundCreatorCursor + (drawlerOffset / 2);

        for (int i = startLvl; i < maxLvl; i++)
        {
            Vector3 pos = new Vector3(_drawlerCreatorCursor, sceneContainer.transform.position.y, sceneContainer.transform.position.z);
            
            GameObject drawler = Instantiate(levelDrawlerPrefab, Vector3.zero, Quaternion.identity);

            drawler.transform.SetParent(sceneContainer.transform);
            drawler.transform.position = pos;
            // The scale is set before Init, so an enemy spawned there and parented to the
            // container keeps its world size.
            drawler.transform.localScale = new Vector3(37, 37, 37);
            
            LevelDrawlerThreeD drLv = drawler.GetComponent<LevelDrawlerThreeD>();
            drLv.Init(zone.Levels[i].Zone-1, i, lvl);
			// The tile after the last level played gets the player tank, and the camera glides to
			// it.
			if (GameManager.SaveData.LastLevel+1 == lvl)
			{
				playerTankPrefab.transform.position = drawler.transform.position;
				GetComponent<SelectLevelCamera>().setTarget(drawler.transform);
			}

            _drawlerCreatorCursor += drawlerOffset;
            lvl++;
        }

        if (astar.graphs.Length > 0)
        {
            // The A* graphs are rescanned after each batch of tiles.
            astar.Scan();
        }
    }

    public void HideLevelsDrawler()
    {
        if (sceneContainer != null)
        {
            sceneContainer.SetActive(false);
        }

    }

    public void ShowLevelsDrawler()
    {
        sceneContainer.SetActive(true);
    }

    void OnDisable()
    {
        HideLevelsDrawler();
    }

    void OnEnable()
    {
        ShowLevelsDrawler();
        RefreshMoneyLabel();
    }
}
