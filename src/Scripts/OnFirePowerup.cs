/*
 * Declares a Unity component that can be attached to GameObjects but has no fields or methods of
 * its own.
 */
using UnityEngine;

public class OnFirePowerup : MonoBehaviour
{
}
