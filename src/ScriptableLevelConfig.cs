/*
 * Keeps the colors and sprites that levels are built from as an editor-created asset, exposed
 * read-only through ILevelConfig.
 */
using UnityEngine;
using GameKit;

[CreateAssetMenu(menuName = "GameKit/Configs/Level Config")]
public class ScriptableLevelConfig : ScriptableObject, ILevelConfig {
    [Header("Texture Color Data"), SerializeField]
    Color _emptyColor;

    [SerializeField]
    Color _levelColor;

    /// <summary>
    /// The getter returns this same array instance, so a caller that changes its elements changes
    /// what every other reader sees.
    /// </summary>
    [SerializeField]
    LevelColors[] _shapeColors;

    [SerializeField, Header("Levels")]
    Sprite[] _levelTextures;

    public Color EmptyColor { get { return _emptyColor; } }

    public Color LevelColor { get { return _levelColor; } }

    public LevelColors[] ShapeColors { get { return _shapeColors; } }

    public Sprite[] LevelTextures { get { return _levelTextures; } }
}
