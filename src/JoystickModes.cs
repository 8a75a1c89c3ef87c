/// <summary>
/// Three joystick placements: left, right, or draggable.
/// </summary>
public enum JoystickModes
{
    Left,
    Right,
    Draggable
}
