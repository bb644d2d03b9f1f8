/*
 * A Unity asset, created from the GameKit menu, that serves two color arrays edited in the
 * inspector through IViewConfig. Both getters return the stored array references themselves, not
 * copies.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "GameKit/Configs/View Config")]
public class ScriptableViewConfig : ScriptableObject, IViewConfig {
  [SerializeField]
  [Header("Shape")]
  Color[] _classicShapeColors;

  [SerializeField]
  Color[] _shapeColors;

  public Color[] ClassicShapeColors { get { return _classicShapeColors; } }
  public Color[] ShapeColors { get { return _shapeColors; } }
}
