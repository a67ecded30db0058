/*
 * An attribute that takes a type argument but stores nothing.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type)
    {
    }
}
