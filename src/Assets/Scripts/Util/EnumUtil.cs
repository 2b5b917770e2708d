/*
 * Turns a string into enum value T by exact member name, logging an error first when the name is
 * not a defined member.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Util
{
	public static class EnumUtil<T>
	{
		public static T Parse(string s)
		{
			if (!Enum.IsDefined(typeof(T), s))
			{
				Debug.LogError("Not found Enum-Value : " + typeof(T) + s);
			}
			return (T)Enum.Parse(typeof(T), s);
		}
	}
}
