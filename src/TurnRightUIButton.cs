/*
 * Turns the player's ship right every frame while this on-screen button is held. Press and release
 * are tracked through pointer events, and imageRotate.rotateLeft is called alongside each turn.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TurnRightUIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public ShipSpeedController speedController;
    public ImageRotateScript imageRotate;

    bool pressed;


    public void OnPointerDown(PointerEventData eventData)
    {
        pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressed = false;
    }

    void Update()
    {
        if (pressed)
        {
            Move();
        }
    }

    public void Move()
    {
        speedController.TurnRight();
        imageRotate.rotateLeft();
    }
}
