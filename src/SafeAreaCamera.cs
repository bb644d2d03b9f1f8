/*
 * Fits an orthographic camera to the safe area at a target width-to-height ratio. It scales the
 * orthographic size captured at Start and shifts the position captured at Start vertically onto
 * the safe area's centre.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class SafeAreaCamera : AbstractSafeArea
{
    [SerializeField]
    private float _targetAspectRatio = 9f / 16f;

    private Camera _camera;

    private float _orthoSize;
    private Vector3 _position;

    protected override void Start()
    {
        _camera = GetComponent<Camera>();
        _orthoSize = _camera.orthographicSize;
        _position = transform.position;
        base.Start();
    }

    protected override void UpdateLayout(Rect safeArea)
    {

        // A safe area wider than the target ratio uses its full height; a narrower one uses width
        // divided by ratio, for example width 1000 at 9:16 gives about 1778.
        float height = safeArea.width / safeArea.height > _targetAspectRatio ? safeArea.height : safeArea.width / _targetAspectRatio;

        _camera.orthographicSize = Screen.height / height * _orthoSize;

        float offset = Screen.height - safeArea.yMax - safeArea.yMin;
        float d = _camera.orthographicSize / Screen.height;

        transform.position = _position + new Vector3(0f, offset * d, 0f);
    }
}
