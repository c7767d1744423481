using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves the credits up by speed units each physics step.
/// </summary>
public class CreditScrollerScript : MonoBehaviour
{
	public float speed;
    public RectTransform rect;
    public bool keepScrolling;
    public Button continueButton;



    // Start is called before the first frame update
    void Start()
    {
        keepScrolling = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate(){
        // Scrolling stops once the button's y reaches half of Screen.height or the trigger is seen.
        if (keepScrolling && continueButton.transform.position.y < Screen.height * .5){
            rect.transform.position = new Vector3(rect.transform.position.x, rect.transform.position.y + speed, rect.transform.position.z);
        }
    }
}
