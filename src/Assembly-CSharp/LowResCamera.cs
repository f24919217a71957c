using UnityEngine;

[RequireComponent(typeof(Camera))]
public class LowResCamera : MonoBehaviour
{
    public int renderWidth = 640;
    public int renderHeight = 360;
    public FilterMode filterMode = FilterMode.Bilinear;

    private Camera cam;
    private RenderTexture rt;

    void Start()
    {
        cam = GetComponent<Camera>();
        
        // Create a lower resolution render texture
        rt = new RenderTexture(renderWidth, renderHeight, 24);
        rt.filterMode = filterMode;
    }

    /// <summary>
    /// The first blit shrinks the frame to renderWidth by renderHeight. The second stretches it
    /// back to the screen, where filterMode decides between smooth and blocky pixels.
    /// </summary>
    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        // Downscale the camera image into the low-res texture, then blit it to the final destination
        Graphics.Blit(src, rt);
        Graphics.Blit(rt, dest);
    }

    void OnDisable()
    {
        if (rt != null)
        {
            cam.targetTexture = null;
            rt.Release();
            Destroy(rt);
        }
    }
}
