// Stand-in for Il2CppDummyDll's marker attributes (Token, FieldOffset) left by the IL2CPP dumper.
using System;

namespace Il2CppDummyDll
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TokenAttribute : Attribute
    {
        public string Token;
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class FieldOffsetAttribute : Attribute
    {
        public string Offset;
    }
}
