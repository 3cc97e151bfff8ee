using System;

// This class implements the MonoPInvokeCallback attribute found in the Mono codebase.
// Additionally, if this attribute is not found by IL2CPP, a linker error will occur.
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    /// <summary>
    /// The delegate type argument is discarded; the attribute carries no data of its own.
    /// </summary>
    public MonoPInvokeCallbackAttribute(Type type) { }
}
