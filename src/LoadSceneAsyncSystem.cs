/*
 * Each frame, copies the async operation's progress onto every app entity that has a build index,
 * progress and an async operation. When the operation is done, it attaches the loaded Scene and
 * removes the operation and progress, which takes the entity out of this group.
 */
using System.Collections.Generic;

public sealed class LoadSceneAsyncSystem : Entitas.IExecuteSystem

{
    private readonly Entitas.IGroup<AppEntity> _asyncOperations;

    private readonly List<AppEntity> _buffer = new List<AppEntity>();

    public LoadSceneAsyncSystem(Contexts contexts)
    {
        _asyncOperations = contexts.app.GetGroup(AppMatcher.AllOf(AppMatcher.SceneBuildIndex, AppMatcher.Progress, AppMatcher.AsyncOperation));
    }

    public void Execute()
    {
        if (_asyncOperations.count != 0)
        {
            // Iterates a buffered copy because removing components changes the group during the
            // loop.
            foreach (var entity in _asyncOperations.GetEntities(_buffer))
            {
                var asyncOperation = entity.asyncOperation.Value;
                entity.ReplaceProgress(asyncOperation.progress);
                if (asyncOperation.isDone)
                {
                    entity.AddScene(UnityEngine.SceneManagement.SceneManager.GetSceneByBuildIndex(entity.sceneBuildIndex.Value));
                    entity.RemoveAsyncOperation();
                    entity.RemoveProgress();
                }
            }
        }
    }
}
