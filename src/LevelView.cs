// Game view of the level: a tile per level cell and, while ShowHint is set, each shape's hint tiles in its solve colour.
using System.Collections.Generic;
using UnityEngine;

public class LevelView : UnityView, ILevelShapeListener, IShowHintListener, IAnyShowHintRemovedListener
{
    const float TileZ = 1f;
    const float HintTileZ = 0.9f;

    [SerializeField] SpriteRenderer _tilePrefab;
    [SerializeField] HintTileView _hintTilePrefab;

    readonly List<GameObject> _tiles = new List<GameObject>();
    readonly List<GameObject> _hintTiles = new List<GameObject>();

    public override void Link(Contexts contexts, GameEntity entity)
    {
        base.Link(contexts, entity);
        _linkedEntity.AddLevelShapeListener(this);
        _linkedEntity.AddShowHintListener(this);
        _linkedEntity.AddAnyShowHintRemovedListener(this);

        if (entity.hasLevelShape)
        {
            OnLevelShape(entity, entity.levelShape.Tiles);
        }

        if (entity.isShowHint)
        {
            OnShowHint(entity);
        }
    }

    public void OnLevelShape(GameEntity entity, HashSet<Vector2Int> tiles)
    {
        Clear(_tiles);
        foreach (var position in tiles)
        {
            var tile = Instantiate(_tilePrefab, transform);
            tile.color = _contexts.config.level.LevelColor;
            _tiles.Add(Place(tile.gameObject, position, TileZ));
        }
    }

    public void OnShowHint(GameEntity entity)
    {
        Clear(_hintTiles);
        var shapeColors = _contexts.config.level.ShapeColors;
        foreach (var hint in entity.hint.Value)
        {
            foreach (var position in hint.Value)
            {
                var tile = Instantiate(_hintTilePrefab, transform);
                tile.SetColor(shapeColors[hint.Key].Solve);
                _hintTiles.Add(Place(tile.gameObject, position, HintTileZ));
            }
        }
    }

    public void OnAnyShowHintRemoved(GameEntity entity)
    {
        if (entity == _linkedEntity)
        {
            Clear(_hintTiles);
        }
    }

    static GameObject Place(GameObject tile, Vector2Int position, float z)
    {
        tile.SetActive(true);
        tile.transform.localPosition = new Vector3(position.x, position.y, z);
        return tile;
    }

    static void Clear(List<GameObject> tiles)
    {
        foreach (var tile in tiles)
        {
            Destroy(tile);
        }
        tiles.Clear();
    }
}
