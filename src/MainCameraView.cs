/*
 * Keeps the attached camera's background colour in step with the theme config: on start it
 * registers as a listener, then applies the current theme at once.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MainCameraView : MonoBehaviour, IAnyThemeConfigListener {

	private Camera _cam;

	public Camera Camera => _cam;
    
	private void Awake() {
		_cam = GetComponent<Camera>();
	}

	private void Start() {
		Contexts.sharedInstance.config.CreateEntity().AddAnyThemeConfigListener(this);
		OnAnyThemeConfig(null, Contexts.sharedInstance.config.theme);
	}

	public void OnAnyThemeConfig(ConfigEntity entity, IThemeConfig value) {
		_cam.backgroundColor = value.CameraBackgroundColor; 
	}
}
