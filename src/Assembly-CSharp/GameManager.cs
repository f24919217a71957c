/*
 * Runs one night. At Start it copies the chosen GameScriptable's tuning into its own fields, fills
 * the generator, and gives the fuse and signal random starting charges. Each frame, Update checks
 * three lose conditions, then sums the energy draw from the laptop, a drained fuse and lit lamps.
 * It drains energy, generator, fuse and signal at their configured rates and advances game_time.
 * Other components read and change these public fields, such as lightersOn, which LightButton
 * adjusts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public PlayerController pc;

    [Header("Переменные игры")]
    public string nightName = "Night";
    public float energy = 100f;
    public GameScriptable editorGame;
    public GameObject[] lamps;
    
    [Header("Настройки игры")]
    public float gameTimeSpeedMultip = 1f;
    public float energyDecreaseMultip = 1f;
    public float energy_usage;
    public float game_time;
    public float generator_energy;
    
    [Space(10)]
    public float maskGasIncrease = 3f;  // содержимое = Н + содержимое. Чем больше эта переменная, тем навредит игроку быстрее своим газом маски.
    public float maskGasDecrease = 6f;  // содержимое = С + содержимое. Чем больше эта переменная, тем быстрее игрок избавится от газа маски.
    
    [Space(10)]
    public float monster_SpeedMultip = 1f;
    public float monster_PlayerDetectionTimeMultip = 1f;
    public bool enable_hard_monsters = true;
    public int[] brokenCamerasId;
    
    public float generatorEnergyDecrease = 1.6f; // содержимое = С + содержимое. Чем выше число этой переменной, тем быстрее отключится генератор.
    public float generatorEnergyMax = 100f;      // содержимое = S + содержимое. Чем выше число этой переменной, тем дольше протянет генератор.
    public float generatorTapAdd = 8f;          // содержимое = S + содержимое. Чем выше число этой переменной, тем больше добавится с одного нажатия в генератор.
    
    public float fuseEnergyDecreaseSpeed = 1f;   // содержимое = С + содержимое. Скорость, с которой обнуляются предохранители.
    public float signalDecreaseSpeed = 1f;       // содержимое = С + содержимое. Скорость, с которой обнуляется сигнал камер.
    public float repairSignalTime = 5f;          // содержимое = S + содержимое. Время чтобы починить сигнал камер.
    
    public int lightersOn;
    
    [Space(10)]
    public bool ENABLE_GENERATOR;
    
    [Space(10)]
    public bool ENABLE_FUSE;
    public float fuseEnergy;
    
    [Space(10)]
    public bool ENABLE_SIGNAL_LOSS;
    public float signalEnergy;

    private void Start()
    {
        // Outside the editor, a night started without a chosen asset sends the player back to the
        // menu; inside the editor, the inspector's editorGame is used so the scene can be played
        // directly.
        if (Globals.gamescr == null)
        {
            if (!Application.isEditor)
                SceneManager.LoadScene("Menu");
        
            if (Application.isEditor)
                Globals.gamescr = editorGame;
        }
        
        LoadGameScriptable();
        pc = FindObjectOfType<PlayerController>();
        // The generator starts full using the max just copied from the asset, so this must come
        // after LoadGameScriptable.
        generator_energy = generatorEnergyMax;
        
        // Float Random.Range includes both ends; a fuse that starts at 30 reaches zero after 30
        // seconds at speed 1 when ENABLE_FUSE is set.
        fuseEnergy = Random.Range(30f, 90f);
        signalEnergy = Random.Range(50f, 150f);
    }

    private void Update()
    {
        // Each lose check sets the hint and loseId that LoseManager reads in the Lose scene, where
        // loseId picks the scream sound by array index.
        if (pc.maskGas >= 100)
        {
            Globals.loseHint = "Breathing in a mask for a long time is harmful.";
            Globals.loseId = 2;
            SceneManager.LoadScene("Lose");
        }

        if (generator_energy <= 0f)
        {
            Globals.loseHint = "The generator is broken.";
            Globals.loseId = 1;
            SceneManager.LoadScene("Lose");
        }
        
        if (energy <= 0f)
        {
            Globals.loseHint = "The electricity is out.";
            Globals.loseId = 1;
            SceneManager.LoadScene("Lose");
        }

        // energy_usage is rebuilt from zero every frame: 2 for the open laptop, 4 for an empty
        // fuse, plus lightersOn. For example, laptop open, fuse empty and one lamp of usage 1
        // gives 7.
        energy_usage = 0f;

        if (pc.laptopEnabled)
            energy_usage += 2f;
        
        if (fuseEnergy <= 0f)
            energy_usage += 4f;

        energy_usage += lightersOn;

        // With usage 7 and multiplier 1, energy falls by 7 / 3.5 = 2 per second, so 100 energy
        // lasts 50 seconds; with usage zero nothing drains.
        energy -= Time.deltaTime / 3.5f * energy_usage * energyDecreaseMultip;
        game_time += Time.deltaTime * gameTimeSpeedMultip;

        // A full generator of 100 losing 1.6 per second reaches zero, and ends the night, after
        // 62.5 seconds unless it is refilled.
        if (ENABLE_GENERATOR)
            generator_energy -= Time.deltaTime * generatorEnergyDecrease;
        
        if (ENABLE_FUSE)
            fuseEnergy -= Time.deltaTime * fuseEnergyDecreaseSpeed;
        
        if (ENABLE_SIGNAL_LOSS)
            signalEnergy -= Time.deltaTime * signalDecreaseSpeed;

        // Editor-only shortcuts: Escape returns to the menu and Left Alt sets game_time to 999.
        if (Application.isEditor)
            if (Input.GetKeyDown(KeyCode.Escape))
                SceneManager.LoadScene("Menu");
        
        if (Application.isEditor)
            if (Input.GetKeyDown(KeyCode.LeftAlt))
                game_time = 999f;
    }

    /// <summary>
    /// Overwrites the inspector defaults with the asset's values. Lamps are only switched off here
    /// when disableLightning is set, never switched back on.
    /// </summary>
    private void LoadGameScriptable()
    {
        var script = Globals.gamescr;
        nightName = script.nightName;
        gameTimeSpeedMultip = script.gameTimeSpeedMultip;
        energyDecreaseMultip = script.energyDecreaseMultip;
        
        maskGasIncrease = script.maskGasIncrease;
        maskGasDecrease = script.maskGasDecrease;
        
        monster_SpeedMultip = script.monster_SpeedMultip;
        monster_PlayerDetectionTimeMultip = script.monster_PlayerDetectionTimeMultip;
        enable_hard_monsters = script.enable_hard_monsters;
        
        ENABLE_GENERATOR = script.ENABLE_GENERATOR;
        generatorEnergyDecrease = script.generatorEnergyDecrease;
        generatorEnergyMax = script.generatorEnergyMax;
        generatorTapAdd = script.generatorTapAdd;
        
        ENABLE_FUSE = script.ENABLE_FUSE;
        fuseEnergyDecreaseSpeed = script.fuseEnergyDecreaseSpeed;
        
        ENABLE_SIGNAL_LOSS = script.ENABLE_SIGNAL_LOSS;
        signalDecreaseSpeed = script.signalDecreaseSpeed;
        repairSignalTime = script.repairSignalTime;
        

        if (script.disableLightning)
        {
            foreach (GameObject lamp in lamps)
                lamp.SetActive(false);
        }
    }
}
