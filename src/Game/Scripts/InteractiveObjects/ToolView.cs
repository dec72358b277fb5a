/*
 * Holds a tool's damage, type, detector and root layer mask; type and detector are public but
 * hidden in the Inspector.
 */
using System.Collections.Generic;
using Game.Scripts.Craft;
using TMPro;
using UnityEngine;

namespace Game.Scripts.InteractiveObjects
{
	public class ToolView : MonoBehaviour
	{
		public float damage;
		[HideInInspector]
		public ToolType _type;
		[HideInInspector]
		public DamageDetector detector;
		IDamageable rootDamageble;
		List<IDamageable> targets;
		public LayerMask currentLayerRoot;

		private void Start ()
		{
		}
	}
}
