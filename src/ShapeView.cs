/*
 * Game view of one shape: a ShapeTileView for each tile of its Shape, at the tile's grid position.
 * Tiles that a fold adds grow in, tiles that an unfold takes away shrink and go. The selected shape
 * lifts its tiles toward the camera, a completed shape plays their particles. A press selects the
 * shape, and a swipe of at least the minimum distance asks for a fold in the swipe's main direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ShapeView : UnityView, IShapeListener, IShapeColorListener, IFoldedListener, IUnfoldedListener,
    IShapeCompleteListener, ISelectedShapeListener, ISelectedShapeRemovedListener, IPointerDownHandler, IPointerUpHandler
{
    const float TileZ = 0.5f;
    const float SelectedTileZ = 0.3f;
    const float TileDuration = 0.2f;

    [SerializeField] ShapeTileView _tilePrefab;
    [SerializeField] float _minSwipeDistance = 30f;

    public Dictionary<Vector2Int, ShapeTileView> Tiles { get; } = new Dictionary<Vector2Int, ShapeTileView>();

    Color _color = Color.white;
    Vector2 _pressPosition;

    public override void Link(Contexts contexts, GameEntity entity)
    {
        base.Link(contexts, entity);

        // A pooled view comes back with the tiles of its last shape.
        foreach (var tile in Tiles.Values)
        {
            Destroy(tile.gameObject);
        }
        Tiles.Clear();

        _linkedEntity.AddShapeListener(this);
        _linkedEntity.AddShapeColorListener(this);
        _linkedEntity.AddFoldedListener(this);
        _linkedEntity.AddUnfoldedListener(this);
        _linkedEntity.AddShapeCompleteListener(this);
        _linkedEntity.AddSelectedShapeListener(this);
        _linkedEntity.AddSelectedShapeRemovedListener(this);

        if (entity.hasShapeColor)
        {
            OnShapeColor(entity, entity.shapeColor.Value);
        }

        if (entity.hasShape)
        {
            OnShape(entity, entity.shape.Tiles);
        }
    }

    /// <summary>
    /// Only the first build places tiles at once; later changes come from folds and unfolds and
    /// are animated.
    /// </summary>
    public void OnShape(GameEntity entity, HashSet<Vector2Int> tiles)
    {
        var isAnimated = Tiles.Count > 0;

        foreach (var position in Tiles.Keys.Where(p => !tiles.Contains(p)).ToList())
        {
            var tile = Tiles[position];
            Tiles.Remove(position);
            tile.transform.DOScale(Vector3.zero, TileDuration)
                .OnComplete(() => Destroy(tile.gameObject));
        }

        foreach (var position in tiles.Where(p => !Tiles.ContainsKey(p)))
        {
            var tile = Instantiate(_tilePrefab, transform);
            tile.name = $"Tile{position.x},{position.y}";
            tile.gameObject.SetActive(true);
            tile.transform.localPosition = new Vector3(position.x, position.y, entity.isSelectedShape ? SelectedTileZ : TileZ);
            tile.Renderer.material.color = _color;
            Tiles.Add(position, tile);

            if (isAnimated)
            {
                tile.transform.localScale = Vector3.zero;
                tile.transform.DOScale(Vector3.one, TileDuration);
            }
        }
    }

    /// <summary>
    /// The value indexes the view config's shape colors, wrapping around past the end.
    /// </summary>
    public void OnShapeColor(GameEntity entity, int value)
    {
        var colors = _contexts.config.view.ShapeColors;
        _color = colors[value % colors.Length];

        foreach (var tile in Tiles.Values)
        {
            tile.Renderer.material.color = _color;
        }
    }

    /// <summary>
    /// A fold plays the sweep; a blocked fold plays the impact and shakes the shape instead.
    /// </summary>
    public void OnFolded(GameEntity entity, bool success, int mirrorAxis, int mirrorSign, int mirrorEdge)
    {
        if (success)
        {
            _contexts.audio.CreateEntity().AddAudio(_contexts.config.audio.Sweep);
            return;
        }

        _contexts.audio.CreateEntity().AddAudio(_contexts.config.audio.Impact);
        _contexts.app.CreateEntity().AddTapticImpactFeedback(ImpactFeedback.Medium);
        DOTween.Sequence()
            .Append(transform.DOScale(Vector3.one * 1.05f, TileDuration * 0.5f))
            .Append(transform.DOScale(Vector3.one, TileDuration * 0.5f));
    }

    public void OnUnfolded(GameEntity entity, int mirrorAxis, int mirrorSign, int mirrorEdge)
    {
        _contexts.audio.CreateEntity().AddAudio(_contexts.config.audio.Sweep);
    }

    public void OnShapeComplete(GameEntity entity)
    {
        foreach (var tile in Tiles.Values)
        {
            tile.ParticleSystem.Play();
        }
    }

    public void OnSelectedShape(GameEntity entity)
    {
        MoveTilesZ(SelectedTileZ);
    }

    public void OnSelectedShapeRemoved(GameEntity entity)
    {
        MoveTilesZ(TileZ);
    }

    void MoveTilesZ(float z)
    {
        foreach (var tile in Tiles.Values)
        {
            tile.transform.DOMoveZ(z, TileDuration);
        }
    }

    /// <summary>
    /// SelectedShape is unique, so the shape selected before loses it first.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        _pressPosition = eventData.position;

        var selected = _contexts.game.selectedShapeEntity;
        if (selected != _linkedEntity)
        {
            if (selected != null)
            {
                selected.isSelectedShape = false;
            }

            _linkedEntity.isSelectedShape = true;
            _contexts.app.CreateEntity().isTapticSelectionFeedback = true;
        }
    }

    /// <summary>
    /// The larger of the two swipe components picks the direction: screen right and up are the
    /// grid's +x and +y, as the camera looks along +z.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        var swipe = eventData.position - _pressPosition;
        if (swipe.magnitude < _minSwipeDistance)
        {
            return;
        }

        var direction = Math.Abs(swipe.x) >= Math.Abs(swipe.y)
            ? (swipe.x > 0 ? FoldDirection.Right : FoldDirection.Left)
            : (swipe.y > 0 ? FoldDirection.Up : FoldDirection.Down);
        _linkedEntity.ReplaceFold(direction);
    }
}
