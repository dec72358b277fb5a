/// <summary>
/// A Joystick subclass that adds nothing and keeps its base class behaviour.
/// </summary>
public class FixedJoystick : Joystick
{
}
