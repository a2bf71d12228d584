/*
 * Drives one slingshot shot per turn. A press (OnPointerDown) starts the hold animation, and a
 * second later it shows the aim pointer, lets Update move it by joystick and starts a power-bar
 * timer. Update also linecasts to the pointer to classify the aim as fruit, body or miss. A
 * release, or the bar filling, raises OnShoot. Its listener OnPointerUp fires a stone at the
 * pointer and either reports the hit or costs a try, then a second later raises OnRestartTurn to
 * reset the pointer. StartTurn gates both press and release, StartInput gates pointer movement,
 * and the three Is* flags carry the aim result from Update to the release.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;

public class InputController : MonoBehaviour
{
    [Header("Set Pointer Speed ")]
    [Range(0, 1000)] public float Speed;
    [Header("Pass Main Camera Here")]
    public Camera Camera;
    [Header("Pass Pointer Here")]
    public Transform Pointer;
    [Header("Pass Main Camera Here")]
    public Transform Slingshot;
    private Animator _slingShotAnimator;
    /// <summary>
    /// True from a turn reset until the shot; OnPointerDown and OnPointerUp return at once while it
    /// is false.
    /// </summary>
    public bool StartTurn;
    /// <summary>
    /// Set one second after a press; until then Update neither moves nor classifies the pointer.
    /// </summary>
    public bool StartInput;
    private Coroutine _holdCoroutine;
    public GameObject[] Eyes;
    [Header("Pass Stone Prefab Here")]
    public GameObject StoneGameObject;
    public Transform SapwnPoint;
    private Vector3 _startposition;
    public Transform RaycastPoint;
    /// <summary>
    /// Each Update that gets past the StartInput check leaves exactly one of these three set, and
    /// OnPointerUp reads and clears the one that is set at release.
    /// </summary>
    [HideInInspector] public bool IsDetected;
    [HideInInspector] public bool IsBodyHit;
    [HideInInspector] public bool IsBoundary;
    private RaycastHit _hit;
    private float x;
    private float y;
    /// <summary>
    /// Set by a press and cleared at release, so a release with no press before it is ignored.
    /// </summary>
    private bool _isButtonPressed;
    /// <summary>
    /// Both handles stay non-null from the press until release, so repeated presses within one hold
    /// do not start the sound or the input delay a second time.
    /// </summary>
    private Coroutine _waitPlaySlingShotStretchSoundCoroutine;
    private Coroutine _waitEnableInputCoroutine;

    #region Joystick
    /// <summary>
    /// Caches the pointer's start position for turn resets, hides the pointer until input is
    /// enabled, and subscribes to the game events; EventManager.Instance must exist before this
    /// runs.
    /// </summary>
    void Start()
    {
        _startposition = Pointer.position;
        Pointer.gameObject.SetActive(false);
        _slingShotAnimator = Slingshot.GetComponent<Animator>();
        StartTurn = true;

        EventManager.Instance.OnRestartTurn.AddListener(() =>
                                                        {
                                                            StartTurn = true;
                                                            StartInput = false;
                                                            Pointer.position = _startposition;
                                                        });
        EventManager.Instance.OnShoot.AddListener(OnPointerUp);

        // Each level-up cuts the bar's divisor by 2 while it is above 10: 20, 18, 16, 14, 12, 10,
        // then it stays at 10, so the bar never fills in less than about 10 seconds.
        EventManager.Instance.OnLevelUp.AddListener((level) =>
                                                    {
                                                        if (_powerBarSpeed > 10)
                                                        {
                                                            _powerBarSpeed -= 2;
                                                        }
                                                    });

        // Game over blocks further presses and stops every coroutine on this component, including
        // any pending timer, miss or reset.
        EventManager.Instance.OnGamerOver.AddListener(() =>
                                                      {
                                                          StartTurn = false;
                                                          StartInput = false;
                                                          StopAllCoroutines();
                                                      });
    }

    private void Update()
    {
        if (!StartInput)
        {
            return;
        }
        if (StartTurn)
        {
            Vector2 joysticVector = TCKInput.GetAxis("Joystick");
            // Movement scales by frame time, so Speed is world units per second at a joystick axis
            // of 1.
            var delta = Speed * Time.deltaTime;
            Pointer.Translate(joysticVector * delta);
        }

        // Linecast from RaycastPoint to the pointer classifies the aim; when nothing is hit the aim
        // is a miss, as for any other tag.
        if (Physics.Linecast(RaycastPoint.position, Pointer.position, out _hit))
        {
            if (_hit.collider.tag == "fruit")
            {
                IsDetected = true;
                IsBoundary = false;
                IsBodyHit = false;
            }
            else if(_hit.collider.tag == "body")
            {
                IsDetected = false;
                IsBodyHit = true;
                IsBoundary = false;

            }
            else if(_hit.collider.tag == "boundary")
            {
                IsDetected = false;
                IsBodyHit = false;
                IsBoundary = true;
            }
            else
            {
                IsDetected = false;
                IsBodyHit = false;
                IsBoundary = true;
            }
        }
        else
        {
            IsDetected = false;
            IsBodyHit = false;
            IsBoundary = true;
        }
        // Converting to viewport space and clamping x and y to 0..1 keeps the pointer inside the
        // camera's view; the depth component is untouched, so the pointer keeps its distance from
        // the camera.
        var pos = Camera.WorldToViewportPoint(Pointer.position);
        pos.x = Mathf.Clamp01(pos.x);
        pos.y = Mathf.Clamp01(pos.y);
        Pointer.position = Camera.ViewportToWorldPoint(pos);

    }


    /// <summary>
    /// Picks whose eyes to toggle: the Eyes array when no mask or the moustache is worn, otherwise
    /// the first child of the worn mask object.
    /// </summary>
    private void SetEye(bool status)
    {
        if (Singletone.SelectedMask == Masks.None)
        {
            StartCoroutine(HideEyes(status, null));
        }
        else if (Singletone.SelectedMask == Masks.Moustach)
        {
            StartCoroutine(HideEyes(status, null));
        }
        else
        {
            StartCoroutine(HideEyes(status, GameManager.Instance.SelectedMaskGameObject.transform.GetChild(0).gameObject));
        }
    }

    /// <summary>
    /// Applies status after 0.3 s; when showing, it hides them again through SetEye(false) after 2
    /// s for the Eyes array or 3 s for a mask's eyes. Hiding does not recurse, so the chain ends
    /// there.
    /// </summary>
    private IEnumerator HideEyes(bool status, GameObject eyes)
    {
        yield return new WaitForSeconds(0.3f);

        if (eyes == null)
        {
            foreach (var eye in Eyes)
            {
                eye.SetActive(status); 
            }
            yield return new WaitForSeconds(2);
            if (status)
            {
                SetEye(false);
            }
        }
        else
        {
            eyes.SetActive(status);
            yield return new WaitForSeconds(3);
            if (status)
            {
                SetEye(false);
            }
        }


    }
    
    /// <summary>
    /// Raising OnShoot instead of calling OnPointerUp directly sends the release and the timer's
    /// expiry down the same listener path.
    /// </summary>
    public void OnPointerUpEvent()
    {
        EventManager.Instance.OnShoot.Invoke();
    }
    public void OnPointerUp()
    {
        if (!StartTurn)
        {
            return;
        }

        if (!_isButtonPressed)
        {
            return;
        }

        AudioManager.Instance.PlayOnShot(AudioManager.Instance.ShootClip);

        Pointer.gameObject.SetActive(false);
        _isButtonPressed = false;

        // Both handles are non-null here because OnPointerDown set them before _isButtonPressed
        // became true; stopping them cancels a pending pointer reveal when the release comes
        // within the first second.
        StopCoroutine(_waitEnableInputCoroutine);
        StopCoroutine(_waitPlaySlingShotStretchSoundCoroutine);
        _waitEnableInputCoroutine = null;
        _waitPlaySlingShotStretchSoundCoroutine = null;

        // Clearing both flags freezes the pointer and blocks another press or release until
        // OnRestartTurn.
        StartInput = false;
        StartTurn = false;
        // The stone spawns 0.1 s later and reads Pointer.position then; ResetArrow moves the
        // pointer back only after 1 s, so the stone still targets the released position.
        Shoot();

        StopTimer();

        // Update leaves one flag set and each release clears it, so one outcome runs. A release
        // before the pointer is revealed leaves all three clear, and then no outcome runs.
        if (IsDetected)
        {
            IsDetected = false;
            EventManager.Instance.OnTargetHit.Invoke();
        }
        if (IsBodyHit)
        {
            IsBodyHit = false;
            SetEye(true);
            StartCoroutine(MissTry());
            StartCoroutine(PlayMissSound(AudioManager.Instance.BodyHitClip));
        }
        if(IsBoundary)
        {
            IsBoundary = false;
            StartCoroutine(MissTry());
            StartCoroutine(PlayMissSound(AudioManager.Instance.TargetMissClip));
        }

        // Checked here and again in MissTry once its try has been taken off 0.3 s later.
        GameManager.Instance.CheckGameOver();
        StartCoroutine(ResetArrow());
    }


    private IEnumerator PlayMissSound(AudioClip clip)
    {
        yield return new WaitForSeconds(0.3f);
        AudioManager.Instance.PlayOnShot(clip);
    }
    /// <summary>
    /// Takes off a try after the same 0.3 s delay as the miss sound, then rechecks game over
    /// against the new count.
    /// </summary>
    private IEnumerator MissTry()
    {
        yield return new WaitForSeconds(0.3f);
        GameManager.Instance.Tries--;
        GameManager.Instance.CheckGameOver();

    }


    /// <summary>
    /// One second after release this re-enables the turn and returns the pointer to its start
    /// position through the OnRestartTurn listener.
    /// </summary>
    private IEnumerator ResetArrow()
    {
        yield return new WaitForSeconds(1.0f);
        EventManager.Instance.OnRestartTurn.Invoke();
    }

    public void OnPointerDown()
    {
        if(!StartTurn)
        {
            return;
        }
        _slingShotAnimator.SetBool("hold", true);
        if(_waitPlaySlingShotStretchSoundCoroutine == null)
        {
            _waitPlaySlingShotStretchSoundCoroutine = StartCoroutine(PlaySlingShotStretchSound());
        }

        if (_waitEnableInputCoroutine == null)
        {
            _waitEnableInputCoroutine = StartCoroutine(WaitEnableInputPointer());
        }
        _isButtonPressed = true;
    }

    private IEnumerator PlaySlingShotStretchSound()
    {
        // A zero-second wait still defers the clip to a later frame rather than playing it inside
        // the press handler.
        yield return new WaitForSeconds(0f);
        AudioManager.Instance.PlayOnShot(AudioManager.Instance.SlingShotStretchClip);
    }

    /// <summary>
    /// The pointer, its movement and the power bar start only after a 1 s hold while the slingshot
    /// animates.
    /// </summary>
    private IEnumerator WaitEnableInputPointer()
    {
        yield return new WaitForSeconds(1.0f);
        StartInput = true;
        Pointer.gameObject.SetActive(true);
        StartTimer();
    }

    private void Shoot()
    {
        Pointer.gameObject.SetActive(false);
        _slingShotAnimator.SetBool("hold", false);
        if (_holdCoroutine != null)
        {
            StopCoroutine(_holdCoroutine);
        }

        StartCoroutine(ShootStone());
    }

    private IEnumerator ShootStone()
    {
        yield return new WaitForSeconds(0.1f);

        // Each shot instantiates a new stone at SapwnPoint and hands its Arrow component the aimed
        // point as EndPos.
        GameObject stone = Instantiate(StoneGameObject);
        stone.transform.position = SapwnPoint.position;
        stone.GetComponent<Arrow>().EndPos = Pointer.position;
    }
    #endregion


    #region Timer
    /// <summary>
    /// The power bar's Image; fillAmount runs from 0 (empty) to 1 (full).
    /// </summary>
    public Image SliderImage;
    private Coroutine _timerCoroutine;
    /// <summary>
    /// Latches so the running-out event and the slingshot bob each start once per timer run.
    /// </summary>
    private bool _showBlinkEffect;
    private bool _playhandheld;    
    private float _powerBarSpeed = 20f;

    /// <summary>
    /// The null check allows one timer at a time; the handle is cleared by StopTimer or when the
    /// bar fills.
    /// </summary>
    public void StartTimer()
    {
        if (_timerCoroutine == null)
        {
            _timerCoroutine = StartCoroutine(Timer());
        }
    }

    public void StopTimer()
    {
        if (_timerCoroutine != null)
        {
            StopCoroutine(_timerCoroutine);
            _showBlinkEffect = false;
            SliderImage.fillAmount = 0;
            _timerCoroutine = null;
            StopHandheld();
        }
    }

    /// <summary>
    /// Fill grows by deltaTime / _powerBarSpeed each frame, so at 20 it fills in about 20 s.
    /// OnTimeRunningOut fires past half (about 10 s), and the slingshot bob starts past 0.2 (about
    /// 4 s).
    /// </summary>
    private IEnumerator Timer()
    {
        SliderImage.fillAmount = 0;
        float amount = 0f;
        while (SliderImage.fillAmount < 1)
        {
            amount += Time.deltaTime / _powerBarSpeed;
            SliderImage.fillAmount = amount;

            if (!_showBlinkEffect && SliderImage.fillAmount > 0.5f)
            {
                _showBlinkEffect = true;
                EventManager.Instance.OnTimeRunningOut.Invoke();
            }
            if (!_playhandheld && SliderImage.fillAmount > 0.2f)
            {
                _playhandheld = true;
                HandHeldEffect();
            }
            yield return new WaitForEndOfFrame();
        }
        // Clearing the handle before raising OnShoot turns the StopTimer call inside OnPointerUp
        // into a no-op, so this coroutine is not stopped and its cleanup below still runs.
        _timerCoroutine = null;
        EventManager.Instance.OnShoot.Invoke();
        StopHandheld();
        _showBlinkEffect = false;
        SliderImage.fillAmount = 0;
    }

    private void SetRandomPosition()
    {
        var x = Random.Range(-435f, 556f);
        var y = Random.Range(-50f, 300f);

        Pointer.position = new Vector3(x, y, Pointer.position.z);
    }

    private void HandHeldEffect()
    {
        // Moves the slingshot up one unit over a second and back, looping forever until
        // StopHandheld kills the tween.
        Slingshot.DOMoveY(Slingshot.position.y + 1f, 1f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
    }

    private void StopHandheld()
    {
        _playhandheld = false;
        // Rewinding first puts the slingshot back where the bob started.
        Slingshot.DORewind();
        // Passing false kills the tween without completing it, so the slingshot keeps the rewound
        // position.
        Slingshot.DOKill(false);
    } 
    #endregion
}
