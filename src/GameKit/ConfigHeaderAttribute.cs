using System;

namespace GameKit
{
    /// <summary>
    /// Starts a group of config values; the asset shows the same text as its Header.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ConfigHeaderAttribute : Attribute
    {
        public readonly string Header;

        public ConfigHeaderAttribute(string header)
        {
            Header = header;
        }
    }
}
