/*
 * Names which part of a hotkey setup changed: the key name, one of three modifiers, the raised
 * events or the access rights.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	public enum VisualElementHotkeyConfigurationChangedValue
	{
		[ReleasedEnumMember]
		Keyname,
		[ReleasedEnumMember]
		ModifierAlt,
		[ReleasedEnumMember]
		ModifierShift,
		[ReleasedEnumMember]
		ModifierControl,
		[ReleasedEnumMember]
		RaisedEvents,
		[ReleasedEnumMember]
		AccessRightsFromElem
	}
}
