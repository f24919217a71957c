/*
 * Runs the player's side of a night. Each frame it fills or drains the mask gas meter, copies
 * GameManager values into bars, texts, alert objects and the Wi-Fi icon, and loads the Win scene
 * once game time passes 300. UI button handlers change the viewed camera, toggle the mask, feed
 * the generator, repair the fuse and start a timed signal repair, which Update later completes.
 * Whether laptopUi is active is read every frame and decides whether the view can turn, which
 * post-processing object is shown and which render scale goes to the URP asset.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.Universal;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public GameManager manager;

    public GameObject pcam;
    public GameObject selectedCamera;
    public GameObject postproc_player, postproc_camera;
    /// <summary>
    /// Taken from the chosen camera's CameraContorller and checked against manager.brokenCamerasId
    /// to decide whether the no-signal overlay shows.
    /// </summary>
    public int selCameraID;
    [Header("Поворот")]
    public int rotationTo;
    /// <summary>
    /// The yaw is kept here rather than read back from the transform so it can be clamped to
    /// ±maxAngle before it is written to pcam.
    /// </summary>
    private float currentYRotation;
    public float maxAngle = 45f; // Максимальный угол отклонения в градусах
    public float rotationSpeed = 2f;

    [Header("Привязки UI")]

    public GameObject maskUi;
    public Animator shumAnim;
    public GameObject laptopUi;
    public GameObject noSignalUi;
    public TextMeshProUGUI gasText;
    public TextMeshPro timeText;
    public TextMeshProUGUI energyText;
    public TextMeshProUGUI usageText;
    public GameObject[] camInteractable;
    public Slider generatorEnergyBar;
    public Slider signalRepairBar;

    public GameObject[] alertGenerator;
    public GameObject[] alertFuse;
    public GameObject[] alertSignal;

    public GameObject startNightName;
    public TextMeshProUGUI startNightNameText;
    public float startTime = 4f;

    public Sprite wifiOnSprite;
    public Sprite wifiOffSprite;
    public Image wifiImage;
    public TextMeshProUGUI wifiText;

    public Button fuseRepair;
    public Button signalRepair;

    [Header("Переменные")]

    public float maskGas;
    public bool maskEnabled;
    public bool laptopEnabled;

    public float renderScalePlayer = 1f;
    public float renderScaleCamera = 0.5f;

    /// <summary>
    /// Seconds since the signal repair began. It is 0 when no repair runs, which also hides the
    /// repair bar.
    /// </summary>
    private float repairSignalTimer = 0f;
    private bool repairSignalActivated = false;

    [Header("Звуки")]

    public AudioClip cameraChange;
    public AudioClip maskSound;
    public AudioClip laptopSound;
    public AudioClip generatorEnergySound;
    public AudioClip fuseRepairSound;
    public AudioClip signalRepairSound;



    private void Start()
    {
        // The view starts at full render scale; from the first Update the scale follows the laptop
        // state.
        urpAsset.renderScale = 1;
        // Update reads manager on every frame, so it must be found here first.
        manager = FindObjectOfType<GameManager>();
        maskUi.SetActive(maskEnabled);
        Globals.isMobile = Globals.IsMobile();

        if (Globals.isMobile)
        {
            // VSync is turned off so that targetFrameRate takes effect: 60 on mobile, 240
            // elsewhere.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 60;
        }
        else if (!Globals.isMobile)
        {
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 240;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        #region mask
        if (maskEnabled)
        {
            maskGas = maskGas + (manager.maskGasIncrease * Time.deltaTime);
        }
        else if (maskGas > 0)
        {
            maskGas = maskGas - (manager.maskGasDecrease * Time.deltaTime);
        }
        // Laptop mode follows laptopUi's active state, so any code that shows or hides that UI
        // switches the mode.
        laptopEnabled = laptopUi.activeInHierarchy;
        gasText.gameObject.SetActive(maskGas > 0);
        gasText.text = "Potion: " + (Mathf.RoundToInt(maskGas)) + "%";
        #endregion
        #region ui
        generatorEnergyBar.value = manager.generator_energy;
        // Dividing by 1.1 fills the bar before the real maximum is reached. With a max of 110 the
        // bar's max is 100, and values from 100 to 110 show as full.
        generatorEnergyBar.maxValue = manager.generatorEnergyMax / 1.1f;
        energyText.text = Mathf.RoundToInt(manager.energy) + "%";
        usageText.text = new string('I', Mathf.RoundToInt(manager.energy_usage) + 1);

        signalRepairBar.value = repairSignalTimer;
        // As with the generator bar, a repairSignalTime of 10.7 gives a bar max of 10, so the bar
        // looks full shortly before the repair ends.
        signalRepairBar.maxValue = manager.repairSignalTime / 1.07f;
        signalRepairBar.gameObject.SetActive(repairSignalTimer > 0);

        if (repairSignalActivated)
        {
            repairSignalTimer = repairSignalTimer + Time.deltaTime;
            // When the repair finishes, signal energy is set to a random 55–110, and the flag and
            // timer are cleared together so a new repair can start.
            if (repairSignalTimer > manager.repairSignalTime)
            {
                repairSignalActivated = false;
                repairSignalTimer = 0;
                manager.signalEnergy = Random.Range(55f, 110f);
            }
        }


        // Each in-game hour spans 60 units of game_time. An exact 60, 120, 180 or 240 matches no
        // branch, so the previous text stays for that frame.
        if (manager.game_time < 60)
        {
            timeText.text = "1 AM";
        }
        else if (manager.game_time > 60 && manager.game_time <= 120)
        {
            timeText.text = "2 AM";
        }
        else if (manager.game_time > 120 && manager.game_time <= 180)
        {
            timeText.text = "3 AM";
        }
        else if (manager.game_time > 180 && manager.game_time <= 240)
        {
            timeText.text = "4 AM";
        }
        else if (manager.game_time > 240 && manager.game_time <= 300)
        {
            timeText.text = "5 AM";
        }
        else if (manager.game_time > 300)
        {
            SceneManager.LoadScene("Win");
        }

        for (int i = 0; i < alertGenerator.Length; i++)
        {
            // The generator alerts show at a quarter of the maximum or less.
            alertGenerator[i].SetActive(manager.generator_energy <= (manager.generatorEnergyMax / 4));
        }
        for (int i = 0; i < alertFuse.Length; i++)
        {
            // The fuse alerts show at 4 or below, the same limit at which RepairFuse acts.
            alertFuse[i].SetActive(manager.fuseEnergy <= 4);
        }
        for (int i = 0; i < alertSignal.Length; i++)
        {
            alertSignal[i].SetActive(manager.signalEnergy <= 0);
        }

        if (manager.signalEnergy > 0)
        {
            wifiImage.sprite = wifiOnSprite;
            wifiText.text = "Good";
        }
        else
        {
            wifiImage.sprite = wifiOffSprite;
            wifiText.text = "No signal";
        }

        // The fuse button becomes clickable at 6, but RepairFuse only adds energy at 4 or below.
        fuseRepair.interactable = manager.fuseEnergy <= 6;
        signalRepair.interactable = manager.signalEnergy <= 0;

        #endregion
        #region camera
        // The overlay shows when the selected camera is in the broken list or the signal is gone.
        if (manager.brokenCamerasId.Contains(selCameraID))
        {
            noSignalUi.SetActive(true);
        }
        else if (manager.signalEnergy <= 0)
        {
            noSignalUi.SetActive(true);
        }
        else
        {
            noSignalUi.SetActive(false);
        }
        #endregion
        #region rotation
        if (!laptopEnabled)
        {
            if (rotationTo != 0)
            {
                // For example, rotationTo 1 with speed 2 adds 2 degrees per second until the yaw
                // reaches 45.
                currentYRotation = Mathf.Clamp(currentYRotation + rotationTo * rotationSpeed * Time.deltaTime, -maxAngle, maxAngle);
                pcam.transform.localRotation = Quaternion.Euler(0f, currentYRotation, 0f);
            }
        }
        else
        {
            rotationTo = 0;
        }
        #endregion
        #region visual
        // Exactly one of the two post-processing objects is active, chosen by laptop mode.
        postproc_player.SetActive(!laptopEnabled);
        postproc_camera.SetActive(laptopEnabled);

        if (startTime > 0)
        {
            // The night-name banner counts down from startTime, 4 seconds by default, and hides
            // when it reaches 0.
            startTime = startTime - Time.deltaTime;
            startNightNameText.text = manager.nightName;
        }

        startNightName.gameObject.SetActive(startTime > 0);
        #endregion
        if (Globals.isMobile)
        {
            if (Input.GetMouseButtonUp(0))
            {
                rotationTo = 0;
            }
        }
        if (!laptopEnabled)
        {
            // The player view uses renderScalePlayer (1 by default) and the laptop camera view
            // uses renderScaleCamera (0.5 by default).
            urpAsset.renderScale = renderScalePlayer;
        }
        else if (laptopEnabled)
        {
            urpAsset.renderScale = renderScaleCamera;
        }

        
    }


    #region buttons

    /// <summary>
    /// The camera object must have a CameraContorller. Switching hides every interactable, restarts
    /// the "shum" animation from its first frame and plays the change sound.
    /// </summary>
    public void ChangeCamera(GameObject camera)
    {
        selectedCamera = camera;
        selCameraID = camera.GetComponent<CameraContorller>().camID;
        HideInteractables();
        shumAnim.Play("shum", 0, 0f);

        // Every sound is spawned at selectedCamera's position, so a camera must be selected before
        // any handler that plays a sound runs.
        AudioCreator.CreateSound(
            Resources.Load<GameObject>("AudioSystem/AudioSource"),
            selectedCamera.transform.position,
            cameraChange,
            1f,
            Random.Range(0.99f, 1.01f),
            null,
            false
        );
    }

    /// <summary>
    /// Flips the mask, matches the overlay to it and plays a sound. SetMaskState sets the same
    /// state without a sound.
    /// </summary>
    public void ToggleMask()
    {
        maskEnabled = !maskEnabled;
        maskUi.SetActive(maskEnabled);

        AudioCreator.CreateSound(
            Resources.Load<GameObject>("AudioSystem/AudioSource"),
            selectedCamera.transform.position,
            maskSound,
            1f,
            Random.Range(0.99f, 1.01f),
            null,
            false
        );
    }

    public void EnableLaptopSound()
    {
        AudioCreator.CreateSound(
            Resources.Load<GameObject>("AudioSystem/AudioSource"),
            selectedCamera.transform.position,
            laptopSound,
            1f,
            Random.Range(0.99f, 1.01f),
            null,
            false
        );
    }

    public void SetMaskState(bool state)
    {
        maskEnabled = state;
        maskUi.SetActive(maskEnabled);
    }

    public void HideInteractables()
    {
        for (int i = 0; i < camInteractable.Length; i++)
        {
            camInteractable[i].SetActive(false);
        }
    }
    /// <summary>
    /// Does nothing without signal. Otherwise it adds generatorTapAdd and caps the result: 95 + 10
    /// with a max of 100 ends at 100.
    /// </summary>
    public void AddGeneratorEnergy()
    {
        if (manager.signalEnergy <= 0)
        {
            return;
        }
        manager.generator_energy = manager.generator_energy + manager.generatorTapAdd;

        if (manager.generator_energy > manager.generatorEnergyMax)
        {
            manager.generator_energy = manager.generatorEnergyMax;
        }

        AudioCreator.CreateSound(
            Resources.Load<GameObject>("AudioSystem/AudioSource"),
            selectedCamera.transform.position,
            generatorEnergySound,
            1f,
            Random.Range(0.99f, 1.01f),
            null,
            false
        );
    }

    public void RepairFuse()
    {
        if (manager.signalEnergy <= 0)
        {
            return;
        }

        if (manager.fuseEnergy > 4)
        {
            return;
        }

        // A repair needs signal and fuse energy of 4 or less, and adds a random 30–90 with no cap.
        manager.fuseEnergy = manager.fuseEnergy + Random.Range(30f, 90f);

        AudioCreator.CreateSound(
            Resources.Load<GameObject>("AudioSystem/AudioSource"),
            selectedCamera.transform.position,
            fuseRepairSound,
            1f,
            Random.Range(0.99f, 1.01f),
            null,
            false
        );
    }
    /// <summary>
    /// Only starts the timer and plays a sound. It is ignored while a repair is running or while
    /// the signal is still above 0, and Update finishes the repair.
    /// </summary>
    public void RepairSignal()
    {
        if (repairSignalActivated)
        {
            return;
        }

        if (manager.signalEnergy > 0)
        {
            return;
        }

        repairSignalActivated = true;


        AudioCreator.CreateSound(
            Resources.Load<GameObject>("AudioSystem/AudioSource"),
            selectedCamera.transform.position,
            signalRepairSound,
            1f,
            Random.Range(0.99f, 1.01f),
            null,
            false
        );
    }
    #endregion

    #region URP
    /// <summary>
    /// Written by Start and then on every frame by Update.
    /// </summary>
    public UniversalRenderPipelineAsset urpAsset;
    #endregion
}
