/*
 * Starts a Unity async scene load and wraps it in a new app entity holding the build index and
 * zero progress. LoadSceneAsyncSystem then polls that entity.
 */
using UnityEngine.SceneManagement;

public static class ScenesContextExtension
{
    public static AppEntity LoadSceneAsync(this AppContext context, int sceneBuildIndex, LoadSceneMode loadSceneMode)
    {
        var buildIndexEntity = context.CreateEntity();
        buildIndexEntity.AddSceneBuildIndex(sceneBuildIndex);
        buildIndexEntity.AddProgress(0);
        buildIndexEntity.AddAsyncOperation(SceneManager.LoadSceneAsync(sceneBuildIndex, loadSceneMode));

        return buildIndexEntity;
    }
}
