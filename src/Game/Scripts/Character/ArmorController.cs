/*
 * Records which armour piece is worn in each slot type and reports each slot's level as that
 * piece's 1-based position among the configured pieces of the same type. EquipAll takes, for each
 * armour type, the piece with the highest armor value from a list, records it through EquipArmor,
 * and returns the sum of those values as total defence. The level properties read the _armors
 * dictionary that EquipArmor writes, and they also need the injected config to be present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Configs;
using Game.Scripts.Craft;
using UnityEngine;
using Zenject;

namespace Game.Scripts.Character
{
    public class ArmorController : MonoBehaviour
    {
        [SerializeField] private SkinnedMeshRenderer mainMesh;
        [SerializeField] private SkinnedMeshRenderer armor;
        [SerializeField] private SkinnedMeshRenderer helmet;
        [SerializeField] private SkinnedMeshRenderer hands;
        [SerializeField] private SkinnedMeshRenderer boots;
        [SerializeField] private Material noBodyMaterial;

        /// <summary>
        /// Holds one piece per ArmorType, so equipping a second piece of the same type replaces the
        /// first.
        /// </summary>
        private Dictionary<ArmorType, Armor> _armors = new Dictionary<ArmorType, Armor>();

        [Inject] private InventoryConfig _config;

        /// <summary>
        /// One view per armour level of each slot; the view at 0 is the slot without armour.
        /// </summary>
        public GameObject[] hatObject;
        public GameObject[] bodyObject;
        public GameObject[] leftHandObject;
        public GameObject[] rightHandObject;
        public GameObject[] bootsObject;

        public int armorHatEquipped => Equipped(ArmorType.Head);
        public int armorBodyEquipped => Equipped(ArmorType.Body);
        public int armorLeftHandEquipped => Equipped(ArmorType.Hand);
        public int armorRightHandEquipped => Equipped(ArmorType.Hand);
        public int armorBootsEquipped => Equipped(ArmorType.Leg);

        /// <summary>
        /// The level of the piece worn in a slot: its place among the configured pieces of that slot, from 1; 0 when none.
        /// </summary>
        private int Equipped(ArmorType type)
        {
            // Example: the config lists head pieces A, B and C in that order and B is worn, so
            // FindAll gives [A, B, C], IndexOf gives 1 and the level is 2. A worn piece that is
            // not in that list gets -1 + 1 = 0, the same as an empty slot.
            return _armors.TryGetValue(type, out var piece) ? Array.IndexOf(Array.FindAll(_config.armors, x => x.armorType == type), piece) + 1 : 0;
        }

        /// <summary>
        /// Types absent from the list are left as they were in _armors. An empty list equips
        /// nothing and returns 0. For body pieces worth 3 and 5 plus a head piece worth 2, the 5
        /// body piece is equipped and the result is 7. On ties, the first piece in list order wins.
        /// </summary>
        public float EquipAll(List<Armor> armors)
        {
            var totalDefence = 0f;
            foreach (ArmorType armor in Enum.GetValues(typeof(ArmorType)))
            {
                var armorOfType = armors.Where(x => x.armorType == armor);
                if (armorOfType.Count() > 0)
                {
                    var max = armorOfType.Max(x => x.armor);
                    totalDefence += max;
                    EquipArmor(armorOfType.First(x => x.armor == max));
                }
            }

            return totalDefence;
        }

        public void EquipArmor(Armor armor)
        {
            // The piece is stored before its type is checked, so a type outside the four cases is
            // recorded and then raises ArgumentOutOfRangeException.
            _armors[armor.armorType] = armor;
            switch (armor.armorType)
            {
                case ArmorType.Body:
                    break;
                case ArmorType.Head:
                    break;
                case ArmorType.Leg:
                    break;
                case ArmorType.Hand:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
