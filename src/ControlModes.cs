/// <summary>
/// Three control schemes: single, double or draggable joystick; SingleJoystick is the default.
/// </summary>
public enum ControlModes
{
    SingleJoystick,
    DoubleJoystick,
    DraggableJoystick
}
