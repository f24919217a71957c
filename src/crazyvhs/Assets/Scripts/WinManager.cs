/*
 * When this scene starts, it advances the story night and records the earned medal in Globals,
 * then loads the Menu scene once the countdown expires.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinManager : MonoBehaviour
{
    public float menuTimer = 7;
    private void Start()
    {
        if (Globals.storyMode)
        {
            if (Globals.currentNight < 6)
            {
                Globals.currentNight = Globals.currentNight + 1;
            }

            // Night 5 becomes 6 here and wraps to 1, marking the story completed.
            if (Globals.currentNight == 6)
            {
                Globals.currentNight = 1;
                Globals.storyCompleted = true;
            }
        }

        if (Globals.gamescr.medal != "")
        {
            // A medal already in the list is added again only when medalStucking is set, so
            // duplicates can accumulate.
            if (Globals.medals.Contains("Medals/" + Globals.gamescr.medal))
            {
                if (Globals.gamescr.medalStucking)
                {
                    Globals.medals.Add("Medals/" + Globals.gamescr.medal);
                }
            }
            else
            {
                Globals.medals.Add("Medals/" + Globals.gamescr.medal);
            }

        }
    }
    private void Update()
    {
        menuTimer = menuTimer - Time.deltaTime;

        if (menuTimer <= 0)
        {
            SceneManager.LoadScene("Menu");
        }

        if (Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.LeftAlt))
            {
                // Left Alt, only in the editor, cuts the wait to about a tenth of a second.
                menuTimer = 0.1f;
            }
        }
    }
}
