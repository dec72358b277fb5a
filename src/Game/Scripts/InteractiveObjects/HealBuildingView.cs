/*
 * Heals the player by one point, using this trigger's heal type, for each full second they stay
 * inside.
 */
using Game.Scripts.Craft;
using UnityEngine;
using Zenject;

namespace Game.Scripts.InteractiveObjects
{
	/// <summary>
	/// Здание лекаря/ловеца
	/// </summary>
	public class HealBuildingView : ClassBuilding
	{
		[SerializeField] private HealType _healType; // с каким аспектом этот триггер работает
		
		private float _timer;
		private IDamageable character;

		private void OnTriggerEnter(Collider other)
		{
			if (IsPlayer(other))
			{
				character = other.GetComponent<IDamageable>();
			}
		}

		private void OnTriggerExit(Collider other)
		{
			if (IsPlayer(other))
			{
				character = null;
			}
		}

		private void FixedUpdate()
		{
			if (character != null)
			{
				// Inside FixedUpdate, deltaTime is the fixed step, so at a 0.02 s step fifty calls
				// reach 1 and one heal fires.
				_timer += Time.deltaTime;
				if (_timer >= 1f)
				{
					_timer = 0f;
					character.Heal(1f, _healType);
				}
			}
		}
	}
}
