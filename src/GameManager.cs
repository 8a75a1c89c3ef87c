/*
 * Keeps game-wide state that lives across scenes in static members: the chosen tank and level, the
 * player's money and the last round's result. The nested SaveData stores tank upgrade stages and
 * per-level star records as binary files under Application.persistentDataPath, and keeps small
 * values in PlayerPrefs or ObscuredPrefs. Level records sit in a static list that is loaded from
 * disk on demand; SaveLevel merges one record into that list and rewrites the whole file. Setting
 * the selected tank or level through its property raises an event. PayReward turns the finished
 * round into money, saves it and marks the result so it is paid only once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using TanksSerializabler;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Класс хранящий в себе общие данные уровня. Выбранный танк, выбранный уровень и данные игрока
/// </summary>

public static class GameManager
{
    public class SaveData
    {
        /// <summary>
        /// Both file names are joined to Application.persistentDataPath with '/' in every load and
        /// save.
        /// </summary>
        private const string saveTankDir = "Tanks.dat";
        private const string saveLevelDir = "Level.dat";
        /// <summary>
        /// Cache of level records. It stays null until LoadLevels succeeds or SaveLevels creates an
        /// empty list, and getLevelData, foundingLevel and SaveLevel all read it.
        /// </summary>
        private static List<Levels> LevelComplite = null;

        // Кол-во пройденных уровней
        public static int progress
        {
            get
            {
                // Each read reloads the file. When the file is missing or unreadable, the current
                // list is written instead, or a new empty one if the cache is still null, so
                // LevelComplite is not null when Count is read.
                if (!LoadLevels())
                    SaveLevels();

                // An empty list gives -1 and a list with one record gives 0.
                return LevelComplite.Count - 1;
            }
        }
        
        //Последний уровень, в котором игрок играл
        public static int LastLevel
        {
            get
            {
                if (!PlayerPrefs.HasKey("LastLevel"))
                    return 0;
                
                int id = PlayerPrefs.GetInt("LastLevel");
                // A missing key gives 0, and stored values above 49 are clamped, so a stored 57
                // reads as 49.
                return id > 49 ? 49 : id;
            }
                
            set
            {
                PlayerPrefs.SetInt("LastLevel", value);
            }
        }

        // Ключ-идентификатор последнего танка выбранного игроком
        public static int DefaultTankId
        {
            get { return PlayerPrefs.GetInt("DefaultTankId"); }
            set { PlayerPrefs.SetInt("DefaultTankId", value); }
        }

        /// <summary>
        /// Методы сериализует данные о танках 
        /// </summary>
        public static void SaveTanks()
        {
            try
            {
                //Создаем объект для бинарной сериализации 
                BinaryFormatter bf = new BinaryFormatter();
                // Only each tank's Id and UpgradeStage are written; nothing else about a tank is
                // saved.
                List<SerializebleTank> serializebletanks = new List<SerializebleTank>();

                //Перебираем все танки, и сериализуем их состояние
                foreach (PlayerTank_object tank in PlayerTank_all.List.Values)
                {
                    serializebletanks.Add(new SerializebleTank(tank.Entity.Id, tank.Entity.UpgradeStage));
                }

                //Открываем файл для сохранения
                using (System.IO.Stream file = File.Open(Application.persistentDataPath + '/' + saveTankDir, FileMode.Create))
                {
                    // Сериализуем это во файл
                    bf.Serialize(file, serializebletanks);
                }
                Debug.Log("Taks is save");
            }
            catch (Exception e)
            {
                // Failures are only logged, so callers cannot tell whether the save happened.
                Debug.LogError(e);
            }
        }

        /// <summary>
        /// Метод десериализации данных о танках
        /// </summary>
        public static void LoadTanks()
        {
            try
            {
                List<SerializebleTank> serrializabletanks = new List<SerializebleTank>();
                //Создаем объект для бинарной сериализации 
                BinaryFormatter bf = new BinaryFormatter();
                //Открываем файл для чтения и Десериализуем файл
                if (!File.Exists(Application.persistentDataPath + '/' + saveTankDir))
                    return;

                //Открываем файл для чтения
                using (System.IO.Stream file = File.Open(Application.persistentDataPath + '/' + saveTankDir, FileMode.Open))
                {
                    // Десериализуем это из файла
                    serrializabletanks = (List<SerializebleTank>)bf.Deserialize(file);
                }
                foreach (var st in serrializabletanks)
                {
                    // Each entry is matched by Id. An entry whose Entity is null is logged and
                    // skipped, and the remaining entries still load.
                    TankEntity tank = PlayerTank_all.Tank(st.Id).Entity;

                    if (tank != null)
                    {
                        //Перебираем весь список сериализованных танков, чтобы загрузить данные про них
                        tank.UpgradeStage = st.Upgrade;
                        //Обновляем дерево элементов для танка
                        tank.SignalChanges();
                    }
                    else
                    {
                        Debug.LogError("- tank with name " + st.Id+ " not exists.");
                    }
                }

                // Runs after all stages are restored and goes through the SelectedTank setter,
                // which raises OnSelectedTankChanged only if the tank differs from the current
                // one.
                SelectedTank = PlayerTank_all.Tank(DefaultTankId).Entity;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        // Общее кол-во денег игрока
        public static int Moneys
        {
            get
            {
                // This stored total is separate from the in-memory GameManager.Moneys; PayReward
                // copies the in-memory value here.
                return ObscuredPrefs.GetInt("Moneys");
            }
            set
            {
                ObscuredPrefs.SetInt("Moneys", value);
            } 
        }
        public static Levels getLevelData(int id)
        {
            // Disk is read only while the cache is null, and a failed load throws. The id is not
            // range-checked, so an index past the list end makes the List indexer throw
            // ArgumentOutOfRangeException.
            if (LevelComplite == null && !LoadLevels())
            {
                throw new System.Exception("Dont load data");
            }
            return LevelComplite[id];
        }
        /// <summary>
        /// Replaces the cache with the file contents and returns true. It returns false for a
        /// missing file or any logged exception, and in that case the cache keeps its previous
        /// value, because the assignment never runs.
        /// </summary>
        public static bool LoadLevels()
        {
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                if (!File.Exists(Application.persistentDataPath + '/' + saveLevelDir))
                    return false;
                using (System.IO.Stream file = File.Open(Application.persistentDataPath + '/' + saveLevelDir, FileMode.Open))
                {
                    // Десериализуем это из файла
                    LevelComplite = (List<GameManager.SaveData.Levels>)bf.Deserialize(file);
                }
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                
                return false;
            }
        
        }
        /// <summary>
        /// Creates an empty list first if the cache is null, so the file always holds a list.
        /// </summary>
        private static void SaveLevels()
        {
            try
            {
                //Создаем объект для бинарной сериализации 
                if(LevelComplite==null)
                    LevelComplite= new List<Levels>();
                BinaryFormatter bf = new BinaryFormatter();
                //Открываем файл для сохранения
                using (System.IO.Stream file = File.Open(Application.persistentDataPath + '/' + saveLevelDir, FileMode.Create))
                {
                    // Сериализуем это во файл
                    bf.Serialize(file, LevelComplite);
                }
                Debug.Log("Levels is save");
            }
            catch (IOException e)
            {
                Debug.LogError(e);
            }
        }
        private static object ByteArrayToObject(byte[] arrBytes)
        {
            MemoryStream memStream = new MemoryStream();
            BinaryFormatter binForm = new BinaryFormatter();
            memStream.Write(arrBytes, 0, arrBytes.Length);
            memStream.Seek(0, SeekOrigin.Begin);
            object obj = binForm.Deserialize(memStream);
            return obj;
        }
        /// <summary>
        /// A null object gives null instead of a byte array.
        /// </summary>
        private static byte[] ObjectToByteArray(object obj)
        {
            if (obj == null)
                return null;
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            bf.Serialize(ms, obj);
            return ms.ToArray();
        }
        /// <summary>
        /// Needs LevelComplite to be non-null, because foreach over null throws. It returns the
        /// matching record's idLevel, or -1 if there is none, and SaveLevel then uses that idLevel
        /// as a list index.
        /// </summary>
        public static int foundingLevel(Levels l)
        {

            int id = -1;
            foreach (Levels item in LevelComplite)
            {
                if (item.idLevel == l.idLevel)
                {
                    id = l.idLevel;
                    break;
                }
            }
            return id;
        }
        public static void SaveLevel(Levels level)
        {
            int id = foundingLevel(level);
            if (id > -1)
            {
                // Levels is a struct, so stored is a copy. Writing it back below is what makes
                // Update visible in the list.
                Levels stored = LevelComplite[id];
                stored.Update(level);
                LevelComplite[id] = stored;
            }
            else
            {
                LevelComplite.Add(level);
            }
            // Every call rewrites the complete list to disk.
            SaveLevels();
        }
        public static void DeffaultLevels()
        {
            // Erases all level progress, both in memory and in the file.
            LevelComplite = new List<Levels>();
            SaveLevels();
        }
        [Serializable]
        public struct Levels
        {
            public int idLevel;
            /// <summary>
            /// These private flags are still saved, because BinaryFormatter writes every field of a
            /// [Serializable] struct.
            /// </summary>
            bool isComplited;

            bool NoneDamagePlayer;
            bool AllObjectDestroy; 
            /// <summary>
            /// Counts the set flags, from 0 to 3. For example, completed with no damage taken but
            /// not all objects destroyed gives 2.
            /// </summary>
            public int CountStar
            {
                get
                {
                    int k = 0;
                    if (isComplited) k++;
                    if (NoneDamagePlayer) k++;
                    if (AllObjectDestroy) k++;
                    return k;

                }

            }
            public static Levels Create(int id,bool Complited,bool damage, bool destroy)
            {
                // The third argument sets NoneDamagePlayer and the fourth sets AllObjectDestroy.
                return new Levels() { idLevel = id, isComplited = Complited, NoneDamagePlayer=damage, AllObjectDestroy=destroy};
            }
            /// <summary>
            /// Flags can only be switched on by a merge and are never cleared. isComplited and
            /// idLevel keep their stored values, so replaying a level cannot lose a star.
            /// </summary>
            public void Update(Levels level)
            {
                    if (!NoneDamagePlayer && level.NoneDamagePlayer)
                    {
                        NoneDamagePlayer = true;
                    }
                    if (!AllObjectDestroy && level.AllObjectDestroy)
                    {
                        AllObjectDestroy = true;
                    }
                
                
            }
        }
    }
   
    /// <summary>
    /// Forwards to SaveData.progress, which reloads the level file on every read.
    /// </summary>
    public static int progress {
        get {
            return SaveData.progress;
        }
    } //Кол-во игроновых этапов


    public delegate void SelectedTankChanged(TankEntity tank);
    public static event SelectedTankChanged OnSelectedTankChanged;

    public delegate void SelectedLevelChanged(LevelEntity level);
    public static event SelectedLevelChanged OnSelectedLevelChanged;

    /// <summary>
    /// Starts at 0. PayReward adds to it and then copies the total into SaveData.Moneys.
    /// </summary>
    private static ObscuredInt _moneys = 0; ///< кол-во денег игрока

    //Свойство содержащая кол-во денег игрока
    public static ObscuredInt Moneys
    {
        get
        {
            return _moneys;
        }
        set
        {
            if (_moneys != value)
            {
                _moneys = value;
            }
        }
    }

    //Свойство содержащая ссылку на выбранный танк, также вызывает ивент при обновлении значения
    private static TankEntity _selectedTank = null;
    public static TankEntity SelectedTank
    {
        get
        {
            // Until a tank is assigned, every read looks up the DefaultTankId tank again, because
            // the fallback is not cached.
            return _selectedTank ?? PlayerTank_all.Tank(SaveData.DefaultTankId).Entity;
        }
        set
        {
            // Assigning the same reference again does nothing and raises no event.
            if (value != _selectedTank)
            {
                _selectedTank = value;
                if (OnSelectedTankChanged != null)
                    OnSelectedTankChanged(_selectedTank);
            }
        }
    }

    //Свойство содержащая ссылку на выбранный уровень, также вызывает ивент при обновлении значения
    private static LevelEntity _selectedLevel = null;
    public static LevelEntity SelectedLevel
    {
        get
        {
            // The first read caches level (0, 0) by writing the field directly, so
            // OnSelectedLevelChanged is not raised for it.
            return _selectedLevel ?? (_selectedLevel = LevelsContainer.I.GetLevel(0, 0));
        }
        set
        {
            if (value != _selectedLevel)
            {
                _selectedLevel = value;
                if (OnSelectedLevelChanged != null)
                    OnSelectedLevelChanged(_selectedLevel);
            }
        }
    }

    /// <summary>
    /// Публичный метод для автоматического поиска и выбора ссылки на танк с параметрами десериализации  name
    /// </summary>
    /// <param name="Id">Имя десеериализованного танка</param>
    public static void SelectTankByName(int Id)
    {
        TankEntity tank = PlayerTank_all.Tank(Id).Entity;

        //Если соответствующий танк десериализации найден, тогда вызывается сигнал об обновлении SelectedTank
        if (tank != null)
        {
            // Unlike the setter, this writes the field directly and raises the event even if the
            // tank was already selected; the getter then returns the new tank.
            _selectedTank = tank;
            if (OnSelectedTankChanged!=null)
                OnSelectedTankChanged(SelectedTank);
        }
        else
        {
            Debug.LogError(" tanksName not found :" +Id);
        }
    }

    public enum StateWindows { none, SelectLevel, SelectTank, Shop, GameWindow, RezultWindow } 

    public static RoundResult LastLevelResult;
    public static StateWindows ThereState = StateWindows.SelectLevel;

    /// <summary>
    /// GamemodeBase sets this to true when the round ends and back to false on every frame the
    /// round is not finished.
    /// </summary>
    public static bool CanSwitchToNextLevel = false;
   
    public static bool IsInitialized = false;
        
    /// <summary>
    /// Reward is base + floor(base * destroyed share) + floor(base * life share), where base =
    /// RewardMoney / 3 using integer division. For example, RewardMoney 300 gives a base of 100; 8
    /// of 10 objects destroyed adds 80 and full lives add 100, for 280. LastLevelResult must
    /// already be set, which GamemodeBase.OnRoundEnd does before calling this.
    /// </summary>
    public static void PayReward()
    {
        if (LastLevelResult.Rewarded)
        {
            Debug.LogWarning("Level completion was rewarded already.");
            return;
        }

        int reward = 0;

        int baseReward = _selectedLevel.RewardMoney / 3;
        //награда за завершение
        reward += baseReward;

        //награда за уничтоженные объекты
        float enemyPercentage = GamemodeManager.DestroingObjectsCount == 0 ? 1f : (float)GamemodeManager.DestroingObject / GamemodeManager.DestroingObjectsCount;
            reward += Mathf.FloorToInt(baseReward* enemyPercentage);
        //награда за кол-во жизней
            float lifePercentage = GamemodeManager.Player.Lives / GamemodeManager.PlayersLifeMax;
            reward += Mathf.FloorToInt(baseReward * lifePercentage);

            // The flags are true only when the shares are exactly 1.
            LevelsContainer.SelectedLevel = SaveData.Levels.Create(LevelsContainer.getProgress(LevelsContainer.I.SelectedZone, LevelsContainer.I.SelectedLevelId), true, enemyPercentage == 1f, lifePercentage == 1f);
        Moneys += reward;
        // Saves the new total so that it survives a restart.
        SaveData.Moneys = Moneys;
        LevelsContainer.I.FinishLevel(LevelsContainer.I.SelectedZone, LevelsContainer.I.SelectedLevelId);
        // A second call for the same result logs a warning and pays nothing.
        LastLevelResult.Rewarded = true;
    }
}
/// <summary>
/// Сериализационный класс танка
/// </summary>
[System.Serializable]
public class SerializebleTank
{
    /// <summary>
    /// BinaryFormatter writes these public fields. SaveTanks fills them from each tank's Entity,
    /// and LoadTanks copies Upgrade back into UpgradeStage.
    /// </summary>
    public int    Id; ///> ID танка
    public int Upgrade; ///> Стадия улучшений (Кораса, орудия)

    //Конструктор
    public SerializebleTank(int _id, int _upgrade)
    {
        Id = _id;
        Upgrade = _upgrade;
    }

    //Пустой конструктор
    public SerializebleTank()
    { }
} 
