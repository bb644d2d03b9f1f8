/*
 * Once any level completes and 0.7 seconds pass, gathers every shape entity's tiles by grid
 * position and plays one DOTween sequence that dips them wave by wave. Tiles with equal x + y
 * start together, and each later diagonal starts 0.1 seconds after the one before.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class LevelCompleteView : MonoBehaviour, IAnyLevelCompleteListener
{
    void Awake()
    {
        Contexts.sharedInstance.game.CreateEntity().AddAnyLevelCompleteListener(this);
    }

    public void OnAnyLevelComplete(GameEntity entity)
    {
        DOVirtual.DelayedCall(0.7f, () =>
        {
            var shapes = Contexts.sharedInstance.game.GetGroup(GameMatcher.Shape).AsEnumerable()
                .Select(x => x.view.Value.gameObject.GetComponent<ShapeView>());
            // ToDictionary throws if two shapes share a grid position, and the Min and Max calls
            // below throw when there are no tiles.
            var tiles = shapes.SelectMany(shape => shape.Tiles).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            var keys = tiles.Keys;
            var minX = keys.Min(x => x.x);
            var minY = keys.Min(x => x.y);
            var maxX = keys.Max(x => x.x);
            var maxY = keys.Max(x => x.y);


            var s = DOTween.Sequence();

            float time = 0;
            for (var i = minY; i <= Max(maxX, maxY)*2; i++)
            {
                time += 0.1f;
                for (int j = minX; j <= Max(maxX, maxY)*2; j++)
                {
                    // For diagonal i, y = i - j keeps x + y equal to i; for example, at i = 3,
                    // tiles (1,2) and (2,1) share one start time.
                    var pos = new Vector2Int(j, i - j);
                    if (tiles.ContainsKey(pos))
                    {
                        s.Insert(time,
                            tiles[pos].transform.DOMoveZ(0.1f, 0.1f)
                                .OnComplete(() => tiles[pos].transform.DOMoveZ(0.5f, 0.1f)));
                        // A second, smaller dip comes 0.3 seconds after the first; each OnComplete
                        // return to z 0.5 runs outside the sequence.
                        s.Insert(time + 0.3f,
                            tiles[pos].transform.DOMoveZ(0.2f, 0.1f)
                                .OnComplete(() => tiles[pos].transform.DOMoveZ(0.5f, 0.1f)));
                    }
                }
            }

            s.Play();
        });
    }

    private int Max(int a, int b)
    {
        return a > b ? a : b;
    }
}
