using UnityEngine;

public class CreditScrollerTriggerScript : MonoBehaviour
{
    public CreditScrollerScript creditScript;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity calls this when any camera starts rendering a Renderer on this object, so the object
    /// needs one.
    /// </summary>
    void OnBecameVisible()
    {
        creditScript.keepScrolling = false; 
    }
}
