/*
 * Runs the main menu. Start resets the chosen night and locks the challenges button. Each frame,
 * Update waits for SaveLoad to report loaded data, then builds the medal icons once. It also keeps
 * Globals.currentNight between 1 and 5, refreshes the labels and unlocks challenges once the story
 * is completed. The play methods store a GameScriptable in Globals.gamescr and the mode in
 * Globals.storyMode, then load the "Game" scene.
 */
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Makes Load run only once, so medal icons are not instantiated again on later frames.
    /// </summary>
    private bool loaded;
    
    [Header("Привязки")]
    public TextMeshProUGUI nightsText;
    public TextMeshProUGUI playButtonText;
    public GameScriptable[] storyNights;
    
    public GameObject medalsParent;
    public GameObject medalPrefab;
    public GameObject medalsText;
    
    public TextMeshProUGUI challengesButtonText;
    public Button challengesButton;
    public GameObject challengesLockerText;

    public AudioClip buttonClickSound;
    public GameObject menuSoundtrack;

    private void Start()
    {  
        Globals.isMobile = Globals.IsMobile();
        // Clears the night settings left from an earlier game; PlayStory or PlayCustomNight sets
        // them again before the Game scene loads.
        Globals.gamescr = null;
        
        challengesButton.interactable = false;
        
        if (Application.isEditor)
            menuSoundtrack.SetActive(false);
    }

    private void Load()
    {
        if (loaded)
            return;
        
        loaded = true;
        
        LoadMedals();
    }

    // Создаёт медали из сохранённого списка
    private void LoadMedals()
    {
        foreach (string medal in Globals.medals)
        {
            var obj = Instantiate(medalPrefab, medalsParent.transform);
            var img = obj.GetComponent<Image>();
            
            // Each medal string is a Resources path such as "Medals/template"; Resources.Load
            // returns null for a path it cannot find.
            img.sprite = Resources.Load<Sprite>(medal);
        }

        medalsText.SetActive(Globals.medals.Count > 0);
    }

    private void Update()
    {
        // Medals come from Globals.medals, so the icons are built only after SaveLoad sets
        // isDataLoaded.
        if (SaveLoad.isDataLoaded)
            if (!loaded)
                Load();
        
        nightsText.text = "Night " + Globals.currentNight;
        
        if (Application.isEditor)
            if (Input.GetKeyDown(KeyCode.X))
                Globals.currentNight -= 1;
            
        if (Application.isEditor)
            if (Input.GetKeyDown(KeyCode.C))
                Globals.currentNight += 1;

        // The clamp runs after the editor keys and before the next frame's label update. Pressing
        // X on night 1 gives 0, which is set back to 1 here, so the label never shows 0.
        if (Globals.currentNight < 1)
            Globals.currentNight = 1;
        
        if (Globals.currentNight > 5)
            Globals.currentNight = 5;

        if (Globals.currentNight == 1)
            playButtonText.text = "New Game";

        else
            playButtonText.text = "Continue";

        if (Application.isEditor)
            if (Input.GetKeyDown(KeyCode.V))
                Globals.medals.Add("Medals/template");
        
        if (Application.isEditor)
            if (Input.GetKeyDown(KeyCode.B))
                Globals.medals.Clear();

        if (!Globals.storyCompleted)
        {
            challengesButtonText.color = Color.gray;
            challengesButton.interactable = false;
            challengesLockerText.gameObject.SetActive(true);
        }

        else if (Globals.storyCompleted)
        {
            challengesButtonText.color = Color.white;
            challengesButton.interactable = true;
            challengesLockerText.gameObject.SetActive(false);
        }
    }

    public void PlayStory()
    {
        // Night 3 picks storyNights[2]; because of the clamp to 5, storyNights needs five entries.
        Globals.gamescr = storyNights[Globals.currentNight - 1];
        Globals.storyMode = true;

        SceneManager.LoadScene("Game");
    }

    public void PlayCustomNight(GameScriptable night)
    {
        Globals.gamescr = night;
        Globals.storyMode = false;

        SceneManager.LoadScene("Game");
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void ClickSound()
    {
        // The pitch varies slightly on each click; CreateSound destroys the object after
        // clip.length divided by pitch.
        AudioCreator.CreateSound(Resources.Load<GameObject>("AudioSystem/AudioSource"), transform.position,
            buttonClickSound, 1f, Random.Range(1.1f, 1.12f));
    }
}
