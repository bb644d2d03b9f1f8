/*
 * Declares, for Entitas code generation, a unique config holding the target frame rate and the
 * logging host and port.
 */
using Entitas.CodeGeneration.Attributes;
using GameKit;

[Config]
[Unique]
[ComponentName("AppConfig")]
[ScriptableConfig]
public interface IAppConfig
{
    [ConfigHeader("App")]
    int TargetFrameRate { get; }

    [ConfigHeader("Logging")]
    string LoggingHost { get; }
    int LoggingPort { get; }
}
