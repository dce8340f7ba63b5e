/*
 * A behaviour with no members of its own; Digger_BadGuy derives from it.
 */
using UnityEngine;

public class Digger : MonoBehaviour
{
}
