using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the ripple particles by lowering alpha by rate each physics step.
/// </summary>
public class RippleScript : MonoBehaviour
{
    private ParticleSystem ps;
    public float alpha;
    public float rate;
    // Start is called before the first frame update
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    void FixedUpdate()
    {
        var main = ps.main;
        // Alpha keeps falling past zero and is never reset.
        main.startColor = new Color(255, 255, 255, alpha -= rate);
    }
}
