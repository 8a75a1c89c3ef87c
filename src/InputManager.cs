/*
 * Reads joystick input and runs the level's menu and scene flow, reached through the static i.
 * Awake stores the first instance in i, sizes DeadZone from two markers, fetches the three
 * joysticks and sets single-stick mode. Setting ControlMode raises OnControlModeChanged, shows
 * only that mode's sticks and clears Move and Tilt. FixedUpdate then copies stick coordinates into
 * Move and Tilt until DisableInput stops it. The remaining methods drive menus, time scale and
 * scene loads, and advance GameManager.SelectedLevel for the next level.
 */
using UnityEngine;
using I2.Loc;

public class InputManager : MonoBehaviour
{
    public delegate void ControlModeChanged(ControlModes mode);
    public delegate void GunChanged(int id);
    public delegate void Clicked(Vector2 position);

    public event ControlModeChanged OnControlModeChanged;
    public event GunChanged OnGunChanged;
    public event Clicked OnClicked;

    public static InputManager i;

    public UnityEngine.UI.Image SkillIco;

    public GameObject InputCanvas;

    public GameObject LeftJoystickGO;
    public GameObject RightJoystickGO;
    public GameObject RightDragJoystickGO;
    public GameObject loadingPanel;

    public ViewObject hpView;
    public ViewObject ammoView;

    public WinMenu winView;

    public MenuWindow endMenu;
    public MenuWindow dmView;

    public PauseMenu pauseMenu;

    public Joystick leftJoy;
    private Joystick rightJoy;
    private Joystick rightDragJoy;

    private bool isInputDisabled;

    public Rect DeadZone;

    public RectTransform StartDeadZone;
    public RectTransform EndDeadZone;

    public ControlModes ControlMode
    {
        get
        {
            return _controlMode;
        }

        set
        {
            _controlMode = value;
            ModeChanged(value);
        }
    }

    private ControlModes _controlMode;

    public Vector2 Move = Vector2.zero;
    public Vector2 Tilt = Vector2.zero;

    void Awake()
    {
        if (i == null)        //Проверяем, была ли ранее создана ссылка на экземпляр класса "InputManager".
        {
            i = this;                //Если ссылка ещё не была создана, то записываем в неё ссылку на текущий экземпляр класса.
        }
        else
        {
            Destroy(gameObject);    //Если ранее был создан экземпляр класса "InputManager", то удаляем объект с текущим компонентом.
        }

        // Only the width and height of DeadZone are set here, each the distance between the two
        // markers' local positions; its x and y keep their serialized values.
        DeadZone.width = (EndDeadZone.localPosition.x - StartDeadZone.localPosition.x);
        DeadZone.height = (EndDeadZone.localPosition.y - StartDeadZone.localPosition.y);

        leftJoy = LeftJoystickGO.GetComponent<Joystick>();
        rightJoy = RightJoystickGO.GetComponent<Joystick>();
        rightDragJoy = RightDragJoystickGO.GetComponent<Joystick>();

        // This goes through the property, not the field, so ModeChanged runs and disables the
        // right and drag sticks at startup.
        ControlMode = ControlModes.SingleJoystick;
    }

    public void SelectGun(int gun)
    {
        if (OnGunChanged != null)
            OnGunChanged(gun);
    }

    void EnableInput()
    {        
        LeftJoystickGO.SetActive(true);
        RightJoystickGO.SetActive(true);
		RightDragJoystickGO.SetActive (true);
        isInputDisabled = false;
    }

    public void SetSingle()
    {
        ControlMode = ControlModes.SingleJoystick;
    }

    public void SetDouble()
    {
        ControlMode = ControlModes.DoubleJoystick;
    }

    public void SetDraggable()
    {
        ControlMode = ControlModes.DraggableJoystick;
    }

    public void OnDeathPanelMenuClick()
    {
        LoadMenu();
    }

	public void OnDeathPanelRetryClick()
    {
		Restart();
    }

	public void OnWinPanelRetryClick()
	{
		Restart();
	}
	public void OnWinPanelOkClick()
	{
		LoadMenu();
	}

    public void OpenEndMenu()
    {
        endMenu.Show();
    }

    public void OpenPauseMenu()
    {
        // A time scale of 0 freezes scaled time while paused; ClosePauseMenu, LoadMenu, Restart
        // and NextLevel set it back to 1.
        Time.timeScale = 0;

        pauseMenu.Show();
    }

    public void ClosePauseMenu()
    {
        Time.timeScale = 1;

        pauseMenu.Hide();
    }

    public void Click(Vector2 position)
    {
        if (OnClicked != null)
            OnClicked(position);
    }

    /// <summary>
    /// Freezes time, shows the death view and disables input; the menu and retry handlers restore
    /// the time scale through LoadMenu and Restart.
    /// </summary>
    public void Dead()
	{
        Time.timeScale = 0;

        dmView.Show();

        DisableInput();
	}

	/// <summary>
	/// Stores the progress value for the selected level, plus one when NextLevel is true. Zone is
	/// reduced by one before the lookup, while idInZone is used as it is.
	/// </summary>
	public void SaveLastLevel(bool NextLevel)
	{
		//находим текущую зону и уровень

        var lastZone = GameManager.SelectedLevel.Zone - 1;
        var lastLevel =  GameManager.SelectedLevel.idInZone;

        var progress = LevelsContainer.getProgress(lastZone, lastLevel);

		if(NextLevel)
			progress++;

        GameManager.SaveData.LastLevel = progress;
	}

    public void LoadMenu()
    {
        Time.timeScale = 1;

        LoadingUI.instance.LoadSceneById(0);
    }

    public void LoadShopMenu()
    {
        GameManager.ThereState = GameManager.StateWindows.Shop;
        LoadMenu();
    }

	public void Restart()
	{
        Time.timeScale = 1;

        // Reloads the currently loaded scene by name through the loading UI.
        LoadingUI.instance.LoadSceneByName(Application.loadedLevelName);
	}

    public void GotHit(float amount)
    {
        hpView.Set(amount);
    }

    public void NextLevel()
    {
        // Returns without changes when CheckNextLevel reports the final level, so no zone past the
        // last one is selected.
        if (!CheckNextLevel()) return;

        // Restored as LoadMenu and Restart do, or a NextLevel from the paused end menu never loads.
        Time.timeScale = 1;
        
        // A zone ends after level id 9; the zone then grows by one and level id returns to 0.
        if (LevelsContainer.I.SelectedLevelId >= 9)
        {
            // For example, zone 1, level 9 becomes zone 2, level 0, while zone 1, level 4 becomes
            // level 5.
            LevelsContainer.I.SelectedZone++;
            LevelsContainer.I.SelectedLevelId = 0;
        }
        else
            LevelsContainer.I.SelectedLevelId++;

        GameManager.SelectedLevel = LevelsContainer.I.GetLevel(LevelsContainer.I.SelectedZone, LevelsContainer.I.SelectedLevelId);
        // SelectTank makes InitializeLists in the menu scene open the tank selection window.
        GameManager.ThereState = GameManager.StateWindows.SelectTank;

        LoadingUI.instance.LoadSceneById(0);
    }

    public bool CheckNextLevel()
    {
        // The last level is level id 9 in the last zone.
        if (LevelsContainer.I.SelectedZone == LevelsContainer.I.Zones.Count - 1 && LevelsContainer.I.SelectedLevelId >= 9)
        {
            return false;
        }
        return true;
    }

    public void DisableInput()
    {
        LeftJoystickGO.SetActive(false);
        RightJoystickGO.SetActive(false);
		RightDragJoystickGO.SetActive(false);

        // FixedUpdate stops copying stick values once this flag is set, and Move and Tilt are
        // zeroed so nothing keeps acting on the last input.
        isInputDisabled = true;

        Move = Vector2.zero;
        Tilt = Vector2.zero;
    }

    void DisableController(Joystick controller)
    {
        controller.gameObject.SetActive(false);
    }

    void EnableController(Joystick controller)
    {
        controller.gameObject.SetActive(true);
    }

    /// <summary>
    /// Listeners hear about the mode before the sticks are switched. An unlisted mode switches no
    /// sticks but still clears Move and Tilt.
    /// </summary>
    void ModeChanged(ControlModes mode)
    {
        if (OnControlModeChanged != null)
            OnControlModeChanged(mode);

        switch (mode)
        {
            case ControlModes.SingleJoystick:
                DisableController(rightJoy);
                EnableController(leftJoy);
                DisableController(rightDragJoy);
                break;
            case ControlModes.DoubleJoystick:
                EnableController(rightJoy);
                EnableController(leftJoy);
                DisableController(rightDragJoy);
                break;
            case ControlModes.DraggableJoystick:
                DisableController(rightJoy);
                EnableController(leftJoy);
                EnableController(rightDragJoy);
                break;
            default:
                break;
        }

        Move = Vector2.zero;
        Tilt = Vector2.zero;
    }

    /// <summary>
    /// Polled each physics step. In single-stick mode Tilt is never written, so it keeps the zero
    /// that ModeChanged left.
    /// </summary>
    void FixedUpdate()
    {
        if (isInputDisabled)
            return;

        switch (ControlMode)
        {
            case ControlModes.SingleJoystick:
                Move = leftJoy.Coordinates;
                break;
            case ControlModes.DoubleJoystick:
                Move = leftJoy.Coordinates;
                Tilt = rightJoy.Coordinates;
                break;
            case ControlModes.DraggableJoystick:
                Move = leftJoy.Coordinates;
                Tilt = rightDragJoy.Coordinates;
                break;
            default:
                break;
        }
    }
}
