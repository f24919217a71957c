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
        
        // Assign it as the target texture
        cam.targetTexture = rt;
    }

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        // Blit the low-res target texture to the final destination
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
