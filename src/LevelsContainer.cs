/*
 * A ScriptableObject asset loaded from Resources as LevelsContainer lists campaign zones and their
 * levels and tracks which ones are unlocked and done. getProgress turns a zone and level into one
 * running index across all zones. FinishLevel compares that index with GameManager.progress to
 * accept only the next unfinished level, while LoadLevel unlocks by the zone's own Progress.
 * FinishLevel and UpdateZoneProgress announce changes through OnProgressChanged.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
[System.Serializable]
public class ZoneBox
{
    public string Name = "New Zone";
    public List<LevelEntity> Levels = new List<LevelEntity>();
    /// <summary>
    /// Index of the last finished level in the zone; -1 means none is finished.
    /// </summary>
    public ObscuredInt Progress = -1;

}
public class LevelsContainer : ScriptableObject
{
    #region static Instance


    private static LevelsContainer _i;

    /// <summary>
    /// Loads the asset on first access and caches it; if it is missing, the next access tries
    /// again.
    /// </summary>
    public static LevelsContainer I
    {
        get
        {
            if (_i != null)
                return _i;
            return _i = Create();
        }
    }

    private static LevelsContainer Create()
    {
        return Resources.Load<LevelsContainer>("LevelsContainer");
    }
    #endregion


    public static int CountLevelsAll
    {
        get
        {
            int counter = 0;
            // Loads the asset through Resources on every call instead of using the cached
            // instance.
            foreach (ZoneBox b in Resources.Load<LevelsContainer>("LevelsContainer").Zones)
            {
                counter += b.Levels.Count;
            }
            return counter;
        }
    }
    /// <summary>
    /// Zone is 1-based here: CountLevel(1) reads Zones[0].
    /// </summary>
    public static int CountLevel(int Zone)
    {
        
        return LevelsContainer.I.Zones[Zone - 1].Levels.Count;
    }


    //list of zones

    public List<ZoneBox> Zones = new List<ZoneBox>();
    public int SelectedZone = 0;
    public int SelectedLevelId = 0;

    bool _parsedIds = false;

    /// <summary>
    /// Returns true when the pair is out of range, so callers bail out on true; negative values are
    /// not checked.
    /// </summary>
    private bool TestLevels(int zone, int id)
    {
        if (zone >= Zones.Count || id >= Zones[zone].Levels.Count)
        {
            return true;
        }
        return false;
    }


    public LevelEntity GetLevel(int zone, int id)
    {
        if (TestLevels(zone, id))
        {
            throw new UnityException();
        }

        bool find = false;
        List<LevelEntity> levels = Zones[zone].Levels;
        LevelEntity level = new LevelEntity();
        if (levels.Count > id)
        {
            level = Zones[zone].Levels[id];
            find = true;
        }


        if (!find)
        {
            Debug.Log("Something wrong and level in zone #" + zone + "# with id #" + id + "# was not loaded");
            level = GetLevel(zone, 0);
        }

        level.idInZone = id;
        return level;
    }

    public void FinishLevel(int zone, int levelId)
    {
        if (TestLevels(zone, levelId))
        {
            return;
        }

        int progress = getProgress(zone, levelId);

        // Accepts only the level right after the furthest completed one; replaying an earlier
        // level changes nothing.
        if (progress == GameManager.progress + 1)
        {
            Debug.Log("Finished " + Zones[zone].Levels[levelId].SceneName);
            Zones[zone].Levels[levelId].Done = true;
            // Saves through the static SelectedLevel field, then raises OnProgressChanged and
            // copies the current money into the save.
            GameManager.SaveData.SaveLevel(SelectedLevel);
            if (OnProgressChanged != null)
                OnProgressChanged(zone, levelId);
            GameManager.SaveData.Moneys = GameManager.Moneys;
        }
        else if (progress > GameManager.progress + 1)
        {
            Debug.Log("Level is not unlocked");
        }
    }



    /// <summary>
    /// Running index over all zones, matched by reference: e.g. with zones of 5 and 4 levels, (1,
    /// 2) gives -1 + 5 + (2 + 1) = 7, the level's position counted from zero.
    /// </summary>
    public static int getProgress(int zoneNum, int levelNum)
    {
        int iterator = -1;
        foreach(ZoneBox zone in LevelsContainer.I.Zones)
        {
            if(LevelsContainer.I.Zones[zoneNum] == zone)
            {
                iterator += levelNum + 1;
                break;
            }
            else
            {
                iterator += zone.Levels.Count;
            }
        }
        return iterator;
    }

    public void SelectLevel(int zone, int levelId)
    {
        if (TestLevels(zone, levelId))
        {
            return;
        }
        SelectedZone = zone;
        SelectedLevelId = levelId;
        GameManager.SelectedLevel = Zones[zone].Levels[levelId];
    }


    public void LoadLevel(int zone, int levelId)
    {
        if (TestLevels(zone, levelId))
        {
            return;
        }
        SelectedZone = zone;
        SelectedLevelId = levelId;
        // With Progress -1 only level 0 loads; with Progress 2, levels 0 to 3 load.
        if (levelId < Zones[zone].Progress + 2)
        {
            Debug.Log("Loading " + Zones[zone].Levels[levelId].SceneName);
            GameManager.SelectedLevel = Zones[zone].Levels[levelId];
            Application.LoadLevel(Zones[zone].Levels[levelId].SceneName);
        }
        else
        {
            Debug.Log("Level is not unlocked");
        }
    }

    public delegate void ProgressChanged(int zone, int progress);

    public event ProgressChanged OnProgressChanged;
    void SignalProgress(int zone, int progress)
    {
        if (OnProgressChanged != null)
            OnProgressChanged(zone, progress);
    }

    public void UpdateZoneProgress(int progress)
    {
        // Only zone 0 is updated; progress must stay below its level count, or the second loop
        // indexes past the list.
        Zones[0].Progress = progress;
            for (int i = 0; i < Zones[0].Levels.Count; i++)
            {
                Zones[0].Levels[i].Done = false;
            }
            // Marks levels 0 through progress as done; e.g. progress 2 marks three levels and -1
            // marks none.
            for(int i = 0; i < Zones[0].Progress+1; i++)
            {
                Zones[0].Levels[i].Done = true;
            }
        SignalProgress(0, progress);
    }

    //loading levels
    public static GameManager.SaveData.Levels SelectedLevel;
}
