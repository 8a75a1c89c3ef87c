/*
 * Declares a Unity component with no fields, methods or behavior.
 */
using UnityEngine;

public class ProfileManager : MonoBehaviour {

}
