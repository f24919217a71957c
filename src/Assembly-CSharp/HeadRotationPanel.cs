/*
 * Turns the player's head while the pointer is over this panel by setting pc.rotationTo to rotTo,
 * and resets it to 0 on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HeadRotationPanel : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public PlayerController pc;
    public int rotTo;
    public bool pointerHold;

    public void OnPointerEnter(PointerEventData eventData)
    {
        pointerHold = true;
        
        if (!Globals.isMobile)
            pc.rotationTo = rotTo;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        pointerHold = false;
        pc.rotationTo = 0;
    }

    private void Update()
    {
        // On mobile, hovering alone does nothing; rotation is applied each frame only while the
        // panel is hovered and the button or touch is held.
        if (Globals.isMobile)
            if (pointerHold)
                if (Input.GetMouseButton(0))
                {
                    pc.rotationTo = rotTo;
                }
    }
}
