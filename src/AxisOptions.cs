/// <summary>
/// Chooses which axes are in use: both (0), horizontal only (1) or vertical only (2).
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x200002D")]
public enum AxisOptions
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x400008A")]
    Both = 0,
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x400008B")]
    Horizontal = 1,
    
    [Il2CppDummyDll.TokenAttribute(Token = "0x400008C")]
    Vertical = 2,
}
