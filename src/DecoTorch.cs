/*
 * Gives each torch a random particle emission rate between 2 and 8 at start; assigning the curve
 * back to the module applies it.
 */
using UnityEngine;

public class DecoTorch : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem _particles;
	
	private void Start()
	{
		ParticleSystem.EmissionModule module = _particles.emission;
		ParticleSystem.MinMaxCurve rate = module.rate;
		rate.constantMax = Random.Range(2f, 8f);
		module.rate = rate;
	}
}
