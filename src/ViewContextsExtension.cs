/// <summary>
/// Extension methods that create game entities describing a view: each public method chooses the
/// app or game canvas entity's view as parent and a modal flag. It then passes these to
/// CreateCanvasView, which adds the asset name and parent and sets the modal and pooled flags.
/// </summary>
public static class ViewContextsExtension {

  public static GameEntity CreateAppCanvasView(this Contexts contexts, string assetName, bool isPooled) {
    return contexts.CreateCanvasView(
      assetName,
      contexts.game.appCanvasEntity.view.Value,
      false,
      isPooled);
  }

  public static GameEntity CreateModalAppCanvasView(this Contexts contexts, string assetName, bool isPooled) {
    return contexts.CreateCanvasView(
      assetName,
      contexts.game.appCanvasEntity.view.Value,
      true,
      isPooled);
  }

  public static GameEntity CreateGameCanvasView(this Contexts contexts, string assetName, bool isPooled) {
    return contexts.CreateCanvasView(
      assetName,
      contexts.game.gameCanvasEntity.view.Value,
      false,
      isPooled);
  }

  public static GameEntity CreateModalGameCanvasView(this Contexts contexts, string assetName, bool isPooled) {
    return contexts.CreateCanvasView(
      assetName,
      contexts.game.gameCanvasEntity.view.Value,
      true,
      isPooled);
  }

  static GameEntity CreateCanvasView(this Contexts contexts, string assetName, IView parent, bool isModal, bool isPooled) {
    // Nothing here loads the asset; the returned entity only holds the asset name, parent and
    // flags.
    var entity = contexts.game.CreateEntity();
    entity.AddAsset(assetName);
    entity.AddParent(parent);
    entity.isModal = isModal;
    entity.isPooled = isPooled;
    return entity;
  }
}
