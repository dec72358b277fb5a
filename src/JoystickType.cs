/// <summary>
/// Joystick placement modes: Fixed (0), Floating (1) and Dynamic (2); Fixed is the default value.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x2000033")]
public enum JoystickType
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000092")]
    Fixed = 0,
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000093")]
    Floating = 1,
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000094")]
    Dynamic = 2,
}
