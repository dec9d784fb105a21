using UnityEngine;

/// <summary>
/// Advances the particles in real time so they keep playing when timeScale is 0 or changed.
/// </summary>
public class unscale : MonoBehaviour
{
    private ParticleSystem ThisParticleSystem;
    // Use this for initialization
	void Start ()
	{
	    ThisParticleSystem = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
	    ThisParticleSystem.Simulate(Time.unscaledDeltaTime, true, false);
	}
}
