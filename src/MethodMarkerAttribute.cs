/*
 * Empty marker for methods. Inherited is false, so overrides in derived classes do not pick it up.
 */
using System;

[AttributeUsage(AttributeTargets.Method, Inherited = false)]
internal sealed class MethodMarkerAttribute : Attribute
{
}
