/*
 * Empty marker attribute allowed once per property or field. It carries no data, so only its
 * presence counts.
 */
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal sealed class MemberMarkerAttribute : Attribute
{
}
