using UnityEngine;

/// <summary>
/// Holds the ship's gold. LoseGold has no floor and can make the total negative.
/// </summary>
public class ShipGoldController : MonoBehaviour
{
    public int gold;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AddGold(int amount)
    {
        gold += amount;
    }

    public void LoseGold(int amount)
    {
        gold -= amount;
    }

    public int CheckBalance()
    {
        return gold;
    }
}
