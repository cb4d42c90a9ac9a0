// Stand-in for the CoverShooter character kit that CharacterInventory belongs to: the members the scripts read,
// set by the host.
using UnityEngine;

namespace CoverShooter
{
	public class CharacterMotor : MonoBehaviour
	{
		public bool IsEquipped;
		public WeaponDescription Weapon;
	}

	public struct WeaponDescription
	{
		public GameObject RightItem, RightHolster, LeftItem, LeftHolster, Shield;
	}

	public class CharacterHealth : MonoBehaviour
	{
		/// <summary>Full to begin with; below 1 the character is dead.</summary>
		public float Health = 100;
	}

	public class Crosshair : MonoBehaviour
	{
		public static bool GameComplete;
	}
}
