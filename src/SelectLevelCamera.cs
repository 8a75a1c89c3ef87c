/*
 * Scrolls the level-select camera along x. Update handles mouse presses: a press starts a drag and
 * remembers any level tile under the cursor, and a release opens that tile if nothing moved.
 * FixedUpdate uses getTo to turn touch movement plus inertia force into to.x. It then glides
 * toward a set target, drags or coasts within the outer limits, or pulls the camera back with
 * twinLimit once it passes limiterPosX. delta, _move, force and forceTime are shared by these
 * steps.
 */
using UnityEngine;

public class SelectLevelCamera : MonoBehaviour
{
    [Header("Camera settings")]
    public Transform camera;
    public Transform target;

    

    private GameObject _objectHit;
    private LevelDrawlerThreeD _drawler;
    private bool _move;
    private float _mouseOldX;
    public Vector3 camPosOffset = new Vector3(0, 10, 8);
    public Vector3 camRotation = new Vector3(45, 0, 0);

    public Vector2 limiterPosX = new Vector2(0, 200);
    public float limitMax = 300;

    public void OnInputActiv(bool value)
    {
        enabled = value;

        // Turns this script and the camera's CameraDragable on or off together.
        camera.GetComponent<CameraDragable>().enabled = value;
    }

    void Awake()
    {
        MainMenuController.i.InputActive += OnInputActiv;
    }

    public void setTarget(Transform t)
    {
        // While a target is set, y and z are copied from the camera so that Lerp changes only x.
        // When the target is cleared they are zeroed, so Translate with to moves only along x.
        if (t != null)
        {
            to.y = camera.position.y;
            to.z = camera.position.z;
        }
        else
        {
            to.y = 0;
            to.z = 0;
        }

        target = t;
    }

    public Twin.TwinObject twinLimit;
    void Start()
    {


    }

    public void Init()
    {
        _mouseOldX = Input.mousePosition.x;
        camera.position = camPosOffset;
        camera.localRotation = Quaternion.Euler(camRotation);
    }

    public float speed = 1f;
    public float speedLimit = 20f;
    private float delta;
    public float deltaForce;
    public float force;
    public float forceTime;
    public float addFoceValue;
    public float addForceTime;
    private bool left = true;
    public Vector3 to = new Vector3(0, 0, 0);

    void FixedUpdate()
    {
        getTo();
        if (target != null)
        {
			float xz = target.position.x;
            if (Mathf.Abs(camera.position.x - xz) > .1f)
            {
                to.x = xz;

				// With speed 1 and a fixed step of 0.02, each step covers 2% of the remaining
				// distance. Within 0.1 the target is cleared.
				camera.position = Vector3.Lerp( camera.position, to,  speed * Time.fixedDeltaTime);
            }
            else
            {
                setTarget(null);
            }
        }
        else
        {
            // Dragging or coasting works only inside the outer range; outside it,
            // CheckLimitsPosMax has already set _move to false.
            if ((_move || forceTime > 0) && CheckLimitsPosMax)
            {
                camera.Translate(to * speed * Time.fixedDeltaTime);

                if (!_move)
                {
                    // Inertia runs out: once forceTime reaches zero, the force is cleared too.
                    forceTime -= Time.fixedDeltaTime;
                    if (forceTime <= 0)
                    {
                        forceTime = 0;
                        force = 0;
                    }
                }
            }
            else
            {
                if (CheckLimitsPos)
                {
                    if (!twinLimit.active)
                    {

                        // Returns toward limiterPosX.x or limiterPosX.y, whichever side
                        // CheckLimitsPos last found was crossed.
                        twinLimit.Enable(camera.position, new Vector3(left ? limiterPosX.x : limiterPosX.y, camera.position.y, camera.position.z));
                    }
                    camera.position = twinLimit.getPos();
                }
            }
        }
    }

    void Update()
    {

        CheckMouseInput();
    }


    private void CheckMouseInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _drawler = null;
            _objectHit = null;
            Move(true);
        }

        if (Input.GetMouseButtonUp(0))
        {
            CheckAndOpenSelectedLevel();
            Move(false);
        }
    }

    private void getTo()
    {
        if (Input.touches.Length > 0)
        {
            // delta is the old x minus the new x, so a finger moving from 500 to 480 gives 20.
            // That is positive, so the camera moves toward +x.
            delta = _move ? (_mouseOldX - Input.touches[0].position.x) : 0f;
            _mouseOldX = Input.touches[0].position.x;

        }
        else
        {
            delta = 0f;
        }

        if (Mathf.Abs(delta) > deltaForce)
        {
            // A swipe faster than deltaForce adds inertia in the swipe's direction.
            AddForce(delta > 0);
        }
        to.x = delta + force;
    }

    private void AddForce(bool right)
    {
        // A swipe in the opposite direction first cancels the force: -3 becomes 0 and then
        // +addFoceValue.
        if ((force < 0 && right) || (force > 0 && !right))
        {
            force = 0;
        }

        if (right)
        {
            force += addFoceValue;
        }
        else
        {
            force -= addFoceValue;
        }

        forceTime += addForceTime;
    }

    private bool CheckLimitsPos
    {
        get
        {
            // Besides returning whether x lies outside limiterPosX, this records the side that was
            // crossed, clears force and resets CameraDragable.
            if (camera.position.x < limiterPosX.x)
            {
                left = true;
                force = 0;
                camera.GetComponent<CameraDragable>().Reset();

                return true;
            }
            else if (camera.position.x > limiterPosX.y)
            {
                left = false;
                force = 0;
                camera.GetComponent<CameraDragable>().Reset();

                return true;
            }

            return false;
        }
    }

    private bool CheckLimitsPosMax
    {
        get
        {
            // With limiterPosX (35, 500) and limitMax 300, movement is allowed from -265 to 800.
            if (camera.position.x < limiterPosX.x - limitMax || camera.position.x > limiterPosX.y + limitMax)
            {
                _move = false;
                return false;
            }

            return true;
        }
    }

    public void Move(bool value)
    {
        if (value)
        {
            RaycastHit hit;
            Ray ray = camera.gameObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                // A tile is recorded only when touch movement is zero at the press.
                if (delta == 0)
                {
                    _objectHit = hit.transform.gameObject;
                    _drawler = _objectHit.GetComponent<LevelDrawlerThreeD>();
                }
            }
        }
        twinLimit.Default();
        // Resetting the old x keeps the first delta of a new drag from jumping.
        _mouseOldX = Input.mousePosition.x;
        _move = value;
    }

    public void AutoMoveToPos(Vector3 targetPos)
    {
		// Keeps the offset's height and depth: a tile at x 140 puts the camera at (140, 10, 8)
		// with the default offset.
		Vector3 newPos = camPosOffset;
		newPos.x = targetPos.x;
		camera.position = newPos;
    }
    private void CheckAndOpenSelectedLevel()
    {
        // A release with any movement does not select. Both references are cleared either way.
        if (delta == 0 && _drawler != null)
        {
            if (_drawler.Select())
            {
                AutoMoveToPos(_objectHit.transform.position);
            }
        }
        _drawler = null;
        _objectHit = null;
    }
}
