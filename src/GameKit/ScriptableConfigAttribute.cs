using System;

namespace GameKit
{
    /// <summary>
    /// Marks a config interface that a ScriptableObject asset implements, e.g. ScriptableAppConfig
    /// for IAppConfig.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class ScriptableConfigAttribute : Attribute
    {
    }
}
