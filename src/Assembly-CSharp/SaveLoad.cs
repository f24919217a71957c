/*
 * Loads saved progress once per session, guarded by the static isDataLoaded flag. It then saves
 * Globals every 2 seconds, with the first save 0.2 seconds after start.
 */
using UnityEngine;

public class SaveLoad : MonoBehaviour
{
    public static bool isDataLoaded;
    private float saveTimer = 0.2f;
    
    private void Start()
    {
        if (!isDataLoaded)
        {
            Globals.LoadData();
            isDataLoaded = true;
        }
    }

    private void FixedUpdate()
    {
        saveTimer -= Time.deltaTime;

        if (saveTimer <= 0f)
            if (isDataLoaded)
            {
                saveTimer = 2f;
                Globals.SaveData();
            }
    }
}
