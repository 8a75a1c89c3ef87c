/*
 * Sets up the main menu. Start opens the language window and tells InputActive listeners to turn
 * input off when no language is saved or debug is set. It then loads data and keeps this
 * controller subscribed to whichever tank is selected. SelectLevelCamera subscribes to InputActive
 * in its Awake through the static i, so this Awake must run first.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
    #region interface
    public delegate void InputActiveDelegate(bool activ);
    #endregion
    public static MainMenuController i;

    public Animator SelectTankWindow;
    public GameObject loadingPanel;
    public GameObject LangSelectWindow;
    public InputActiveDelegate InputActive;
    public ScreenManager ScreenManager;
    public ShopWindow ShoppingWindow;

    public bool debug = true;
    void Awake()
    {
        i = this;
    }

    void Start()
    {
        if (PlayerPrefs.GetString("Lang") == string.Empty || debug)
        {
            LangSelectWindow.SetActive(true);
            if (InputActive != null)
            {
                InputActive.Invoke(false);
            }
        }

        FindObjectOfType<CommonGUICommands>().LoadData();
        SelectedTankChanged(GameManager.SelectedTank);
        GameManager.OnSelectedTankChanged += SelectedTankChanged;
    }

    public void OnSelectPressed()
    { 

    }
    public void OnUpgradePressed()
    {
        GameManager.SelectedTank.Upgrade();
        ShoppingWindow.RefreshView(GameManager.SelectedTank);
    }
    private TankEntity subsctibedTo;
    public void SelectedTankChanged(TankEntity te)
    {
        // Moves the OnChanged subscription and the Active flag from the old tank to the new one.
        // Passing the same tank again leaves it with a single subscription. te must not be null.
        if (subsctibedTo != null) {
            subsctibedTo.OnChanged -= SelectedTankDataChanged;
            subsctibedTo.Active = false;
        }
        te.OnChanged +=  SelectedTankDataChanged;
        te.Active = true;
        subsctibedTo = te;
    }

    public void SelectedTankDataChanged()
    {

    }

    void OnDestroy()
    {
        // The static event would otherwise still hold this destroyed controller.
        GameManager.OnSelectedTankChanged -= SelectedTankChanged;
        if (subsctibedTo != null)
        {
            subsctibedTo.OnChanged -= SelectedTankDataChanged;
        }
    }

    public void ShowLoadingUI(string sceneName)
    {
        // The panel is activated before LoadSceneByName so that its tweens can run.
        loadingPanel.SetActive(true);
        loadingPanel.GetComponent<LoadingUI>().LoadSceneByName(sceneName);
    }

    public void HideLoadingUI()
    {
        loadingPanel.SetActive(false);
    }
}
