/*
 * A singleton that spawns particle prefabs at world positions and removes each one after its start
 * lifetime. It also reads the stored level.
 */
using UnityEngine;

public class EffectHelper : MonoBehaviour
{

    public static EffectHelper Instance;


    // Prefabs
    public ParticleSystem goldExplosion;
    public ParticleSystem playerExplosion;

    private void Awake()
    {
        // A second instance logs an error but still replaces the first as Instance.
        if (Instance != null)
            Debug.LogError("Multiple instances of EffectHelper!");
        Instance = this;
    }

    public void GoldExplosion(Vector3 position)
    {
        instantiate(goldExplosion, position);
    }

    public void PlayerExplosion(Vector3 position)
    {
        instantiate(playerExplosion, position);
    }

    private ParticleSystem instantiate(ParticleSystem prefab, Vector3 position)
    {
        // The effect is spawned with no rotation.
        ParticleSystem newParticleSystem = Instantiate(
            prefab,
            position,
            Quaternion.identity
        );

        // Make sure it will be destroyed
        Destroy(
            newParticleSystem.gameObject,
            newParticleSystem.startLifetime
        );

        return newParticleSystem;
    }

    public int GetLevel()
    {
        // Returns 150 when no LEVEL key has been saved.
        return PlayerPrefs.GetInt("LEVEL", 150);
    }
}
