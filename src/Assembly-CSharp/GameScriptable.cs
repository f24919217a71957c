using UnityEngine;

[CreateAssetMenu(fileName = "New Night", menuName = "Create Game")]
public class GameScriptable : ScriptableObject
{
    [Header("Информация")] 
    public string nightName = "Night";
    public string difficulty = "Easy";
    public string medal;
    public bool medalStucking;
    
    [Space(10), Header("Настройки сцены")]
    public bool disableLightning;
    
    [Header("Настройки игры")]
    public float gameTimeSpeedMultip = 1f;
    public float energyDecreaseMultip = 1f;
    
    [Space(10), Header("Настройки маски")]
    public float maskGasIncrease = 3f;  // содержимое = Н + содержимое. Чем больше эта переменная, тем навредит игроку быстрее своим газом маски.
    public float maskGasDecrease = 6f;  // содержимое = С + содержимое. Чем больше эта переменная, тем быстрее игрок избавится от газа маски.
    
    [Space(10), Header("Настройки монстра")]
    public float monster_SpeedMultip = 1f;
    public float monster_PlayerDetectionTimeMultip = 1f;
    public bool enable_hard_monsters = true;
    
    [Space(10), Header("Настройки генератора")]
    public bool ENABLE_GENERATOR = true;
    
    public float generatorEnergyDecrease = 1.5f; // содержимое = С + содержимое. Чем выше число этой переменной, тем быстрее отключится генератор.
    public float generatorEnergyMax = 100f;      // содержимое = S + содержимое. Чем выше число этой переменной, тем дольше протянет генератор.
    public float generatorTapAdd = 9f;          // содержимое = S + содержимое. Чем выше число этой переменной, тем больше добавится с одного нажатия в генератор.
    
    [Space(10), Header("Настройки предохранителей")]
    public bool ENABLE_FUSE = true;
    
    public float fuseEnergyDecreaseSpeed = 1f;   // содержимое = С + содержимое. Скорость, с которой обнуляются предохранители.
    
    [Space(10), Header("Настройки потери сигнала")]
    public bool ENABLE_SIGNAL_LOSS = true;
    
    public float signalDecreaseSpeed = 1f;       // содержимое = С + содержимое. Скорость, с которой обнуляется сигнал камер.
    public float repairSignalTime = 4.4f;          // содержимое = S + содержимое. Время чтобы починить сигнал камер.
}
