/*
 * Runs a two-panel curtain in front of menu and scene changes. Each request first shows the panels
 * and slides both to the centre. When the left panel's tween ends, OnClosedAnimEnd runs one
 * pending action. It reopens the last screen or opens a given panel, and in both cases opens the
 * curtain again after one second; otherwise it loads a scene. The singleton instance is set in
 * Awake.
 */
using UnityEngine;
using System.Collections;

public class LoadingUI : MonoBehaviour
{
    public const string ANIM_OPEN_NAME = "LoadingPanelOpen";
    public const string ANIM_CLOSE_NAME = "LoadingPanelClose";

    #region Поля

    public static LoadingUI instance;

    public bool IsAutoStart = true;
    private string _sceneName = string.Empty;
    private int _sceneId = -1;
    public ScreenManager screenManager;

    private float _percent { get; set; }

    public GameObject leftPanel;
    public GameObject rightPanel;

    private bool showHiddenObj;
    public bool ShowHiddenObj
    {
        // When true, OpenMenu hides hiddenObject while the curtain is closed, and OnOpenAnimEnd
        // shows it again.
        get { return showHiddenObj; }
        set { showHiddenObj = value; }
    }

    public GameObject hiddenObject;

    private Animator _openAnim;
    private bool _openLast;

    #endregion
    #region Свойства

    private Animator _animator;

    private bool _canMove = false;


    void Awake()
    {
        instance = this;
    }

    #endregion


    // Use this for initialization
    void Start()
    {
        _animator = GetComponent<Animator>();
        // The Animator is kept disabled; the panel movement comes from UIMoveTweener components.
        _animator.enabled = false;
        // A scene load asked for before Start keeps the curtain closing.
        if (IsAutoStart && _sceneName == string.Empty)
        {
            StartOpen();
        }
    }

    public void ResetAnim()
    {
        Debug.Log("Reset");
        // Snaps both panels to the centre and stops their tweens, clearing the left panel's end
        // handler so that no pending action runs.
        leftPanel.transform.localPosition = Vector2.zero;
        rightPanel.transform.localPosition = Vector2.zero;
        leftPanel.GetComponent<UIMoveTweener>().endMoveDelegate = null;
        leftPanel.GetComponent<UIMoveTweener>().Stop();
        rightPanel.GetComponent<UIMoveTweener>().Stop();
    }

    public void LoadSceneByName(string sceneName)
    {
        // Fetches the animator itself when Start has not run yet, as OpenMenu does, so a panel
        // shown just now still loads; skipped only without an Animator.
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
        if (_animator != null)
        {
            Show();
            // Moving the curtain to the last sibling draws it over its UI siblings.
            _animator.transform.SetAsLastSibling();
            _sceneName = sceneName;
            StartClose();
        }
    }

    public void LoadSceneById(int sceneId)
    {
        Show();
        _animator.transform.SetAsLastSibling();
        _sceneId = sceneId;
        StartClose();
    }

    public void OpenMenu(Animator anim)

    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }

        if (showHiddenObj && hiddenObject != null)
        {
            hiddenObject.SetActive(false);
        }
        Show();
        _animator.transform.SetAsLastSibling();
        _openAnim = anim;
        StartClose();
    }

    public void OpenLastMenu()
    {
        Show();
        _animator.transform.SetAsLastSibling();
        _openLast = true;
        StartClose();
    }

    private void OnClosedAnimEnd()
    {
        // Unsubscribing first stops this handler from running again when the curtain opens.
        leftPanel.GetComponent<UIMoveTweener>().endMoveDelegate -= OnClosedAnimEnd;
        // Actions are checked in order: reopening the last screen, then opening a panel, then
        // loading by name and by id.
        if (_openLast)
        {
            _openLast = false;
            screenManager.OpenLast();
            StartCoroutine(WaitAndPlayAnim(1, ANIM_OPEN_NAME));
            return;
        }

        if (_openAnim != null)
        {
            screenManager.OpenPanel(_openAnim);
            _openAnim = null;
            StartCoroutine(WaitAndPlayAnim(1, ANIM_OPEN_NAME));
            return;
        }

        if (_sceneName != string.Empty)
        {
            // Both a name and an id load run if both were set.
            Application.LoadLevel(_sceneName);
        }

        if (_sceneId != -1)
        {
            Application.LoadLevel(_sceneId);
        }
    }

    private void OnOpenAnimEnd()
    {
        // The open tween counts as finished when the left panel stops; it then hides both panels.
        if (showHiddenObj && hiddenObject != null)
        {
            hiddenObject.SetActive(true);
        }
        leftPanel.GetComponent<UIMoveTweener>().endMoveDelegate = null;
        Hide();
    }

    public void Hide()
    {
        leftPanel.SetActive(false);
        rightPanel.SetActive(false);
    }

    public void Show() {
        leftPanel.SetActive(true);
        rightPanel.SetActive(true);
    }
    #region Методы

    IEnumerator WaitAndPlayAnim(float sec, string animName)
    {
        yield return new WaitForSeconds(sec);
        StartOpen();
    }
    void StartOpen()
    {
        // Integer halving: at a width of 1920 the panels move to -960 and 960. Setting the
        // delegate to null before adding keeps exactly one handler.
        leftPanel.GetComponent<UIMoveTweener>().StartMoveToPos(new Vector2(-Screen.currentResolution.width / 2, 0));
        leftPanel.GetComponent<UIMoveTweener>().endMoveDelegate = null;
        leftPanel.GetComponent<UIMoveTweener>().endMoveDelegate += OnOpenAnimEnd;
        rightPanel.GetComponent<UIMoveTweener>().StartMoveToPos(new Vector2(Screen.currentResolution.width / 2, 0));
    }

    void StartClose()
    {
        leftPanel.GetComponent<UIMoveTweener>().StartMoveToPos(new Vector2(0, 0));
        leftPanel.GetComponent<UIMoveTweener>().endMoveDelegate = null;
        leftPanel.GetComponent<UIMoveTweener>().endMoveDelegate += OnClosedAnimEnd;
        rightPanel.GetComponent<UIMoveTweener>().StartMoveToPos(new Vector2(0, 0));
    }
    #endregion

}
