/*
 * Every frame, moves the camera onto the negative z axis, far enough back that the cube's scaled
 * width and height both fit in view.
 */
using UnityEngine;

public class SpriteToArrayTest : MonoBehaviour
{
    [SerializeField] private Camera _camera;
    [SerializeField] private Transform _cube;

    private void Update()
    {
        // Get camera depth for object
        float distance;

        // Ten degrees come off the field of view before halving it, which pushes the camera
        // further back and leaves a margin around the cube.
        var halfFOV = (_camera.fieldOfView - 10) * Mathf.Deg2Rad * 0.5f;
        var camHeight = _cube.localScale.y / 2 / Mathf.Tan(halfFOV);
        var camWidth = _cube.localScale.x / 2 / (Mathf.Tan(halfFOV) * _camera.aspect);

        // Whichever axis needs more room decides the distance.
        distance = Mathf.Max(camHeight, camWidth);

        // Re-position camera with new distance.
        _camera.transform.position = Vector3.zero.SetZ(-distance);
    }
}
