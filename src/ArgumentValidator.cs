/*
 * Throws ArgumentNullException, named after the parameter, when a required argument is null.
 */
using System;

internal static class ArgumentValidator
{
	internal static void ArgumentNotNull(object value, string parameterName)
	{
		if (value == null)
		{
			throw new ArgumentNullException(parameterName);
		}
	}
}
