/*
 * When any level completes, every listed particle system starts playing after 0.7 seconds and
 * stops at 1.5 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class LevelCompleteParticles : MonoBehaviour, IAnyLevelCompleteListener
{
    [SerializeField] private ParticleSystem[] _particleSystems;

    private void Awake()
    {
        Contexts.sharedInstance.game.CreateEntity().AddAnyLevelCompleteListener(this);
    }

    public void OnAnyLevelComplete(GameEntity entity)
    {
        DOVirtual.DelayedCall(0.7f, () =>
        {
            foreach (var particleSystem in _particleSystems)
            {
                particleSystem.Play();
            }
        });

        // Both delays count from the same completion event, so the systems stop 0.8 seconds after
        // they start, whatever else happens in between.
        DOVirtual.DelayedCall(1.5f, () =>
        {
            foreach (var particleSystem in _particleSystems)
            {
                particleSystem.Stop();
            }
        });
    }
}
