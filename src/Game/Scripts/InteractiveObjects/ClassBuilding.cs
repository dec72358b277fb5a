using Game.Scripts.Character;
using UnityEngine;

namespace Game.Scripts.InteractiveObjects
{
	/// <summary>
	/// Скрипт для зданий нашей базы
	/// </summary>
	public class ClassBuilding: MonoBehaviour
	{
		/// <summary>
		/// Only a PlayerController counts; other character controllers and colliders without one
		/// return false.
		/// </summary>
		protected bool IsPlayer(Collider coll)
		{
			var controller = coll.GetComponent<Game.Scripts.Character.CharacterController>(); // Проверка является ли зашедший в коллайдер игроком
			if (controller != null && controller.GetComponent<PlayerController>() != null)
			{
				return true;
			}
			return false;
		}
	}
}
