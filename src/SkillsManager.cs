/*
 * Holds a static catalogue of skill assets loaded from Resources, plus one static selected skill.
 * The selection comes from setSkill or the stored name in sellSkillText, falling back to
 * defaultSkill. On Start, the scene's manager clones the chosen asset as its own child. RunSkill
 * activates whatever selectedSkill then holds. Other code reaches the component through Singleton,
 * which Awake fills.
 */
using System.Collections.Generic;
using UnityEngine;
using Skills;
using ArabicSupport;

/// <summary>
/// Управляет способностями:
/// Создание.
/// Обработка входа
/// </summary>
public class SkillsManager : MonoBehaviour
{
    public const string defaultSkill = "AccelerationSkill";
    static SkillBase selectedSkill;
    public bool Active;

    #region Резервирование способностей

    static Dictionary<string, SkillBase> AllSkills = null;
    public static string sellSkillText = string.Empty;

    /// <summary>
    /// Loads every SkillBase asset under the Resources folder "Skills" once and keys each one by
    /// its nameSkill. Two assets with the same name make Dictionary.Add throw.
    /// </summary>
    static bool LoadAllSkill()
    {
        if (AllSkills == null)
        {
            AllSkills = new Dictionary<string, SkillBase>();
            SkillBase[] skills = Resources.LoadAll<SkillBase>("Skills");
            if (skills == null)
            {
                AllSkills = null;
                return false;
            }
            foreach (var skill in skills)
            {
                AllSkills.Add(skill.nameSkill, skill);
            }

            return true;
        }

        return true;
    }

    /// <summary>
    /// Выдаёт список всех скиллов
    /// </summary>
    public static Dictionary<string, SkillBase> getAllSkill
    {
        get
        {
            if (AllSkills == null)
                if (!LoadAllSkill())
                    throw new System.Exception("Skills == null");

            return AllSkills;
        }
    }

    /// <summary>
    /// Выдаёт скилл, который был выбран в данный момент (Если никакой не выбран - вернёт дефолтный скилл)
    /// </summary>
    public static SkillBase getSelectedSkill
    {
        get
        {
            // The lookup runs only while nothing is selected. With sellSkillText empty it looks up
            // "AccelerationSkill". A missing key leaves the result null.
            if (selectedSkill == null)
            {
                getAllSkill.TryGetValue(sellSkillText == string.Empty ? SkillsManager.defaultSkill : sellSkillText,
                    out selectedSkill);
            }

            return selectedSkill;
        }
    }

    /// <summary>
    /// Устанавливает скилл
    /// </summary>
    /// <param name="name">Название скилла</param>
    public static void setSkill(string name)
    {
        if (AllSkills == null)
            if (!LoadAllSkill())
                throw new System.Exception("Skills == null");


        // TryGetValue writes to selectedSkill even when it fails. An unknown name therefore clears
        // the selection and leaves sellSkillText as it was, so the next getSelectedSkill call goes
        // back to the last valid name or the default.
        if (getAllSkill.TryGetValue(name, out selectedSkill))
        {
            sellSkillText = name;
        }
    }

    #endregion

    #region Singleton
    static SkillsManager _singleton;

    public static SkillsManager Singleton
    {
        // The scene is searched only while the cached reference is null. If the scene has no
        // SkillsManager, the getter throws instead of returning null.
        get
        {
            if (_singleton == null)
                _singleton = FindObjectOfType<SkillsManager>();

            if (_singleton != null)
                return _singleton;

            throw new System.Exception("SkillsManager not found");
        }
    }
    #endregion

    public void Awake()
    {
        _singleton = this;

    }

    public void Start()
    {
        // Swaps the static asset reference for a clone parented here, so Activate runs on a scene
        // object and not on the loaded asset.
        selectedSkill = getSelectedSkill;
        selectedSkill = Instantiate<SkillBase>(selectedSkill);
        selectedSkill.transform.SetParent(transform);
    }

    /// <summary>
    /// Метод запуска скилла.
    /// Будет запущен тот скилл, который выбран в этом данный момент
    /// </summary>
    public void RunSkill()
    {
        if (selectedSkill == null || Active)
            return;

        selectedSkill.Activate();
    }
}
