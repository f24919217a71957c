/*
 * Fills a menu card from its assigned GameScriptable: name, difficulty, and a medal sprite loaded
 * from the Resources Medals folder, with default_night used when the medal name is empty. Its Play
 * button hands the same asset to the MenuManager found at Start, which runs it as a custom night.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ChallengePanel : MonoBehaviour
{
    private MenuManager manager;

    [Header("Scriptable Игры")]
    public GameScriptable gameScriptable;
    
    [Header("Привязки")]
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI difficultyText;
    public Image image;

    private void Start()
    {
        manager = FindObjectOfType<MenuManager>();
        nameText.text = gameScriptable.nightName;
        difficultyText.text = gameScriptable.difficulty;

        if (gameScriptable.medal != "")
        {
            image.sprite = Resources.Load<Sprite>("Medals/" + gameScriptable.medal);
        }
        else if (gameScriptable.medal == "")
        {
            image.sprite = Resources.Load<Sprite>("Medals/default_night");
        }
    }

    public void Play()
    {
        manager.PlayCustomNight(gameScriptable);
    }
}
