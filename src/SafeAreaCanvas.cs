/*
 * Enlarges the canvas scaler's reference resolution by the share of the screen lost to insets. It
 * also sizes four optional padding layout elements, splitting the cutout between opposite edges in
 * proportion to each edge's pixel inset.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas), typeof(CanvasScaler))]
public class SafeAreaCanvas : AbstractSafeArea
{
    public LayoutElement Top;
    public LayoutElement Bottom;
    public LayoutElement Left;
    public LayoutElement Right;

    public Vector2 ReferenceResolution;

    private CanvasScaler _canvasScaler;

    protected override void Start()
    {
        _canvasScaler = GetComponent<CanvasScaler>();
        base.Start();
    }

    protected override void UpdateLayout(Rect safeArea)
    {
        // For a 1080x1920 screen with top 80, bottom 40 and reference 1080x1920: cutout y is 120,
        // scaled y is 2040, cutout percent is 0.0625, scaled resolution y is 2040 and cutout
        // resolution y is 127.5.
        var cutoutSize = new Vector2(Screen.width - safeArea.width, Screen.height - safeArea.height);
        var scaledSize = new Vector2(Screen.width + cutoutSize.x, Screen.height + cutoutSize.y);
        var cutoutPercent = new Vector2(cutoutSize.x / Screen.width, cutoutSize.y / Screen.height);
        var scaledPercent = new Vector2(scaledSize.x / Screen.width, scaledSize.y / Screen.height);
        var scaledResolution = Vector2.Scale(ReferenceResolution, scaledPercent);
        var cutoutResolution = Vector2.Scale(scaledResolution, cutoutPercent);

        _canvasScaler.referenceResolution = scaledResolution;

        // The totals are left plus right and top plus bottom; the example gives top 85 and bottom
        // 42.5. A zero total sets that axis's paddings to 0 instead of dividing by zero.
        var totalInsets = new Vector2(Screen.width - safeArea.xMax + safeArea.xMin, Screen.height - safeArea.yMax + safeArea.yMin);
        if (Top != null)
            Top.preferredHeight = totalInsets.y > 0 ? cutoutResolution.y * (Screen.height - safeArea.yMax) / totalInsets.y : 0;

        if (Bottom != null)
            Bottom.preferredHeight = totalInsets.y > 0 ? cutoutResolution.y * safeArea.yMin / totalInsets.y : 0;

        if (Left != null)
            Left.preferredWidth = totalInsets.x > 0 ? cutoutResolution.x * safeArea.xMin / totalInsets.x : 0;

        if (Right != null)
            Right.preferredWidth = totalInsets.x > 0 ? cutoutResolution.x * (Screen.width - safeArea.xMax) / totalInsets.x : 0;
    }
}
