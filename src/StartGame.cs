/*
 * Title screen logic. A loop of DOTween fades pulses the start button between alpha 0.3 and 1.
 * Update spins this object around Y while isOpen is set. SelectChapters keeps the background music
 * object alive across the switch to LevelSelect. Awake initializes the Tianti logger and crash
 * reporting before Start runs.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartGame : MonoBehaviour
{

    public GameObject Cube;
    [HideInInspector]
    public bool isOpen = false;
    public int speed = 2;
    public Image btnStartGame;
    [HideInInspector]
    public float cd = 2;
    public Image blackImage;
    public GameObject loadPanGo;
    public GameObject BackMusicManagement;

    public Slider slider;

    private enum SelfAxis
    {
        X,
        Y,
        Z
    }

    void Awake()
    {
        Tianti.AppLogger.init("YOUR_APP_KEY","appChannel");
        Tianti.AppLogger.enableCrashReport();
    }
    void Start()
    {
        BtnLittle();
    }

    private void Update()
    {
        if (isOpen)
        {
            // Passes the public speed field, so the inspector value overrides the parameter
            // default.
            RotateAxisOfSelf(SelfAxis.Y, speed);
        }
    }

    public void SelectChapters()
    {
        if (this.BackMusicManagement != null)
        {
                    // This has to happen before LoadScene below, otherwise the music object is
                    // destroyed with the old scene.
                    DontDestroyOnLoad(BackMusicManagement);
        }
        SceneManager.LoadScene("LevelSelect");
    }
    /// <summary>
    /// Each fade lasts 4 seconds, and its OnComplete starts the opposite fade. Once Start calls
    /// BtnLittle, the two methods alternate indefinitely.
    /// </summary>
    public void BtnBig()
    {
        //startbutton
        btnStartGame.DOFade(1f, 4).OnComplete(BtnLittle);
    }
    public void BtnLittle()
    {
        btnStartGame.DOFade(0.3f, 4).OnComplete(BtnBig);
    }
    /// <summary>
    /// 自旋正方体
    /// </summary>
    void RotateAxisOfSelf(SelfAxis selfAxis, int speed = 2)
    {

        // The rotation is in degrees per second, scaled by Time.deltaTime so frame rate doesn't
        // matter. For example, speed 2 completes one full turn in 180 seconds.
        switch (selfAxis)
        {
            case SelfAxis.X:
                transform.Rotate(new Vector3(1 * Time.deltaTime * speed, 0, 0));
                break;
            case SelfAxis.Y:
                transform.Rotate(new Vector3(0, 1 * Time.deltaTime * speed, 0));
                break;
            case SelfAxis.Z:
                transform.Rotate(new Vector3(0, 0, 1 * Time.deltaTime * speed));
                break;
            // None of the three defined axes reach this branch; it falls back to X rotation.
            default:
                transform.Rotate(new Vector3(1 * Time.deltaTime * speed, 0, 0));
                break;
        }
    }
}
