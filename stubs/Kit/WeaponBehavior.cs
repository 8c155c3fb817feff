// Stand-in for the first-person kit's WeaponBehavior: only its autoFire switch.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
    public static bool autoFire;
}
