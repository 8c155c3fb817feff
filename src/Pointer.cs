/*
 * Each physics step casts a 100-unit ray along this object's forward axis to colour the crosshair
 * and set the static WeaponBehavior.autoFire flag. It then updates its weapon-type flags from
 * PlayerWeapons.currentSelectedWeapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pointer : MonoBehaviour
{
    private bool weaponIsGun = false;
    private bool weaponIsGrenade = false;
    private bool changeAimColor = true;
    public GameObject gunAimImage;
    public static bool autocheck = false;
    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (changeAimColor == true)
        {
            RaycastHit hit;
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            float range = 100f;
            if (Physics.Raycast(transform.position, forward, out hit, range))
            {
                Debug.DrawLine(transform.position, hit.point, Color.red);

                // A hit counts as a target only if the hit object's root is not named GoodWolf and
                // the hit object is tagged Flesh on layer 13. Every other hit, and a miss, clears
                // autoFire and turns the crosshair white.
                if (hit.collider.gameObject.transform.root.gameObject.name != "GoodWolf")
                {
                    if (hit.collider.gameObject.tag == "Flesh" && hit.collider.gameObject.layer == 13)
                    {

                        // While the static autocheck is true, a target still turns the crosshair
                        // red but autoFire keeps its value. Otherwise guns fire, grenades never
                        // fire, and any other weapon fires only within 1.5 units.
                        if (autocheck == false)
                        {
                            if (weaponIsGun == true)
                            {
                                WeaponBehavior.autoFire = true;

                            }
                            else if (weaponIsGrenade == true)
                            {
                                WeaponBehavior.autoFire = false;

                            }
                            else
                            {
                                if (hit.distance < 1.5f)
                                {
                                    WeaponBehavior.autoFire = true;

                                }
                                else
                                {
                                    WeaponBehavior.autoFire = false;
                                }
                            }
                        }

                        gunAimImage.GetComponent<Image>().color = Color.red;

                    }
                    else
                    {
                        WeaponBehavior.autoFire = false;
                        gunAimImage.GetComponent<Image>().color = Color.white;
                    }
                }
                else
                {
                    WeaponBehavior.autoFire = false;
                    gunAimImage.GetComponent<Image>().color = Color.white;
                }
            }
            else
            {
                WeaponBehavior.autoFire = false;
                gunAimImage.GetComponent<Image>().color = Color.white;
            }

            // The weapon flags are set after the raycast, so the choice above uses the weapon from
            // the previous physics step. Ids 2 to 8 count as guns and show the crosshair, 10
            // counts as a grenade and leaves its visibility unchanged, and any other id hides it.
            if (PlayerWeapons.currentSelectedWeapon == 2 || PlayerWeapons.currentSelectedWeapon == 3 || PlayerWeapons.currentSelectedWeapon == 4 || PlayerWeapons.currentSelectedWeapon == 5 || PlayerWeapons.currentSelectedWeapon == 6 || PlayerWeapons.currentSelectedWeapon == 7 || PlayerWeapons.currentSelectedWeapon == 8)
            {
                gunAimImage.GetComponent<Image>().enabled = true;
                weaponIsGun = true;
                weaponIsGrenade = false;
            }
            else if (PlayerWeapons.currentSelectedWeapon == 10)
            {
                weaponIsGrenade = true;
                weaponIsGun = false;
            }
            else
            {
                gunAimImage.GetComponent<Image>().enabled = false;
                weaponIsGun = false;
                weaponIsGrenade = false;
            }
        }
    }
}
