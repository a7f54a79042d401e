using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Schema;

[Obsolete("JSON Schema validation has been moved to its own package. See http://www.newtonsoft.com/jsonschema for more details.")]
internal class JsonSchemaValidationEventArgs : EventArgs
{
	private readonly JsonSchemaException validationException;

	[SpecialName]
	public JsonSchemaException get_ValidationException()
	{
		return validationException;
	}

	[SpecialName]
	public string get_Path()
	{
		return validationException.Path;
	}

	[SpecialName]
	public string get_Message()
	{
		return validationException.Message;
	}

	internal JsonSchemaValidationEventArgs(JsonSchemaException ex)
	{
		// A null exception is rejected here, so Path and Message can read it without further
		// checks.
		ArgumentValidator.ArgumentNotNull(ex, "ex");
		validationException = ex;
	}
}
