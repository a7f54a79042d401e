/*
 * Event data for a JSON schema validation failure. It wraps one non-null JsonSchemaException and
 * exposes that exception's Path and Message directly, so handlers can read them without unpacking
 * the exception.
 */
using System;
using Newtonsoft.Json.Schema;

[Obsolete("JSON Schema validation has been moved to its own package. See http://www.newtonsoft.com/jsonschema for more details.")]
internal class JsonSchemaValidationEventArgs : EventArgs
{
	private readonly JsonSchemaException validationException;

	public JsonSchemaException ValidationException
	{
		get
		{
			return validationException;
		}
	}

	public string Path
	{
		get
		{
			return validationException.Path;
		}
	}

	public string Message
	{
		get
		{
			return validationException.Message;
		}
	}

	internal JsonSchemaValidationEventArgs(JsonSchemaException ex)
	{
		// Null is rejected here because Path and Message dereference the stored exception without
		// checking it.
		ArgumentValidator.ArgumentNotNull(ex, "ex");
		validationException = ex;
	}
}
