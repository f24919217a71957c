using UnityEngine;

public class AudioCreator : MonoBehaviour
{
    /// <summary>
    /// Spawns a one-shot sound, or a looping music source when isMusic is set. With pinToCreator
    /// the instance is parented to it and follows it; otherwise it stays at position.
    /// </summary>
    public static void CreateSound(GameObject soundPrefab, Vector3 position, AudioClip clip, float volume = 1f, float pitch = 1f, GameObject pinToCreator = null, bool isMusic = false)
    {
        GameObject audioSourceObject = null;

        if (pinToCreator == null)
        {
            // Создаем звук в указанной позиции, так как он не был присоединен.
            audioSourceObject = Instantiate(soundPrefab, position, Quaternion.identity);
        }
        
        else if (pinToCreator != null)
        {
            // Присоединяем звук к pinToCreator.
            audioSourceObject = Instantiate(soundPrefab, pinToCreator.transform);
        }

        // Получаем AudioSource из созданного объекта.
        AudioSource audioSource = audioSourceObject.GetComponent<AudioSource>();

        // A prefab without an AudioSource only logs a warning, and the spawned object then stays
        // in the scene.
        if (audioSource != null)
        {
            // Назначаем звуковой клип, громкость и высоту тона.
            audioSource.clip = clip;
            
            if (!isMusic)
                audioSource.volume = volume;
            if (isMusic)
                audioSource.volume = volume;
            
            // Music loops and is never scheduled for destruction here, so its object lives until
            // its parent or scene is unloaded.
            if (isMusic)
                audioSource.loop = true;
            // Pitch scales playback speed: a 2 s clip at pitch 2 ends after 1 s, which is the
            // delay passed to Destroy below.
            audioSource.pitch = pitch;

            // Воспроизводим звук.
            audioSource.Play();

            // Уничтожаем объект после воспроизведения звука (высота тона меняет его длину); музыка играет по кругу.
            if (!isMusic)
                Destroy(audioSourceObject, clip.length / Mathf.Abs(pitch));
        }
                
        else
        {
            Debug.LogWarning("AudioSource component is missing on the sound prefab!");
        }
    }
    
    /// <summary>
    /// Same as CreateSound, but the clip is loaded from a Resources path given without the
    /// extension.
    /// </summary>
    public static void CreateSoundByPath(GameObject soundPrefab, Vector3 position, string soundPath, float volume = 1f, float pitch = 1f, GameObject pinToCreator = null, bool isMusic = false)
    {
        GameObject audioSourceObject = null;

        if (pinToCreator == null)
        {
            // Создаем звук в указанной позиции, так как он не был присоединен.
            audioSourceObject = Instantiate(soundPrefab, position, Quaternion.identity);
        }
        
        else if (pinToCreator != null)
        {
            // Присоединяем звук к pinToCreator.
            audioSourceObject = Instantiate(soundPrefab, pinToCreator.transform);
        }

        // Получаем AudioSource из созданного объекта.
        AudioSource audioSource = audioSourceObject.GetComponent<AudioSource>();

        if (audioSource != null)
        {
            // Назначаем звуковой клип, громкость и высоту тона.
            audioSource.clip = Resources.Load<AudioClip>(soundPath);
            
            if (!isMusic)
                audioSource.volume = volume;
            if (isMusic)
                audioSource.volume = volume;
            
            if (isMusic)
                audioSource.loop = true;
            audioSource.pitch = pitch;

            // Воспроизводим звук.
            audioSource.Play();

            // Уничтожаем объект после воспроизведения звука (высота тона меняет его длину); музыка играет по кругу.
            if (!isMusic)
                Destroy(audioSourceObject, audioSource.clip.length / Mathf.Abs(pitch));
        }
                
        else
        {
            Debug.LogWarning("AudioSource component is missing on the sound prefab!");
        }
    }
}
