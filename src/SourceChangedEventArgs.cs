/*
 * Immutable event data pairing the changed object with a ChangeContext. Both are fixed at
 * construction, and neither is checked for null.
 */
using System;

internal class SourceChangedEventArgs : EventArgs
{
	private readonly object source;

	private readonly ChangeContext context;

	public object Source
	{
		get
		{
			return source;
		}
	}

	public ChangeContext Context
	{
		get
		{
			return context;
		}
	}

	public SourceChangedEventArgs(object source, ChangeContext context)
	{
		this.source = source;
		this.context = context;
	}
}
