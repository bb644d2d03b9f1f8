/// <summary>
/// Creates entities that request a canvas view. Each gets the asset name, the app or game canvas
/// entity's view as Parent, and the Modal and Pooled flags. AddViewFromResourcesSystem collects the
/// entity when Asset is added but reads Parent and Pooled during its later Execute, so setting them
/// after AddAsset works. The chosen canvas entity must already have a view.
/// </summary>
public static class ViewGameContextExtension
{
	public static GameEntity CreateAppCanvasView(this GameContext context, string assetName, bool isPooled = false)
	{
		return context.CreateCanvasView(assetName, context.appCanvasEntity.view.Value, false, isPooled);
	}

	public static GameEntity CreateModalAppCanvasView(this GameContext context, string assetName, bool isPooled)
	{
		return context.CreateCanvasView(assetName, context.appCanvasEntity.view.Value, true, isPooled);
	}

	public static GameEntity CreateGameCanvasView(this GameContext context, string assetName, bool isPooled = false)
	{
		return context.CreateCanvasView(assetName, context.gameCanvasEntity.view.Value, false, isPooled);
	}

	public static GameEntity CreateModalGameCanvasView(this GameContext context, string assetName, bool isPooled = false)
	{
		return context.CreateCanvasView(assetName, context.gameCanvasEntity.view.Value, true, isPooled);
	}

	private static GameEntity CreateCanvasView(this GameContext context, string assetName, IView parent, bool isModal, bool isPooled)
	{
		var entity = context.CreateEntity();

		entity.AddAsset(assetName);
		entity.AddParent(parent);
		entity.isModal = isModal;
		entity.isPooled = isPooled;

		return entity;
	}
}
