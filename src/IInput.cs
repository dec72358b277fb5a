/// <summary>
/// Supplies two float axis readings, Horizontal and Vertical, through getters, so any input source
/// can implement them.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x2000031")]
public interface IInput
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x17000036")]
    float Horizontal
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x600014A")]
        get;
    }

    [Il2CppDummyDll.TokenAttribute(Token = "0x17000037")]
    float Vertical
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x600014B")]
        get;
    }
}
