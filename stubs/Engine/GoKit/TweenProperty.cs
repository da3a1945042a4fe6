// Part of the GoKit stand-in (GoKit tweens): one named property a tween drives, a float or a Color,
// found by reflection on the target (a property, else a field, on its type or a base type).
using System;
using System.Reflection;
using UnityEngine;

internal class TweenProperty
{
	public readonly string name;
	public readonly object endValue;
	public readonly bool isRelative;

	public TweenProperty(string name, object endValue, bool isRelative)
	{
		this.name = name;
		this.endValue = endValue;
		this.isRelative = isRelative;
	}

	// The member on the target's type, or null when it has none of that name and value type
	internal MemberInfo FindMember(object target)
	{
		if (target == null) return null;
		Type valueType = endValue.GetType();
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			PropertyInfo property = t.GetProperty(name, flags);
			if (property != null && property.PropertyType == valueType && property.GetSetMethod(true) != null && property.GetGetMethod(true) != null)
			{
				return property;
			}
		}
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo field = t.GetField(name, flags);
			if (field != null && field.FieldType == valueType && !field.IsInitOnly) return field;
		}
		return null;
	}

	internal static object GetValue(MemberInfo member, object target)
	{
		PropertyInfo property = member as PropertyInfo;
		return property != null ? property.GetValue(target) : ((FieldInfo)member).GetValue(target);
	}

	internal static void SetValue(MemberInfo member, object target, object value)
	{
		PropertyInfo property = member as PropertyInfo;
		if (property != null) property.SetValue(target, value);
		else ((FieldInfo)member).SetValue(target, value);
	}

	// Where the value ends, given where it started
	internal object EndFrom(object start)
	{
		if (!isRelative) return endValue;
		if (endValue is Color) return (Color)start + (Color)endValue;
		return (float)start + (float)endValue;
	}
}
