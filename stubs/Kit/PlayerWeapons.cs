// Stand-in for the first-person kit's PlayerWeapons: only the selected weapon's number.
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
    public static int currentSelectedWeapon;
}
