using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Both values are fixed at construction and never reassigned. Source is not null-checked.
/// </summary>
internal class SourceChangedEventArgs : EventArgs
{
	private readonly object source;

	private readonly ChangeContext context;

	[SpecialName]
	public object get_Source()
	{
		return source;
	}

	[SpecialName]
	public ChangeContext get_Context()
	{
		return context;
	}

	public SourceChangedEventArgs(object source, ChangeContext context)
	{
		this.source = source;
		this.context = context;
	}
}
