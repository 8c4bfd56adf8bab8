/*
 * Plays the assigned explosion particle system when a block is destroyed.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    public ParticleSystem explosionParticles;
    public void Explode()
    {
        explosionParticles.Play();
        Debug.Log("particula");
    }
}
