/*
 * Plays the scream picked by Globals.loseId (0 monster, 1 power or generator, 2 mask gas) and
 * reveals Globals.loseHint once textTimer runs out. It returns to the menu when menuTimer runs
 * out.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class LoseManager : MonoBehaviour
{
    public TextMeshProUGUI hintText;
    public AudioClip[] screamerSoundByLoseId;
    public AudioSource screamerSource;
    public float textTimer = 7f;
    public float menuTimer = 7f;
    
    private void Start()
    {
        screamerSource.clip = screamerSoundByLoseId[Globals.loseId];
        screamerSource.Play();
    }

    private void Update()
    {
        textTimer -= Time.deltaTime;
        menuTimer -= Time.deltaTime;
        
        hintText.text = Globals.loseHint;
        
        hintText.gameObject.SetActive(textTimer <= 0f);

        if (menuTimer <= 0f)
            SceneManager.LoadScene("Menu");
    }
}
