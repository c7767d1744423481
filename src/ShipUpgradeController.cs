using UnityEngine;

/// <summary>
/// Has no behaviour; the upgrades live in the individual ship controllers.
/// </summary>
public class ShipUpgradeController : MonoBehaviour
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
