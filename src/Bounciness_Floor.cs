using UnityEngine;

/// <summary>
/// Marker for the floor; the ball loses a life on touching it.
/// </summary>
public class Bounciness_Floor : MonoBehaviour
{
    [SerializeField]
    private float speedMultipler = 1;
    public bool isPlayer;

    public float GetSpeedMultipler()
    {
        return speedMultipler;
    }

}
