// Stand-in for Entitas.Unity (MIT): links a GameObject to an entity, retaining the entity while linked.
using UnityEngine;

namespace Entitas.Unity {

    /// <summary>
    /// Unlike Entitas, destroying a GameObject whose link is still set logs no warning here, and
    /// the entity stays retained until Unlink.
    /// </summary>
    public class EntityLink : MonoBehaviour {
        public IEntity entity { get; private set; }

        public void Link(IEntity entity) {
            if (this.entity != null) {
                throw new EntitasException("EntityLink is already linked to " + this.entity + "!", "Please call gameObject.Unlink() first.");
            }
            this.entity = entity;
            entity.Retain(this);
        }

        public void Unlink() {
            if (entity == null) {
                throw new EntitasException("EntityLink is already unlinked!", "Please call gameObject.Link() first.");
            }
            entity.Release(this);
            entity = null;
        }
    }

    public static class GameObjectExtension {
        public static EntityLink Link(this GameObject gameObject, IEntity entity) {
            var link = gameObject.GetEntityLink();
            if (link == null) {
                link = gameObject.AddComponent<EntityLink>();
            }
            link.Link(entity);
            return link;
        }

        public static void Unlink(this GameObject gameObject) {
            gameObject.GetEntityLink().Unlink();
        }

        public static EntityLink GetEntityLink(this GameObject gameObject) {
            return gameObject.GetComponent<EntityLink>();
        }
    }
}
