using UnityEngine;

/// <summary>
/// Has no behaviour; gold is held in ShipGoldController.
/// </summary>
public class ShipMoneyController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
