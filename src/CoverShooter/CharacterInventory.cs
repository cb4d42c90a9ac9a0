/*
 * Builds the character's weapon list on Awake from saved preferences, then hides each listed item
 * and shield the motor isn't holding while showing their holsters. The saved gun index sets both
 * the list length and which weaponsRef entry fills every slot.
 */
using UnityEngine;

namespace CoverShooter
{
	/// <summary>
	/// Contains the inventory of the character.
	/// By default the character can only use the items in this inventory.
	/// </summary>
	[RequireComponent(typeof(CharacterMotor))]
	public class CharacterInventory : MonoBehaviour
	{

		[Tooltip("All the weapons belonging in the inventory.")]
		public WeaponDescription[] Weapons;
		int weapontype;
        public GameObject[] weaponsRef = new GameObject[0];
        void Awake()
		{
			var motor = GetComponent<CharacterMotor>();

            // A saved MS value of 5 overrides the gun index with 6, and weaponsRef must have more
            // entries than the chosen index or the lookup throws.
            weapontype = PlayerPrefs.GetInt("GunId");
            if (PlayerPrefs.GetInt("MS") == 5)
                weapontype = 6;
            Weapons = new WeaponDescription[weapontype + 1];
            for (var i = 0; i < weapontype + 1; ++i)
            {
                print(i);
                // Every slot gets the same object: GunId 2 gives three slots, each holding
                // weaponsRef[2].
                Weapons[i].RightItem = weaponsRef[weapontype];
            }
			// Hide all the items in the inventory
			for (var index = 0; index < Weapons.Length; ++index)
			{
				var weapon = Weapons[index];
				// Parts are compared by object, so one shared with the equipped weapon stays
				// visible.
				if (weapon.RightItem != null && (!motor.IsEquipped || motor.Weapon.RightItem != weapon.RightItem))
				{
					weapon.RightItem.SetActive(false);
				}
				if (weapon.RightHolster != null && (!motor.IsEquipped || motor.Weapon.RightHolster != weapon.RightHolster))
				{
					weapon.RightHolster.SetActive(true);
				}
				if (weapon.LeftItem != null && (!motor.IsEquipped || motor.Weapon.LeftItem != weapon.LeftItem))
				{
					weapon.LeftItem.SetActive(false);
				}
				if (weapon.LeftHolster != null && (!motor.IsEquipped || motor.Weapon.LeftHolster != weapon.LeftHolster))
				{
					weapon.LeftHolster.SetActive(true);
				}
				if (weapon.Shield != null && (!motor.IsEquipped || motor.Weapon.Shield != weapon.Shield))
				{
					weapon.Shield.SetActive(false);
				}
			}
		}
	}
}
