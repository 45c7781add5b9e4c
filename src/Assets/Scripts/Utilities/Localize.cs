/*
 * Localizes an ID through the Articy database, returning the ID unchanged when localization
 * throws.
 */
using System;
using Articy.Unity;
using UnityEngine;

public static class Localize
{
	public static string FromID(string id)
	{
		try
		{
			return ArticyDatabase.Localization.Localize(id);
		}
		catch (Exception e)
		{
			Debug.LogError(LogText.SystemError("Failed to localize with " + id + ". " + e.Message)); 
			return id;
		}
	}
}
