using System;
using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Craft;
using UnityEngine;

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

        private Dictionary<ArmorType, Armor> _armors = new Dictionary<ArmorType, Armor>();

        /// <summary>
        /// Returns the summed defence of the best piece per armour type; a type with no pieces adds
        /// nothing. Two helmets of 3 and 5 and boots of 2 give 7.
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
                    // On a tie for the highest defence, the first such piece in the list is
                    // equipped.
                    EquipArmor(armorOfType.First(x => x.armor == max));
                }
            }

            return totalDefence;
        }

        /// <summary>
        /// Replaces any piece already stored for this type. An ArmorType outside the known cases
        /// throws, but only after the dictionary has been updated.
        /// </summary>
        public void EquipArmor(Armor armor)
        {
            _armors[armor.armorType] = armor;
            var material = armor.material;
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
