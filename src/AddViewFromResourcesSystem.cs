/*
 * Builds a view for every game entity that gains an Asset and has no view yet. The view is either
 * taken from a per-asset object pool or instantiated from the named asset under the entity's
 * Parent view. It is then named after the asset, linked to the entity and stored as the entity's
 * View.
 */
using System.Collections.Generic;
using DesperateDevs.Utils;
using Entitas;
using UnityEngine;

public sealed class AddViewFromResourcesSystem : ReactiveSystem<GameEntity>
{
	private readonly Contexts _contexts;

	public AddViewFromResourcesSystem(Contexts contexts) : base(contexts.game)
	{
		_contexts = contexts;
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
	{
		return context.CreateCollector(GameMatcher.Asset);
	}

	protected override bool Filter(GameEntity entity)
	{
		return entity.hasAsset && !entity.hasView;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach(var entity in entities)
		{
			var assetName = entity.asset.Value;
			var parent = entity.hasParent ? entity.parent.Value : null;
			IView view = entity.isPooled ? GetViewFromObjectPool(assetName, parent) : InstantiateView(assetName, parent);

			// UnityView later finds its pool by this name, so it must stay equal to the asset
			// name.
			view.name = assetName;
			view.Link(_contexts, entity);
			entity.AddView(view);
		}
	}

	private IView GetViewFromObjectPool(string assetName, IView parent = null)
	{
		var objectPoolEntity = _contexts.game.GetEntityWithObjectPool(assetName);

		if(objectPoolEntity == null)
		{
			objectPoolEntity = _contexts.game.CreateEntity();
			// Pools are created lazily, one per asset name. The factory keeps the parent of the
			// first request, but the SetParent call below reparents each view that is handed out.
			objectPoolEntity.AddObjectPool(assetName, new ObjectPool<IView>(() => InstantiateView(assetName, parent)));
		}

		var view = objectPoolEntity.objectPool.Value.Get();
		view.gameObject.transform.SetParent(parent?.gameObject.transform);
		// The last sibling draws on top within a UI parent.
		view.gameObject.transform.SetAsLastSibling();

		return view;
	}

	private IView InstantiateView(string assetName, IView parent = null)
	{
		GameObject gameObject = Assets.Instantiate<GameObject>(assetName, parent != null ? parent.gameObject.transform : null);
		IView view = gameObject.GetComponent<IView>();

		return view;
	}
}
