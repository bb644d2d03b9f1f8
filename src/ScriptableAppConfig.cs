/*
 * Holds app-wide settings as an asset made from the editor's create menu: the Inspector fills the
 * private serialized fields, and read-only properties pass them on through IAppConfig.
 */
using UnityEngine;
using GameKit;

[CreateAssetMenu(menuName = "GameKit/Configs/App Config")]
public class ScriptableAppConfig : ScriptableObject, IAppConfig {
    [SerializeField, Header("App")]
    int _targetFrameRate;

    [SerializeField, Header("Logging")]
    string _loggingHost;

    /// <summary>
    /// Drawn under the Logging header along with the host. An unassigned port reads as 0.
    /// </summary>
    [SerializeField]
    int _loggingPort;

    public int TargetFrameRate { get { return _targetFrameRate; } }

    public string LoggingHost { get { return _loggingHost; } }

    public int LoggingPort { get { return _loggingPort; } }
}
