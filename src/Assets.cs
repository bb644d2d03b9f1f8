/*
 * Loads Unity Resources by name through one cache per asset type, so each name is loaded once per
 * type. The Instantiate overloads clone the cached asset, one of them under a parent transform.
 */
using System;
using System.Collections.Generic;
using DesperateDevs.Logging;
using UnityEngine;

public class AssetCache<T> : IAssetCache where T : UnityEngine.Object
{
    private readonly DesperateDevs.Logging.Logger _logger = fabl.GetLogger("AssetCache");
    
    private readonly Dictionary<string, T> _assets = new Dictionary<string, T>();
    
    public UnityEngine.Object Load(string name) {
        // A null result is cached too, so a missing resource is never reloaded and logs a warning
        // on every call.
        if (!_assets.TryGetValue(name, out var asset)) {
            _assets[name] = asset = Resources.Load<T>(name);
        }
        if (asset == null) {
            _logger.Warn($"Loaded {name} but was null");
        }
        return asset;
    }
}

public static class Assets {
    private static readonly Dictionary<Type, IAssetCache> _assetCaches = new Dictionary<Type, IAssetCache>();

    public static T Load<T>(string name) where T : UnityEngine.Object {
        var type = typeof(T);
        // Caches are created lazily per requested type. The cast back to T holds because the cache
        // stored for typeof(T) is always an AssetCache<T>.
        if (!_assetCaches.TryGetValue(type, out var assetCache)) {
            _assetCaches[type] = assetCache = new AssetCache<T>();
        }
        return (T)assetCache.Load(name);
    }

    public static T Instantiate<T>(string name) where T : UnityEngine.Object {
        return UnityEngine.Object.Instantiate(Load<T>(name));
    }

    public static T Instantiate<T>(string name, Transform parent) where T : UnityEngine.Object {
        return UnityEngine.Object.Instantiate(Load<T>(name), parent);
    }
}
