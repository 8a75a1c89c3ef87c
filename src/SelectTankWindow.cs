/*
 * Drives a tank selection screen: each time the object is enabled it clears the scroll panel,
 * rebuilds one element per unlocked tank, and fills the money, level and mission labels. While
 * enabled it follows GameManager's selected-tank event and unsubscribes in OnDisable. When the
 * selection changes, it moves the Active flag from the previous tank to the new one. The info
 * panel is filled by briefly instantiating the selected tank's prefab for its current upgrade
 * stage, reading its vehicle and weapon stats, then destroying the copy. The play button loads the
 * selected level's scene.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SelectTankWindow : MonoBehaviour {
    public ScrollRectSnap TankSelectionScroll;
    public SelectedTankItemInfo SelectedTankInfoPanel;
    public Button PlayButton;
    public Text LevelTypeText;
    public Text LevelText;
    public Text MoneyText;

    [Header("Tank Selection")]
    public GameObject TankSelectionElementPrefab;
    public float TankElementOffset = 10;

    /// <summary>
    /// Tank last marked Active, kept so the next selection can clear its flag; null until the first
    /// selection.
    /// </summary>
    private TankEntity subsctibedTo;

    private void Init() {
        RefreshMoneyLabel();
        SelectedTankChanged(GameManager.SelectedTank);
        GameManager.OnSelectedTankChanged += SelectedTankChanged;
        PlayButton.onClick.AddListener(() => {
            LoadLevel();
        });
        SetupTanks();
        LevelText.text = $"{ScriptLocalization.Get("Level")}: {GameManager.SelectedLevel.Name}";
        LevelTypeText.text = $"{ScriptLocalization.Get("TypeMission")} {ScriptLocalization.Get(GameManager.SelectedLevel.Type.ToString())}";
    }

    private void Start() {
    }

    private void Update() {

    }

    private void SetSelectedTankInfoPanel() {
        GameObject tank = Instantiate(GameManager.SelectedTank.Prefabs[GameManager.SelectedTank.UpgradeStage]);
        // Making the body kinematic and disabling player control keep the temporary copy from
        // moving during the few lines it exists.
        tank.GetComponent<Rigidbody>().isKinematic = true;
        tank.GetComponent<PlayerController>().enabled = false;
        WeaponManager wm = tank.GetComponentInChildren<WeaponManager>();
        // Fills the gun stats when the copy has not initialised them itself.
        if (!wm.StateGuns.Init) wm.GetStateGuns();
        WeaponManager.TypeSohot t = wm.typeShoot;
        WeaponManager.Stats s = wm.StateGuns;
        Vehicle v = tank.GetComponent<Vehicle>();
        SelectedTankInfoPanel.SetGunTypeData(t, s.isRicochet, s.isShards);
        SelectedTankInfoPanel.SetTankParams(v.Lives, s.damage, v.speed, wm.AmmoMax, s.speed);
        Destroy(tank);
    }

    private void SetupTanks() {
        float oldWidth = 0;

        var activeTanks = new List<TankEntity>();
        foreach (var tank in PlayerTank_all.TanksSorted) {
            TankEntity te = tank.Entity;
            // Only the first entry of NeedLevel is compared with progress, so a tank is listed
            // once that first requirement is met.
            if (te.NeedLevel[0] <= GameManager.progress) {
                activeTanks.Add(te);
            }
        }

        for (int i = 0; i < activeTanks.Count; i++) {
            TankEntity te = activeTanks[i];
            GameObject go = Instantiate(TankSelectionElementPrefab, TankSelectionScroll.panel.transform.position, TankSelectionScroll.panel.transform.rotation);
            RectTransform rt = go.GetComponent<RectTransform>();
            rt.SetParent(TankSelectionScroll.panel);
            // The first element's width is reused for all later ones, so a width of 200 and an
            // offset of 10 place elements at x = 0, 210, 420.
            if (oldWidth == 0) {
                oldWidth = rt.rect.width;
            }
            rt.anchoredPosition = new Vector2(i * (oldWidth + TankElementOffset), 0);
            go.GetComponent<TankPanelDrawer>().Setup(te.Id);
        }
    }

    public void SelectedTankChanged(TankEntity te) {
        if (subsctibedTo != null) subsctibedTo.Active = false;
        te.Active = true;
        subsctibedTo = te;
        SetSelectedTankInfoPanel();
    }

    private void ValidateTankLevel() {
        // Falls back to the save's default tank when the current selection needs more progress
        // than the player has.
        if (GameManager.SelectedTank.NeedLevel[0] > GameManager.progress) {
            GameManager.SelectedTank = PlayerTank_all.Tank(GameManager.SaveData.DefaultTankId).Entity;
        }
    }

    private void OnDestroy() {
    }

    void RemoveAllElements() {
        if (TankSelectionScroll.items.Count > 0) TankSelectionScroll.items.Clear();
        var panel = TankSelectionScroll.panel;
        foreach (RectTransform child in panel) {
            Destroy(child.gameObject);
        }
    }

    private void OnEnable() {
        // Clearing first keeps each re-enable from stacking another set of elements on the panel.
        RemoveAllElements();
        Init();
        ValidateTankLevel();
    }

    private void OnDisable() {
        GameManager.OnSelectedTankChanged -= SelectedTankChanged;
        // Pairs with the AddListener in Init, so each enable leaves one click handler on the
        // button.
        PlayButton.onClick.RemoveAllListeners();
    }

    private void LoadLevel() {
        LoadingUI.instance.LoadSceneByName(GameManager.SelectedLevel.SceneName);
    }

    public void RefreshMoneyLabel() {
        MoneyText.text = GameManager.Moneys.ToString();
    }
}
