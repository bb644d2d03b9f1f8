/*
 * Unity component acting as an entity's view. Link activates and links the GameObject and listens
 * for Destroyed. On Destroyed the view unlinks, then either returns itself, deactivated, to the
 * pool named after the view if pooled, or destroys the GameObject.
 */
using DesperateDevs.Utils;
using Entitas;
using Entitas.Unity;
using UnityEngine;

public class UnityView : MonoBehaviour, IView, IGameDestroyedListener
{
	protected GameEntity _linkedEntity;
	protected Contexts _contexts;

	public virtual void Link(Contexts contexts, GameEntity entity)
	{
		_contexts = contexts;
		_linkedEntity = entity;

		gameObject.SetActive(true);
		gameObject.Link(entity);
		_linkedEntity.AddGameDestroyedListener(this);
	}

	public virtual void OnDestroyed(GameEntity entity)
	{
		gameObject.Unlink();

		if(entity.isPooled)
		{
			gameObject.SetActive(false);
			var objectPoolEntity = _contexts.game.GetEntityWithObjectPool(name);
			objectPoolEntity.objectPool.Value.Push(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	string IView.name
	{
		get => name;
		set => name = value;
	}

	GameObject IView.gameObject => gameObject;
}
