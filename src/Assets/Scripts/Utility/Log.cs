/*
 * Formats a message and logs it through Debug at trace, warning or error level. With no arguments
 * the text is left unformatted, so stray braces can't make string.Format throw.
 */
using UnityEngine;

public static class Log
{
	public static void Trace(string format, params object[] args)
	{
		Debug.Log(format_(format, args));
	}

	public static void Warning(string format, params object[] args)
	{
		Debug.LogWarning(format_(format, args));
	}

	public static void Error(string format, params object[] args)
	{
		Debug.LogError(format_(format, args));
	}

	static string format_(string format, object[] args)
	{
		return args == null || args.Length == 0 ? format : string.Format(format, args);
	}
}
