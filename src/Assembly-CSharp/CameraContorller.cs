/*
 * Shows this camera, its audio listener and, when haveLight is set, its light only while this
 * object is the player's selected camera. If no PlayerController exists at Start, the component
 * disables itself so Update never runs.
 */
using UnityEngine;

public class CameraContorller : MonoBehaviour
{
    #region РЕГУЛИРОВАНИЕ КАЧЕСТВА
    
    [Range(0.1f, 1.0f)] public float renderScale = 1f;
    
    #endregion

    private PlayerController pc;
    private Camera cam;
    private AudioListener al;
    private Light l;

    public bool haveLight;
    
    public int camID;
    
    private void Start()
    {
        pc = FindObjectOfType<PlayerController>();
        cam = GetComponent<Camera>();
        al = GetComponent<AudioListener>();

        if (haveLight)
            l = GetComponent<Light>();

        if (pc == null)
            enabled = false;
    }

    private void Update()
    {
        cam.enabled = pc.selectedCamera == gameObject;
        // The listener follows the camera's state, so this object is heard only while it is the
        // selected camera.
        al.enabled = cam.enabled;

        if (haveLight)
            l.enabled = cam.enabled;
    }
}
