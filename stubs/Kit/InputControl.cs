// Stand-in for the first-person kit's InputControl: the player's input component, empty here.
using UnityEngine;

public class InputControl : MonoBehaviour
{
}
