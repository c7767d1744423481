using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows gold as icons. Each lit icon stands for up to 25 gold.
/// </summary>
public class CoinPanelScript : MonoBehaviour
{
    public ShipGoldController goldController;
    public Image[] images;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        UpdateGoldIcons();
    }

    void UpdateGoldIcons(){
        foreach (Image image in images)
        {
            image.enabled = false;
        }

        // Fills from the last image backwards. For example, gold 60 lights three icons (60, 35,
        // 10), and gold 0 lights none.
        for (int i = goldController.gold, j = images.Length - 1; i > 0 && j >= 0; j -= 1, i -= 25)
        {
            images[j].enabled = true;
        }
    }
}
