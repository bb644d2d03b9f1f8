/*
 * Exposes a tile's serialized particle system and renderer, and can swap the renderer's material
 * for the tutorial material.
 */
using DG.Tweening;
using UnityEngine;

public class ShapeTileView : MonoBehaviour
{
    [SerializeField] ParticleSystem _particleSystem;
    [SerializeField] Renderer _renderer;
    [SerializeField] Material _tutorialMaterial;
    public ParticleSystem ParticleSystem => _particleSystem;
#pragma warning restore 0649
    public Renderer Renderer => _renderer;
    public void SetTutorialMaterial()
    {
        _renderer.material = _tutorialMaterial;
    }
}
