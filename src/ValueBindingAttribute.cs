/*
 * Attribute for properties, fields and parameters, allowed once per target, that carries optional
 * binding settings. Each scalar setting is stored in a nullable field so that "not set" stays
 * distinct from an explicit zero value. The public get_ and set_ methods marked SpecialName hide
 * that distinction: a getter returns GetValueOrDefault, so code that needs to know whether a
 * setting was given must test the internal field's HasValue. The type, argument-array and label
 * settings are plain reference fields that stay null until set.
 */
using System;
using System.Runtime.CompilerServices;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
internal sealed class ValueBindingAttribute : Attribute
{
	/// <summary>
	/// This field stays null until set_Position runs, which is how an absent setting differs from
	/// one set to the enum's zero member.
	/// </summary>
	internal PositionMode? Position;

	internal DirectionMode? Direction;

	internal BehaviorMode? Behavior;

	internal ScopeKind? Scope;

	internal ItemKind? Kind;

	internal bool? IsEnabled;

	internal int? Order;

	internal LogLevel? Level;

	internal bool? IsRequired;

	/// <summary>
	/// The fallbacks reuse the BehaviorMode and ItemKind types of Behavior and Kind. They are
	/// stored and defaulted independently of those primary settings.
	/// </summary>
	internal BehaviorMode? FallbackBehavior;

	internal ItemKind? FallbackKind;

	/// <summary>
	/// These reference fields stay null until set. The getters return the stored instance, not a
	/// copy, so a caller shares any array passed in.
	/// </summary>
	private Type valueType;

	private object[] valueArguments;

	private Type elementType;

	private object[] elementArguments;

	private string label;

	[SpecialName]
	public Type get_ValueType()
	{
		return valueType;
	}

	[SpecialName]
	public void set_ValueType(Type value)
	{
		valueType = value;
	}

	[SpecialName]
	public object[] get_ValueArguments()
	{
		return valueArguments;
	}

	[SpecialName]
	public void set_ValueArguments(object[] value)
	{
		valueArguments = value;
	}

	[SpecialName]
	public Type get_ElementType()
	{
		return elementType;
	}

	[SpecialName]
	public void set_ElementType(Type value)
	{
		elementType = value;
	}

	[SpecialName]
	public object[] get_ElementArguments()
	{
		return elementArguments;
	}

	[SpecialName]
	public void set_ElementArguments(object[] value)
	{
		elementArguments = value;
	}

	/// <summary>
	/// On a fresh attribute Position is null, so this returns default(PositionMode), the member
	/// numbered 0. That result looks the same as an explicit set to that member.
	/// </summary>
	[SpecialName]
	public PositionMode get_Position()
	{
		return Position.GetValueOrDefault();
	}

	[SpecialName]
	public void set_Position(PositionMode value)
	{
		Position = value;
	}

	[SpecialName]
	public DirectionMode get_Direction()
	{
		return Direction.GetValueOrDefault();
	}

	[SpecialName]
	public void set_Direction(DirectionMode value)
	{
		Direction = value;
	}

	[SpecialName]
	public BehaviorMode get_Behavior()
	{
		return Behavior.GetValueOrDefault();
	}

	[SpecialName]
	public void set_Behavior(BehaviorMode value)
	{
		Behavior = value;
	}

	[SpecialName]
	public ScopeKind get_Scope()
	{
		return Scope.GetValueOrDefault();
	}

	[SpecialName]
	public void set_Scope(ScopeKind value)
	{
		Scope = value;
	}

	[SpecialName]
	public ItemKind get_Kind()
	{
		return Kind.GetValueOrDefault();
	}

	[SpecialName]
	public void set_Kind(ItemKind value)
	{
		Kind = value;
	}

	[SpecialName]
	public bool get_IsEnabled()
	{
		return IsEnabled.GetValueOrDefault();
	}

	[SpecialName]
	public void set_IsEnabled(bool value)
	{
		IsEnabled = value;
	}

	[SpecialName]
	public int get_Order()
	{
		return Order.GetValueOrDefault();
	}

	[SpecialName]
	public void set_Order(int value)
	{
		Order = value;
	}

	[SpecialName]
	public LogLevel get_Level()
	{
		return Level.GetValueOrDefault();
	}

	[SpecialName]
	public void set_Level(LogLevel value)
	{
		Level = value;
	}

	[SpecialName]
	public string get_Label()
	{
		return label;
	}

	[SpecialName]
	public void set_Label(string value)
	{
		label = value;
	}

	[SpecialName]
	public BehaviorMode get_FallbackBehavior()
	{
		return FallbackBehavior.GetValueOrDefault();
	}

	[SpecialName]
	public void set_FallbackBehavior(BehaviorMode value)
	{
		FallbackBehavior = value;
	}

	[SpecialName]
	public ItemKind get_FallbackKind()
	{
		return FallbackKind.GetValueOrDefault();
	}

	[SpecialName]
	public void set_FallbackKind(ItemKind value)
	{
		FallbackKind = value;
	}

	[SpecialName]
	public bool get_IsRequired()
	{
		return IsRequired.GetValueOrDefault();
	}

	[SpecialName]
	public void set_IsRequired(bool value)
	{
		IsRequired = value;
	}

	/// <summary>
	/// Leaves every setting unset, with all nullable and reference fields null.
	/// </summary>
	public ValueBindingAttribute()
	{
	}

	public ValueBindingAttribute(string label)
	{
		// Sets the label through set_Label, so it lands in the same field a later setter call
		// would write.
		set_Label(label);
	}
}
