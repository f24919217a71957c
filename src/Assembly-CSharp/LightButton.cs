/*
 * Holding the mouse button on this object's collider turns its light on and adds energy_usage to
 * the GameManager's lightersOn, which raises the night's power drain. Releasing anywhere turns it
 * off and subtracts the same amount. Both steps are ignored while the laptop is open.
 */
using UnityEngine;

public class LightButton : MonoBehaviour
{
    public Light lightSource;
    
    private GameManager manager;
    public bool isUsing;
    public int energy_usage = 1;
    
    private void Start()
    {
        manager = FindObjectOfType<GameManager>();

        isUsing = false;
        lightSource.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
            if (!manager.pc.laptopEnabled)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider == GetComponent<Collider>())
                    {
                        lightSource.gameObject.SetActive(true);
                        manager.lightersOn += energy_usage;
                        isUsing = true;
                    }
                }
            }

        if (Input.GetMouseButtonUp(0))
            if (!manager.pc.laptopEnabled)
            {
                // isUsing ties each subtraction to an earlier addition, so a release that did not
                // start on this object leaves lightersOn unchanged.
                if (isUsing)
                {
                    isUsing = false;
                    manager.lightersOn -= energy_usage;
                    lightSource.gameObject.SetActive(false);
                }
            }
    }
}
